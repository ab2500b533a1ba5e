/*
 * Fills one label of the win dialog every frame, picked by labelType. It shows either the best
 * time for the current level, the time of the game just played, or the level's name.
 */
using System;
using UnityEngine;

public class WinnerDialogLables : MonoBehaviour {
    public enum LABLE_TYPE {
        LABEL_BEST_SCORE,
        LABEL_YOUR_SCORE,
        LABEL_YOUR_LEVEL
    }
    /// <summary>
    /// Set on each label instance to choose what that label shows.
    /// </summary>
    public LABLE_TYPE labelType = LABLE_TYPE.LABEL_BEST_SCORE;
    private UILabel mLbl;
	
	void Start () {
		mLbl = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
        // scoreData is indexed by level value minus one, as in the score table.
        int index = (int)GamePlay.control.GameLevel - 1;
	
        if (labelType == LABLE_TYPE.LABEL_BEST_SCORE) {
            mLbl.text = timeToString(GamePlay.control.MyScore.scoreData[index].bestTime);
        } else if (labelType == LABLE_TYPE.LABEL_YOUR_SCORE) {
            mLbl.text = timeToString(GamePlay.control.PlayingTime);
        } else {
            // Stays empty for any level not listed in the switch.
            string nazov = String.Empty;
            switch (GamePlay.control.GameLevel) {
                case LEVEL.Beginner:
                    nazov = "Beginner";
                    break;
                case LEVEL.Expert:
                    nazov = "Expert";
                    break;
                case LEVEL.Hard:
                    nazov = "Hard";
                    break;
                case LEVEL.Moderate:
                    nazov = "Moderate";
                    break;
            }
            mLbl.text = nazov;
        }
	}
    
    /// <summary>
    /// Uses the same format as the score table; for example, 59.9 seconds gives 00:59, and zero or
    /// less gives the placeholder.
    /// </summary>
    string timeToString(float time) {
        if (time <= 0) {
            return "--:--";
        }
        int hours = Mathf.FloorToInt(time / 60f / 60f);
        int minutes = Mathf.FloorToInt(time / 60f) % 60;
        int seconds = (int)(time % 60);
        if (hours <= 0) {
            return String.Format("{0:00}:{1:00}", minutes, seconds);
        } else {
            return String.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
        }
    }
}
