using UnityEngine;

public class PoopSlidingScript : MonoBehaviour {

	TweenPosition	tween;
	Vector3			default_pos;

	void Awake () {
		tween = GetComponent<TweenPosition> ();
		default_pos = transform.position;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each activation slides forward from wherever the tween stands. reset rewinds it first, so
	/// the next enable starts from the beginning.
	/// </summary>
	void OnEnable () {
		tween.PlayForward ();
	}

	public void reset () {
		tween.ResetToBeginning ();
		transform.position = default_pos;
		// Deactivating last means the next OnEnable finds the tween and position already rewound.
		gameObject.SetActive (false);
	}
}
