using UnityEngine;

/// <summary>
/// On the scratching-post, mirror and laser buttons: shows the lock until "nbr_day" reaches day.
/// </summary>
public class ButtonActivateScript : MonoBehaviour {

	public int day = 1;			// day the button unlocks
	public GameObject locked;	// lock drawn over the button

	void Start () {
		refresh();
	}

	public void refresh () {
		locked.SetActive(PlayerPrefs.GetInt("nbr_day", 1) < day);
	}
}
