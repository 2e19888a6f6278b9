/*
 * When activate is called, flies this object toward the transform in to using its position and
 * rotation tweens, with a particle trail. Arrive plays the button's scale tween and a sound, then
 * deactivates the object. OnDisable rewinds both tweens and restores the pose saved in Awake, so
 * the flight can run again.
 */
using UnityEngine;

public class StarsScript : MonoBehaviour {

	public Transform to;
	public ParticleSystem trail;
	public TweenScale tweenScaleButton;
	public AudioClip clip_poink;
	public float speed = 10f;

	private bool _move;
	private TweenTransform _tweenPosition;
	private TweenRotation _tweenRotation;
	private Vector3 defaultPos;
	private Quaternion defaultRotation;

	private bool isArrive;

	void Awake() {
		_tweenRotation = GetComponent<TweenRotation>();
		_tweenPosition = GetComponent<TweenTransform>();
		_tweenPosition.to = to;
		defaultPos = transform.position;
		defaultRotation = transform.rotation;
	}

	void Start () {
		
	}

	void OnEnable() {
		isArrive = false;
	}

	void OnDisable() {
		_move = false;
		trail.Stop();
		_tweenPosition.enabled = false;
		_tweenRotation.enabled = false;
		_tweenPosition.ResetToBeginning();
		_tweenRotation.ResetToBeginning();
		transform.position = defaultPos;
		transform.rotation = defaultRotation;
	}

	void Update () {
		if (_move)
		if (transform.position.x > -27.6f) {
			Arrive();
		}
	}

	public void activate() {
		_move = true;
		trail.Play();
		_tweenPosition.PlayForward();
		_tweenRotation.PlayForward();
		// Fallback: arrival still happens after four seconds even if x never passes -27.6.
		Invoke("Arrive", 4);
	}

	public void Arrive() {
		// The flag stops the Update and Invoke paths from both arriving; OnEnable clears it for
		// the next flight.
		if (!isArrive) {
			isArrive = true;
			tweenScaleButton.ResetToBeginning();
			tweenScaleButton.PlayForward();
			AudioSource.PlayClipAtPoint(clip_poink, Vector3.zero);
			gameObject.SetActive(false);
		}
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
