/*
 * Turns a short drag of the pointer across objects on layer 8 into one of four swipe directions,
 * stored in the static curr_touch, and raises OnTouch for listeners to read it. A press records
 * the world start point. While that point is set, each frame follows the pointer and collects any
 * gold coin under it. The release decides the swipe, and after a recognised swipe further swipes
 * are ignored for half a second.
 */
using System;
using System.Collections;
using UnityEngine;

// Handle when the screen is touched and call every function linked
// It also handle the gold animation 
public class HandleTouchScript : MonoBehaviour
{
	public enum all_touch { go_down, go_up, roll_right, roll_left, nothing};
	public static all_touch curr_touch;
	public static Vector3 curr_coord;

	public ParticleSystem gold_particles;
	public AudioClip clip_gold;
	public GoldTextScript goldText;

	public delegate void TouchAction();
	public static event TouchAction OnTouch;
	public int power_item;
	public static int bonus_gold_game;

	GameSettingsScript settings;

	void Awake()
	{
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
	}

	bool available = true;
	bool new_touch = false;
	bool minimum_size = false;
	Vector2 start_position;
	Vector2 current_position;

	float time_touch;

	void Update ()
	{
		handle_touch();
	}

	void handle_touch()
	{
		if(Input.GetButtonDown("Fire1") )
		{
			start_touch();

			new_touch = true;

			time_touch = Time.realtimeSinceStartup;
		}

		// A release counts only if the press hit layer 8 away from the UI, moved at least 0.03
		// units and ended within 0.5 real seconds. Any other release falls to the next branch,
		// which clears the tracking.
		if( available && Input.GetButtonUp("Fire1") && new_touch && minimum_size && Time.realtimeSinceStartup-time_touch < 0.5f)
		{
			new_touch = false;
			minimum_size = false;

			Vector3 diff_vector = new Vector2( current_position.x - start_position.x, current_position.y - start_position.y ) ;

			start_position = Vector2.zero;
			current_position = Vector2.zero;
			
			// Vertical swipes allow a sideways drift of at most 0.3 and are tested first. For
			// example, (0.1, 0.5) gives go_up, while (0.5, 0.1) fails both vertical tests and
			// gives roll_right. A diagonal such as (0.5, 0.5) matches none, so curr_touch keeps
			// its previous value and available stays true, yet OnTouch is still raised.
			if( diff_vector.y > 0 && diff_vector.x >= -0.3f && diff_vector.x <= 0.3f && diff_vector.y >= diff_vector.x )
			{
				curr_touch = HandleTouchScript.all_touch.go_up;
				available = false;
			}
			else if( diff_vector.y < 0 && diff_vector.x >= -0.3f && diff_vector.x <= 0.3f && diff_vector.y <= diff_vector.x )
			{
				curr_touch = HandleTouchScript.all_touch.go_down;
				available = false;
			}
			else if( diff_vector.x > 0 && diff_vector.y >= -0.3f && diff_vector.y <= 0.3f )
			{
				curr_touch = HandleTouchScript.all_touch.roll_right;
				available = false;
			}
			else if( diff_vector.x < 0 && diff_vector.y >= -0.3f && diff_vector.y <= 0.3f )
			{
				curr_touch = HandleTouchScript.all_touch.roll_left;
				available = false;
			}

			if(!available)
			{
				StartCoroutine(available_move());
			}

			if( OnTouch != null )
				OnTouch();
		}
		else if( Input.GetButtonUp("Fire1") )
		{
			new_touch = false;
			minimum_size = false;
			start_position = Vector2.zero;
			current_position = Vector2.zero;
		}

		// A zero start_position means no press is being tracked, either because none began or
		// because the start raycast missed layer 8.
		if( start_position != Vector2.zero )
		{
			current_touch();
		}
	}

	IEnumerator available_move()
	{
		// WaitForSeconds counts scaled time, unlike the real-time check on release, so a time
		// scale of zero keeps swipes blocked.
		yield return new WaitForSeconds(0.5f);

		available = true;
	}

	// Call when the screen is touched
	void start_touch()
	{
		RaycastHit hit;
		Ray touch_screen = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(touch_screen, out hit, 200, 256 ) )
		{
			start_position = hit.point;
		}
	}

	// Update the position of the touch
	void current_touch()
	{
		RaycastHit hit;
		Ray touch_screen = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(touch_screen, out hit, 200, 256 ) )
		{
			curr_coord = hit.point;
			current_position = hit.point;
			if((current_position-start_position).magnitude >= 0.03f )
			{
				minimum_size = true;
			}
		}

		if( !CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(touch_screen, out hit, 200, 1<<22 ) && (hit.transform.tag) == "gold" )
		{
			// Range(0,100) yields 0 to 99, so values 91 to 99 spawn an emerald, a 9 in 100 chance
			// per coin.
			int rand = UnityEngine.Random.Range(0,100);
			if(rand>90)
				EmeraldGiftScript.Create_emerald(new Vector3(1.2f,-0.5f,-6.0f));



			// An inactive coin is no longer hit by the layer 22 raycast, so it pays out only once.
			Transform coin = hit.transform;
			coin.gameObject.SetActive(false);
			coin.position = new Vector3(1.3f, 3, -6);
			goldText.gameObject.SetActive(true);

			int reward = bonus_gold_game;
			if( power_item == 0 )
			{
				reward = bonus_gold_game;
			}
			gold_particles.Play();
			goldText.play_animation();
			goldText.text_mesh(string.Empty+ reward);
			AudioSource.PlayClipAtPoint(clip_gold, Vector3.zero);

			settings.gold += reward;
		}
	}
}
