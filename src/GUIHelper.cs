/*
 * Keeps a single persistent instance that holds the current screen and dialog. It broadcasts a
 * message whenever either one is assigned, so listening panels can react. The back action unwinds
 * in order: first the ad SDK's own back handling, then any open dialog, then the exit dialog when
 * on the main menu. Otherwise it saves a running game and returns to the main menu.
 */
using UnityEngine;

public class GUIHelper : MonoBehaviour {
    private GUI_SCREENS activeScreen;
    private GUI_DIALOGS activeDialog;

    public GUI_DIALOGS ActiveDialog
    {
        get { return this.activeDialog; }
        // Broadcasts on every assignment, even when the value has not changed.
        set { 
            this.activeDialog = value;
            Messenger.Broadcast(MESSAGES.GUI_DIALOG_CHANGED);
        }
    }

    public GUI_SCREENS ActiveScreen {
        get { return activeScreen; }
        set { 
            this.activeScreen = value;
            Messenger.Broadcast<GUI_SCREENS>(MESSAGES.GUI_CHANGED, activeScreen);
        }
    }
	
	
    public static GUIHelper control;
    
	/// <summary>
	/// The first instance survives scene loads and becomes control; any later duplicate destroys
	/// its own GameObject.
	/// </summary>
	void Awake () {
        if (control == null) {
            DontDestroyOnLoad(gameObject);
            control = this;
        } else if (control != this) {
            Destroy(gameObject);
        }
	}
	

    void Start() {
        // Assigns the field directly, so no GUI_CHANGED broadcast is sent for the initial screen.
        activeScreen = GUI_SCREENS.MANIN_MENU;
    }
	
	


    public void goBack() {
        // Stops here when the external back handler returns true.
        if (ChartboostSDK.CBExternal.onBackPressed()) return;
        
        if (ActiveDialog != GUI_DIALOGS.NONE) {
            ActiveDialog = GUI_DIALOGS.NONE;
            return;
        }
        if (ActiveScreen == GUI_SCREENS.MANIN_MENU) {
            ActiveDialog = GUI_DIALOGS.EXIT;
            return;
        }
        if (ActiveScreen == GUI_SCREENS.GAME) {
            // The game is saved before the screen switches away from it.
            GamePlay.control.saveCurrentGame();
        }
        ActiveScreen = GUI_SCREENS.MANIN_MENU;
    }	
}
