using UnityEngine;

/// <summary>
/// The defaults are written to disk first, then the sliders are set from the returned data so the
/// UI shows what was saved. volume must be assigned in the Inspector, or Restore throws.
/// </summary>
public class ClickRestore : MonoBehaviour
{
    // Ссылка на скрипт VolumeValue, где указываются значения громкости музыки
    [Header("Ссылка на скрипт настройки музыки")]
    [SerializeField] private VolumeValue volume;

    // Метод для сброса настроек музыки к значениям по умолчанию
    public void Restore()
    {
        // Сбрасываем настройки музыки к значениям по умолчанию и сохраняем их
        GameData data = BinarySerializer.Restore();
        // Устанавливаем значение громкости из данных сохранения на слайдер громкости VolumeValue
        volume.sliderVolume.value = data.MusicVolume;
        // Устанавливаем значение pitch из данных сохранения на слайдер pitch VolumeValue
        volume.sliderPitch.value = data.MusicPitch;
        // Устанавливаем значение Stereo из данных сохранения на слайдер Stereo VolumeValue
        volume.sliderStereo.value = data.MusicStereo;
        // Устанавливаем значение Blend из данных сохранения на слайдер Blend VolumeValue
        volume.sliderBlend.value = data.MusicBlend;
    }
}
