/*
 * Restarts this object's position and alpha tweens together from their start, so play_animation
 * replays the whole effect on every call.
 */
using UnityEngine;

public class GoldJumpTaskScript : MonoBehaviour {

	TweenPosition tweenPosition;
	TweenAlpha tweenAlpha;

	void Awake()
	{
		tweenPosition = GetComponent<TweenPosition> ();
		tweenAlpha = GetComponent<TweenAlpha> ();
	}


	public void play_animation()
	{
		tweenPosition.ResetToBeginning ();
		tweenAlpha.ResetToBeginning ();
		tweenPosition.PlayForward ();
		tweenAlpha.PlayForward ();
	}
	void Start () {
	
	}
	
	void Update () {
	
	}
}
