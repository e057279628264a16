/*
 * Holds the four music settings saved by BinarySerializer; each Reset method assigns its default
 * and returns it, so one expression can reset the property and pass the value on.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameData
{
    public float MusicVolume { get; set; } = 0.15f;
    public float MusicPitch { get; set; } = 1f;
    public float MusicStereo { get; set; }
    public float MusicBlend { get; set; }

    public float ResetMusicVolume()
    {
        return MusicVolume = 0.15f;
    }

    public float ResetMusicPitch()
    {
        return MusicPitch = 1f;
    }

    public float ResetMusicStereo()
    {
        return MusicStereo = 0f;
    }

    public float ResetMusicBlend()
    {
        return MusicBlend = 0f;
    }
}
