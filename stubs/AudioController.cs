// Stand-in for the audio toolkit's AudioController (a component of the prefab
// "Prefab/Sound/AudioController"): nothing is heard; each play prints the name and the volume of
// its category. Music is in category "BGM", every other sound in "SFX".
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    private static AudioController _instance;
    private readonly Dictionary<string, float> _volumes = new Dictionary<string, float> { { "BGM", 1f }, { "SFX", 1f } };

    private void Awake()
    {
        _instance = this;
    }

    public static void Play(string audioId)
    {
        Print(audioId, "SFX");
    }

    public static void PlayMusic(string audioId)
    {
        Print(audioId, "BGM");
    }

    public static void SetCategoryVolume(string category, float volume)
    {
        if (_instance != null)
        {
            _instance._volumes[category] = volume;
        }
    }

    private static void Print(string audioId, string category)
    {
        if (_instance == null)
        {
            Debug.LogWarning("No AudioController instance found to play " + audioId);
            return;
        }
        Debug.Log(string.Format(CultureInfo.InvariantCulture, "[Audio] {0} ({1} volume {2})", audioId, category, _instance._volumes[category]));
    }
}
