/*
 * Starts a fresh game at the current level when clicked.
 */
using UnityEngine;

public class RestartGame : MonoBehaviour {
    void OnClick() {
        GamePlay.control.startGame(GamePlay.control.GameLevel);
    }
}
