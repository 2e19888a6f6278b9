/*
 * Runs a timed color-tapping mini-game: a pool of 15 dots is reused, Update spawns one through a
 * coroutine whenever the spawn delay has passed, and each spawn shortens the delay and speeds up
 * the next dot. Tapping a colored button scores the matching dot inside the hit window, fills the
 * slider and earns up to three stars; a tap with no match marks the lowest dot of that color as
 * missed. Once the first star is full, each call to Missed costs a heart, and the third heart or
 * the third star ends the round, which restores the menu panels after a delay. Start_game resets
 * all per-round state and must run before each round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GriffoirGameScript : MonoBehaviour {

	public PanelBotScript panel_bot;
	public GameObject panel_top;
	public GameObject panel_tutorial;
	public GameObject panel_griffoir;
	public GameObject progress_bar;

	public UISlider mySlider;
	public UISprite[] all_sprite_stars;
	public ParticleSystem[] all_particles;
	public StarsScript[] all_stars;

	//sound
	public AudioClip tap_sound;
	public AudioClip star_sound;
	public AudioClip applause_sound;

	public GameObject inside_panel;

	public Transform[] all_button;
	public TweenColor[] all_tween_color;
	public GameObject prefab_dot;
	public GameObject game_area;

	public ParticleSystem[] all_small_explode;
	public ParticleSystem[] all_big_explode;

	public UISprite[] all_heart;

	public float speed_slider = 2;

	/// <summary>
	/// Seconds before the next spawn is allowed; Start_game resets it to 1.5 and each spawn lowers
	/// it by 0.04 down to 0.3.
	/// </summary>
	float time_between_dot = 1.5f;
	bool can_add_dot = true;
	/// <summary>
	/// Speed given to each new dot; Start_game resets it to 100, replacing this 60, and each spawn
	/// adds 5 up to 300.
	/// </summary>
	float dot_speed = 60;
	/// <summary>
	/// Slider gain per hit; Add_slider halves it after the first star and divides it by three after
	/// the second.
	/// </summary>
	float add_to_slider = 0.033f;

	int gold_win;
	/// <summary>
	/// Index of the next heart to turn red; the third miss ends the round.
	/// </summary>
	int pos_heart;


	GameObject[] all_dot;
	DotScript[] all_dotScript;

	GameSettingsScript settings;
	int game_level;
	bool isPlaying;

	/// <summary>
	/// Next pool slot to hand out, wrapping back to 0 after the last.
	/// </summary>
	int pos_dot;

	public UILabel gold_label;

	int count;

	/// <summary>
	/// Set when the round is over; it stops spawning and makes seek_dot ignore taps.
	/// </summary>
	bool end;

	void Awake()
	{
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();

		// Dots are created once here and reused by toggling them active, not instantiated per
		// spawn.
		all_dot = new GameObject[15];
		all_dotScript = new DotScript[15];

		for(int i=0;i<all_dot.Length;i++)
		{
			all_dot [i] = (GameObject) Instantiate (prefab_dot);
			all_dot[i].SetActive(false);
			// Reparenting keeps the world scale, so the local scale is reset to 1 afterwards to
			// match game_area.
			all_dot [i].transform.parent = game_area.transform;
			all_dot[i].transform.localScale = new Vector3 (1, 1, 1);

			all_dotScript [i] = all_dot [i].GetComponent<DotScript> ();
			all_dotScript [i].griffoirGameScript = this;
		}

	}

	void Start () {
		
	}
	
	void Update () {
		// can_add_dot is cleared inside add_dot_cour before its first yield, so only one coroutine
		// starts per delay even though Update runs every frame.
		if (isPlaying && can_add_dot && !end) {

			StartCoroutine ("add_dot_cour");

		}
	}

	//add new dot at a different and color times
	IEnumerator add_dot_cour()
	{

		count++;

		// Random.Range with int bounds excludes the max, so pos_color is 0, 1 or 2 with equal
		// odds.
		int pos_color = Random.Range (0, 3);

		if (pos_color == 0) {

			all_dotScript [pos_dot].curr_color = DotScript.color_sprite.blue;

		} else if (pos_color == 1) {

			all_dotScript [pos_dot].curr_color = DotScript.color_sprite.yellow;

		} else if (pos_color == 2) {

			all_dotScript [pos_dot].curr_color = DotScript.color_sprite.red;

		}

		all_dotScript [pos_dot].speed = dot_speed;
		// A slot is reused even if its dot is still active, so the round shows at most 15 dots
		// from this pool.
		all_dot [pos_dot].gameObject.SetActive (true);
	
		pos_dot++;

		if (pos_dot >= all_dotScript.Length) {

			pos_dot = 0;
			
		}

		can_add_dot = false;

		// Worked example: the delay reaches its 0.3 floor after 30 spawns (1.5 minus 30 times
		// 0.04) and the speed reaches 300 after 40 spawns from 100; the delay drops before the
		// wait, so the first wait is 1.46 seconds.
		time_between_dot -= 0.04f;
		dot_speed += 5;

		if (dot_speed > 300) {

			dot_speed = 300;

		}

		if (time_between_dot < 0.3f) {
			time_between_dot = 0.3f;
		}

		yield return new WaitForSeconds (time_between_dot);

		// Re-enabling here lets the next Update start the next spawn.
		can_add_dot = true;
	}


	//le griffoir a raté un mimi noir
	public void Missed()
	{
		//verifi que l'éclair jaune est bien disponible avant d'enlever un heart
		if (all_sprite_stars [0].enabled && all_sprite_stars [0].spriteName == "star_full") {

			// Hearts are only lost once the first star is full, and the bound keeps the array
			// index in range.
			if (pos_heart < 3) {

				all_heart [pos_heart].color = Color.red;

			}

			pos_heart++;

			// Only the exact third miss calls Game_over; later misses just increase pos_heart.
			if (pos_heart == 3) {

				Game_over();
			}
		}


	}

	//retour coté menu
	public void Pre_start()
	{
		NGUITools.SetActive (panel_bot.gameObject, false);
		NGUITools.SetActive (panel_top, false);
		NGUITools.SetActive (panel_tutorial, false);
	}

	//lance une partie de griffoir
	public	void Start_game()
	{
		isPlaying = true;
		add_to_slider = 0.033f;
		pos_heart = 0;
		end = false;
		time_between_dot = 1.5f;
		dot_speed = 100;
		gold_win = 0;
		gold_label.text = gold_win+"";

		all_heart [0].color = Color.white;
		all_heart [1].color = Color.white;
		all_heart [2].color = Color.white;

		progress_bar.SetActive (true);

		mySlider.value = 0;
		all_stars [0].gameObject.SetActive (true);
		all_stars [1].gameObject.SetActive (true);
		all_stars [2].gameObject.SetActive (true);

		NGUITools.SetActive (inside_panel, true);
		NGUITools.SetActive (panel_griffoir, true);
		// Star sprite names act as state: Add_slider, Missed and late_end test for star_full, so
		// they are reset to empty here.
		all_sprite_stars [0].spriteName = "star_empty";
		all_sprite_stars [1].spriteName = "star_empty";
		all_sprite_stars [2].spriteName = "star_empty";
	}

	//la partie se termine
	void Game_over()
	{
		// Setting end first stops spawning and taps during the 1.5 second delay before the panels
		// return.
		end = true;
		StartCoroutine ("late_end");

	}

	//lance le retour au menu avec un délai de 1.5secondes
	IEnumerator late_end()
	{
		yield return new WaitForSeconds (1.5f);

		NGUITools.SetActive (inside_panel, false);
		NGUITools.SetActive (panel_bot.gameObject, true);
		NGUITools.SetActive (panel_top, true);
		NGUITools.SetActive (panel_tutorial, true);

		progress_bar.SetActive (false);

		// Hands the gold earned this round to HandleTouchScript.
		HandleTouchScript.bonus_gold_game = gold_win;

		//show the right star at the end of the game
		if (all_sprite_stars [0].enabled && all_sprite_stars [0].spriteName == "star_full") {

			// A full star is activated, an enabled but empty one is hidden, and a disabled sprite
			// is left as it is.
			all_stars [0].activate ();

		} else if(all_sprite_stars[0].enabled) {

			all_stars [0].Hide ();

		} 

		if (all_sprite_stars [1].enabled && all_sprite_stars [1].spriteName == "star_full") {

			all_stars [1].activate ();

		} else if(all_sprite_stars[1].enabled) {

			all_stars [1].Hide ();

		} 

		if (all_sprite_stars [2].enabled && all_sprite_stars [2].spriteName == "star_full") {

			all_stars [2].activate ();

		} else if(all_sprite_stars[2].enabled) {

			all_stars [2].Hide ();

		} 

		panel_bot.stop_scrape ();
	}


	//retour depuis le menu de griffoir
	public void button_back()
	{
		// Leaving mid-round skips late_end: no gold is handed over, panel_griffoir is also hidden
		// and the game is cancelled on panel_bot.
		NGUITools.SetActive (inside_panel, false);
		NGUITools.SetActive (panel_bot.gameObject, true);
		NGUITools.SetActive (panel_top, true);
		NGUITools.SetActive (panel_tutorial, true);
		NGUITools.SetActive (panel_griffoir, false);

		panel_bot.Cancel_game ();

		// Clearing isPlaying stops Update from spawning more dots.
		isPlaying = false;
	}

	//button Tap blue
	public void tab_blue()
	{
		// Each tap pairs an index into all_button and all_tween_color with the dot color it
		// scores.
		tap_button (all_button [0]);
		play_tween_color (0);
		seek_dot (DotScript.color_sprite.blue);


	}

	//button Tap yellow
	public void tap_yellow()
	{
		tap_button (all_button [1]);
		play_tween_color (1);
		seek_dot (DotScript.color_sprite.yellow);



	}

	//button Tap red
	public void tap_red()
	{
		tap_button (all_button [2]);
		play_tween_color (2);
		seek_dot (DotScript.color_sprite.red);
	}

	//check if the selection is correct
	void seek_dot(DotScript.color_sprite color)
	{
		// Taps after the round has ended, during late_end's delay, count for nothing.
		if (end) return;
		// i follows the foreach over all_dot so it indexes the matching DotScript, as both arrays
		// share slot order.
		int i = 0;
		int pos = -1;
		float near_y = 333;
		foreach (GameObject dot in all_dot) {

			if (dot.activeInHierarchy) {

				//if the color is correct, the move enabled and if he is in the aera
				if (all_dotScript [i].curr_color == color && all_dotScript [i].move && dot.transform.localPosition.y < 33 && dot.transform.localPosition.y > -89) {
					// A hit needs the tapped color, a moving dot and local y strictly between -89
					// and 33; a dot at y -30 hits and, lying inside -39 to -21, also gets the big
					// explosion and applause.
					panel_bot.ask_pet_scrape ();
					Add_slider ();

					if (color == DotScript.color_sprite.blue) {

						all_small_explode [0].Play ();

					} else if (color == DotScript.color_sprite.yellow) {

						all_small_explode [1].Play ();

					} else if (color == DotScript.color_sprite.red) {

						all_small_explode [2].Play ();

					}

					if (dot.transform.localPosition.y < -21 && dot.transform.localPosition.y > -39) {

						if (color == DotScript.color_sprite.blue) {

							all_big_explode [0].Play ();

						} else if (color == DotScript.color_sprite.yellow) {

							all_big_explode [1].Play ();

						} else if (color == DotScript.color_sprite.red) {

							all_big_explode [2].Play ();

						}

						AudioSource.PlayClipAtPoint (applause_sound, Vector3.zero);

					} //if


					AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
					gold_win++;
					gold_label.text = gold_win + "";

					// Only the first matching dot in pool order is scored per tap, and breaking
					// out means no miss is recorded for this tap.
					dot.gameObject.SetActive (false);
					break;//pour eviter une boucle inutile, les points réussi n'interviene pas dans la verification du prochain point raté

				}
			
				// A same-color dot outside the window becomes a miss candidate only when no
				// same-color dot is inside the window anywhere in the pool, so a hit later in the
				// array still wins.
				if (all_dotScript [i].curr_color == color && !check_color_near (all_dotScript [i].curr_color)) {

					if (pos == -1) {

						pos = i;
						near_y = dot.transform.localPosition.y;

					} else {

						// The candidate with the lowest local y is kept; dots at y 50 and 120 give
						// the one at 50.
						if (near_y > dot.transform.localPosition.y) {

							pos = i;
							near_y = dot.transform.localPosition.y;
						} 
					}

				}//if
			

			}//if
			i++;

		}//foreach

		//quand l'utilisateur à mis un mauvais de coté et ajoute une etoiles
		if (pos != -1) {
			// At most one dot is marked missed per tap.
			all_dotScript [pos].miss ();
		}//miss

	}//function

	//check if their is a hit in the near to not miss a star
	bool check_color_near(DotScript.color_sprite color)
	{
		// Uses the same hit-window test as seek_dot.
		int i = 0;
		foreach (GameObject dot in all_dot) {

			if (dot.activeInHierarchy) {

				if (all_dotScript [i].curr_color == color && all_dotScript [i].move && dot.transform.localPosition.y < 33 && dot.transform.localPosition.y > -89) {

					return true;
				
				}
			
			}
			
			i++;
		}

		return false;
	}

	//une partie d'une étoiles à été obtenu, on mes à jour la bareDeValeur
	void Add_slider()
	{
		
				// Worked example: at 0.033 per hit about ten hits reach 0.33 for star one, at
				// 0.0165 about twenty more reach 0.66, and at 0.0055 about sixty more reach 1.
				mySlider.value += add_to_slider;
			
				// Checking the sprite name keeps each star from being awarded twice.
				if (mySlider.value >= 0.33f && all_sprite_stars [0].spriteName != "star_full") {
		
					all_particles [0].Play ();
					all_sprite_stars [0].spriteName = "star_full";
		           
					AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
					settings.star++;
					add_to_slider /= 2;

					TaskScript.valid_task (TaskScript.list_task.cat_tree_1_star);

				}

				if (mySlider.value >= 0.66f && all_sprite_stars [1].spriteName != "star_full") {
					all_particles [1].Play ();
					all_sprite_stars [1].spriteName = "star_full";
		            
					AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
					settings.star++;

					add_to_slider /= 3;
					TaskScript.valid_task (TaskScript.list_task.cat_tree_2_star);
				}

				if (mySlider.value >= 1f && all_sprite_stars [2].spriteName != "star_full") {
					all_particles [2].Play ();
					all_sprite_stars [2].spriteName = "star_full";
		             
					AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
					settings.star++;
					// The third star ends the round just as the third lost heart does.
					Game_over ();
					TaskScript.valid_task (TaskScript.list_task.cat_tree_3_star);
				}
	}

	void play_tween_color(int pos)
	{
		all_tween_color [pos].ResetToBeginning ();
		all_tween_color [pos].PlayForward ();

	}
	//effet du button déboardé
	public void tap_button(Transform tap_button)
	{
		AudioSource.PlayClipAtPoint (tap_sound, Vector3.zero);
		// The button sinks to y -9 and reset_tap lifts it back to 0 after 0.1 seconds.
		tap_button.localPosition = new Vector3 (tap_button.localPosition.x, -9, tap_button.localPosition.z);

		// StartCoroutine by name passes the transform as the coroutine's single argument.
		StartCoroutine ("reset_tap", tap_button);
	}

	//effet du button déboardé
	IEnumerator reset_tap(Transform tap_button)
	{
		yield return new WaitForSeconds (0.1f);
		tap_button.localPosition = new Vector3 (tap_button.localPosition.x, 0, tap_button.localPosition.z);
	}













}//class
