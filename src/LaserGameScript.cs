/*
 * Runs a timed, round-based mini game in which quille objects taken from a fixed pool of 14 must
 * be hit to fill a star progress bar. Start_game resets the state and starts the clock. Update
 * then spawns a new round of 1 to 3 quille each time the previous round is fully cleared, and
 * quille_touch, reached through each QuilleScript that Awake links to this component, scores hits
 * and awards stars. When the clock runs out, the player either loses at once or gets a five-second
 * grace ring that Buy_croquette can cancel by adding time. Game_over runs the ending once, and
 * late_end restores the menus and hands the result to panel_bot.
 */
using UnityEngine;
using System.Collections;


public class LaserGameScript : MonoBehaviour {


	public PanelBotScript panel_bot;
	public GameObject panel_top;
	public GameObject panel_tutorial;
	public GameObject panel_laser;
	public GameObject[] all_progress_bar;
	public UISlider[] all_slider;
	public UISprite[] all_sprite_stars;
	public ParticleSystem[] all_particles;
	public StarsScript[] all_stars;
	public AudioClip tap_sound;
	public AudioClip star_sound;
	public AudioClip applause_sound;
	public GameObject inside_panel;
	public GameObject prefab_quille;
	public LaserScript laserScript;

	public UILabel label_gold;

	public ParticleSystem particle_touch;

	public ClockScript clock;

	public bool isPlaying;

	public GameObject panel_timer;

	public UISprite circle_timer;

	public PanelNoMoneyScript panelNoMoney;

	public UILabel level_quille;

	public TweenAlpha tweenLevel;


	/// <summary>
	/// Rounds started so far in this game, shown against 60; add_quille increments it even on the
	/// call that ends the game.
	/// </summary>
	private int level_game;
	private int game_level = 1; // 0 = premier, 1 = second, 2 = troisième
	private int gold_win;
	private GameObject[] all_quille;
	private QuilleScript[] all_script_quille;
	/// <summary>
	/// Next pool slot for add_one_quille; it wraps to 0 after 13 and Start_game does not reset it,
	/// so spawning resumes where the last game stopped.
	/// </summary>
	private int pos_quille;
	/// <summary>
	/// True when no quille from the current round is still active; add_one_quille clears it and
	/// hide_quille sets it again once the whole pool is inactive.
	/// </summary>
	private bool can_add_quille = true;
	private int nbr_quille_down;
	/// <summary>
	/// Progress bar for the current game_level, chosen in Start_game; quille_touch raises it and
	/// add_quille reads it.
	/// </summary>
	private UISlider mySlider;

	private GameSettingsScript settings;

	/// <summary>
	/// Guards Game_over so the ending coroutine starts only once per game; Start_game clears it.
	/// </summary>
	private bool finish;
	/// <summary>
	/// Time.time when the grace ring appeared; Update measures the ring's countdown from here.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Set only by CanLoose; while it is false, running out of time ends the game without showing
	/// the grace ring.
	/// </summary>
	private bool can_defeat;

	void Awake () {
		// Every quille is created once here and reused; each gets its pool index as reference so
		// quille_touch and hide_quille can find it again, and each starts inactive.
		all_quille = new GameObject[14];
		all_script_quille = new QuilleScript[14];
		for (int i = 0; i < all_quille.Length; i++) {
			all_quille[i] = Instantiate(prefab_quille) as GameObject;
			all_quille[i].transform.parent = this.transform;
			all_script_quille[i] = all_quille[i].GetComponent<QuilleScript>();
			all_script_quille[i].laser_game = this;
			all_script_quille[i].reference = i;
			all_script_quille[i].particle_explode = particle_touch;
			all_quille[i].SetActive(false);
		}
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		int laser_active = settings.get_item_active(GameSettingsScript.items.laser);
		if (laser_active == 3) {
			game_level = 0;
		} else if (laser_active == 4) {
			game_level = 1;
		} else if (laser_active == 14) {
			game_level = 2;
		} else if (laser_active == 16) {
			game_level = 2;
		}
		game_level = 2;
	}

	// Use this for initialization
	void Start () {
	
	}

