/*
 * On each GUI_CHANGED message, sets the resume button's visibility on the level-select screen from
 * whether a saved-game file exists; other screens leave it untouched.
 */
using UnityEngine;
using System.IO;

public class HolderResumeGameButton : MonoBehaviour {
    public GameObject resumeButton;

	// Use this for initialization
	void Start () {
        Messenger.AddListener<GUI_SCREENS>(MESSAGES.GUI_CHANGED, checkResumeButton);
	}

    void checkResumeButton(GUI_SCREENS activeScreen) {
        if (activeScreen != GUI_SCREENS.SELECT_LEVEL) {
            return;
        }

        // The file is checked on every visit, so deleting or writing a save takes effect on the
        // next visit.
        if (File.Exists(GamePlay.control.FileToSavePath))
        {
            resumeButton.SetActive(true);
        }
        else {
            resumeButton.SetActive(false);
        }
    }
}
