/*
 * Adjusts the header buttons on every GUI_CHANGED message: back and help trade places depending on
 * whether the main menu is shown, and settings appears only during a game.
 */
using UnityEngine;

public class BackButtonHolder : MonoBehaviour
{
    public UISprite buttonBack;
    public GameObject buttonSettings;
    public GameObject buttonHelp;

	// Use this for initialization
	void Start () {
        Messenger.AddListener<GUI_SCREENS>(MESSAGES.GUI_CHANGED, OnGUIChanged);	
	}

    void OnGUIChanged(GUI_SCREENS newScreen) {
        if (newScreen == GUI_SCREENS.MANIN_MENU)
        {
            // Back is hidden by alpha instead of deactivation, so its object stays active.
            buttonBack.alpha=0.0f;
            buttonHelp.SetActive(true);
        }
        else {
            buttonBack.alpha = 1f;
            buttonHelp.SetActive(false);
        }

        if (newScreen == GUI_SCREENS.GAME)
        {
            buttonSettings.SetActive(true);
        }
        else {
            buttonSettings.SetActive(false);
        }
    }
}
