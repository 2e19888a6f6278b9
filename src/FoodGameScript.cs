using UnityEngine;
using System.Collections;

/// <summary>
/// Kibble-flick mini-game. The kibbles (CroquetteScript) are shown one at a time and swiped into the
/// bowl; each kibble in the bowl fills the bar, with stars at a third, two thirds and full. Once the
/// last one has flown the kitten goes to eat (PanelBotScript.Game_food_finish).
/// </summary>
public class FoodGameScript : MonoBehaviour {
	public PanelBotScript	panel_bot;
	public GameObject		panel_top;
	public GameObject		panel_tutorial;
	public GameObject		panel_foodgame;
	public GameObject		inside_panel;
	public GameObject		progress_bar;
	public UISlider			mySlider;
	public UISprite[]		all_sprite_stars;
	public ParticleSystem[]	all_particles;
	public StarsScript[]	all_stars;
	public AudioClip		star_sound;
	public UILabel			label_croquette;
	public GameObject[]		all_croquette;	// the kibbles of a game, inactive outside it

	public static bool		isPlaying;

	GameSettingsScript		settings;
	int						croquette_left;
	int						score;

	void Awake () {
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
	}

	public void Start_game () {
		isPlaying = true;
		score = 0;
		croquette_left = all_croquette.Length;
		label_croquette.text = croquette_left + "";
		mySlider.value = 0f;
		NGUITools.SetActive(panel_bot.gameObject, false);
		NGUITools.SetActive(panel_top, false);
		NGUITools.SetActive(panel_tutorial, false);
		NGUITools.SetActive(inside_panel, true);
		NGUITools.SetActive(panel_foodgame, true);
		progress_bar.SetActive(true);
		for (int i = 0; i < 3; i++) {
			all_stars[i].gameObject.SetActive(true);
			all_sprite_stars[i].spriteName = "star_empty";
		}
		all_croquette[0].SetActive(true);
	}

	public void Refresh_croquette_left () { // called by the kibble just thrown
		croquette_left--;
		label_croquette.text = croquette_left + "";
		if (croquette_left > 0) {
			all_croquette[all_croquette.Length - croquette_left].SetActive(true);
		} else {
			StartCoroutine("late_end"); // the last kibble is still flying
		}
	}

	public void Add_score () { // called by a kibble that lands in the bowl
		if (!isPlaying) return;
		score++;
		mySlider.value = (float)score / all_croquette.Length;
		if (mySlider.value >= 0.33f) star(0, TaskScript.list_task.kibble_1_star);
		if (mySlider.value >= 0.66f) star(1, TaskScript.list_task.kibble_2_star);
		if (mySlider.value >= 1f) star(2, TaskScript.list_task.kibble_3_star);
	}

	void star (int i, TaskScript.list_task task) {
		// The star_full check pays each star once a game; Start_game empties them.
		if (all_sprite_stars[i].spriteName != "star_full") {
			all_particles[i].Play();
			all_sprite_stars[i].spriteName = "star_full";
			AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
			settings.star++;
			TaskScript.valid_task(task);
		}
	}

	IEnumerator late_end () {
		yield return new WaitForSeconds(2f);
		isPlaying = false;
		for (int i = 0; i < all_croquette.Length; i++) {
			all_croquette[i].GetComponent<Rigidbody>().isKinematic = true;
			all_croquette[i].SetActive(false);
		}
		panel_bot.Game_food_finish();
		yield return new WaitForSeconds(1.5f);
		NGUITools.SetActive(inside_panel, false);
		NGUITools.SetActive(panel_foodgame, false);
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);
		progress_bar.SetActive(false);
		for (int i = 0; i < 3; i++) {
			if (all_sprite_stars[i].spriteName == "star_full") {
				all_stars[i].activate();
			} else {
				all_stars[i].Hide();
			}
		}
	}
}
