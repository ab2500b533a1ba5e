/*
 * Clicking switches to newScreen, except that opening level selection while a saved game file
 * exists opens the resume dialog instead.
 */
using UnityEngine;
using System.IO;

public class ButtonChangeGUI : MonoBehaviour {
    public GUI_SCREENS newScreen;

    public bool ignoreSavedGame = false;

    void OnClick() {
        if (newScreen == GUI_SCREENS.SELECT_LEVEL && File.Exists(GamePlay.control.FileToSavePath) && !ignoreSavedGame) {
            GUIHelper.control.ActiveDialog = GUI_DIALOGS.RESUME;
            return;
        }
        GUIHelper.control.ActiveScreen = newScreen;
    }
}
