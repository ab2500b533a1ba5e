/*
 * Keeps a single persistent interstitial-ad controller that limits how often ads appear. showAds
 * keeps a Chartboost interstitial cached and, once nextShowIn has passed, starts a coroutine that
 * shows Chartboost if cached or AppLovin otherwise. Start sets a 30-second grace period and
 * initializes AppLovin.
 */
using UnityEngine;
using System;
using System.Collections;
using ChartboostSDK;

public class AdsInterstial : MonoBehaviour {
    public static AdsInterstial instance;

    DateTime nextShowIn;

    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys itself, so the static
    /// instance stays unique.
    /// </summary>
    void Awake() {
        if (instance == null) {
            DontDestroyOnLoad(gameObject);
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
    }


    void OnEnable() {
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
    }

    void OnDisable() {
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
    }

    /// <summary>
    /// When Chartboost fails to load, AppLovin is preloaded as a fallback unless it already reports
    /// an ad ready.
    /// </summary>
    void didFailToLoadInterstitial(CBLocation l, CBImpressionError e) {
        if (AppLovin.IsIncentInterstitialReady()) {
            Debug.Log("ADS: ready");
        } else {
            Debug.Log("ADS: caching again");
            AppLovin.PreloadInterstitial();
        }
    }

	// Use this for initialization
	void Start () {
        nextShowIn = DateTime.Now.AddSeconds(30.0);

        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
	}

    IEnumerator showAdsIn(float sec) {
        yield return new WaitForSeconds(sec);
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Debug.Log("ADS: showing ch");
            Chartboost.showInterstitial(CBLocation.Default);
            Chartboost.cacheInterstitial(CBLocation.Default);
        }
        else {
            Debug.Log("ADS: showing a");
            AppLovin.ShowInterstitial();
        }
    }

    public bool showAds(bool forced) {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Debug.Log("ADS: cached");
        }
        else {
            Debug.Log("ADS: caching");
            Chartboost.cacheInterstitial(CBLocation.Default);
        }
        // A DateTime field defaults to MinValue, so if Start has not yet run the timer is started
        // here rather than allowing an immediate ad.
        if (nextShowIn <= DateTime.MinValue) {
            nextShowIn = DateTime.Now.AddSeconds(30.0);
        }

        // For example, Start at t=0 sets t=30; a call at t=20 returns false, and a call at t=45
        // shows the ad at t=45.5 and blocks the next one until t=105.
        if (nextShowIn < DateTime.Now)
        {
            StartCoroutine(showAdsIn(0.5f));
            nextShowIn = DateTime.Now.AddSeconds(60.0);

            return true;
        }

        Debug.Log("ADS: show later");

        return false;
    }
}
