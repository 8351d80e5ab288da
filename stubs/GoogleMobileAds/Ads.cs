// Stand-in for Google Mobile Ads: a plain ad service with no network. A load succeeds at once for
// any unit id (an empty one fails), and a shown ad plays through: started, rewarded, closed. The
// listeners hear of each event on the next frame.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();   // 320x50
        AdSize() { }
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>A banner: visible once loaded until hidden or destroyed.</summary>
    public class BannerView
    {
        readonly string adUnitId;
        bool loaded, shown = true, destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public bool IsVisible => loaded && shown && !destroyed;
        public void LoadAd(AdRequest request) => loaded = !destroyed && !string.IsNullOrEmpty(adUnitId);
        public void Show() => shown = true;
        public void Hide() => shown = false;
        public void Destroy() => destroyed = true;
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, destroyed;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = !destroyed && !string.IsNullOrEmpty(adUnitId);
        public bool IsLoaded() => loaded && !destroyed;

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Common.MobileAdsEventExecutor.Raise(OnAdClosed, this, EventArgs.Empty);
        }

        public void Destroy() => destroyed = true;
    }

    /// <summary>The one rewarded video service.</summary>
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded) Common.MobileAdsEventExecutor.Raise(OnAdLoaded, this, EventArgs.Empty);
            else Common.MobileAdsEventExecutor.Raise(OnAdFailedToLoad, this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Common.MobileAdsEventExecutor.Raise(OnAdStarted, this, EventArgs.Empty);
            Common.MobileAdsEventExecutor.Raise(OnAdRewarded, this, new Reward { Type = "reward", Amount = 1 });
            Common.MobileAdsEventExecutor.Raise(OnAdClosed, this, EventArgs.Empty);
        }
    }
}

namespace GoogleMobileAds.Common
{
    /// <summary>Hands the ad events to the game's listeners on the next frame, as the service does.</summary>
    public static class MobileAdsEventExecutor
    {
        static readonly System.Collections.Generic.List<Action> queue = new System.Collections.Generic.List<Action>();

#pragma warning disable CA2255 // the stand-in subscribes when the assembly loads
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init() => UnityEngine.Engine.BeforeUpdate += Run;
#pragma warning restore CA2255

        // Listeners that belong to destroyed objects (a scene loaded since) are skipped.
        internal static void Raise<T>(EventHandler<T> handler, object sender, T args)
        {
            if (handler == null) return;
            queue.Add(() =>
            {
                foreach (EventHandler<T> h in handler.GetInvocationList())
                    if (!(h.Target is UnityEngine.Object o) || o != null) h(sender, args);
            });
        }

        // Events raised while these run (a loaded ad shown) come on the frame after.
        static void Run()
        {
            var now = queue.ToArray();
            queue.Clear();
            foreach (var a in now) a();
        }
    }
}
