/*
 * Controls a kitten in a vertical jumping game where touching a bell throws it upward again. The
 * first tap starts the jump, and after that the arrow keys or the device tilt move it sideways,
 * with the screen edges wrapping around. Falling more than 5 units below the camera ends the
 * round. Hitting the "loose" trigger also ends the round once the score is above 250; with a lower
 * score the round restarts. At the end, the game panel is hidden and the score is passed to the
 * score panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BellGameScript : MonoBehaviour {

	public float speed_move=10;
	public float starting_force = 400;
	public float gravity = 9;
	public Transform myCamera;
	public PanelScoreScript panel_score;
	public BellPanelGameScript panel_game;
	Rigidbody my_rigidbody;
	Transform my_transform;
	
	Animator kitten_animator;
	
	public BellGenerateBellScript firstBellGenerate;
	
	KittenCustomizeScript myCusto;
	GameSettingsScript settings;
	
	public FadingScript fadingScript;
	
	bool can_jump_start=true;
	
	void Awake () {
		kitten_animator = GetComponent<Animator>();
		// Sets the global gravity for all physics in the scene, not just for this body.
		Physics.gravity = new Vector3(0, -5, 0);

		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		myCusto = GetComponent<KittenCustomizeScript>();
		// The kitten's look comes from the shared settings object, which must exist in the scene
		// under the name "_GameSettings".
		myCusto.reference = settings.last_kitten_reference;
	}
	
	
	void Start () {
		my_rigidbody = GetComponent<Rigidbody>();
		my_transform = transform;
	}

	

	void Update () {
		// The start jump happens only once per round, and only when the tap does not hit an
		// interface element.
		if(can_jump_start && (Input.GetButtonDown("Fire1") && !CameraInterfaceScript.raycast_touch_interface())){
			can_jump_start = false;
			my_rigidbody.AddForce(Vector3.up*starting_force);
			kitten_animator.SetBool("jump", true);
		}
		if(Input.GetKey(KeyCode.LeftArrow)){
			my_transform.position += Vector3.left*speed_move*Time.deltaTime;
			my_transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
		}
		if(Input.GetKey(KeyCode.RightArrow)){
			my_transform.position -= Vector3.left*speed_move*Time.deltaTime;
			my_transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		}
		
		
		if(!can_jump_start){
			// Wraps to 7.1 rather than 7.2 so that the new position is not already past the
			// opposite threshold on the next frame.
			if(my_transform.position.x < -7.2f){
				Vector3 myPos = new Vector3();
				myPos = my_transform.position;
				myPos.x = 7.1f;
				my_transform.position = myPos;
			}else if(my_transform.position.x > 7.2f){
				Vector3 myPos = new Vector3();
				myPos = my_transform.position;
				myPos.x = -7.1f;
				my_transform.position = myPos;
			}
			
			Vector3 dir = Vector3.zero;
			// Tilt drives only dir.z; dir.x is filled but affects only the length used for
			// normalizing.
			dir.x = -Input.acceleration.x;
			dir.z = Input.acceleration.x;

			// For example, acceleration.x = 0.8 gives squared length 1.28, so dir.z is normalized
			// to about 0.707, which caps the tilt speed.
			if(dir.sqrMagnitude > 1){
				dir.Normalize();
			}
			
			if((my_transform.position.y - myCamera.position.y) < -5){
				call_end();
			}
			
			
			// A dead zone of 0.1 stops the kitten from flipping its facing direction on small
			// tilts.
			if(dir.z > 0.1f){
				my_transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			}else if(dir.z < -0.1f){
				my_transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
			}
			my_transform.position -= Vector3.left*speed_move*Time.deltaTime* dir.z;
		}
		if(Input.GetKey(KeyCode.Escape)){
			go_home();
		}
	}

	

	public void reset_game () {
		// A retry costs 2 emeralds; without them an ad timer is triggered and the scene is not
		// reloaded.
		if(settings.emerald >= 2){
			settings.emerald -= 2;
			SceneManager.LoadScene("jump_snow");
		}else{
			print("NotEnough");
			AndroidTool.single.TimerAD();
		}

	}
	
	bool loadGame=false;
	
	public void go_home(){
		if(!loadGame){
			StartCoroutine(go_home_cour());
		}
	}
	
	IEnumerator go_home_cour(){
		
		loadGame = true;
		
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		SceneManager.LoadScene("level");
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.name == "loose" && !can_jump_start){
			if(panel_game.get_score() > 250){
				call_end();
			}else{
				// Low-score retry: restores the bells, clears the score and moves the kitten back
				// to its start point, then allows a new start jump after 0.2 s.
				firstBellGenerate.show_all();
				panel_game.set_score(0);
				transform.position = new Vector3( 0, -2, -3);
				kitten_animator.SetBool("jump", false);
				
				StartCoroutine(late_allow_jump());
			}
		}
		if(other.tag == "bell"){
			kitten_animator.Play("jump_start");
			// Clearing the velocity first means every bell gives the same bounce, no matter how
			// fast the kitten was falling.
			my_rigidbody.velocity = Vector3.zero;
			my_rigidbody.AddForce(Vector3.up*starting_force);
		}
	}
	
	
	IEnumerator late_allow_jump(){
		yield return new WaitForSeconds(0.2f);
		can_jump_start = true;
	}
	
	void call_end(){
		// Checking that the panel is active makes this run only once, even though Update calls it
		// every frame while the kitten is below the camera.
		if(panel_game.gameObject.activeSelf){
			NGUITools.SetActive(panel_game.gameObject, false);
			if(panel_game.my_nbr_score >= 10000){
				TaskScript.valid_task(TaskScript.list_task.bells_dream_10000);
			}
			// The second value uses integer division by 125, for example 1000 points gives 8.
			panel_score.aff(panel_game.my_nbr_score, (panel_game.my_nbr_score/125));
		}
	}
}
