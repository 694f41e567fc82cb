/*
 * Settings popup with on and off toggles for BGM and SFX stored in PlayerPrefs as floats, where 1
 * means on and 0 means off. OnEnable matches the buttons to the stored values each time the popup
 * opens. Each toggle writes the new value, applies it as the audio category volume, and plays the
 * click sound.
 */
using UnityEngine;

public class UI_SettingsPopup : MonoBehaviour
{
    public GameObject _BGMButton_On;
    public GameObject _BGMButton_Off;
    public GameObject _SFXButton_On;
    public GameObject _SFXButton_Off;

    private void OnEnable()
    {
        // A missing key counts as 1, so sound is on by default. Only an exact 1 shows the On
        // button; any other stored value shows Off.
        _BGMButton_On.SetActive(PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_BGM, 1) == 1);
        _BGMButton_Off.SetActive(PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_BGM, 1) != 1);
        _SFXButton_On.SetActive(PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_SFX, 1) == 1);
        _SFXButton_Off.SetActive(PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_SFX, 1) != 1);
    }

    /// <summary>
    /// This handler runs from the On button, so clicking it turns BGM off by storing 0.
    /// </summary>
    public void OnClick_BGM_On()
    {
        _BGMButton_On.SetActive(false);
        _BGMButton_Off.SetActive(true);
        PlayerPrefs.SetFloat(PlayerPrefsKey.SOUND_BGM, 0);
        // The volume is read back from PlayerPrefs, so it always equals the value just stored, 0
        // or 1.
        AudioController.SetCategoryVolume("BGM", PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_BGM, 1));
        AudioController.Play("Btn_Common");
    }

    public void OnClick_BGM_Off()
    {
        _BGMButton_On.SetActive(true);
        _BGMButton_Off.SetActive(false);
        PlayerPrefs.SetFloat(PlayerPrefsKey.SOUND_BGM, 1);
        AudioController.SetCategoryVolume("BGM", PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_BGM, 1));
        AudioController.Play("Btn_Common");
    }

    public void OnClick_SFX_On()
    {
        _SFXButton_On.SetActive(false);
        _SFXButton_Off.SetActive(true);
        // The SFX category volume is set before the click sound plays.
        PlayerPrefs.SetFloat(PlayerPrefsKey.SOUND_SFX, 0);
        AudioController.SetCategoryVolume("SFX", PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_SFX, 1));
        AudioController.Play("Btn_Common");
    }

    public void OnClick_SFX_Off()
    {
        _SFXButton_On.SetActive(true);
        _SFXButton_Off.SetActive(false);
        PlayerPrefs.SetFloat(PlayerPrefsKey.SOUND_SFX, 1);
        AudioController.SetCategoryVolume("SFX", PlayerPrefs.GetFloat(PlayerPrefsKey.SOUND_SFX, 1));
        AudioController.Play("Btn_Common");
    }

    public void OnClick_Achievement()
    {
        AudioController.Play("Btn_Common");
        MonoSingleton<LoginManager>.Instance.ShowAchievementUI();
    }

    public void OnClick_Ranking()
    {
        AudioController.Play("Btn_Common");
        MonoSingleton<LoginManager>.Instance.ShowLeaderboardUI();
    }

    public void OnClick_OtherGames()
    {
        AudioController.Play("Btn_Common");
        Application.OpenURL(@"http://studio.example/");
    }

    public void OnClick_Restore()
    {
        AudioController.Play("Btn_Common");
        MonoSingleton<IAPManager>.Instance.RestorePurchases();
    }

    public void OnClick_Close()
    {
        AudioController.Play("Btn_Common");
        // Hiding the popup means OnEnable runs again on the next open and resyncs the buttons.
        gameObject.SetActive(false);
    }
}
