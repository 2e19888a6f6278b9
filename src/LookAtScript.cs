using UnityEngine;

/// <summary>
/// On a bone of the kitten's head: while active it turns toward target, otherwise it eases back
/// to its rest pose. Runs after the animator, which poses the bone each frame.
/// </summary>
public class LookAtScript : MonoBehaviour {

	public bool active;
	public Vector3 target;
	public Transform cam_transform;		// the player's camera, found at start for a spawned kitten
	public float speed = 5;

	private Quaternion rest_rotation;

	void Awake () {
		rest_rotation = transform.localRotation;
		if (!cam_transform)
			cam_transform = Camera.main.transform;
		reset();
	}

	void LateUpdate () {
		if (active)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target - transform.position), Time.deltaTime * speed);
		else
			transform.localRotation = Quaternion.Slerp(transform.localRotation, rest_rotation, Time.deltaTime * speed);
	}

	/// <summary>
	/// Looks back at the player, when the finger is lifted or before the head is switched on.
	/// </summary>
	public void reset () {
		target = cam_transform.position;
	}

	public void idle_pos () {
		active = false;
	}
}
