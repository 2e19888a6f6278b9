using UnityEngine;

public class PanelCloseScript : MonoBehaviour {

	private TweenScale tweenScale;

	void Awake() {
		tweenScale = this.GetComponent<TweenScale> ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Quits the application; has no effect in the editor.
	/// </summary>
	public void close_GAME() {
		Application.Quit ();
	}

	public void close_panel() {
		tweenScale.Toggle ();
	}
}
