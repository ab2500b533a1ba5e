using UnityEngine;

/// <summary>
/// Simple button script that activated something when clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Game object that will be activated when this button is clicked.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// Whether the target object will be set active or inactive.
	/// </summary>

	public bool state = true;

	void OnClick ()
	{
		// A null target is ignored.
		if (target != null) NGUITools.SetActive(target, state);
	}
}
