/*
 * On each return to the main menu, shows the rate dialog once its scheduled time has passed and no
 * other dialog is open. Otherwise it requests an interstitial ad.
 */
using UnityEngine;
using System;

public class RateDialogChecker : MonoBehaviour {
        
	void Start () {
        Messenger.AddListener<GUI_SCREENS>(MESSAGES.GUI_CHANGED, OnGUIChanged);
        // Runs the check once at start, because GUIHelper sets the first screen without
        // broadcasting.
        OnGUIChanged(GUI_SCREENS.MANIN_MENU);
	}

    void OnGUIChanged (GUI_SCREENS newScreen)
    {
        bool interstialVisible = false;
        if (newScreen == GUI_SCREENS.MANIN_MENU ) {
            // Until the game data and score exist, nothing is shown, not even the ad.
            if (GamePlay.control == null || GamePlay.control.MyScore == null) return;
            if (DateTime.Now > GamePlay.control.MyScore.askForRate && GUIHelper.control.ActiveDialog == GUI_DIALOGS.NONE) {
                GUIHelper.control.ActiveDialog = GUI_DIALOGS.RATE;
                GamePlay.control.addRateDialogTimeToShow();
                interstialVisible = true;
            }         
            if (!interstialVisible) AdsInterstial.instance.showAds(false);
        }
    }

    // Update is called once per frame
	void Update () {
	
	}
}
