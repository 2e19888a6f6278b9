/*
 * Hides go_plane and then this panel's own object through NGUITools.
 */
using UnityEngine;

public class PanelScreenScript : MonoBehaviour {
	public GameObject go_plane;

	public void close_panel () {
		this.go_plane.SetActive (false);
		NGUITools.SetActive (base.gameObject, false);
	}
}
