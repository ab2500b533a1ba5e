/*
 * Builds ten color buttons under a UIGrid. On each REFRESH_GAME message it updates their checked
 * and enabled state from the current puzzle. Buttons 0 to 8 carry values 1 to 9, and button 9
 * carries 0, through (i+1)%10. noteModeChanged passes a mode switch on to all ten buttons.
 */
using UnityEngine;

public class PanelGridHolder : MonoBehaviour {
    public GameObject button;
    
    private UIGrid thisGrid;
    
    /// <summary>
    /// Ten slots; index i holds the button for value (i+1)%10.
    /// </summary>
    private GameObject[] buttons = new GameObject[10];
	
    // Use this for initialization
	void Start () {
        Messenger.AddListener(MESSAGES.REFRESH_GAME, OnRefreshGame);
        
        thisGrid = GetComponent<UIGrid>();
        
        for (int i = 0; i < 10; i++) {
            GameObject button2 = (GameObject)Instantiate(this.button);
            button2.transform.parent = this.gameObject.transform;
            button2.transform.localScale = new Vector3(4f, 4f, 4f);
            button2.GetComponent<ColorSelector>().init((i+1) % 10);
            button2.name = "COLOR_" + i;
            buttons[i] = button2;            
        }
        // Asks the grid to lay out the newly added children.
        thisGrid.repositionNow = true;
	}
    
    void OnRefreshGame() {
        // Splits the flat SelectedCube index into row and column, the same way NewSudokuCube does.
        int refX = Mathf.FloorToInt(GamePlay.control.SelectedCube / 9f);
        int refY = GamePlay.control.SelectedCube % 9;
        
        // In note mode, each of the first nine buttons shows whether the selected cell has that
        // value noted.
        if (GamePlay.control.NoteMode) {        
            for (int i = 0; i < 9; i++) {
                buttons[i].GetComponent<ColorSelector>().setChecked(GamePlay.control.mNewSudoku.Notes[refX, refY, i+1]);
            }
        }
        
        for (int i = 0; i < 9; i++) {
            // && binds tighter than ||, so a value is disabled when it is used nine times outside
            // note mode, or at any time once the game is finished; for example, UsedColors[3]=9
            // disables button 2 only outside note mode.
            if (GamePlay.control.mNewSudoku.UsedColors[i + 1] >= 9 && !GamePlay.control.NoteMode || GamePlay.control.mNewSudoku.GameFinished) {
                buttons[i].GetComponent<UIButton>().isEnabled = false;
            } else {
                buttons[i].GetComponent<UIButton>().isEnabled = true;
            }
        }
        // Button 9, for value 0, is disabled only once the game is finished.
        if (GamePlay.control.mNewSudoku.GameFinished) {
            buttons[9].GetComponent<UIButton>().isEnabled = false;
        } else {
            buttons[9].GetComponent<UIButton>().isEnabled = true;
        }
        
    }
    
    public void noteModeChanged() {
        for (int i = 0; i < 10; i++) {
            buttons[i].GetComponent<ColorSelector>().checkboxModeChanged();
        }    
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
