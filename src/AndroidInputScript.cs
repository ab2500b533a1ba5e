/*
 * On Android's back key (Escape), toggles the exit popup, but only while the main menu is the
 * active screen.
 */
using UnityEngine;

public class AndroidInputScript : MonoBehaviour {
    bool exitPopUpShowed = false;
    public GameObject exitPopUp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (GUIHelper.control.ActiveScreen == GUI_SCREENS.MANIN_MENU)
            {
                if (exitPopUpShowed)
                {
                    exitPopUp.SetActive(false);
                }
                else {
                    exitPopUp.SetActive(true);
                }

                // The popup's state is tracked by this flag, not read back from the popup object.
                exitPopUpShowed = !exitPopUpShowed;
            }
        }
	}
}
