using UnityEngine;

/// <summary>
/// Turns the game's sound off and on; PanelSettingsScript keeps the choice in "sound_state".
/// On the scene's camera, it applies the saved choice when the scene loads.
/// </summary>
public class CheckSoundScript : MonoBehaviour {

	void Awake () {
		if (PlayerPrefs.GetInt("sound_state", 1) == 0)
			Mute();
		else
			ActiveSound();
	}

	public static void Mute () {
		AudioListener.volume = 0f;
	}

	public static void ActiveSound () {
		AudioListener.volume = 1f;
	}
}
