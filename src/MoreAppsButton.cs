/*
 * Caches Chartboost's more-apps page five seconds after start, and shows it at the default
 * location when clicked.
 */
using UnityEngine;
using ChartboostSDK;
using System.Collections;

public class MoreAppsButton : MonoBehaviour {
    IEnumerator CacheMoreGamesIn5Sec() {
        yield return new WaitForSeconds(5);

        Chartboost.cacheMoreApps(CBLocation.Default);
    }

	// Use this for initialization
	void Start () {
        StartCoroutine(CacheMoreGamesIn5Sec());
	}

    void OnClick()
    {
        Chartboost.showMoreApps(CBLocation.Default);
    }
}
