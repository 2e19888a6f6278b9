using UnityEngine;

/// <summary>
/// Language selection script triggers a callback on the PopupList style widget by adding this script to it.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Awake ()
	{
		mList = GetComponent<UIPopupList>();
		// Fills the list here, so it already holds the known languages before Start wires the
		// change callback.
		Refresh();
	}

	void Start ()
	{
		// Reads UIPopupList.current, which NGUI sets only while this list's onChange is firing.
		EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; });
	}

	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			// Clears first so a repeated Refresh never duplicates entries.
			mList.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
			mList.value = Localization.language;
		}
	}
}
