// Stand-in for the Chartboost ad SDK: there is no ad network here, so every interstitial fails
// to load and each call prints what was asked.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBImpressionError { NoAdFound }

    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        public static bool hasInterstitial(CBLocation location) { return false; }

        public static void cacheInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: cache interstitial at " + location);
            if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
        }

        public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost: show interstitial at " + location); }
        public static void cacheMoreApps(CBLocation location) { Debug.Log("Chartboost: cache more apps at " + location); }
        public static void showMoreApps(CBLocation location) { Debug.Log("Chartboost: show more apps at " + location); }
    }

    public static class CBExternal
    {
        /// <summary>No ad view is ever open, so Back is never taken here.</summary>
        public static bool onBackPressed() { return false; }
    }
}
