/*
 * While the game screen is active, shows the playing time and advances it by each frame's delta.
 */
using UnityEngine;

public class GameTimeLabel : MonoBehaviour {
    private UILabel mLbl;

	// Use this for initialization
	void Start () {
        mLbl = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
        if (GUIHelper.control.ActiveScreen != GUI_SCREENS.GAME) return;

        int hours = Mathf.FloorToInt(GamePlay.control.PlayingTime / 60 / 60);
        int mins = Mathf.FloorToInt((GamePlay.control.PlayingTime / 60) % 60);
        int secs = Mathf.FloorToInt(GamePlay.control.PlayingTime % 60);

        mLbl.text = Mathf.Floor(GamePlay.control.PlayingTime / 60) + ":" + Mathf.Floor(GamePlay.control.PlayingTime % 60);

        // For example, 3725.4 seconds gives 01:02:05, and 125 seconds gives 02:05 because hours
        // are omitted when zero.
        if (hours > 0)
        {
            mLbl.text = string.Format("{0:00}:{1:00}:{2:00}", hours, mins, secs);
        }
        else {
            mLbl.text = string.Format("{0:00}:{1:00}", mins, secs);
        }

        // Time accumulates only in frames where this label updates on the game screen.
        GamePlay.control.PlayingTime += Time.deltaTime;	
	}
}
