using UnityEngine;

public class GameStatusLabel : MonoBehaviour {
    private UILabel mLbl;

	// Use this for initialization
	void Start () {
        mLbl = GetComponent<UILabel>();
        
    }
	
	// Update is called once per frame
	void Update () {
        // Off the game screen the label keeps its last text.
        if (GUIHelper.control.ActiveScreen != GUI_SCREENS.GAME) return;

        mLbl.text = GamePlay.control.mNewSudoku.GameStatus;
    }
}
