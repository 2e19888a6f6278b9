using UnityEngine;

/// <summary>
/// Turns the game's sound off and on; PanelSettingsScript keeps the choice in "sound_state".
/// </summary>
public static class CheckSoundScript {

	public static void Mute () {
		AudioListener.volume = 0f;
	}

	public static void ActiveSound () {
		AudioListener.volume = 1f;
	}
}
