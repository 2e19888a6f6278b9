using UnityEngine;

/// <summary>
/// Attaching this script to an object and hooking it up to the UIColorPicker's OnChange event will have the effect of making it change its color as the user interacts with the color picker.
/// </summary>

[RequireComponent(typeof(UIWidget))]
public class SetColorPickerColor : MonoBehaviour
{
	/// <summary>
	/// Cached on first use because the picker's event may fire before any initialisation.
	/// </summary>
	[System.NonSerialized] UIWidget mWidget;
	
	public void SetToCurrent ()
	{
		if (mWidget == null) mWidget = GetComponent<UIWidget>();
		// Does nothing when no picker is currently raising the event.
		if (UIColorPicker.current != null) mWidget.color = UIColorPicker.current.value;
	}
}
