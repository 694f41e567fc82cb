/*
 * Result panel shown at the end of a round. Init restarts its animator, posts the score to the
 * leaderboard when it equals the best score, and chooses between a Continue offer and the reward
 * and restart buttons. The continue and restart paths both play "UI_Result_Restart" and differ
 * only in _isContinue, which Restart passes to InGameManager. The reward ad credits the round's
 * gold to the user.
 */
using UnityEngine;
using System.Collections;
using VoxelBusters.NativePlugins;

public class UI_Result : MonoBehaviour
{
    public Animator     _animator;
    public UILabel      _uiOwnedGold;
    public UILabel      _playScore;
    public UILabel      _bestScore;
    public UILabel      _playGold;
    public UIGrid       _uiButtomGrid;
    public GameObject   _noAdsButton;
    public GameObject   _facebookButton;
    public GameObject   _rewardButton_Active;
    public GameObject   _rewardButton_Disable;
    public GameObject   _rewardButton;
    public GameObject   _restartButton;
    public GameObject   _continue;

    private UIRoot_InGame   _uiRoot;

    /// <summary>
    /// Records whether the next restart continues the current run; it is handed to
    /// InGameManager.Restart.
    /// </summary>
    private bool        _isContinue;

    /// <summary>
    /// Set after a continue ad. Because it is not reset in Init, it survives to the next result and
    /// blocks a second continue offer.
    /// </summary>
    private bool        _isUsedContinue = false;

    //============================================================
    public void Init()
    {
        _isContinue = false;
        _uiRoot = GetComponentInParent<UIRoot_InGame>();

        _animator.enabled = true;
        // Rebind resets the animator so the result animation plays from its start each time.
        _animator.Rebind();
        _animator.Play("UI_Result");

        // Post Score
        if (MonoSingleton<GameGlobal>.Instance._userInfo.bestScore == MonoSingleton<InGameManager>.Instance.GetPlayScore()) {
            MonoSingleton<LoginManager>.Instance.SetLeaderboard(MonoSingleton<GameGlobal>.Instance._userInfo.bestScore);
        }

        // A gold value of 0 shows only the disabled button. A negative value would show neither
        // button.
        _rewardButton_Active.SetActive(MonoSingleton<InGameManager>.Instance.GetPlayGold() > 0);
        _rewardButton_Disable.SetActive(MonoSingleton<InGameManager>.Instance.GetPlayGold() == 0);

        // Continue
        if (!_isUsedContinue && MonoSingleton<InGameManager>.Instance.GetPlayScore() >= 5)
        {
            _continue.SetActive(true);
            _rewardButton.SetActive(false);
            _restartButton.SetActive(false);
        }
        else
        {
            _continue.SetActive(false);
            _rewardButton.SetActive(true);
            _restartButton.SetActive(true);
            _isUsedContinue = false;
        }

        RefreshUI();
    }

    public void RefreshUI()
    {
        _playScore.text = MonoSingleton<InGameManager>.Instance.GetPlayScore().ToString();
        _playGold.text = MonoSingleton<InGameManager>.Instance.GetPlayGold().ToString();
        _uiOwnedGold.text = MonoSingleton<GameGlobal>.Instance._userInfo.gold.ToString();
        _bestScore.text = MonoSingleton<GameGlobal>.Instance._userInfo.bestScore.ToString();

        _noAdsButton.SetActive(false);
        _facebookButton.SetActive(false);

        // Reposition closes the gaps left by the buttons hidden above.
        _uiButtomGrid.Reposition();
    }

    public void Restart()
    {
        MonoSingleton<InGameManager>.Instance.Restart(_isContinue);
    }

    public void OnFinished_Continue(bool success)
    {
        // The success flag is only logged; the continue goes ahead in either case.
        Debug.Log("OnFinished_Continue() " + success);
        _isContinue = true;
        _isUsedContinue = true;
        StartCoroutine(DelayedContinue());
    }

    IEnumerator DelayedContinue()
    {
        yield return new WaitForSeconds(0.1f);
        // The restart animation is played after a 0.1 second delay.
        _animator.Play("UI_Result_Restart");
    }

    private void OnFinished_Sharing(eShareResult _result)
    {
        Debug.Log("OnFinished_Sharing");
    }

    //============================================================
    public void OnClick_Continue()
    {
        // The guard blocks a second ad once the continue has been used.
        if (_isUsedContinue)
        {
            return;
        }
        AudioController.Play("Btn_Common");
        MonoSingleton<UnityAdsManager>.Instance.ShowRewardAd(OnFinished_Continue);
    }

    public void OnClick_NoThanks()
    {
        AudioController.Play("Btn_Common");
        _continue.SetActive(false);
        _rewardButton.SetActive(true);
        _restartButton.SetActive(true);
        // Matches the layout of the else branch in Init.
        _isUsedContinue = false;
    }

    public void OnClick_Review()
    {
        AudioController.Play("Btn_Common");
        Application.OpenURL(Constants.APP_URL_MARKET);
    }

    public void OnClick_Reward()
    {
        AudioController.Play("Btn_Common");
        MonoSingleton<UnityAdsManager>.Instance.ShowRewardAd(OnFinished_RewardAds);
    }

    public void OnFinished_RewardAds(bool success)
    {
        Debug.Log("OnFinished_RewardAds() " + success);
        // The success flag is only logged; the round's gold is added and saved in either case.
        MonoSingleton<GameGlobal>.Instance._userInfo.gold += MonoSingleton<InGameManager>.Instance.GetPlayGold();
        MonoSingleton<GameGlobal>.Instance.SaveUserInfo();
        _rewardButton_Active.SetActive(false);
        _rewardButton_Disable.SetActive(true);
        // Invoke looks RefreshUI up by name, so renaming that method would break this refresh.
        Invoke("RefreshUI", 0.1f);
    }

    public void OnClick_Share()
    {
        AudioController.Play("Btn_Common");
        Debug.Log("OnClick_Share");
        ShareSheet _shareSheet    = new ShareSheet();

        _shareSheet.Text = Constants.APP_URL_MARKET;
        // An empty exclusion list leaves every share option available.
        _shareSheet.ExcludedShareOptions    = new eShareOptions[]{};

        // The share popover is anchored at the last touch position.
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(_shareSheet, OnFinished_Sharing);

    }

    public void OnClick_Restart()
    {
        AudioController.Play("Btn_Common");
        // Clearing the flag makes the restart start a new run rather than continue.
        _isContinue = false;
        _animator.Play("UI_Result_Restart");
    }

    public void OnClick_Home()
    {
        AudioController.Play("Btn_Common");
        // The round data is reset before the scene changes to the lobby.
        MonoSingleton<InGameManager>.Instance.ResetData();
        _uiRoot.GotoLobbyScene();
    }

    public void OnClick_Ranking()
    {
        AudioController.Play("Btn_Common");
        MonoSingleton<LoginManager>.Instance.ShowLeaderboardUI();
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

    public void OnClick_Facebook()
    {
        AudioController.Play("Btn_Common");
        Application.OpenURL(@"https://www.facebook.com/ExampleStudio/");
    }
}
