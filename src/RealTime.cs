using UnityEngine;

/// <summary>
/// Clock readings that ignore Time.timeScale, so they keep running while the game is paused with a
/// zero time scale.
/// </summary>
public class RealTime : MonoBehaviour {
	//CLASSE A UTILISER A LA PLACE DE TIME!!!
	public static float time {
		get { return Time.unscaledTime; }	
	}

	public static float deltaTime {
		get { return Time.unscaledDeltaTime; }	
	}
}
