// Stand-in for the MoPub ad network's plug-in (not its code): it prints what was asked and shows
// no ad.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds {
	public static string _interstitialOnStartId = "interstitial-on-start";
	public static string _interstitialOnExit = "interstitial-on-exit";
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnSelectionId = "interstitial-on-selection";
	public static string _interstitialOnPause = "interstitial-on-pause";
	public static string _interstitialOnGpEndId = "interstitial-on-game-end";

	public static void loadAd(string adUnitId) { Debug.Log("Ad: load " + adUnitId); }
	public static void showAd(string adUnitId) { Debug.Log("Ad: show " + adUnitId); }
	public static void initBanner(string adUnitId, MoPubAdPosition position) { Debug.Log("Ad: banner " + adUnitId + " at " + position); }
	public static void showBanner() { Debug.Log("Ad: show banner"); }
	public static void hideBanner() { Debug.Log("Ad: hide banner"); }
}
