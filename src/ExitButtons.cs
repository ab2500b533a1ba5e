using UnityEngine;

public class ExitButtons : MonoBehaviour {
    public enum BUTTON_TYPE
    {
        BUTTON_EXIT = 0,
        BUTTON_BACK
    }

    public BUTTON_TYPE buttonType;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// BUTTON_BACK navigates back; every other type quits the application.
    /// </summary>
    void OnClick() {
        if (buttonType == BUTTON_TYPE.BUTTON_BACK)
        {
            GUIHelper.control.goBack();

            return;
        }

        Application.Quit();
    }
}
