/*
 * Sets the header text for each screen, showing a running game clock during an unfinished game and
 * fixed titles elsewhere; screens without a case leave the text unchanged.
 */
using UnityEngine;

public class HeaderLabelScript : MonoBehaviour {
    private UILabel mLbl;

	// Use this for initialization
	void Start () {
        mLbl = GetComponent<UILabel>();
	}

    /// <summary>
    /// Formats PlayingTime as mm:ss, or hh:mm:ss once an hour has passed, then adds this frame's
    /// delta, so the clock advances only while this method runs.
    /// </summary>
    void displayGameTime() {
        int hours = Mathf.FloorToInt(GamePlay.control.PlayingTime / 60 / 60);
        int mins = Mathf.FloorToInt((GamePlay.control.PlayingTime / 60) % 60);
        int secs = Mathf.FloorToInt(GamePlay.control.PlayingTime % 60);

        mLbl.text = Mathf.Floor(GamePlay.control.PlayingTime / 60) + ":" + Mathf.Floor(GamePlay.control.PlayingTime % 60);

        if (hours > 0)
        {
            mLbl.text = string.Format("{0:00}:{1:00}:{2:00}", hours, mins, secs);
        }
        else
        {
            mLbl.text = string.Format("{0:00}:{1:00}", mins, secs);
        }

        GamePlay.control.PlayingTime += Time.deltaTime;
    }
	
	// Update is called once per frame
	void Update () {
        switch (GUIHelper.control.ActiveScreen) {
            case GUI_SCREENS.GAME:
                // Once the game finishes this method is no longer called, which freezes
                // PlayingTime at the finishing value.
                if (!GamePlay.control.mNewSudoku.GameFinished) //if game not finished display game time
                {
                    displayGameTime();
                }
                else {                                         //if game is finished set app name!
                    mLbl.text = "ColorDoKu";
                }
                break;
            case GUI_SCREENS.MANIN_MENU:
                mLbl.text = "ColorDoKu";
                break;
            case GUI_SCREENS.SCORE_TABLE:
                mLbl.text = "Stats";
                break;
            case GUI_SCREENS.SELECT_LEVEL:
                mLbl.text="Select Level";
                break;
        }
	}
}
