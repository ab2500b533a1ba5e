/*
 * Shows at most one of four dialogs. Start places them in an array indexed by the constants and
 * subscribes to GUI_DIALOG_CHANGED. Each message hides every dialog and then activates the one
 * matching GUIHelper's ActiveDialog.
 */
using UnityEngine;

public class DialogHolderScript : MonoBehaviour {
    private const int DIALOGS = 4;

    private const int EXIT_DIALOG = 0;
    private const int RATE_DIALOG = 1;
    private const int WINNER_DIALOG = 2;
    private const int RESUME_DIALOG=3;
    

    public GameObject exitDialog;
    public GameObject rateDialog;
    public GameObject winnerDialog;
    public GameObject resumeDialog;

    /// <summary>
    /// The array size and the four index constants must stay in step with the four dialog fields
    /// assigned in Start.
    /// </summary>
    private GameObject[] dialogs = new GameObject[DIALOGS];

	// Use this for initialization
	void Start () {
        dialogs[EXIT_DIALOG] = exitDialog;
        dialogs[RATE_DIALOG] = rateDialog;
        dialogs[WINNER_DIALOG] = winnerDialog;
        dialogs[RESUME_DIALOG] = resumeDialog;

        // The subscription comes after the array is filled, so a message never finds empty slots.
        Messenger.AddListener(MESSAGES.GUI_DIALOG_CHANGED, OnDialogChange);
	}

    void OnDialogChange() {
        for (int i = 0; i < DIALOGS; i++)
        {
            if (dialogs[i].activeSelf) {
                dialogs[i].SetActive(false);
            }
        }

        // A value with no case here, such as NONE, leaves every dialog hidden.
        switch (GUIHelper.control.ActiveDialog)
        {
            case GUI_DIALOGS.EXIT:
                dialogs[EXIT_DIALOG].SetActive(true);
                break;
            case GUI_DIALOGS.RATE:
                dialogs[RATE_DIALOG].SetActive(true);
                break;
            case GUI_DIALOGS.WINNER:
                dialogs[WINNER_DIALOG].SetActive(true);
                break;
                case GUI_DIALOGS.RESUME:
                dialogs[RESUME_DIALOG].SetActive(true);
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
}
