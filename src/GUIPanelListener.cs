/*
 * Shows or hides one panel by playing its show or hide animation when the screen-change message
 * starts or stops naming this panel's screen.
 */
using UnityEngine;

public class GUIPanelListener : MonoBehaviour {
	
    public GUI_SCREENS mThisScreen = GUI_SCREENS.MANIN_MENU;
    public bool mIsActive = false;

    public string animationShow = "GUI Animation Show";
    public string animationHide = "GUI Animation Hide";

	void Start () {
        Messenger.AddListener<GUI_SCREENS>(MESSAGES.GUI_CHANGED, OnGUIChanged);
	}
	
    void OnGUIChanged(GUI_SCREENS newScreen) {
        // mIsActive keeps an animation from replaying when the state would not change, for example
        // when switching between two other screens.
        if (mIsActive && newScreen != mThisScreen) {
            mIsActive = false;
            animation.Play(animationHide);                       
        } else if (!mIsActive && newScreen == mThisScreen) {
            mIsActive = true;            
            animation.Play(animationShow);
        }
    }

    
	
	// Update is called once per frame
    void Update() {
	
	}
}
