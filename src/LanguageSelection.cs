using UnityEngine;

/// <summary>
/// COnverts UIPopupList into be a language selection drop-down list.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	/// <summary>
	/// Turns the popup into a language picker filled from Localization.
	/// </summary>
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();

		// Set the event notification
		mList.eventReceiver = gameObject;
		// The popup calls this method by name, so renaming OnLanguageSelection breaks the link.
		// Registered after UpdateList, so the initial highlight does not call it.
		mList.functionName = "OnLanguageSelection";
	}

	/// <summary>
	/// Update the list of items in the popup list.
	/// </summary>

	void UpdateList ()
	{
		// The list is left as authored unless at least one language asset exists.
		if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null entries are skipped, so item positions may not match the language array.
				if (asset != null) mList.items.Add(asset.name);
			}

			// Highlight the appropriate language
			mList.selection = Localization.instance.currentLanguage;
		}
	}

	/// <summary>
	/// Language selection callback executed by the popup list.
	/// </summary>

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
		{
			// Nothing happens while no Localization instance exists.
			Localization.instance.currentLanguage = language;
		}
	}
}
