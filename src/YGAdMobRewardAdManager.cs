/*
 * Shows a rewarded video ad and runs a caller's callback when the reward is granted. LoadStart
 * stores the callback and starts a load, and a successful load shows the ad at once. The SDK event
 * handlers keep IsActive true from the request until the ad fails, closes or leaves the app.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using System;

public class YGAdMobRewardAdManager : SingletonMonoBehaviour<YGAdMobRewardAdManager>
{
	public string IosUnitId;
	public string AndroidUnitId = "ca-app-pub-0000000000000000/0000000000";

	private RewardBasedVideoAd m_RewardBasedVideo;

	protected string m_UnitId;

	//視聴完了時メソッド格納用（仮）
	private System.Action m_onComp;

	private void Start()
	{
		_Initialize();
	}

	private void _Initialize()
	{
		// Initialization runs once in Start, so LoadStart must not be called before Start.
		m_UnitId = AndroidUnitId;
		//RewardBasedVideoインスタンスを取得
		m_RewardBasedVideo = RewardBasedVideoAd.Instance;

		//イベントの登録
		m_RewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		m_RewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		m_RewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		m_RewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		m_RewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		m_RewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
	}

	private void OnDestroy()
	{
	}


	/// <summary>
	/// Each call replaces the previous callback, so only the latest request's callback runs on
	/// reward.
	/// </summary>
	public void LoadStart(System.Action onComp = null)
	{
		//メソッドを引数から格納(仮)
		m_onComp = onComp;

		//AdRequest作成
		AdRequest request = new AdRequest.Builder().Build();
		//AdRequestを使って広告のロード
		m_RewardBasedVideo.LoadAd(request, m_UnitId);

		IsActive = true;
	}

	protected void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("AdLoaded");
		if (m_RewardBasedVideo.IsLoaded())
		{
			//読込成功時に広告表示
			m_RewardBasedVideo.Show();
		}
	}

	protected void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("AdLoadFailed");
		// No ad will show, so the manager is free again.
		IsActive = false;
	}

	protected void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("AdStarted");
		//念のため
		IsActive = true;
	}

	protected void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("AdClosed");
		IsActive = false;
	}

	protected void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		MonoBehaviour.print("AdRewarded!!!");
		if (args != null)
		{
			MonoBehaviour.print("AdRewardedRewardType[" + args.Type + "]");
			MonoBehaviour.print("AdRewardedRewardAmount[" + args.Amount.ToString() + "]");
		}

		//視聴完了時メソッドの実行
		if (m_onComp != null)
		{
			// The callback is not cleared after it runs, so another reward before the next
			// LoadStart runs it again.
			m_onComp();
		}
		//念のため
		IsActive = true;
	}

	protected void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("AdLeavingApplication");
		IsActive = false;
	}

	/// <summary>
	/// Callers can read this to avoid starting a second request while one is loading or showing.
	/// </summary>
	public bool IsActive
	{
		get;
		private set;
	}
}
