using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

//Класс для работы с параметрами музыки
public class VolumeValue : MonoBehaviour
{
    //Какой элемент получает настройки аудио
    private AudioSource audioSrc;

    //Какие слайдеры будут меняться
    public Slider sliderVolume;
    public Slider sliderPitch;
    public Slider sliderStereo;
    public Slider sliderBlend;

    //Класс с логикой синхронизации значений в файлах
    private GameData gameData;

    //а так же и их значения
    [SerializeField] private float musicVolume;
    [SerializeField] private float musicPitch;
    [SerializeField] private float musicStereo;
    [SerializeField] private float musicBlend;
    
    //А так же их текст для их значений
    [SerializeField] private TextMeshProUGUI textMusicVolume;
    [SerializeField] private TextMeshProUGUI textMusicPitch;
    [SerializeField] private TextMeshProUGUI textMusicStereo;
    [SerializeField] private TextMeshProUGUI textMusicBlend;

    void Awake()
    {
        // Replaced in Start by the deserialized data. Setting it here makes sure it is not null
        // before Start runs.
        gameData = new GameData();
    }

    void Start()
    {
        //Получение компонента звука
        audioSrc = GetComponent<AudioSource>();

        //Запись уже заранее находящиеся файлы в хранилище
        gameData = BinarySerializer.Deserialize();

        //Нахождение из десериализованного значений на текущие значения полей музыки
        musicVolume = gameData.MusicVolume;
        musicPitch = gameData.MusicPitch;
        musicStereo = gameData.MusicStereo;
        musicBlend = gameData.MusicBlend;

        //Перезапись значений в компонент звуков
        audioSrc.volume = musicVolume;
        audioSrc.pitch = musicPitch;
        audioSrc.panStereo = musicStereo;
        audioSrc.spatialBlend = musicBlend;

        // обновления значений слайдеров и текст их значений
        InitTextMusicResult();
    }

    void InitTextMusicResult()
    {
        //Обновление найденных значений в слайдер
        sliderVolume.value = musicVolume;
        sliderPitch.value = musicPitch;
        sliderStereo.value = musicStereo;
        sliderBlend.value = musicBlend;

        //Обновление текста, после обновления слайдеров
        textMusicVolume.text = $"{Math.Round(musicVolume * 100)}%";
        // Pitch is shown rounded to two places with a % sign, so a pitch of 1 shows as "1%".
        textMusicPitch.text = $"{Math.Round(musicPitch, 2)}%";
        textMusicStereo.text = ReturnedMusicStereo(musicStereo);
        textMusicBlend.text = ReturnedMusicBlend(musicBlend);
    }

    //Возвращается символ в зависимости от найденного значения из сериализации
    string ReturnedMusicStereo(float n)
    {
        //Левый
        if (n < 0) { return "L"; }
        //Правый
        else if (n > 0) { return "R"; }
        //Оба
        else { return "L/R"; }
    }

    //Возвращается символ в зависимости от найденного значения из сериализации
    string ReturnedMusicBlend(float n)
    {
        //2D
        if (n < 0.5f) { return "2D"; }
        //3D
        else if (n > 0.5f) { return "3D"; }
        //Оба
        else { return "2D/3D"; }
    }

    //Сериализация текущих значений музыки в файлы
    public void SaveVolume()
    {
        gameData.MusicVolume = musicVolume;
        gameData.MusicPitch = musicPitch;
        gameData.MusicStereo = musicStereo;
        gameData.MusicBlend = musicBlend;

        BinarySerializer.Serialize(gameData);
    }

    #region Изменение параметров музыки

    //Событие в классе меняющие значения на слайдере, отвечает за громкость звуков
    public void SetVolume(float vol)
    {
        //Записываем новое значение в поле musicVolume
        musicVolume = vol;

        // Устанавливает громкость в диапазоне от 0.0 до 1.0, 
        // где 0 означает ноль объемы, а 1.0 означает полный объем.
        // Полный объем записывается в компонент audioSrc
        audioSrc.volume = musicVolume;

        //Обновляем так же и текст значений громкости в слайдере
        InitTextMusicResult();
    }

    /// <summary>
    /// Each Reset takes its default from GameData and sends it through the Set method, so the sound
    /// and the text update too.
    /// </summary>
    public void ResetVolume() { SetVolume(gameData.ResetMusicVolume()); }

    //Событие в классе меняющие значения на слайдере, отвечает за тон звуков
    public void SetPitch(float pitch)
    {
        musicPitch = pitch;
        audioSrc.pitch = musicPitch;
        InitTextMusicResult();
    }

    public void ResetPitch() { SetPitch(gameData.ResetMusicPitch()); }

    //Событие в классе меняющие значения на слайдере, отвечает за стерео звуков
    // если 1, то правый рупор
    // если -1, то левый рупор
    // если 0, то оба рупора
    public void SetStereo(float stereo)
    {
        musicStereo = stereo;
        audioSrc.panStereo = musicStereo;
        InitTextMusicResult();
    }

    public void ResetStereo() { SetStereo(gameData.ResetMusicStereo()); }

    //Событие в классе меняющие значения на слайдере, отвечает микширования звуков
    // если 0, то значит 2D, звук контролируется относительно системы динамика
    // если 1, то значит 3D, звук контролируется относительно мира игры
    // если 0,5, то значит 2D/3D, ситуативная обоих
    public void SetBlend(float blend)
    {
        musicBlend = blend;
        audioSrc.spatialBlend = musicBlend;
        InitTextMusicResult();
    }

    public void ResetBlend() { SetBlend(gameData.ResetMusicBlend()); }
    #endregion
}
