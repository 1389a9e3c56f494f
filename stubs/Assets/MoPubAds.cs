// Stand-in for the MoPub ad SDK, not the SDK: no ad service is reached. Each call is printed, and no ad
// or video is ever available, so a request answers through RewardedVideo.OnRewardedVideoFailed and a
// show through RewardedVideo.OnRewardedVideoFailedToShow.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public const string _bannerAdUnitId = "banner-ad-unit";
	public const string _interstitialOnStartId = "interstitial-on-start";
	public const string _interstitialOnSelectionId = "interstitial-on-selection";
	public const string _HeyZappVideoRewardId = "rewarded-video";

	static void Print(string call) { Debug.Log("MoPubAds." + call); }

	public static void initBanner(string adUnitId, MoPubAdPosition position) { Print("initBanner " + adUnitId + " " + position); }
	public static void showBanner() { Print("showBanner"); }
	public static void hideBanner() { Print("hideBanner"); }
	public static void loadAd(string adUnitId) { Print("loadAd " + adUnitId); }
	public static void showAd(string adUnitId) { Print("showAd " + adUnitId); }
	public static void initializeRewardVideo(string adUnitId) { Print("initializeRewardVideo " + adUnitId); }

	public static void requestRewardVideo(string adUnitId)
	{
		Print("requestRewardVideo " + adUnitId);
		Object.FindObjectOfType<RewardedVideo>().OnRewardedVideoFailed();
	}

	public static void showRewardVideo(string adUnitId)
	{
		Print("showRewardVideo " + adUnitId);
		Object.FindObjectOfType<RewardedVideo>().OnRewardedVideoFailedToShow();
	}
}
