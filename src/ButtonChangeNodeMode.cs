using UnityEngine;

public class ButtonChangeNodeMode : MonoBehaviour {
    public GameObject panelObject;

    private PanelGridHolder panelGridScript;

	// Use this for initialization
	void Start () {
        panelGridScript = panelObject.GetComponent<PanelGridHolder>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Flip note mode before notifying the grid, so it reads the new value.
    /// </summary>
    void OnClick() {
        GamePlay.control.NoteMode = !GamePlay.control.NoteMode;
        panelGridScript.noteModeChanged();
    }
}
