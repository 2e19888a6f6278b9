/*
 * Drives one throwable croquette in the food mini-game. At start it shows the child model for its
 * kind, and each time it is enabled it plays its position tween. Update turns a Fire1 press, drag
 * and release into a physics push along the line between two raycast hits, then reports the throw
 * to FoodGameScript. Reaching the bowl trigger while still non-kinematic scores and hides the
 * croquette. OnDisable resets the tween and flags so the same object can be thrown again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CroquetteScript : MonoBehaviour {
	public AudioClip clip;
	public AudioClip whoosh;
	public enum kind{triangle,circle,fish,gold_fish};
	public kind typeOfCroquette;

	public GameObject[] all_croquettes;
	public float strength=100;

	private bool startTouch;
	private Vector3 startPos;
	private Vector3 currPos;
	private FoodGameScript foodGameScript;
	private bool used;
	private TweenPosition tweenPosition;
	private Rigidbody my_rigidbody;



	void Awake(){
		foodGameScript =GameObject.Find ("MiniGames").GetComponent<FoodGameScript> ();
		tweenPosition = GetComponent<TweenPosition> ();
		my_rigidbody =GetComponent<Rigidbody> ();
	}

	void Start () {
		// Each kind maps to a fixed index of all_croquettes, so gold_fish needs at least four
		// entries; the other children keep their scene state.
		if (typeOfCroquette == kind.triangle) {
			all_croquettes [0].gameObject.SetActive (true);

		} else if (typeOfCroquette == kind.circle) {
			all_croquettes [1].gameObject.SetActive (true);
 
		} else if (typeOfCroquette == kind.fish) {
			all_croquettes [2].gameObject.SetActive (true);

		} else if (typeOfCroquette == kind.gold_fish) {
			all_croquettes [3].gameObject.SetActive (true);

		}
	}
	void OnEnable(){
		tweenPosition.PlayForward ();
	}


	void OnDisable(){
		tweenPosition.ResetToBeginning ();
		startTouch = false;
		used = false;

	}
	// Update is called once per frame
	void Update () {
		if (!used) {
			if (Input.GetButton ("Fire1")) {
			
				if (!startTouch) {
					Start_touch ();
				} else {
					Currend_touch ();
					Debug.DrawLine (startPos, currPos, Color.yellow);

				}

			} 
		
			if (Input.GetButtonUp ("Fire1") && startTouch) {
				Vector3 direction = (currPos - startPos);
				// Drags of 0.1 units or less do nothing and leave startTouch set, so the next
				// press extends the same drag. For example, a drag from (0,0,0) to (0,0,0.5)
				// pushes with (0,0,100) at the default strength.
				if (direction.magnitude > 0.1f) {
					used = true;
					AudioSource.PlayClipAtPoint (whoosh, Vector3.zero);
					startTouch = false;
					GetComponent<Rigidbody> ().isKinematic = false;
					my_rigidbody.AddForce (direction.normalized * strength);
					foodGameScript.Refresh_croquette_left ();
				} 
			
			
			} 
		}
	}

	void OnTriggerEnter(Collider other){
		// Only a croquette still in flight can score; once OnCollisionEnter makes it kinematic,
		// the bowl is ignored.
		if (other.name == "bowl_eat" && !GetComponent<Rigidbody> ().isKinematic) {
			AudioSource.PlayClipAtPoint (clip, Vector3.zero);
			foodGameScript.Add_score ();
			hide_object();
		} 
	}

	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag != "croquette") {
			GetComponent<Rigidbody> ().isKinematic = true;
		}
	}



	IEnumerator hide_item(){
		yield return new WaitForSeconds (2);
		hide_object ();
	}
	void hide_object(){
		gameObject.SetActive (false);
		GetComponent<Rigidbody> ().isKinematic = true;


	}

	void Start_touch(){
		Ray touchRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		if (!CameraInterfaceScript.raycast_touch_interface()) {
			// A press must first hit the first mask within 200 units; the start point then comes
			// from the second mask, and a miss there keeps the previous startPos.
			if (Physics.Raycast (touchRay, out hit,200, 4096)) {
				startTouch = true;
			}
		}
		if (startTouch) {
			if (Physics.Raycast (touchRay, out hit,200, 8192)) {
				startPos = hit.point;
				// A release on the next frame, before any drag is read, throws nothing.
				currPos = startPos;

			}
		}
		
	}

	void Currend_touch(){
		Ray touchRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (!CameraInterfaceScript.raycast_touch_interface()) {
			if (Physics.Raycast (touchRay, out hit,200, 8192)) {
				currPos = hit.point;
			}
		}
	}

}
