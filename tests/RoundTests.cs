using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// A round played to the score, then left to the rising zone until the result shows.
    /// </summary>
    private static Session GameOverAt(int score, out string log)
    {
        var game = new Session();
        game.ToLobby();
        // The returned log covers the round start, the play and the wait; the check makes each
        // caller start from the result screen.
        log = game.ToRound() + game.PlayTo(score) + game.Run("wait 6");
        Assert.Contains("OnFinished_GameOver", log);
        return game;
    }

    [Fact]
    public void J7_TheLoadingSceneFadesBetweenLobbyAndRoundBothWays()
    {
        var game = new Session();
        game.ToLobby();
        // Group 1 holds the lobby's background colour, kept to check that a different colour is
        // shown on the return.
        string colour = Regex.Match(game.Run("show"), "BG color=(#\\w+)").Groups[1].Value;
        // 0.7 seconds after Start the loading and round scenes are both loaded, the lobby is
        // unloaded and the loading view is fading in.
        string toRound = game.Run("click Btn_Start", "wait 0.7", "show");
        Assert.Contains("scenes: LoadingScene, InGameScene", toRound);
        Assert.Contains("UnLoadScene : LobbyScene", toRound);
        Assert.Contains("UI_Loading_Default anim=UI_Loading_Default_FadeIn", toRound);
        // Two more seconds end the transition; the newline makes the scenes list exactly
        // InGameScene.
        string settled = game.Run("wait 2", "show");
        Assert.Contains("[Audio] Transition_Out", settled);
        Assert.Contains("scenes: InGameScene\n", settled);
        Assert.Equal(SCENE_TYPE.InGameScene, ExtSceneManager.Instance.CurrentSceneType);

        // Left alone, the round starts and ends in game over, which brings up the result with its
        // Home button.
        game.Run("wait 2", "wait 6");
        string home = game.Run("click Btn_Home", "wait 3", "show");
        Assert.Contains("UnLoadScene : InGameScene", home);
        Assert.Contains("scenes: LobbyScene\n", home);
        Assert.DoesNotContain("BG color=" + colour, home);
    }

    [Fact]
    public void J7_TheLoadingSceneStartedWithoutAPreviousSceneActivatesTheRound()
    {
        var game = new Session();
        // Loading the loading scene straight away, with no scene before it, still activates the
        // round without a SetActiveScene error.
        SceneManager.LoadScene(SCENE_TYPE.LoadingScene.ToString());
        string log = game.Run("wait 4", "show");
        Assert.DoesNotContain("SetActiveScene failed", log);
        Assert.Contains("scenes: InGameScene\n", log);
        Assert.Equal(SCENE_TYPE.InGameScene, ExtSceneManager.Instance.CurrentSceneType);
    }

    [Fact]
    public void J8_ARoundScoresCollectsCoinsSpeedsUpAndEndsInTheResult()
    {
        var game = new Session();
        game.ToLobby();
        string start = game.ToRound();
        Assert.Contains("[Audio] ReadyGo", start);
        Assert.Contains("SetInGameState : Playing", start);

        string play = game.PlayTo(10);
        string screen = game.Run("show");
        Assert.Contains("UI_PlayScore \"10\"", screen);
        // By score 10 only the first two trap prefabs have appeared; Distinct and OrderBy give
        // each clone name once, sorted.
        Assert.Equal(new[] { "Trap_01(Clone)", "Trap_02(Clone)" }, Regex.Matches(screen, "Trap_\\d+\\(Clone\\)").Select(m => m.Value).Distinct().OrderBy(n => n));
        // At score 10 the time scale has risen to 1.04, compared to three decimals.
        Assert.Equal(1.04f, Time.timeScale, 3);
        Assert.Contains("[Audio] Coin", play);
        Assert.Contains("SetAchievement : ACH_SCORE_10", play);
        UserInfo saved = Custom.Utils.LoadData<UserInfo>("UserInfo.json");
        Assert.Equal(10, saved.bestScore);
        // The round's gold is already added to the starting 250 and saved before game over.
        Assert.Equal(250 + InGameManager.Instance.GetPlayGold(), saved.gold);

        string over = game.Run("wait 6", "show");
        Assert.Contains("SetInGameState : GameOver", over);
        Assert.Contains("Player anim=Die", over);
        Assert.Contains("PlayScore \"10\"", over);
        // The result tries an interstitial, and the Android side logs a failed show.
        Assert.Contains("[Android] com.example.jump.AndroidModel.AdShowFailed()", over);
    }

    [Fact]
    public void J9_ContinueThroughTheRewardAdKeepsTheScoreOnceARun()
    {
        // A score of 6 reaches the five needed, so Continue is offered.
        Session game = GameOverAt(6, out string log);
        Assert.Contains("Btn_Continue", game.Run("show"));
        // After the reward ad the round resumes in play and keeps the score of 6.
        string resumed = game.Run("click Btn_Continue", "wait 4.5", "show");
        Assert.Contains("[Android] com.example.jump.AndroidModel.AdShowReward(unity)", resumed);
        Assert.Contains("OnFinished_Continue() True", resumed);
        Assert.Contains("SetInGameState : Playing", resumed);
        Assert.Contains("UI_PlayScore \"6\"", resumed);

        // A second game over in the same run offers only Restart.
        string second = game.Run("wait 8", "show");
        Assert.Contains("OnFinished_GameOver", second);
        Assert.DoesNotContain("Btn_Continue", second);
        Assert.Contains("Btn_Restart", second);
    }

    [Fact]
    public void J9_ResultButtons()
    {
        Session game = GameOverAt(7, out string log);
        Assert.Contains("Btn_Restart", game.Run("click Btn_NoThanks", "show"));
        // Gold and round gold are read before the reward so the check can expect exactly one
        // addition.
        int gold = GameGlobal.Instance._userInfo.gold;
        int roundGold = InGameManager.Instance.GetPlayGold();
        Assert.True(roundGold > 0);
        Assert.Contains("OnFinished_RewardAds() True", game.Run("click Btn_Reward", "wait 0.2"));
        Assert.Equal(gold + roundGold, Custom.Utils.LoadData<UserInfo>("UserInfo.json").gold);
        // The newline matches the button's name as a whole line, so the button is gone once used.
        Assert.DoesNotContain("Btn_Reward\n", game.Run("show"));

        // The leaderboard call posts the round's score of 7.
        Assert.Contains("[Social] leaderboard: YOUR_LEADERBOARD_ID 7", game.Run("click Btn_Ranking"));
        string share = game.Run("click Btn_Share");
        Assert.Contains("[Share] " + Constants.APP_URL_MARKET, share);
        Assert.Contains("OnFinished_Sharing", share);
        Assert.Contains("[OpenURL] " + Constants.APP_URL_MARKET, game.Run("click Btn_Review"));
        // The result hides its Facebook button; its handler is what the button would call.
        Object.FindObjectOfType<UI_Result>().OnClick_Facebook();
        Assert.Contains("[OpenURL] https://www.facebook.com/ExampleStudio/", game.Log);

        // Restart begins a new round from score 0.
        string restarted = game.Run("click Btn_Restart", "wait 4.5", "show");
        Assert.Contains("SetInGameState : Playing", restarted);
        Assert.Contains("UI_PlayScore \"0\"", restarted);
    }

    [Fact]
    public void ContinueIsOfferedOnlyFromScoreFive()
    {
        // A score of 4 is below five, so only Restart is offered.
        Session game = GameOverAt(4, out string log);
        string screen = game.Run("show");
        Assert.DoesNotContain("Btn_Continue", screen);
        Assert.Contains("Btn_Restart", screen);
    }

    [Fact]
    public void SkippedRewardStillContinuesAndFailedRewardAlerts()
    {
        Session game = GameOverAt(5, out string log);
        // A failed reward shows the alert and does not continue.
        AndroidSide.RewardResult = "Failed";
        string failed = game.Run("click Btn_Continue", "wait 0.2", "show");
        Assert.Contains("Error: Video failed to show", failed);
        Assert.Contains("Message \"Failed to load ad. Please try again in a few minutes.\"", failed);
        Assert.DoesNotContain("OnFinished_Continue", failed);

        AndroidSide.RewardResult = "Skipped";
        // OK closes the failure alert first; a skipped reward still continues, reporting False.
        string skipped = game.Run("click Btn_AlertOK", "click Btn_Continue", "wait 0.2");
        Assert.Contains("Warning: Video was skipped", skipped);
        Assert.Contains("OnFinished_Continue() False", skipped);
    }

    [Fact]
    public void EveryThirdResultShowsTheVideoAd()
    {
        // The first result plus two restarts, each left 12 seconds to reach game over, gives three
        // results.
        Session game = GameOverAt(1, out string log);
        for (int i = 0; i < 2; i++)
        {
            log += game.Run("click Btn_Restart", "wait 12");
        }
        // Count - 1 equal to 2 means the log holds three AdShowFailed() entries, alongside the
        // video ad call.
        Assert.Equal(2, Regex.Matches(log, "AdShowFailed\\(\\)").Count - 1);
        Assert.Contains("AdShowVideoAd()", log);
    }

    [Fact]
    public void J10_EscapeInTheRoundOnlyOnceItPlays()
    {
        var game = new Session();
        game.ToLobby();
        // Three seconds after Start the round is not yet playing, so Escape does nothing; 1.5
        // seconds later it plays and Escape opens the popup.
        Assert.DoesNotContain("UI_ExitPopup", game.Run("click Btn_Start", "wait 3", "key Escape", "show"));
        Assert.Contains("UI_ExitPopup(Clone)", game.Run("wait 1.5", "key Escape", "show"));
        Assert.DoesNotContain("UI_ExitPopup", game.Run("click Btn_ExitClose", "show"));
    }
}
