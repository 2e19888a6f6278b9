/*
 * Runs a tapping minigame: each tap pushes the active slider up while Update drains it back toward
 * zero, and crossing set fill levels awards stars. Pre_start hides the surrounding panels.
 * Start_game resets the stars and picks a bar by the level index. tap and Update then share
 * mySlider and speed_difficulty until Game_over. Game_over hides the tap button, shows the result
 * object for the best star and starts late_end, which after 1.5 seconds restores the panels and
 * plays or hides each star. button_back leaves early and cancels through panel_bot.
 */
using UnityEngine;
using System.Collections;

public class PoopGameScript : MonoBehaviour {
	public PanelBotScript	panel_bot;
	public GameObject		panel_top;
	public GameObject		panel_tutorial;
	public GameObject		panel_poopgame;
	public Transform		tap_button;
	public GameObject[]		all_progress_bar;
	public UISlider[]		all_slider;
	public UISprite[]		all_sprite_stars;
	public ParticleSystem[]	all_particles;
	public StarsScript[]	all_stars;
	public AudioClip		tap_sound;
	public AudioClip		star_sound;
	public GameObject		inside_panel;
	public GameObject[]		all_poop;
	public GameObject		button_tap;

	/// <summary>
	/// Set once the slider passes half at levels above 0; it lets a later fall below 0.05 end the
	/// round.
	/// </summary>
	private bool			can_end_game;
	GameSettingsScript		settings;
	int						count;
	/// <summary>
	/// Fill drained per second in Update; at 0.5 a full bar empties in 2 seconds if nobody taps.
	/// </summary>
	float					speed_difficulty = 0.5f;
	UISlider				mySlider;
	int						game_level;
	bool					isPlaying;

