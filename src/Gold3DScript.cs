/*
 * On a kitten-tagged trigger entry, plays the clip and moves this object to the world origin.
 */
using UnityEngine;

public class Gold3DScript : MonoBehaviour {

	public AudioClip myAudio;

	Transform myTransform;

	void Awake()
	{
		myTransform = transform;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "kitten") {
			AudioSource.PlayClipAtPoint(myAudio, Vector3.zero);
			myTransform.position = Vector3.zero;
		}
	}
}
