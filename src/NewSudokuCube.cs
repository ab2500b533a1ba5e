/*
 * Draws one grid cell at position X,Y from the shared puzzle state on GamePlay.control.
 * InitPozition sets the cell's coordinates and draws it once. After that, every REFRESH_GAME
 * message redraws the tile sprite and color, the nine note markers, the borders and the error
 * marker. Clicking the cell during play stores its flat index as the selected cube.
 */
using UnityEngine;

public class NewSudokuCube : MonoBehaviour {

    public GameObject gameObjectTile;
    public GameObject gameObjectBorder;
    public GameObject gameObjectSecondBorder;
    public GameObject gameObjectAlert;
    
    /// <summary>
    /// Marker i shows note value i+1, so refreshNotes reads entries 0 to 8.
    /// </summary>
    public GameObject[] smallNotes;

    
    private UISprite spriteBorder;
    private UISprite spriteSecondBorder;
    private UISprite uiSpriteTile;
    
    public string spriteNameMaskTrue;
    public string spriteNameMaskFalse;
        
    private int X;
    private int Y;
    /// <summary>
    /// The value at this cell; 0 means empty, and it also indexes CUBE_COLORS.
    /// </summary>
    private int color;
    
    void Awake() {
        uiSpriteTile = gameObjectTile.GetComponent<UISprite>();
        spriteBorder = gameObjectBorder.GetComponent<UISprite>();
        spriteSecondBorder = gameObjectSecondBorder.GetComponent<UISprite>();
        // Registered in Awake, before InitPozition runs, so X and Y are 0 until then.
        Messenger.AddListener(MESSAGES.REFRESH_GAME, OnRefresh);                
    }
	
	void OnRefresh () {
        // A finished game or a positive Mask entry selects spriteNameMaskTrue.
        if (GamePlay.control.mNewSudoku.GameFinished || GamePlay.control.mNewSudoku.Mask[X, Y] > 0 ){
            uiSpriteTile.spriteName = spriteNameMaskTrue;
        } else {
            uiSpriteTile.spriteName = spriteNameMaskFalse;
        }
        
        color = GamePlay.control.mNewSudoku.Matrix[X, Y];
        uiSpriteTile.color = GamePlay.control.CUBE_COLORS[color];

        
        refreshNotes();
        refreshBorders();        
        checkAlerts();
        
	}
    
    void refreshNotes() {
        for (int i = 0; i < 9; i++) {
            // Notes appear only on empty cells, each in its own value's color; every other marker
            // is made fully transparent.
            if (GamePlay.control.mNewSudoku.Notes[X, Y, i+1] && color == 0) {
                smallNotes[i].GetComponent<UISprite>().color = GamePlay.control.CUBE_COLORS[i+1];
            } else {
                smallNotes[i].GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 0f);
            }
        }
    }
    
    void refreshBorders() {
        //selected
        int refX = Mathf.FloorToInt(GamePlay.control.SelectedCube / 9f);
        int refY = GamePlay.control.SelectedCube % 9;
        
        //if selected change lines
        if (refX == X && refY == Y && !GamePlay.control.mNewSudoku.GameFinished) {
            // The selected cell itself gets an opaque white border.
            spriteBorder.color = Color.white;
        } else {
            spriteBorder.color = new Color(0f, 0f, 0f, 0f);
            int selectedValue = GamePlay.control.mNewSudoku.Matrix[refX, refY];
            // Other cells holding the selected cell's nonzero value get a half-transparent white
            // border; the second border is cleared on every non-selected path.
            if (selectedValue > 0 && selectedValue == color && !GamePlay.control.mNewSudoku.GameFinished) {
                spriteSecondBorder.color = new Color(0, 0, 0, 0);
                spriteBorder.color = new Color(1, 1, 1, 0.5f);
            } else {
                spriteSecondBorder.color = new Color(0, 0, 0, 0);
                spriteBorder.color = new Color(0, 0, 0, 0);
            }
            // When the selected cell is empty, filled cells in its row or column get a grey
            // border, and all other cells get none.
            if (selectedValue == 0) {
                if (refX == X || refY == Y) {
                    if (color != 0) {
                        spriteBorder.color = new Color(0.5f, 0.5f, 0.5f, 0.8f);
                    } else {
                        spriteBorder.color = new Color(0, 0, 0, 0);
                    }
                } else {
                    spriteBorder.color = new Color(0, 0, 0, 0);
                }
            }
        }
    }
    
    void checkAlerts() {
        if (GamePlay.control.mNewSudoku.VisibleErrors[X, Y]) {
            gameObjectAlert.SetActive(true);   
        } else {
            gameObjectAlert.SetActive(false);
        }
    }
    
    /// <summary>
    /// Stores the coordinates and redraws immediately, so the cell is correct before any refresh
    /// message arrives.
    /// </summary>
    public void InitPozition(int X, int Y) {
        this.X = X;
        this.Y = Y;
        color = GamePlay.control.mNewSudoku.Matrix[X, Y];
        OnRefresh();
    }
    
    void OnMouseDown() {
        // Clicks count only on the game screen of an unfinished game.
        if (GUIHelper.control.ActiveScreen != GUI_SCREENS.GAME) return;
        if (GamePlay.control.mNewSudoku.GameFinished) return;
        Debug.Log("CLICK on [" + X + "," + Y + "]");
        // For example, X=2 and Y=5 store 23, which refreshBorders splits back into 2 and 5.
        GamePlay.control.SelectedCube = X * 9 + Y;
    }
}
