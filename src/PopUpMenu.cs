/*
 * Runs menu commands from a popup list by matching the selected item's text. A label is hidden
 * while the list is clicked open and shown again after a selection.
 */
using UnityEngine;

public class PopUpMenu : MonoBehaviour {
    public GameObject textUnderMenu;
	
    /// <summary>
    /// The first OnSelectionChange call is discarded without running any command.
    /// </summary>
    private bool ignoreFirstTime = true;
    public void OnClick() {
        textUnderMenu.SetActive(false);
    }
    
    public void OnSelectionChange() {   
        if (ignoreFirstTime) {
            ignoreFirstTime = false;
            return;
        }     

        string value = UIPopupList.current.selection;
        Debug.Log("SELECTION CHANGED to " + value);
        // Matching uses exact trimmed English text, so a renamed or translated item runs nothing.
        if (value.Trim().Equals("New Game")) {
            GamePlay.control.startGame(GamePlay.control.GameLevel);    
        } else if (value.Trim().Equals("Solve")) {
            GamePlay.control.solveCurrentGame();
        } else if (value.Trim().Equals("Restart")) {
            GamePlay.control.restartCurrentGame();
        }
        textUnderMenu.SetActive(true);
    }
    
    public void OnSelect(bool isSelected) {
        textUnderMenu.SetActive(true);
    }
}
