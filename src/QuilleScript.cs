/*
 * Drives a knockable pin: each enable resets its rotation and holds it still for 0.1 seconds
 * before physics takes over. The first hit after that reports to laser_game with its reference
 * number.
 */
using UnityEngine;
using System.Collections;

public class QuilleScript : MonoBehaviour {
	public GameObject	shadow;
	public GameObject	exclamation;
	public AudioClip[]	tap;
	public LaserGameScript	laser_game;
	public ParticleSystem	particle_explode;
	public int				reference;

	bool				touch_once;
	Quaternion			default_rotation;
	AudioSource			myAudio;
	Transform			myTransform;


	void Awake () {
		myTransform = transform;
		myAudio = GetComponent<AudioSource>();
		default_rotation = transform.rotation;
	}
	
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable () {
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().isKinematic = true;
		transform.rotation = default_rotation;
		StartCoroutine(late_enable());
	}

	IEnumerator late_enable () {
		yield return new WaitForSeconds(0.1f);
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().useGravity = true;
	}

	void OnDisable () {
		shadow.SetActive(true);
		myTransform.rotation = default_rotation;
		touch_once = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision) {
		// A pin that hits another pin passes the hit on, so pins can knock each other down in a
		// chain.
		if (collision.transform.tag == "quille") {
			collision.gameObject.BroadcastMessage("touch");
		}
	}

	public void touch () {
		// Acts once per enable; OnDisable clears the flag and restores the shadow.
		if (!touch_once) {
			// Values 96 to 99 give a 4 in 100 emerald chance.
			if (Random.Range(0, 100) > 95) {
				EmeraldGiftScript.Create_emerald(transform.position);
			}
			// Picks one of the first three clips, so tap needs at least three.
			int random = Random.Range(0, 3);
			myAudio.clip = tap[random];
			myAudio.Play();
			touch_once = true;
			particle_explode.transform.position = new Vector3 (myTransform.position.x, 0f, myTransform.position.z);
			particle_explode.Play();
			laser_game.quille_touch(reference);
			shadow.SetActive(false);
			exclamation.SetActive(false);
		}
	}
}
