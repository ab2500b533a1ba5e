using UnityEngine;

/// <summary>
/// Simple example script of how a button can be bound to the injection of a key-press event.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	/// <summary>
	/// Key that will trigger the OnClick() event.
	/// </summary>

	public KeyCode keyCode;

	void Update ()
	{
		// Keys are ignored while a text input has focus.
		if (!UICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;

			if (Input.GetKeyDown(keyCode))
			{
				// Key down sends a press. Key up sends a release and then a click, like a tap.
				// Scripts without these handlers are not an error.
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}

			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
