/*
 * Wraps ad display. Initialize starts Unity Ads when the platform supports it, and interstitials
 * are shown directly through Advertisement. Rewarded ads are requested from the Android side,
 * whose string result returns through OnRewardAdResult. The stored reward callback is invoked
 * once, with true for Finished or false for Skipped, and then cleared; Failed shows an alert and
 * leaves it set.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAdsManager : MonoSingleton<UnityAdsManager>
{
    private string _gameId = "YOUR_UNITY_ADS_GAME_ID";

    public string placementId_Reward = "rewardedVideo";
    public string placementId_Interstitial = "nterstitial";

    public delegate void RewardAdCallback(bool success);
    public RewardAdCallback _rewardAdCallback;
    
    /// <summary>
    /// Static copy of the latest reward callback, set alongside the instance field;
    /// HandleShowResult does not clear it.
    /// </summary>
    public static RewardAdCallback rewardedCompletedCallback;

    public void Initialize()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(_gameId, true);
        }
    }

    public void ShowInterstitialAd()
    {
        Advertisement.Show(placementId_Interstitial);
    }

    public void ShowRewardAd(RewardAdCallback rewardAdCallback)
    {
        // Replaces any earlier pending callback, so only the latest request is answered.
        _rewardAdCallback = rewardAdCallback;
        rewardedCompletedCallback = rewardAdCallback;
        AndroidModel.AdShowReward("unity");
    }

    /// <summary>
    /// The Android side answers AdShowReward here by UnitySendMessage with "Finished", "Skipped" or "Failed".
    /// </summary>
    void OnRewardAdResult(string result)
    {
        // Enum.Parse is case-sensitive here and throws for a string that names no ShowResult
        // member.
        HandleShowResult((ShowResult)System.Enum.Parse(typeof(ShowResult), result));
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            
            if (_rewardAdCallback != null)
            {
                _rewardAdCallback(true); 
                // Cleared after use, so a repeated result cannot reward twice.
                _rewardAdCallback = null;
            }
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            
            if (_rewardAdCallback != null)
            {
                _rewardAdCallback(false); 
                _rewardAdCallback = null;
            }
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            // The callback is kept on failure, so a later Finished or Skipped result still fires
            // it.
            UI_Dialog.CreateAlert("Failed to load ad. Please try again in a few minutes.");
        }
    }
}