	public void Start_game () {
		NGUITools.SetActive(panel_bot.gameObject, false);
		NGUITools.SetActive(panel_top, false);
		NGUITools.SetActive(panel_tutorial, false);
		finish = false;
		isPlaying = true;
		nbr_quille_down = 0;
		// Pins left standing by an earlier game go, and the first round may start.
		for (int i = 0; i < all_quille.Length; i++) {
			all_quille[i].SetActive(false);
		}
		can_add_quille = true;
		// Each round spawned with time left adds 2.5 seconds to this, so clearing rounds quickly
		// lengthens the game.
		clock.myTime = 29f;
		gold_win = 0;
		label_gold.text = gold_win + string.Empty;
		level_game = 0;
		level_quille.text = level_game + "/60";
		// Replays the level label animation; add_quille does the same on every new round.
		tweenLevel.ResetToBeginning();
		tweenLevel.PlayForward();
		// Shows only as many result stars as this difficulty can award: one, two or three.
		if (game_level == 0) {
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(false);
			all_stars[2].gameObject.SetActive(false);
		} else if (game_level == 1) {
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(false);
		} else if (game_level == 2 || game_level == 3) {
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(true);
		}

		// Bar //
		all_progress_bar[game_level].SetActive(true);
		mySlider = all_slider[game_level];
		mySlider.value = 0f;
		NGUITools.SetActive(inside_panel, true);
		NGUITools.SetActive(panel_laser, true);
		// The star sprites also serve as award flags, because quille_touch and late_end test for
		// star_full, so they must start empty.
		all_sprite_stars[0].spriteName = "star_empty";
		all_sprite_stars[1].spriteName = "star_empty";
		all_sprite_stars[2].spriteName = "star_empty";
		clock.go_start();
	}

	/// <summary>
	/// Until this is called, running out of time ends the game directly instead of opening the
	/// grace ring.
	/// </summary>
	public void CanLoose () {
		can_defeat = true;
	}

	/// <summary>
	/// Leaves mid-game: restores the menus, stops the laser and reports 0 to panel_bot without
	/// going through Game_over.
	/// </summary>
	public void button_back () {
		NGUITools.SetActive(panel_laser, false);
		NGUITools.SetActive(inside_panel, false);
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);

		NGUITools.SetActive(panel_laser, false);
		isPlaying = false;

