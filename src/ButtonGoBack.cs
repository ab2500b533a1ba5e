/*
 * Both a click and the Escape key step the GUI back one screen.
 */
using UnityEngine;

public class ButtonGoBack : MonoBehaviour {
    void OnClick()
    {
        GUIHelper.control.goBack();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GUIHelper.control.goBack();
        }
    }
}
