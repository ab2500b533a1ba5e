/*
 * Starts a new game at the level set on this button.
 */
using UnityEngine;

public class StartGameButton : MonoBehaviour {
    public LEVEL mLevel = LEVEL.Beginner;
    
    void OnClick() {
        GamePlay.control.startGame(mLevel);
    }
}
