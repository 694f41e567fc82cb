/*
 * Central names for the PlayerPrefs keys that hold the user number and the music and sound effect
 * settings.
 */
using UnityEngine;

public static class PlayerPrefsKey
{
    public static readonly string USER_NO = "USER_NO";
    
    public static readonly string SOUND_BGM = "SOUND_BGM";
    public static readonly string SOUND_BGM_VOLUME = "SOUND_BGM_VOLUME";
    public static readonly string SOUND_SFX = "SOUND_SFX";
}
