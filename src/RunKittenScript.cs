/*
 * Drives the runner. Swipes set a target lane, or a one-shot jump or crouch flag that Update
 * applies only while grounded; Update also eases x toward the lane and moves the
 * CharacterController under gravity. Contacts end the run, collect gold, or in the tutorial reset
 * the kitten and camera. Ending the run stops the camera and input, then after one second shows
 * the score with gold divided by four.
 */
using System.Collections;
using UnityEngine;

public class RunKittenScript : MonoBehaviour {


	public float speed = 0.5f;
	public float jump_speed = 19;
	public float gravity = 15;
	
	public PanelScoreScript panel_score;
	public RunCameraScript run_camera;
	public RunFingerScript run_finger;
	public GameObject[] all_arrow_tuto;
	
	public FadingScript fadingScript;
	public RunPanelGameScript panel_game;

	private Vector3 next_pos;
	private float x_pos;
	private bool available = true;
	
	private Animator animator;
	private Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;
	
	private bool isJump;
	private bool goDown;
	private GameSettingsScript settings;
	private bool loadGame;
	private KittenCustomizeScript kitten_custo;
		
	void Awake () 
	{
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		animator = GetComponent<Animator>();
		controller = GetComponent<CharacterController>();
		kitten_custo = GetComponent<KittenCustomizeScript>();
		kitten_custo.reference = settings.last_kitten_reference;
	}
	
	void Start () 
	{
		next_pos = transform.localPosition;
		animator.SetBool("run",true);		
	}

	void Update () 
	{
		next_pos = new Vector3(x_pos, transform.localPosition.y, transform.localPosition.z);
		// The lerp factor speed × deltaTime eases x toward the lane; at 0.5 and 60 fps, each frame
		// closes under 1% of the gap.
		transform.localPosition = Vector3.Lerp(transform.localPosition,next_pos, speed * Time.deltaTime);
		if (controller.isGrounded)
		{
			if (animator.GetBool("jump"))
			{
				animator.SetBool("jump",false);
			}
			
			if (isJump)
			{
				Time.timeScale = 1;
				animator.SetBool("jump",true);
				animator.CrossFade("jump_start", 0.3f);
				moveDirection.y = jump_speed;
				isJump = false;
			}
			
			if (goDown && available)
			{
				animator.SetBool("stoops",true);
				available = false;
				StartCoroutine(kitten_down());
				animator.CrossFade("stoops",0.3f);
			}
			
		}
		
		// Gravity keeps pulling even while grounded. A jump sets y to 19, and at 15 per second it
		// takes about 2.5 s to return to launch height.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
		
		if (Input.GetKey(KeyCode.Escape))
		{
			go_home();
		}
	}
	
	IEnumerator kitten_down()
	{
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.8f);
		animator.SetBool("stoops",false);
		goDown = false;
		available = true;
	}
	
	public void jump()
	{
		isJump = true;
	}
	
	public void down()
	{
		goDown = true;
	}
	
	public void finish()
	{
		animator.SetBool("on_back",true);
		animator.CrossFade("couch_on_back",0.5f);
		panel_game.finish = true;
		run_camera.enabled = false;		
		run_finger.enabled = false;
		StartCoroutine(end_game());
	}
	
	IEnumerator end_game()
	{
		yield return new WaitForSeconds(1);
		if (panel_game.my_score > 10000)
		{
			TaskScript.valid_task(TaskScript.list_task.dream_run_10000);
		}
		// This is integer division, so 7 gold pays 1.
		panel_score.aff(panel_game.my_score, panel_game.my_gold / 4);
	}
	
	public void go_home()
	{
		// Escape is read as held every frame, so loadGame limits it to one fade and scene load.
		if (!loadGame)StartCoroutine(go_home_cour());
	}
	
	IEnumerator go_home_cour()
	{
		loadGame = true;
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		Time.timeScale = 1;
		UnityEngine.SceneManagement.SceneManager.LoadScene("level");
	}
	
	public void reset()
	{
		// Retrying costs two emeralds; with fewer than two, none are taken.
		if (settings.emerald >= 2)
		{
			settings.emerald -= 2;
		 	UnityEngine.SceneManagement.SceneManager.LoadScene("run");				
		}
		else
		{
			print ("NotEnough");
			AndroidTool.single.TimerAD();	
		}
	}
	
	public void go_left()
	{
		Time.timeScale = 1;
		// Lanes sit 2.97 apart. From the centre, one step left targets -2.97, and a second step
		// taken mid-move is clamped back to -2.97.
		if (transform.localPosition.x > -2.97f)
		{
			x_pos -= 2.97f;
		}
		if (x_pos < -2.97f)
		{
			x_pos = -2.97f;	
		}
	}
	
	public void go_right()
	{
		Time.timeScale = 1;
		if (transform.localPosition.x < 2.97f)
		{
			x_pos += 2.97f;
		}
		if (x_pos > 2.97f) 
		{
			x_pos = 2.97f;	
		}
	}
	
	void OnTriggerEnter(Collider other)
	{		
		// With tuto_run 1, contacts end the run or add gold. Otherwise a wall, an uncrouched
		// portal or a coin hides the tutorial arrows and returns the kitten and camera to fixed
		// start positions.
		if (settings.tuto_run == 1)
		{
			if (other.tag == "run_wall")
			{
				finish();
				return;
			}
			
			if (other.tag == "run_portal" && !goDown && available)
			{
				finish();
				return;
			}
			
			if (other.tag == "gold")
			{
				panel_game.add_gold();
			}
		}
		else
		{
			if (other.tag == "run_wall" || (other.tag == "run_portal" && !goDown && available) || other.tag == "gold" )
			{
				foreach (GameObject item in all_arrow_tuto)
				{
					item.SetActive(false);	
				}
				Time.timeScale = 1;
				run_camera.reset();
				transform.localPosition = new Vector3(0,-2,7.728f);
			}
		}
	}
}
