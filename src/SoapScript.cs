/*
 * Gives each enabled instance a random uniform scale between 0.5 and 1, and keeps a shared static
 * count of enabled instances, raised in OnEnable and lowered in OnDisable.
 */
using UnityEngine;

public class SoapScript : MonoBehaviour {

	public Vector3 start_size = new Vector3(.1f, .1f, 1);
	public float speed = 1f;
	private Vector3 target_size;
	public static int count;

	void OnDisable() {
		count--;
	}

	void OnEnable() {
		float scale = Random.Range(.5f, 1f);
		target_size = new Vector3(scale, scale, scale);
		transform.localScale = target_size;
		count++;
	}

	void OnTriggerEnter(Collider other) {

	}
}
