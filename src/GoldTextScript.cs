/*
 * Sets the text of this object's TextMesh and replays the color and position tweens from their
 * start; both tweens are assigned in the inspector.
 */
using UnityEngine;

public class GoldTextScript : MonoBehaviour {

	public TweenPosition tweenPosition;
	public TweenColor tweenColor;

	TextMesh textMesh;

	void Awake()
	{
		textMesh = GetComponent<TextMesh> ();
	}

	public	void text_mesh(string str)
	{
		textMesh.text = str;
	}

	public void play_animation()
	{
		tweenColor.ResetToBeginning ();
		tweenColor.PlayForward ();

		tweenPosition.ResetToBeginning ();
		tweenPosition.PlayForward ();

	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
