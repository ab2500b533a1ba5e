/*
 * Builds four score panels under a UIGrid, one for each level in Beginner, Moderate, Hard, Expert
 * order. Each ScoreTableHolder in a panel is tagged with that panel's level before the grid lays
 * the panels out.
 */
using UnityEngine;

public class ScoreTableCreator : MonoBehaviour {
    public GameObject panel;
    private UIGrid thisGrid;
    
    void Start() {
        LEVEL[] allLevels = new LEVEL[] {LEVEL.Beginner, LEVEL.Moderate, LEVEL.Hard, LEVEL.Expert};
        thisGrid = GetComponent<UIGrid>();
        
        // The loop count must match the four entries of allLevels.
        for (int panelIndex = 0; panelIndex < 4; panelIndex++) {
            GameObject panelObject = (GameObject)Instantiate(panel);
            panelObject.transform.parent = this.gameObject.transform;
            // Sets scale relative to this parent after the panel is attached.
            panelObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            ScoreTableHolder[] scoreHolders = panelObject.GetComponentsInChildren<ScoreTableHolder>();
            foreach (ScoreTableHolder scoreHolder in scoreHolders) {
                scoreHolder.level = allLevels[panelIndex];
            }
            panelObject.name = "PANEL_" + panelIndex;
        }
        thisGrid.repositionNow = true;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
