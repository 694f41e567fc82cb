/*
 * Singleton that holds the player's saved UserInfo and runs the one-time game start-up. Initialize
 * runs only once: it keeps the screen awake, caps the frame rate at 60, loads all tables and
 * UserInfo, then starts colors, audio, login, triggers, purchases and ads. UserInfo is read from
 * and written to UserInfo.json through Custom.Utils, and each method that changes it saves
 * immediately.
 */
using UnityEngine;
using Custom;

public class GameGlobal : MonoSingleton<GameGlobal>
{
    public UserInfo _userInfo;
    private bool _isInitialized = false;

    public void Initialize()
    {
        if (_isInitialized)
        {
            return;
        }

        _isInitialized = true;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;

        // PlayerObject.Reset reads the character table together with UserInfo.selectedCharacterId,
        // so both must be loaded before a player resets.
        TableManager.LoadAllTable();

        // A default profile is created first, and LoadUserInfo then replaces it with what
        // Custom.Utils.LoadData returns.
        _userInfo = new UserInfo();
        LoadUserInfo();

        ColorManager.Instance.Initialize();
        InitAudioController();

        LoginManager.Instance.Initialize();

        TriggerManager.Instance.Initialize();

        Custom.Debug.Log(string.Format("ScreenResoultion = {0}:{1}", Screen.width, Screen.height));

        IAPManager.Instance.Initialize();
        AdMobManager.Instance.Initialize();
        UnityAdsManager.Instance.Initialize();
    }

    void InitAudioController()
    {
        // Creates the AudioController prefab only when none exists, keeps it across scene loads,
        // and applies the saved BGM and SFX volumes, with 1 as the default.
        var audioController = FindObjectOfType<AudioController>();
        if (audioController == null)
        {
            var audio_controller = Instantiate(Resources.Load("Prefab/Sound/AudioController") as GameObject, transform.parent);
            DontDestroyOnLoad(audio_controller);
            audio_controller.AddComponent<AudioListener>();
            audio_controller.name = "AudioController";

            AudioController.SetCategoryVolume("BGM", PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_BGM, 1));
            AudioController.SetCategoryVolume("SFX", PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_SFX, 1));
        }
    }

    public void LoadUserInfo()
    {
        _userInfo = Custom.Utils.LoadData<UserInfo>("UserInfo.json");
    }

    public void SaveUserInfo()
    {
        Custom.Utils.SaveData(_userInfo, "UserInfo.json");
    }

    public void AddCharacter(int characterId)
    {
        // Adding a character the player already owns does nothing and saves nothing.
        if (_userInfo.ownedCharacterList.Contains(characterId))
        {
            return;
        }

        _userInfo.ownedCharacterList.Add(characterId);
        SaveUserInfo();
    }

    public void SetNoAds()
    {
        _userInfo.ownedNoAds = 1;
        SaveUserInfo();

        var ui_lobby = FindObjectOfType<UI_Lobby>();
        if (ui_lobby != null)
        {
            ui_lobby.RefreshUI();
        }

        var ui_result = FindObjectOfType<UI_Result>();
        if (ui_result != null)
        {
            ui_result.RefreshUI();
        }

        AdMobManager.Instance.HideBannerAd();
    }
}
