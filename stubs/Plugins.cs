// Stand-ins for the Unity Ads, AdMob and Google Analytics plug-ins (services, not rebuilt): no network,
// each prints what it was asked, one line.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported = true;
		public static bool isInitialized;
		public static void Initialize(string gameId, bool testMode) { isInitialized = true; Console.WriteLine("Unity Ads: initialized " + gameId); }
		// No ad is fetched without network.
		public static bool IsReady() { return false; }
		public static void Show() { Console.WriteLine("Unity Ads: ad shown"); }
	}
}

public class AdmobAd {
	static AdmobAd instance = new AdmobAd();
	bool loaded;
	public static AdmobAd Instance() { return instance; }
	public void LoadInterstitialAd(bool value) { loaded = true; Console.WriteLine("AdMob: interstitial loaded"); }
	public void ShowInterstitialAd() { Console.WriteLine(loaded ? "AdMob: interstitial shown" : "AdMob: no interstitial loaded"); loaded = false; }
}

public class GoogleAnalytics : MonoBehaviour {
	public static GoogleAnalytics instance = new GoogleAnalytics();
	public void LogScreen(string title) { Console.WriteLine("Analytics: screen " + title); }
}
