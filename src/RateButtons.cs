/*
 * Handles the three buttons of the rate dialog. Later adds nothing; never and rate both stop
 * future prompts, and rate also opens the store page. Every button then closes the dialog through
 * goBack.
 */
using UnityEngine;

public class RateButtons : MonoBehaviour {
    public enum BUTTON_TYPE {
        BUTTON_RATE,
        BUTTON_LATER,
        BUTTON_NEVER
    }
    
    public BUTTON_TYPE buttonType = BUTTON_TYPE.BUTTON_RATE;
	
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnClick() {
        switch (buttonType) {
            case BUTTON_TYPE.BUTTON_LATER:
                break;
            case BUTTON_TYPE.BUTTON_NEVER:
                GamePlay.control.neverShowRateDialog();
                break;
            case BUTTON_TYPE.BUTTON_RATE:
                GamePlay.control.neverShowRateDialog();
                Application.OpenURL("market://details?id=com.pritarel.ColorDoKu");
                break;
        }
        // With the rate dialog open, goBack only clears the dialog.
        GUIHelper.control.goBack();
    }
}