		laserScript.disable_script();
		panel_bot.Cancel_game(0);
	}
	
	// Update is called once per frame
	void Update () {
		if (isPlaying) {
			// No round starts while the grace ring runs.
			if (can_add_quille && !panel_timer.activeInHierarchy) {
				add_quille();
			}
			if (panel_timer.activeInHierarchy) {
				// The ring empties linearly over 5 seconds: at 2.5 s the fill is 1 - 0.2 * 2.5 =
				// 0.5, and from 5 s on Lerp clamps it to exactly 0, which ends the game.
				circle_timer.fillAmount = Mathf.Lerp(1f, 0f, 0.2f * (Time.time - startTime));
				if (circle_timer.fillAmount == 0f) {
					panel_timer.SetActive(false);
					Game_over();
				}
			}
		}
	}


	/// <summary>
	/// Starts a new round. With time left it extends the clock by 2.5 s and spawns 1, 2 or 3 quille
	/// for game_level 0, 1, or 2 and 3. With no time left it ends the game, or opens the grace ring
	/// instead when the bar is not yet full and CanLoose has been called.
	/// </summary>
	private void add_quille () {
		level_game++;
		level_quille.text = level_game + "/60";
		tweenLevel.ResetToBeginning();
		tweenLevel.PlayForward();
		if (clock.get_time_left() <= 0f && !panel_timer.activeInHierarchy) {
			if (mySlider.value < 1f && can_defeat) {
				startTime = Time.time;
				panel_timer.SetActive(true);
			} else {
				Game_over();
			}
		} else {
			clock.myTime += 2.5f;
			if (game_level == 0) {
				add_one_quille();
			} else if (game_level == 1) {
				add_one_quille();
				add_one_quille();
			} else if (game_level == 2 || game_level == 3) {
				add_one_quille();
				add_one_quille();
				add_one_quille();
			}
		}
	}

	/// <summary>
	/// Places the next pool slot at a random point with x from -1.45 to 7.2 and z from -4.6 to
	/// 0.65, at height -0.5. Clearing can_add_quille stops Update from starting another round until
	/// hide_quille finds the whole pool inactive.
	/// </summary>
	private void add_one_quille () {
		all_quille[pos_quille].SetActive(true);
		all_quille[pos_quille].transform.localPosition = new Vector3(Random.Range(-1.45f, 7.2f), -0.5f, Random.Range(-4.6f, 0.65f));
		can_add_quille = false;
		pos_quille++;
		if (pos_quille >= all_quille.Length) {
			pos_quille = 0;
		}
	}

	/// <summary>
	/// Called with the pool index given in Awake. Each hit adds one gold and raises the bar by a
	/// step that depends on game_level. A star is awarded only once, because its sprite turns to
	/// star_full the first time its threshold is reached. For game_level 0, three hits of 0.3 give
	/// 0.9 and the fourth reaches 1, which earns the only star. For game_level 1, steps of 0.07
	/// reach 0.5 on the eighth hit and 1 on the fifteenth.
	/// </summary>
	public void quille_touch (int reference) {
		nbr_quille_down++;
		// The quille is hidden after a delay rather than at once, and only then can the round be
		// judged clear.
		StartCoroutine(hide_quille(reference));
		gold_win++;
		label_gold.text = gold_win + string.Empty;
		if (game_level == 0) {
			mySlider.value += 0.3f;
			if (mySlider.value >= 1f && all_sprite_stars[0].spriteName != "star_full") {
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.laser_1_star);
			}
		} else if (game_level == 1) {
			mySlider.value += 0.07f;
			if (mySlider.value >= 0.5f && all_sprite_stars[0].spriteName != "star_full") {
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.laser_1_star);
			}
			if (mySlider.value >= 1f && all_sprite_stars[1].spriteName != "star_full") {
				all_particles[1].Play();
				all_sprite_stars[1].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.laser_2_star);
			}
		} else if (game_level == 2 || game_level == 3) {
			mySlider.value += 0.04f;
			if (mySlider.value >= 0.33f && all_sprite_stars[0].spriteName != "star_full") {
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.laser_1_star);
			}
			if (mySlider.value >= 0.66f && all_sprite_stars[1].spriteName != "star_full") {
				all_particles[1].Play();
				all_sprite_stars[1].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.laser_2_star);
			}
			// On game_level 2 or 3 a full bar ends the game at once; the other levels play on
			// after their last star until time runs out.
			if (mySlider.value >= 1f && all_sprite_stars[2].spriteName != "star_full") {
				all_particles[2].Play();
				all_sprite_stars[2].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.laser_3_star);
				Game_over();
			}
		}
	}

	/// <summary>
	/// Answers the grace ring: hiding it lets Update resume spawning, and the restarted clock gets
	/// 10 more seconds.
	/// </summary>
	public void Buy_croquette () {
		panel_timer.SetActive(false);
		clock.myTime = 10f;
		clock.go_start();
	}

	private void Game_over () {
		Debug.Log("call: game over");
		// The bonus gold is handed over on every call, before the finish guard is checked.
		HandleTouchScript.bonus_gold_game = gold_win;
		if (!finish) {
			isPlaying = false;
			finish = true;
			int level_of_win = 0;
			// Any hit at all gives a result of 1; the stars earned do not change it.
			if (nbr_quille_down > 0) {
				level_of_win = 1;
			}
			Debug.Log("level: " + level_of_win);
			// Started by name with one argument; late_end waits 1.5 s before restoring the menus.
			StartCoroutine("late_end", level_of_win);
		}
	}

	/// <summary>
	/// Only stars whose sprite is enabled are shown or hidden in the results: a star_full sprite
	/// calls activate, and an empty one calls Hide. Cancel_game then receives the 0 or 1 from
	/// Game_over.
	/// </summary>
	IEnumerator late_end (int level_of_win) {
		yield return new WaitForSeconds(1.5f);
		NGUITools.SetActive(inside_panel, false);
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);
		laserScript.disable_script();
		all_progress_bar[game_level].SetActive(false);
		if (all_sprite_stars[0].enabled && all_sprite_stars[0].spriteName == "star_full") {
			all_stars[0].activate();
		} else if (all_sprite_stars[0].enabled) {
			all_stars[0].Hide();
		}
		if (all_sprite_stars[1].enabled && all_sprite_stars[1].spriteName == "star_full") {
			all_stars[1].activate();
		} else if (all_sprite_stars[1].enabled) {
			all_stars[1].Hide();
		}
		if (all_sprite_stars[2].enabled && all_sprite_stars[2].spriteName == "star_full") {
			all_stars[2].activate();
		} else if (all_sprite_stars[2].enabled) {
			all_stars[2].Hide();
		}
		panel_bot.Cancel_game(level_of_win);
	}
	
	/// <summary>
	/// Runs 0.5 s after a hit; the round counts as cleared only when this was the last active
	/// quille, so a new round waits for the final hide.
	/// </summary>
	IEnumerator hide_quille (int reference) {
		yield return new WaitForSeconds(0.5f);
		all_quille[reference].SetActive(false);
		can_add_quille = check_all_quille_down();
	}

	/// <summary>
	/// Scans all 14 slots and returns true only when none is active in the hierarchy.
	/// </summary>
	bool check_all_quille_down () {
		for (int i = 0; i < all_quille.Length; i++) {
			if (all_quille[i].activeInHierarchy) {
				return false;
			}
		}
		return true;
	}
}
