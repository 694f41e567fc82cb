/*
 * Lobby panel. Init picks a background color, advancing it when the player returns from
 * InGameScene, and then fills in the selected character and gold. The click handlers play the
 * common button sound and open popups, store links or services held by singletons.
 */
using UnityEngine;

public class UI_Lobby : MonoBehaviour
{
    public UI_CharacterPopup    _uiCharacterPopup;

    public UISprite             _bgImage;
    public UILabel              _uiGoldCount;
    public GameObject           _startButton;
    public Animator             _characterAnimator;
    public UI2DSprite           _characterImage;
    public UILabel              _characterName;

    public UIGrid               _uiButtomGrid;

    public GameObject           _noAdsButton;
    public GameObject           _achievementButton;

    private UIRoot_Lobby        _uiRoot;

    //============================================================
    public void Init()
    {
        _uiRoot = GetComponentInParent<UIRoot_Lobby>();
        // Changing color only when the previous scene is InGameScene gives each return from a game
        // a new tint.
        if(MonoSingleton<ExtSceneManager>.Instance._previousScene.name == "InGameScene") {
            MonoSingleton<ColorManager>.Instance.ChangeColor();
        }
        _bgImage.color = MonoSingleton<ColorManager>.Instance.CurrentColor;
        RefreshUI();
        _uiCharacterPopup.gameObject.SetActive(false);
    }

    public void RefreshUI()
    {
        // Character
        CharacterData data = TableManager._characterTable.GetDataFromId(MonoSingleton<GameGlobal>.Instance._userInfo.selectedCharacterId);
        _characterAnimator.runtimeAnimatorController = Resources.Load("Character/" + data.imageName + "/PlayerObject") as RuntimeAnimatorController;
        _characterAnimator.Play("Idle");
        _characterImage.sprite2D = Resources.Load<Sprite>("Character/" + data.imageName + "/00_Active");
        _characterName.text = data.characterName;
        // Gold
        _uiGoldCount.text = MonoSingleton<GameGlobal>.Instance._userInfo.gold.ToString();
        // Button 
        _noAdsButton.SetActive(false);
        // The No Ads and achievement buttons are hidden here every time, whatever their state in
        // the scene.
        _achievementButton.SetActive(false);

        // Reposition lays out the grid again so the hidden buttons leave no gaps.
        _uiButtomGrid.Reposition();
    }

    public void OnClick_CheatGold()
    {
        
    }

    //============================================================
    public void OnClick_Character()
    {
        AudioController.Play("Btn_Common");
        _uiCharacterPopup.gameObject.SetActive(true);
        _uiCharacterPopup.Init();
    }

    public void OnClick_Settings()
    {
        // The popup refreshes its sound toggles in its own OnEnable.
        _uiRoot._uiSettingsPopup.gameObject.SetActive(true);
        AudioController.Play("Btn_Common");
        AndroidModel.AdShowFailed();
    }

    public void OnClick_Ranking()
    {
        AudioController.Play("Btn_Common");
        MonoSingleton<LoginManager>.Instance.ShowLeaderboardUI();
    }

    public void OnClick_Facebook()
    {
        AudioController.Play("Btn_Common");
        Application.OpenURL(@"https://www.facebook.com/ExampleStudio/");
    }

    public void OnClick_Review()
    {
        AudioController.Play("Btn_Common");
        Application.OpenURL(Constants.APP_URL_MARKET);
    }

    public void OnClick_Achievement()
    {
        AudioController.Play("Btn_Common");
        MonoSingleton<LoginManager>.Instance.ShowAchievementUI();
    }

    public void OnClick_NoAds()
    {
        AudioController.Play("Btn_Common");
        MonoSingleton<IAPManager>.Instance.BuyNoAds();
    }


}
