using UnityEngine;

/// <summary>
/// Attaching this script to a UIPopupList makes it show the list of known languages.
/// You can then change the language by simply selecting an item from the list.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	/// <summary>
	/// Build the list of known languages.
	/// </summary>

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// If no languages are known, the list keeps the items set in the editor.
		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
			// Sets the current language after filling the list, so the selection matches an
			// existing item.
			mList.value = Localization.language;
		}

		// Registered last, so filling the list and setting its value above do not reach OnChange
		// through this handler.
		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// Language selection has changed.
	/// </summary>

	void OnChange () { Localization.language = UIPopupList.current.value; }
}
