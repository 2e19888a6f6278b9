using UnityEngine;

/// <summary>
/// Fades the screen: a scene opens fading in from black, and BeginFade(1) fades it out to black
/// before the caller loads the next scene.
/// </summary>
public class FadingScript : MonoBehaviour {

	public Texture2D fadeOutTexture;	// drawn over the whole screen
	public float fadeSpeed = 1.25f;		// alpha per second

	private float alpha = 1.0f;
	private int fadeDir = -1;			// -1 fades in, 1 fades out

	void Update () {
		alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
	}

	void OnGUI () {
		if (alpha > 0 && fadeOutTexture) {
			GUI.color = new Color(0, 0, 0, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
		}
	}

	/// <summary>
	/// Starts a fade (1 to black, -1 back from black) and returns its length in seconds.
	/// </summary>
	public float BeginFade (int direction) {
		fadeDir = direction;
		return 1f / fadeSpeed;
	}
}
