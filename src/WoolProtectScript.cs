/*
 * Trigger zone that stops a ball tagged "wool" by zeroing its velocity. Front and side zones act
 * on every entry, while a behind zone acts only when the ball's z is greater than its own.
 */
using UnityEngine;

public class WoolProtectScript : MonoBehaviour {
	
    public enum direction {
        front,
        behind,
        side
    };
    private Transform myTransform;
    public direction currDirection;

    void Awake() {
        myTransform = transform;
    }

	void Start () {
	}
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "wool"){
			if(currDirection == direction.behind && other.transform.position.z > myTransform.position.z){

				Slow_ball(other);
			}
			if(currDirection == direction.front){
				Slow_ball(other);
			}
			if(currDirection == direction.side){
				
				Slow_ball(other);
			}
		}
	}
	
	void Slow_ball(Collider other) { // "ralenti" la balle en lui donnant une velocitée nulle si elle a rebondit
		// Only non-kinematic bodies get their velocity cleared.
		if (!other.GetComponent<Rigidbody>().isKinematic){

			other.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}
}
