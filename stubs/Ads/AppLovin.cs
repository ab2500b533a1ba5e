// Stand-in for the AppLovin ad SDK: there is no ad network here, so nothing is ever ready and
// each call prints what was asked.
using UnityEngine;

public static class AppLovin
{
    public static void SetSdkKey(string key) { Debug.Log("AppLovin: set SDK key"); }
    public static void InitializeSdk() { Debug.Log("AppLovin: initialize"); }
    public static bool IsIncentInterstitialReady() { return false; }
    public static void PreloadInterstitial() { Debug.Log("AppLovin: preload interstitial"); }
    public static void ShowInterstitial() { Debug.Log("AppLovin: show interstitial"); }
    public static void ShowAd(float x, float y) { Debug.Log("AppLovin: show banner at " + x + ", " + y); }
    public static void HideAd() { Debug.Log("AppLovin: hide banner"); }
}
