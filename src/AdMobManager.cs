using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps the banner shown from the start, and one interstitial loaded for leaving play.
/// </summary>
public class AdMobManager : SingletonMonoBehaviour<AdMobManager>
{
    public string _bannerUnitId = "ca-app-pub-0000000000000000/0000000001";
    public string _interstitialUnitId = "ca-app-pub-0000000000000000/0000000002";

    public BannerView _bannerView;
    InterstitialAd _interstitial;
    Action _onClosed;

    void Start()
    {
        _bannerView = new BannerView(_bannerUnitId, AdSize.Banner, AdPosition.Bottom);
        _bannerView.LoadAd(new AdRequest.Builder().Build());
        _bannerView.Show();
        loadInterstitial();
    }

    void loadInterstitial()
    {
        _interstitial = new InterstitialAd(_interstitialUnitId);
        _interstitial.OnAdClosed += (sender, e) =>
        {
            // A closed interstitial is used up, so the next one is loaded at once.
            var onClosed = _onClosed;
            _onClosed = null;
            loadInterstitial();
            onClosed?.Invoke();
        };
        _interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Shows the loaded interstitial; onClosed runs when it closes, or at once when none is ready.
    /// </summary>
    public static void DisplayInterstitial(Action onClosed)
    {
        var ins = Ins;
        if (ins == null || ins._interstitial == null || !ins._interstitial.IsLoaded())
        {
            onClosed?.Invoke();
            return;
        }
        ins._onClosed = onClosed;
        ins._interstitial.Show();
    }
}
