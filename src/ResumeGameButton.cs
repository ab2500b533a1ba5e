/*
 * Loads the previously saved game when clicked.
 */
using UnityEngine;

public class ResumeGameButton : MonoBehaviour {
    void OnClick() {
        GamePlay.control.loadSavedGame();
    }
}
