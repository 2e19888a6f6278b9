/*
 * Opens the link under the last click point, if the attached label's text has one there.
 */
using UnityEngine;


public class OpenURLOnClick : MonoBehaviour 
{
	void OnClick()
	{
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null)
		{
			string url = lbl.GetUrlAtPosition(UICamera.lastWorldPosition);
			if (!string.IsNullOrEmpty(url))
			{
				Application.OpenURL(url);
			}
		}
	}
}
