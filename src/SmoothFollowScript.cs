/*
 * Each physics step, eases this object's height toward the cat's height plus offset and leaves x
 * and z alone; with damping 5 and a 0.02 s step it closes 10% of the gap per step.
 */
using UnityEngine;

public class SmoothFollowScript : MonoBehaviour {

	public float damping = 5;
	public float offset;
	public Transform cat;

	private Transform my_transform;


	void Start() {
		my_transform = transform;
	}
	
	void Update () {
		
	}

	void FixedUpdate() {
		Vector3 cat_pos = cat.transform.position;
		Vector3 new_pos;
		new_pos.x = my_transform.position.x;
		new_pos.z = my_transform.position.z;
		new_pos.y = cat_pos.y + offset;
		my_transform.position = Vector3.Lerp(my_transform.position, new_pos, damping * Time.deltaTime);
	}

}
