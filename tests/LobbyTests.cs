/*
 * Drives the whole game through a Session, which boots it, takes text commands such as click,
 * wait, key and show, and returns the log text those commands produced; the tests then check the
 * lobby's flows against that text. They share state through singletons such as GameGlobal.Instance
 * and through the UserInfo.json save, which they read back with Custom.Utils.LoadData. A Session
 * built with fresh: false stands for a restart, and the tests expect it to find what the earlier
 * Session saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Run takes its commands as an array, so this builds count copies of the box tap to pass in
    /// one call.
    /// </summary>
    private static string[] Taps(int count)
    {
        return Enumerable.Repeat("click Btn_TapBox", count).ToArray();
    }

    [Fact]
    public void J1_IntroInitializesFadesTheLogoAndOpensTheLobby()
    {
        var game = new Session();
        Assert.Contains("[Android] com.example.jump.AndroidModel.InitAndroidCustomAPI()", game.Log);
        Assert.Contains("UI_Logo anim=UI_Logo_FadeIn", game.Run("show"));
        // The 3.5 seconds cover the logo fading in and out and the lobby load; the trailing
        // newline in the last check matches IntroScene only at the end of a line, as the last name
        // in the scenes list.
        string log = game.Run("wait 3.5", "show");
        Assert.Contains("[Audio] IntroLogo_in", log);
        Assert.Contains("[Audio] IntroLogo_out", log);
        Assert.Contains("scenes: LobbyScene", log);
        Assert.DoesNotContain("IntroScene\n", log);
    }

    [Fact]
    public void J2_LobbyShowsColourCharacterGoldMusicAndSignsIn()
    {
        var game = new Session();
        string log = game.ToLobby() + game.Run("show");
        ColorManager colors = MonoSingleton<ColorManager>.Instance;
        // The expected colour is read from ColorManager's current index, so the test holds
        // whichever colour the lobby picked.
        Assert.Contains("BG color=#" + colors._colors[colors._currentColorIndex], log);
        Assert.Contains("CharacterName \"Bunny\"", log);
        Assert.Contains("GoldCount \"250\"", log);
        Assert.Contains("[Audio] Lobby (BGM volume 1)", log);
        Assert.Contains("Login Success", log);
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void J3_CharacterPopupListsTheTableAndSelectsOnlyOwnedOnes()
    {
        var game = new Session();
        game.ToLobby();
        string popup = game.Run("click Btn_Character", "show");
        // Splitting on a text gives one more piece than it occurs, so 17 means 17 locked entries
        // shown as "???".
        Assert.Equal(17, popup.Split("Name \"???\"").Length - 1);
        Assert.Contains("Name \"Bunny\"", popup);

        // Character 3 is not owned in a fresh save, so clicking it shows the disabled state and
        // the selection stays at 1.
        string notOwned = game.Run("click 3", "show");
        Assert.Contains("CharacterDisable", notOwned);
        Assert.Equal(1, GameGlobal.Instance._userInfo.selectedCharacterId);

        // Once 3 is owned, the same click selects it and writes the selection into UserInfo.json,
        // and closing the popup shows its sprite.
        GameGlobal.Instance.AddCharacter(3);
        game.Run("click 3");
        Assert.Equal(3, Custom.Utils.LoadData<UserInfo>("UserInfo.json").selectedCharacterId);
        Assert.Contains("CharacterImage sprite=Character/CH_03/00_Active", game.Run("click Btn_CharacterClose", "show"));
    }

    [Fact]
    public void J4_BuyingACharacterOpensTheBoxOnTheNinthTap()
    {
        var game = new Session();
        game.ToLobby();
        // Character 2 is bought from the popup; the 1.2 second wait lets the purchase view settle
        // before any tap is counted.
        game.Run("click Btn_Character", "click 2", "click Btn_Purchase", "wait 1.2");
        // Eight taps leave the box shut and the ninth opens it, so the box needs exactly nine
        // taps.
        Assert.DoesNotContain("RandomBox_Open", game.Run(Taps(8)));
        string opened = game.Run(Taps(1));
        Assert.Contains("[Audio] RandomBox_Open", opened);
        Assert.Contains("SetAchievement : ACH_CHARACTERCOLLECTION_1", opened);
        // The starting 250 gold less the 200 price leaves 50; the two seconds let the new
        // character effect appear.
        string after = game.Run("wait 2", "show");
        Assert.Contains("OwnedGold \"50\"", after);
        Assert.Contains("FX_NewCharacter(Clone)", after);

        UserInfo saved = Custom.Utils.LoadData<UserInfo>("UserInfo.json");
        // The save keeps owned characters in the order bought and selects the new one.
        Assert.Equal(new[] { 1, 2 }, saved.ownedCharacterList);
        Assert.Equal(50, saved.gold);
        Assert.Equal(2, saved.selectedCharacterId);
    }

    [Fact]
    public void J4_UnderTwoHundredGoldAnAlertInsteadOfTheBox()
    {
        var game = new Session();
        game.ToLobby();
        // 199 is one below the 200 price, so Purchase shows the not-enough-gold alert instead of
        // the box view.
        GameGlobal.Instance._userInfo.gold = 199;
        string log = game.Run("click Btn_Character", "click 2", "click Btn_Purchase", "show");
        Assert.Contains("Message \"金币不足够!\"", log);
        Assert.DoesNotContain("UI_PurchaseCharacter(Clone)", log);
    }

    [Fact]
    public void J5_SettingsTogglesPersistAndSetTheVolumes()
    {
        var game = new Session();
        game.ToLobby();
        // The button sound still plays at SFX volume 1 while BGM is switched off; after SFX is
        // switched off the next button sound plays at volume 0.
        Assert.Contains("[Audio] Btn_Common (SFX volume 1)", game.Run("click Btn_Settings", "click Btn_BGM_On"));
        Assert.Contains("[Audio] Btn_Common (SFX volume 0)", game.Run("click Btn_SFX_On"));
        // Restore reports the platform as unsupported; the OK click closes that alert before the
        // next button.
        Assert.Contains("Message \"Not supported on this platform.\"", game.Run("click Btn_Restore", "show"));
        Assert.Contains("[OpenURL] http://studio.example/", game.Run("click Btn_AlertOK", "click Btn_OtherGames"));
        Assert.DoesNotContain("UI_SettingsPopup", game.Run("click Btn_SettingsClose", "show"));

        // The restart reads the saved toggles: lobby music at volume 0, both Off buttons shown,
        // and switching SFX back on plays the click at volume 1.
        var restarted = new Session(fresh: false);
        string log = restarted.ToLobby() + restarted.Run("click Btn_Settings", "show");
        Assert.Contains("[Audio] Lobby (BGM volume 0)", log);
        Assert.Contains("Btn_BGM_Off", log);
        Assert.Contains("Btn_SFX_Off", log);
        Assert.Contains("[Audio] Btn_Common (SFX volume 1)", restarted.Run("click Btn_SFX_Off"));
    }

    [Fact]
    public void J6_LobbyButtonsReachTheirServices()
    {
        var game = new Session();
        game.ToLobby();
        // An achievement set before the view is opened is listed at 100%.
        LoginManager.Instance.SetAchievement("ACH_TEST");
        Assert.Contains("[Social] leaderboard:", game.Run("click Btn_Ranking"));
        Assert.Contains("[Social] achievements: ACH_TEST 100%", game.Run("click Btn_Settings", "click Btn_SettingsAchievement", "click Btn_SettingsClose"));
        Assert.Contains("[OpenURL] https://www.facebook.com/ExampleStudio/", game.Run("click Btn_Facebook"));
        Assert.Contains("[OpenURL] " + Constants.APP_URL_MARKET, game.Run("click Btn_Review"));

        // The lobby hides its no-ads button; its handler is what the button would call.
        Object.FindObjectOfType<UI_Lobby>().OnClick_NoAds();
        // The store does not pay here, so the purchase fails and the no-ads flag stays 0.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'noads'", game.Log);
        Assert.Equal(0, GameGlobal.Instance._userInfo.ownedNoAds);
    }

    [Fact]
    public void J10_EscapeOpensOneExitPopupThatClosesOrQuits()
    {
        var game = new Session();
        game.ToLobby();
        // Two Escapes in a row still make one popup: Skip(1) drops the text before the first
        // match, leaving one piece per popup.
        string popup = game.Run("key Escape", "key Escape", "show");
        Assert.Single(popup.Split("UI_ExitPopup(Clone)").Skip(1));
        Assert.DoesNotContain("UI_ExitPopup", game.Run("click Btn_ExitClose", "show"));
        // Exit ends the game through Application.Quit, which the host records in Quit.
        Assert.Contains("[Application.Quit]", game.Run("key Escape", "click Btn_Exit"));
        Assert.True(game.Host.Quit);
    }

    [Fact]
    public void J17_J18_RateMyAppAsksItsDelegateAndFacebookActivates()
    {
        var game = new Session();
        Assert.Contains("[Facebook] ActivateApp", game.Log);
        string log = game.ToLobby();
        // The expected text is not the stub's default message, so this checks both that the game
        // sets its own message and that the delegate is asked exactly once.
        Assert.Single(log.Split("[RateMyApp] My own localised message").Skip(1));
    }

    [Fact]
    public void J12_TheSaveSurvivesARestart()
    {
        var game = new Session();
        game.ToLobby();
        game.Run("click Btn_Character", "click 2", "click Btn_Purchase", "wait 1.2");
        // Nine taps open the box for character 2 and the two-second wait lets the purchase finish,
        // as in the purchase test above.
        game.Run(Taps(9));
        game.Run("wait 2");

        var restarted = new Session(fresh: false);
        string lobby = restarted.ToLobby() + restarted.Run("show");
        Assert.Contains("GoldCount \"50\"", lobby);
        // After the restart the lobby shows the 50 gold left and Kitty, the character bought
        // before.
        Assert.Contains("CharacterName \"Kitty\"", lobby);
    }
}
