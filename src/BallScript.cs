using UnityEngine;

/// <summary>
/// A wool ball. In the wool game the player swipes it from the ball along the ground towards the
/// tin cans, which calls WoolGameScript.cast(); the ball handed to a kitten makes it play with it
/// until the round ends (can_disable). Needs a Rigidbody; the swipe is read on the horizontal plane
/// at the ball's height.
/// </summary>
public class BallScript : MonoBehaviour {

	public float strength = 500;	// throw force
	public float push = 150;		// force of the kitten's paw
	public bool can_disable;		// set by the wool game when the round ends

	// The kitten plays with the ball while the round lasts.
	public bool available {
		get { return !can_disable; }
	}

	private bool startTouch;
	private bool used;
	private Vector3 startPos;
	private Vector3 currPos;
	private Vector3 defaultPos;
	private Rigidbody my_rigidbody;
	private KittenControllerScript kitten;
	private WoolGameScript woolGameScript;

	void Awake(){
		my_rigidbody = GetComponent<Rigidbody>();
		woolGameScript = GameObject.Find("Wool_game").GetComponent<WoolGameScript>();
		defaultPos = transform.position;
	}

	// The game shows a ball again by switching it off and on: back in place, ready to be thrown.
	void OnEnable(){
		transform.position = defaultPos;
		my_rigidbody.isKinematic = true;
		startTouch = false;
		used = false;
	}

	void Update(){
		if(!used){
			if(Input.GetButtonDown("Fire1"))
				Start_touch();
			if(startTouch && Input.GetButton("Fire1"))
				Current_touch();
			if(startTouch && Input.GetButtonUp("Fire1")){
				startTouch = false;
				Vector3 direction = currPos - startPos;
				// Drags of 0.1 units or less are not thrown.
				if(direction.magnitude > 0.1f){
					used = true;
					direction = direction.normalized;
					direction.y = 0.5f; // thrown in an arc
					my_rigidbody.isKinematic = false;
					my_rigidbody.AddForce(direction * strength);
					woolGameScript.cast();
				}
			}
		}
	}

	// The swipe must start on the ball, not on the interface.
	void Start_touch(){
		RaycastHit hit;
		if(!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 200, 1 << gameObject.layer) && hit.transform == transform){
			startTouch = true;
			Current_touch();
			startPos = currPos;
		}
	}

	void Current_touch(){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(ray.direction.y < 0)
			currPos = ray.GetPoint((defaultPos.y - ray.origin.y) / ray.direction.y);
	}

	public void Kitten_whool(KittenControllerScript kitten_script){ // appelé par le jeu de laine
		define_kitten(kitten_script);
	}

	// The ball is handed to the kitten, which runs to play with it.
	public void define_kitten(KittenControllerScript kitten_script){
		kitten = kitten_script;
		can_disable = false;
		kitten.wool_script = this;
		kitten.wool = transform;
		kitten.go_play_wool();
	}

	public void move(){ // paw hit: the ball rolls on in front of the kitten
		my_rigidbody.AddForce((kitten.transform.forward + Vector3.up * 0.2f) * push);
	}

	public void move_top(){ // the kitten tosses it up
		my_rigidbody.AddForce(Vector3.up * push);
	}
}
