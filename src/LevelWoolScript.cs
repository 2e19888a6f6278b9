/*
 * Keeps a level's tin cans resettable and counts how many are left. Awake records each can's start
 * pose and links the can back here, OnDisable puts every can back and reactivates it, and OnEnable
 * resets the count.
 */
using UnityEngine;


public class LevelWoolScript : MonoBehaviour {

	TinCanScript[] all_tin_can;
	Vector3[] save_pos;
	Quaternion[] save_rot;
	int count;
	WoolGameScript woolGameScript;

	void Awake() {
		woolGameScript = GameObject.Find("Wool_game").GetComponent<WoolGameScript>();
		all_tin_can = GetComponentsInChildren<TinCanScript>();
		save_pos = new Vector3[all_tin_can.Length];
		save_rot = new Quaternion[all_tin_can.Length];
		for (int i = 0; i < all_tin_can.Length; i++) {
			save_pos[i] = all_tin_can[i].transform.position;
			save_rot[i] = all_tin_can[i].transform.rotation;
			all_tin_can[i].levelWoolscript = this;
		}
	}

	void OnEnable() {
		count = all_tin_can.Length;
	}
	void OnDisable() {
		for (int i = 0; i < all_tin_can.Length; i++) {
			all_tin_can[i].transform.position = save_pos[i];
			all_tin_can[i].transform.rotation = save_rot[i];
			all_tin_can[i].Active();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each fallen can reports to the wool game, and when the count reaches zero the next level is
	/// requested.
	/// </summary>
	public void Remove_tin () {
		count--;
		woolGameScript.Add_tin_can_down();
		if (count == 0) {
			woolGameScript.Next_level();
		}
	}
}
