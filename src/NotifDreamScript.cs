/*
 * Shows a badge whenever this object is enabled, with the saved dream_jump and dream_run values
 * added together as its label; a total of zero or less hides it.
 */
using UnityEngine;

public class NotifDreamScript : MonoBehaviour {

	public GameObject notif;
	public UILabel label;
	private int count;
	void Start(){
	}
	void OnEnable(){
		this.count = PlayerPrefs.GetInt ("dream_jump", 0) + PlayerPrefs.GetInt ("dream_run", 0);
		if (this.count > 0) {
			this.notif.SetActive (true);
			this.label.text = "" + this.count;
		} else {
			this.notif.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
