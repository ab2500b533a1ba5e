/*
 * One palette button that writes its color into the selected sudoku cell, as a value or as a note
 * depending on NoteMode. Color 0 acts as the delete entry and ignores mode changes. Awake caches
 * the components that init and the mode handlers use, so init must be called after Awake.
 */
using UnityEngine;

public class ColorSelector : MonoBehaviour
{
    public int myColor;
    public string checkboxModeSprite;
    public string buttonModeSprite;
    public string deleteSprite;

    public GameObject backgroundSpriteObject;

    private UICheckbox checkbox;
    private UISprite backgroundSprite;

    public void init(int color) {
        myColor = color;
        // Hover and pressed tints are set to the background color so the button keeps its color
        // when touched.
        backgroundSprite.color = GamePlay.control.CUBE_COLORS[myColor];

        this.GetComponent<UIButton>().hover = backgroundSprite.color;
        this.GetComponent<UIButton>().pressed = backgroundSprite.color;

        if (myColor == 0) {
            backgroundSprite.spriteName = deleteSprite;
        }
    }

    void Awake() {
        checkbox = GetComponent<UICheckbox>();

        backgroundSprite = backgroundSpriteObject.GetComponent<UISprite>();
    }

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

    void OnClick() {
        // SelectedCube is a flat cell index split into row and column; for example, 23 gives x=2
        // and y=5.
        int x = Mathf.FloorToInt(GamePlay.control.SelectedCube / 9f);
        int y = GamePlay.control.SelectedCube % 9;

        GamePlay.control.mNewSudoku.setColor(x, y, myColor, GamePlay.control.NoteMode);

        if (checkbox != null) {
            // The checkbox stays ticked only for a note color placed in note mode; normal
            // placements and deletes clear it.
            if (!GamePlay.control.NoteMode || myColor == 0)
            {
                checkbox.isChecked = false;
            }
        }
    }

    public void setChecked(bool isChecked) {
        checkbox.isChecked = isChecked;
    }

    /// <summary>
    /// Switches the sprite between note and normal style. Note mode re-enables the button unless
    /// the game is finished, while normal mode disables it once the color is used nine times or the
    /// game has finished.
    /// </summary>
    public void checkboxModeChanged() {
        if (myColor == 0) return;

        if (GamePlay.control.NoteMode)
        {
            backgroundSprite.spriteName = checkboxModeSprite;
            if (GamePlay.control.mNewSudoku.GameFinished) return;

            this.GetComponent<UIButton>().isEnabled = true;
        }
        else {
            backgroundSprite.spriteName = buttonModeSprite;
            checkbox.isChecked = false;

            if ((GamePlay.control.mNewSudoku.UsedColors[myColor] >= 9 && myColor > 0) || GamePlay.control.mNewSudoku.GameFinished) {
				this.GetComponent<UIButton>().isEnabled = false;
            }
        }
    }
}
