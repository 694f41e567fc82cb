using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Owns the banner, interstitial and rewarded video ads; Initialize must run before any Show or
/// Request call, since those use the ad objects it creates.
/// </summary>
public class AdMobManager : MonoSingleton<AdMobManager>
{
	private const string _appId = "YOUR_ADMOB_APP_ID";
	private const string _bannerId = "YOUR_BANNER_AD_UNIT_ID";
	private const string _interstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private const string _rewardId = "YOUR_REWARD_AD_UNIT_ID";

	private BannerView _bannerView;
	private InterstitialAd _interstitialAd;
	private RewardBasedVideoAd _rewardAd;

	public delegate void RewardAdCallback(bool success);
	public RewardAdCallback _rewardAdCallback;

	private bool _isRewardSuccess;

	public void Initialize ()
	{
		MobileAds.Initialize(_appId);

		// Initialize Interstitial Ad
		this._interstitialAd = new InterstitialAd(_interstitialId);
		// Called when an ad request has successfully loaded.
		this._interstitialAd.OnAdLoaded += this.HandleOnInterstitialAdLoaded;
		// Called when an ad request failed to load.
		this._interstitialAd.OnAdFailedToLoad += this.HandleOnInterstitialAdFailedToLoad;
		// Called when an ad is shown.
		this._interstitialAd.OnAdOpening += this.HandleInterstitialOnAdOpened;
		// Called when the ad is closed.
		this._interstitialAd.OnAdClosed += this.HandleInterstitialOnAdClosed;
		// Called when the ad click caused the user to leave the application.
		this._interstitialAd.OnAdLeavingApplication += this.HandleInterstitialOnAdLeavingApplication;
		// The first interstitial is requested right away so one can be ready by the first
		// ShowInterstitialAd call.
		RequestInterstitialAd();

		// Initialize Reward Video Ad
		this._rewardAd = RewardBasedVideoAd.Instance;
		// Called when an ad request has successfully loaded.
		this._rewardAd.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		this._rewardAd.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		this._rewardAd.OnAdOpening += this.HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		this._rewardAd.OnAdStarted += this.HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		this._rewardAd.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		this._rewardAd.OnAdClosed += this.HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		this._rewardAd.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
		RequestRewardAd();

		// The banner is only created when the user does not own ad removal, so ShowBannerAd and
		// HideBannerAd would hit a null banner for those users.
		if (MonoSingleton<GameGlobal>.Instance._userInfo.ownedNoAds == 0)
		{
			// Initialize Banner Ad
			RequestBannerAd();
			ShowBannerAd();
		}
	}

	#region Request

	/// <summary>
	/// Each call creates a new BannerView and overwrites the field without destroying the previous
	/// one.
	/// </summary>
	public void RequestBannerAd()
	{
		// Create a smart banner at the bottom of the screen.
		this._bannerView = new BannerView(_bannerId, AdSize.SmartBanner, AdPosition.Bottom);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the banner with the request.
		this._bannerView.LoadAd(request);

	}

	private void RequestInterstitialAd()
	{
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the interstitial with the request.
		this._interstitialAd.LoadAd(request);
	}

	private void RequestRewardAd()
	{
		MonoBehaviour.print("RequestRewardAd()");
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Rewarded video takes its ad unit id per request, unlike the interstitial which binds it
		// at construction.
		this._rewardAd.LoadAd(request, _rewardId);
	}

	#endregion

	#region Show/Hide

	public void ShowBannerAd ()
	{
		this._bannerView.Show();
	}

	public void HideBannerAd ()
	{
		this._bannerView.Hide();
	}

	/// <summary>
	/// When no ad is loaded yet, nothing is shown this time; a new load is started for the next
	/// call instead.
	/// </summary>
	public void ShowInterstitialAd ()
	{
		if(this._interstitialAd.IsLoaded())
		{
			this._interstitialAd.Show();
		}
		else
		{
			RequestInterstitialAd();
		}
	}

	/// <summary>
	/// The callback is stored even when no ad is loaded, so a later load failure can alert the user
	/// about this attempt.
	/// </summary>
	public void ShowRewardAd (RewardAdCallback rewardAdCallback)
	{
		_rewardAdCallback = rewardAdCallback;

		if(this._rewardAd.IsLoaded())
		{
			this._rewardAd.Show();
		}
		else
		{
			RequestRewardAd();
		}
	}

	#endregion

	#region Callbacks

	// Ad Event Handlers

	public void HandleOnInterstitialAdLoaded (object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received");
	}
	
	public void HandleOnInterstitialAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleInterstitialOnAdOpened (object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}

	public void HandleInterstitialOnAdClosed (object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
		// An interstitial is single use: after closing it is destroyed, and a new one with the same
		// handlers requests the next ad.
		this._interstitialAd.Destroy();
		this._interstitialAd = new InterstitialAd(_interstitialId);
		this._interstitialAd.OnAdLoaded += this.HandleOnInterstitialAdLoaded;
		this._interstitialAd.OnAdFailedToLoad += this.HandleOnInterstitialAdFailedToLoad;
		this._interstitialAd.OnAdOpening += this.HandleInterstitialOnAdOpened;
		this._interstitialAd.OnAdClosed += this.HandleInterstitialOnAdClosed;
		this._interstitialAd.OnAdLeavingApplication += this.HandleInterstitialOnAdLeavingApplication;
		RequestInterstitialAd();
	}

	public void HandleInterstitialOnAdLeavingApplication (object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeavingApplication event received");
	}


	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleRewardBasedVideoFailedToLoad event received with message: "
			+ args.Message);

		// The alert only appears while a caller is waiting for a reward; background preloads fail
		// silently.
		if(this._rewardAdCallback != null)
		{
			// Failed to load, Let user know
			UI_Dialog.CreateAlert("Failed to load ad. Please try again in a few minutes.");
		}
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");

		// The reward is granted on close, not on the rewarded event, so the caller resumes only
		// after the video is dismissed.
		if(this._isRewardSuccess)
		{
			this._rewardAdCallback(true);
		}

		// Clearing both here stops a stale reward or callback from carrying over into the next
		// video.
		this._isRewardSuccess = false;
		this._rewardAdCallback = null;

		RequestRewardAd();
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print(
			"HandleRewardBasedVideoRewarded event received for "
			+ amount.ToString() + " " + type);

		// Only records the reward; the callback fires later in HandleRewardBasedVideoClosed.
		this._isRewardSuccess = true;
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}

	#endregion

}
