/*
 * Loads the saved music settings in Start and applies them to the AudioSource on the same
 * GameObject, which must have one; the placeholder GameData made in Awake is then replaced.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitAudioLoad : MonoBehaviour
{
    private AudioSource audioSrc;
    private GameData gameData;

    void Awake()
    {
        gameData = new GameData();
    }

    void Start()
    {
        audioSrc = GetComponent<AudioSource>();

        //Загружаем настройки музыки
        gameData = BinarySerializer.Deserialize();
        audioSrc.volume = gameData.MusicVolume;  //Громкость
        audioSrc.pitch = gameData.MusicPitch;    //напрямую связанна с playbackspeed 
        audioSrc.panStereo = gameData.MusicStereo;  //Стерео
        audioSrc.spatialBlend = gameData.MusicBlend;//Смешивание
    }
}
