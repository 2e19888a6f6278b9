using UnityEngine;

/// <summary>
/// On the Main Camera: while follow is set it turns to keep target framed; zoom_in and zoom_out
/// narrow the view for the litter and scratching-post games and widen it back.
/// </summary>
public class CameraFollowScript : MonoBehaviour {

	public Transform target;
	public bool follow;
	public float damping = 2;
	public float zoom_fov = 35;		// field of view while zoomed in
	public float zoom_speed = 30;	// degrees of field of view per second

	private Camera myCamera;
	private float fov = 60;			// the view KittenControllerScript.restore_zoom also goes back to

	void Awake () {
		myCamera = GetComponent<Camera>();
	}

	void Update () {
		if (follow && target) {
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), Time.deltaTime * damping);
		}
		if (myCamera.fieldOfView != fov) {
			myCamera.fieldOfView = Mathf.MoveTowards(myCamera.fieldOfView, fov, zoom_speed * Time.deltaTime);
		}
	}

	public void zoom_in () {
		fov = zoom_fov;
	}

	public void zoom_out () {
		fov = 60;
	}

	/// <summary>
	/// Frames the sleeping kitten at once, as it is found asleep in its bed when the garden opens.
	/// </summary>
	public void follow_sleep () {
		follow = true;
		transform.rotation = Quaternion.LookRotation(target.position - transform.position);
	}
}
