/*
 * Shows a banner ad on every screen except the game screen and hides it during play. It also runs
 * once at start for the initial menu.
 */
using UnityEngine;

public class iAdHelper : MonoBehaviour {
	// Use this for initialization
    void Start () {
        Messenger.AddListener<GUI_SCREENS>(MESSAGES.GUI_CHANGED, OnGUIChanged);
        OnGUIChanged(GUI_SCREENS.MANIN_MENU);
    }

    void OnGUIChanged(GUI_SCREENS newScreen) {
        if (newScreen != GUI_SCREENS.GAME) {
            AppLovin.ShowAd(-10000f, -50000f);
        } else {
            AppLovin.HideAd();
        }
    }
}
