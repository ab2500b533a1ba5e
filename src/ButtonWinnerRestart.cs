/*
 * Winner-dialog button: NEW_GAME starts a fresh game at the current level, RESTART replays the
 * current game, and either one closes the dialog afterwards.
 */
using UnityEngine;

public class ButtonWinnerRestart : MonoBehaviour {
    public enum ACTION
    {
        RESTART = 0,
        NEW_GAME
    };

    public ACTION action;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnClick() {
        if (action == ACTION.NEW_GAME) {
            GamePlay.control.startGame(GamePlay.control.GameLevel);
        } else {
            GamePlay.control.restartCurrentGame();
        }
        GUIHelper.control.ActiveDialog = GUI_DIALOGS.NONE;
    }
}
