/*
 * Shows one level's scores. Start caches the four labels and writes the level title. Each frame,
 * Update reads the best time, last game time and win count from the score data and formats them.
 * The level must be set before Start runs, which ScoreTableCreator does right after instantiating
 * the panel.
 */
using System;
using UnityEngine;

public class ScoreTableHolder : MonoBehaviour {
    public GameObject LabelTitle;
    public GameObject LabelBestTime;
    public GameObject LabelLastGame;
    public GameObject LabelLastWins;
    
    public LEVEL level;
    
    private UILabel mLblTitle;
    private UILabel mLabelBestTime;
    private UILabel mLabelLastGame;
    private UILabel mLabelWins;
	
	void Start () {
        
        mLblTitle = LabelTitle.GetComponent<UILabel>();
        mLabelBestTime = LabelBestTime.GetComponent<UILabel>();
        mLabelLastGame = LabelLastGame.GetComponent<UILabel>();
        mLabelWins = LabelLastWins.GetComponent<UILabel>();
        
        switch (level) {
            case LEVEL.Beginner:
                mLblTitle.text = "Beginner";
                break;
            case LEVEL.Expert:
                mLblTitle.text = "Expert";
                break;
            case LEVEL.Hard:
                mLblTitle.text = "Hard";
                break;
            case LEVEL.Moderate:
                mLblTitle.text = "Moderate";
                break;
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        // scoreData is indexed by level value minus one, so levels beyond the end of the array
        // leave the labels unchanged.
        int index = (int)level - 1;        
        if (index >= GamePlay.control.MyScore.scoreData.Length) return;
	
        float bestTime = GamePlay.control.MyScore.scoreData[index].bestTime;
        float allTime = GamePlay.control.MyScore.scoreData[index].allTime;
        float lastTime = GamePlay.control.MyScore.scoreData[index].lastGame;
        int wins = GamePlay.control.MyScore.scoreData[index].finishedGames;
        
        mLabelBestTime.text = timeToString(bestTime);
        mLabelLastGame.text = timeToString(lastTime);
        mLabelWins.text = "" + wins;
	}
    
    /// <summary>
    /// Formats seconds as mm:ss, or as hh:mm:ss from one hour up; zero or less means no record. For
    /// example, 3725.4 gives hours 1, minutes 62%60=2 and seconds 5, so 01:02:05, while 75 gives
    /// 01:15.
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
