// Stand-in for the ad services (Google Mobile Ads and Unity Ads): no ad is fetched or shown.
// Loads succeed, and a destroyed ad loads nothing again; Show opens, then closes; a rewarded
// video rewards before it closes; the banner prints when it is shown or hidden.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request) { }
        public void Show() { UnityEngine.Debug.Log("[Ads] banner shown"); }
        public void Hide() { UnityEngine.Debug.Log("[Ads] banner hidden"); }
    }

    /// <summary>
    /// What the full-screen ads share: a load that succeeds, and a show that opens, then closes.
    /// </summary>
    public abstract class FullScreenAd
    {
        private bool _loaded;
        private bool _destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected void Load()
        {
            // A destroyed ad is spent: it loads nothing again.
            if (_destroyed)
            {
                return;
            }
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return _loaded; }

        public void Show()
        {
            _loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            WhileOpen();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void WhileOpen() { }

        public void Destroy()
        {
            _loaded = false;
            _destroyed = true;
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { Load(); }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        private static RewardBasedVideoAd _instance;

        public static RewardBasedVideoAd Instance { get { return _instance ?? (_instance = new RewardBasedVideoAd()); } }

        internal static void Clear() { _instance = null; }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(); }

        protected override void WhileOpen()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode) { }

        public static void Show(string placementId)
        {
            Debug.Log("[Ads] Unity Ads shown and closed: " + placementId);
        }
    }
}
