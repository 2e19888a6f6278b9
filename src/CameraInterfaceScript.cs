using UnityEngine;

/// <summary>
/// Tells whether the pointer is over the interface (an NGUI widget with a collider), so a tap on a
/// button does not also touch the garden behind it.
/// </summary>
public static class CameraInterfaceScript {

	public static bool raycast_touch_interface () {
		return UICamera.Raycast(Input.mousePosition);
	}
}
