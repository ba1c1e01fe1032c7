/*
 * Keeps the audio switches and the music volume in PlayerPrefs, reading and writing them on every
 * access rather than caching them. Each switch is stored as the string "1" or "0" and counts as on
 * when its key is missing. The volume defaults to 1.
 */
using UnityEngine;

/// <summary>Audio settings, kept in PlayerPrefs as "1"/"0" strings and the music volume.</summary>
public class BackgroundMusicManager : MonoBehaviour
{
    public static bool SoundOn
    {
        get { return PlayerPrefs.GetString("SoundOn", "1").Equals("1"); }
        set { PlayerPrefs.SetString("SoundOn", value ? "1" : "0"); }
    }

    public static bool MusicEnabled
    {
        get { return PlayerPrefs.GetString("MusicEnabled", "1").Equals("1"); }
        set { PlayerPrefs.SetString("MusicEnabled", value ? "1" : "0"); }
    }

    public static bool AudioRadioEnabled
    {
        get { return PlayerPrefs.GetString("AudioRadioEnabled", "1").Equals("1"); }
        set { PlayerPrefs.SetString("AudioRadioEnabled", value ? "1" : "0"); }
    }

    public static float MusicVolume
    {
        get { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
        set { PlayerPrefs.SetFloat("MusicVolume", value); }
    }
}
