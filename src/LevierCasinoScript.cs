/*
 * Drives a casino lever: a press on the lever grabs it, dragging turns it toward the touched
 * point, and pulling it far enough starts the game. On release it returns to its rest rotation.
 */
using UnityEngine;


public class LevierCasinoScript : MonoBehaviour {

	public float speed_replace = 100f;
	public PanelGameCasinoScript panelGame;
	public AudioClip[] sound;

	private bool touch = false;
	private Quaternion default_rot;
	private Transform myTransform;

	
	void Awake () {
		default_rot = transform.rotation;
		myTransform = transform;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButton("Fire1")) {
			if (!touch) {
				touch_levier();
			}
			if (touch) {
				touch_screen();
				// This tests the quaternion's z component, not an angle; below 0.15, the pull
				// starts the game.
				if (transform.rotation.z < 0.15f) {
					panelGame.Start_game();
				}
			}
		}
		if (Input.GetButtonUp("Fire1")) {
			touch = false;
		}
		if (!touch) {
			// With speed_replace at 100 and a frame of about 0.016 s, the lerp factor goes past 1
			// and is clamped, so the lever snaps back in a single frame.
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, default_rot, speed_replace*Time.deltaTime);
		}
	}

	private void touch_levier () {
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 200, 1<<27)) {
			AudioSource.PlayClipAtPoint(sound[1], Vector3.zero);
			touch = true;
			AudioSource.PlayClipAtPoint(sound[0], Vector3.zero);
		}
	}

	private void touch_screen () {
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 200, 1<<8)) {
			Vector3 point = new Vector3(myTransform.position.x, hit.point.y, hit.point.z);
			Debug.DrawLine(myTransform.position, point, Color.yellow);
			myTransform.LookAt(point);
		}
	}
}
