/*
 * Shows the first kitten's name from the _GameSettings object in this object's UILabel, once at
 * Awake and again whenever refresh is called.
 */
using UnityEngine;

public class TakeNameScript : MonoBehaviour {

	GameSettingsScript settings;
	UILabel label;

	void Awake() {
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		label = GetComponent<UILabel>();
		refresh();
	}

	public void refresh() {
		label.text = settings.nameFirstKitten;
	}
}