	void Awake () {
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
	}
	
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// Each star is awarded at most once per round because its sprite name is checked and then
		// set to star_full, and Start_game sets the names back to star_empty. The last star of
		// each level also calls Game_over.
		if (isPlaying) {
			if (game_level == 0) {
				if (mySlider.value >= 0.99f && all_sprite_stars[0].spriteName != "star_full") {
					all_particles[0].Play();
					all_sprite_stars[0].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star++;
					TaskScript.valid_task(TaskScript.list_task.litter_1_star);
					Game_over();

				}
			}else if (game_level == 1) {
				if (mySlider.value >= 0.5f && all_sprite_stars[0].spriteName != "star_full") {
					all_particles[0].Play();
					all_sprite_stars[0].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star++;
					TaskScript.valid_task(TaskScript.list_task.litter_1_star);
				}
				if (mySlider.value >= 1f && all_sprite_stars[1].spriteName != "star_full") {
					all_particles[1].Play();
					all_sprite_stars[1].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					TaskScript.valid_task(TaskScript.list_task.litter_2_star);
					settings.star++;
					Game_over();
				}
			}else if (game_level == 2 || game_level == 3) {
				// With three stars the bar is split into thirds: 0.33, 0.66 and full.
				if (mySlider.value >= 0.33f && all_sprite_stars[0].spriteName != "star_full") {
					all_particles[0].Play();
					all_sprite_stars[0].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star++;
					TaskScript.valid_task(TaskScript.list_task.litter_1_star);
				}
				if (mySlider.value >= 0.66f && all_sprite_stars[1].spriteName != "star_full") {
					all_particles[1].Play();
					all_sprite_stars[1].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star++;
					TaskScript.valid_task(TaskScript.list_task.litter_2_star);
				}
				if (mySlider.value >= 1f && all_sprite_stars[2].spriteName != "star_full") {
					all_particles[2].Play();
					all_sprite_stars[2].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star++;
					TaskScript.valid_task(TaskScript.list_task.litter_3_star);
					Game_over();
				}
			}
			if (mySlider.value >= 0.5f && game_level != 0) {
				can_end_game = true;
			}

			// MoveTowards stops at 0, so the bar settles at zero when tapping stops.
			mySlider.value = Mathf.MoveTowards(mySlider.value, 0f, Time.deltaTime * speed_difficulty);
			// At level 0 tap lowers the drain to 0.25; once the bar is nearly empty it returns to
			// 0.5.
			if (game_level == 0 && mySlider.value < 0.1f) {
				speed_difficulty = 0.5f;
			}

			// Ends the round when the bar collapses after reaching half. The tap button check
			// stops a second Game_over, because Game_over hides that button while Update keeps
			// draining.
			if (can_end_game && mySlider.value < 0.05f) {
				can_end_game = false;
				if (button_tap.activeInHierarchy) {
					Game_over();
				}
			}
		}
	}

	public void Pre_start () {
		NGUITools.SetActive(panel_bot.gameObject, false);
		NGUITools.SetActive(panel_top, false);
		NGUITools.SetActive(panel_tutorial, false);
	}
	
	public void Start_game () {
		isPlaying = true;
		can_end_game = false;
		speed_difficulty = 0.5f;
		NGUITools.SetActive(inside_panel, true);
		NGUITools.SetActive(panel_poopgame, true);
		NGUITools.SetActive(button_tap, true);
		// Clearing the sprite names re-arms every star check in Update.
		all_sprite_stars[0].spriteName = "star_empty";
		all_sprite_stars[1].spriteName = "star_empty";
		all_sprite_stars[2].spriteName = "star_empty";

		if (settings.get_item_active(GameSettingsScript.items.poop) == 20) {
			game_level = 0;
		}else if (settings.get_item_active(GameSettingsScript.items.poop) == 21) {
			game_level = 1;
		}else if (settings.get_item_active(GameSettingsScript.items.poop) == 22) {
			game_level = 2;
		}else if (settings.get_item_active(GameSettingsScript.items.poop) == 23) {
			game_level = 2;
		}
		game_level = 2;
		// The level index selects both the bar and the slider, so both arrays need an entry at
		// that index.
		all_progress_bar[game_level].SetActive(true);
		mySlider = all_slider[game_level];
		mySlider.value = 0f;

		// Shows as many star objects as the level can award: one, two or three.
		if (game_level == 0) {
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(false);
			all_stars[2].gameObject.SetActive(false);
		}else if (game_level == 1) {
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(false);
		}else if (game_level == 2 || game_level == 3) {
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(true);
		}
	}
	
	void Game_over () {
		NGUITools.SetActive(button_tap, false);
		// Random.Range(0, 100) returns 0 to 99, so values 91 to 99 give a 9 in 100 chance of an
		// emerald.
		if (Random.Range(0, 100) > 90) {
			EmeraldGiftScript.Create_emerald(new Vector3(11.3f, -0.97f, 7.74f));
		}

		// Shows only the result object for the highest star earned, checking from the top down.
		if (game_level == 0) {
			if (all_sprite_stars[0].enabled && all_sprite_stars[0].spriteName == "star_full") {
				all_poop[0].SetActive(true);
			}
		}else if (game_level == 1) {
			if (all_sprite_stars[1].enabled && all_sprite_stars[1].spriteName == "star_full") {
				all_poop[1].SetActive(true);
			}else if (all_sprite_stars[0].enabled && all_sprite_stars[0].spriteName == "star_full") {
				all_poop[0].SetActive(true);
			}
		}else if (game_level == 2 || game_level == 3) {
			if (all_sprite_stars[2].enabled && all_sprite_stars[2].spriteName == "star_full") {
				all_poop[2].SetActive(true);
			}else if (all_sprite_stars[1].enabled && all_sprite_stars[1].spriteName == "star_full") {
				all_poop[1].SetActive(true);
			}else if (all_sprite_stars[0].enabled && all_sprite_stars[0].spriteName == "star_full") {
				all_poop[0].SetActive(true);
			}
		}
		panel_bot.ask_pet_poop();
		// Started by name, so the string must match the coroutine method.
		StartCoroutine("late_end");
	}

	IEnumerator late_end () {
		// After 1.5 seconds the game view closes, and each enabled star sprite either plays its
		// star when full or hides when empty.
		yield return new WaitForSeconds(1.5f);
		NGUITools.SetActive(inside_panel, false);
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);
		all_progress_bar[game_level].SetActive(false);

		if (all_sprite_stars[0].enabled && all_sprite_stars[0].spriteName == "star_full") {
			all_stars[0].activate();
		}else if (all_sprite_stars[0].enabled) {
			all_stars[0].Hide();
		}

		if (all_sprite_stars[1].enabled && all_sprite_stars[1].spriteName == "star_full") {
			all_stars[1].activate();
		}else if (all_sprite_stars[1].enabled) {
			all_stars[1].Hide();
		}

		if (all_sprite_stars[2].enabled && all_sprite_stars[2].spriteName == "star_full") {
			all_stars[2].activate();
		}else if (all_sprite_stars[2].enabled) {
			all_stars[2].Hide();
		}
	}

	public void button_back() {
		// Restores the same panels as late_end, but also hides the minigame panel and cancels
		// instead of scoring.
		NGUITools.SetActive(inside_panel, false);
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);
		NGUITools.SetActive(panel_poopgame, false);
		panel_bot.Cancel_game();
	}

	public void tap() {
		AudioSource.PlayClipAtPoint(tap_sound, Vector3.zero);
		// Stopping the pending reset first means the button pops back 0.1 seconds after the latest
		// tap rather than an earlier one.
		StopCoroutine("reset_tap");
		tap_button.localPosition = new Vector3(tap_button.localPosition.x, -99f, tap_button.localPosition.z);
		StartCoroutine("reset_tap");
		count++;
		// At levels above 0 each tap raises the drain by 0.015, so after 10 taps it is 0.65 per
		// second; level 0 overrides it to 0.25.
		speed_difficulty += 0.015f;

		// Level 0 adds 0.35 per tap and the others 0.25, so a full bar needs at least 3 or 4 quick
		// taps.
		if (game_level == 0) {
			speed_difficulty = 0.25f;
			mySlider.value += 0.35f;
		}else {
			mySlider.value += 0.25f;
		}
	}

	IEnumerator reset_tap() {
		yield return new WaitForSeconds(0.1f);
		tap_button.localPosition = new Vector3(tap_button.localPosition.x, -91f, tap_button.localPosition.z);
	}
}
