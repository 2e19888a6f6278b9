/*
 * Plays the garden's kittens through taps, drags and waits, then reads state back from
 * PlayerPrefs, the kitten controllers, the animator and the follow camera. Tutorial tests start
 * from an empty save and check each saved step number and bubble text. The other tests start from
 * Garden with one or two saved kittens. Call is the shared setup that brings the first kitten to
 * the player before the stroking and training tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;
using S = KittenControllerScript.state;

namespace Game.Tests
{
	/// <summary>The garden's kittens: first pick, tutorial, kittens from the save, their own life, select, call, pet, train (G1-G7).</summary>
	public class GardenLifeTests
	{
		/// <summary>
		/// Kittens are addressed by this clone name, with a "/part" suffix for the collider tapped
		/// and "#2" for the second kitten.
		/// </summary>
		const string K = "kitten(Clone)";
		/// <summary>
		/// The first kitten is read from the settings each time, so it is the one the current scene
		/// built.
		/// </summary>
		static KittenControllerScript First => GameSettingsScript.first_kitten;
		/// <summary>
		/// The follow camera's target shows which kitten is selected.
		/// </summary>
		static CameraFollowScript Cam => Camera.main.GetComponent<CameraFollowScript>();
		static string Bubble(Play p) { return p.Label("label_bubble"); }
		/// <summary>Two taps on the kitten: the first selects it, the second calls it; it runs to the player.</summary>
		static void Call(Play p) { p.Do("tap " + K + "/call", "tap " + K + "/call", "wait 4"); }

		[Fact]
		public void G1_first_launch_pick_a_kitten_change_mind_and_keep_another()
		{
			Play p = new Play("level");
			p.Do("wait 1", "tap kitten_tuto_001");
			Assert.True(GameObject.Find("button_valid_kitten") != null);
			// Tapping a tutorial kitten points the camera at its head and shows the confirm
			// button.
			Assert.Equal(GameObject.Find("kitten_tuto_001").transform.Find("head"), Cam.target);
			// The first choice is dropped with desactive_button_select, and kitten_tuto_003 is
			// confirmed instead.
			p.Do("click _Tutorial desactive_button_select", "tap kitten_tuto_003", "click _Tutorial valid_kitten", "wait 1");
			// The confirmed kitten_tuto_003 is saved as look 2, and it becomes the one and only
			// kitten, selected as 1.
			Assert.Equal((1, 2, 1), (Pref("select_kitten"), Pref("my_kittens_0"), Pref("kitten_count")));
			Assert.True(First.gameObject.activeSelf && GameObject.Find("kitten_tuto_003") == null);
			KittenCustomizeScript look = First.GetComponent<KittenCustomizeScript>();
			// The kept kitten wears body2 and eyes2, which matches the saved look 2.
			Assert.Equal(("body2", "eyes2"), (look.body.material.name, look.eyes.material.name));
			Assert.Equal((First.head_kitten, true), (Cam.target, Cam.follow));
			Assert.Equal("Tap your kitten twice to call it to you.", Bubble(p));
			p.NoErrors();
		}

		[Fact]
		public void G2_new_game_steps_the_call_and_the_status_panel_by_its_button_step_2_is_skipped()
		{
			Play p = new Play("level");
			p.Do("wait 1", "tap kitten_tuto_002", "tap button_valid_kitten", "wait 2");
			Call(p);
			// The two calls leave the kitten at the player and move the tutorial to step 1.
			Assert.Equal((S.master_on, 1), (First.curr_state, Pref("tutorial")));
			p.Do("wait 5");
			Assert.Equal("Your kitten has needs: open its status panel to see them.", Bubble(p));
			p.Do("tap button_info", "wait 6");
			// Opening the status panel moves the saved step straight to 3, with the hunger bubble
			// and an arrow on the eat button.
			Assert.Equal((3, "Your kitten is hungry: give it some kibble!"), (Pref("tutorial"), Bubble(p)));
			Assert.True(GameObject.Find("arrow_tuto") != null);
			p.Do("tap button_eat");
			// Pressing eat brings out the kibble and hides the arrow.
			Assert.True(Shown("croquette") && !Shown("arrow_tuto"));
		}

		[Fact]
		public void G2_the_bubbles_ok_button_puts_it_away_and_the_learn_button_brings_it_back()
		{
			Play p = new Play("level");
			p.Do("wait 1", "tap kitten_tuto_002", "tap button_valid_kitten", "wait 2", "tap button_ok", "wait 1");
			Assert.False(Shown("bubble"));
			p.Do("tap button_learn", "wait 1");
			Assert.True(Open("bubble"));
		}

		[Fact]
		public void G2_saved_tutorial_the_bath_sleep_dream_waking_shop_and_name_buttons_take_it_to_the_end()
		{
			// Starting at step 6 with 10 emeralds, the buttons take the tutorial through steps 8,
			// 9, 10, 11, 13 and 15. Each check reads the step and the scene reached.
			Play p = Garden(("tutorial", 6), ("emerald", 10));
			p.Do("tap button_bath", "wait 2");
			Assert.Equal(("bathroom", 8), (Runtime.SceneName, Pref("tutorial")));
			// The two waits cover the return to the garden and the kitten settling before the
			// sleep bubble.
			p.Do("key Escape", "wait 3", "wait 1.5");
			Assert.Equal((9, S.go_sleep, "Your kitten is tired and goes to sleep."), (Pref("tutorial"), First.curr_state, Bubble(p)));
			p.Do("wait 7");
			Assert.Equal((10, "Play its dream: help your kitten run!"), (Pref("tutorial"), Bubble(p)));
			Assert.Equal((S.sleep, 1), (First.curr_state, Pref("sleep0")));
			// The kitten is selected first, so that the run button refers to it while it sleeps.
			p.Do("tap " + K + "/call", "wait 0.5", "tap button_run", "wait 1");
			Assert.Equal(("run", 11), (Runtime.SceneName, Pref("tutorial")));
			p.Do("key Escape", "wait 3", "wait 6", "tap " + K + "/call", "wait 0.5", "tap button_wake", "wait 0.5");
			// Waking costs 0 during the tutorial, and the emeralds stay at 10 through the shop.
			Assert.Equal("0", Object.FindObjectOfType<PanelShowPriceScript>().price.text);
			p.Do("tap button_buy", "wait 2", "tap button_shop", "wait 0.5", "tap button_shop_new", "wait 2");
			Assert.Equal(("shop_new", 0, 10, 13), (Runtime.SceneName, Pref("sleep0"), Pref("emerald"), Pref("tutorial")));
			// Naming the kitten stores "Tom" and ends the tutorial at step 15, after which
			// TutorialScript is disabled.
			p.Do("tap button_home", "wait 3", "wait 8", "type label_name_kitten Tom", "tap button_name_ok", "wait 2");
			Assert.Equal((15, "Tom"), (Pref("tutorial"), PlayerPrefs.GetString("_nameFirstKitten")));
			Assert.False(Object.FindObjectOfType<TutorialScript>().enabled);
			p.NoErrors();
		}

		[Fact]
		public void G3_two_kittens_from_the_save_with_their_looks_needs_and_head_icon()
		{
			Garden(("kitten_count", 2), ("nbr_cat", 2), ("my_kittens_1", 5), ("first_kitten_helmet", 1), ("my_hunger1", 2500));
			KittenControllerScript second = GameSettingsScript.second_kitten;
			// Each kitten must hold the other as other_kitten.
			Assert.Equal((second, First), (First.other_kitten, second.other_kitten));
			// The references follow save order: 0 for the first kitten, 1 for the second.
			Assert.Equal((0, 1), (First.get_reference(), second.get_reference()));
			// With two kittens the head icon switches to head_kitten_2, and my_kittens_1 5 dresses
			// the second in body5.
			Assert.Equal(("head_kitten_2", "body2", "body5"), (GameObject.Find("head_kitten").GetComponent<UISprite>().spriteName,
				First.GetComponent<KittenCustomizeScript>().body.material.name, second.GetComponent<KittenCustomizeScript>().body.material.name));
			// The helmet pref shows the item on the first kitten only.
			Assert.True(First.GetComponent<KittenCustomizeScript>().new_stuff[1].activeSelf && !second.GetComponent<KittenCustomizeScript>().new_stuff[1].activeSelf);
			// Hunger comes from each kitten's own save: the first kitten's is full at 10000, and
			// the second kitten's reads 2500.
			Assert.Equal((10000, 2500), (First.GetComponent<KittenStatsScript>().my_hunger, second.GetComponent<KittenStatsScript>().my_hunger));
		}

		[Fact]
		public void G4_over_five_minutes_the_kitten_does_several_things_by_itself()
		{
			Play p = Garden();
			HashSet<string> seen = new HashSet<string>();
			// 600 half-second steps give five minutes of play.
			for (int i = 0; i < 600; i++)
			{
				p.Do("wait 0.5");
				string a = First.GetComponent<Animator>().State;
				// Falls are ignored and trot is folded into walk, so only distinct behaviours
				// count.
				if (!a.StartsWith("fall")) seen.Add(a == "trot" ? "walk" : a);
			}
			Assert.Contains("walk", seen);
			// The states seen are joined into the failure message, so a short list shows what the
			// kitten did.
			Assert.True(seen.Count >= 4, string.Join(",", seen));
		}

		[Fact]
		public void G5_a_short_tap_selects_the_kitten_a_long_press_does_not()
		{
			Play p = Garden(("kitten_count", 2), ("nbr_cat", 2), ("my_kittens_1", 5), ("my_hunger1", 2500));
			KittenControllerScript second = GameSettingsScript.second_kitten;
			// A press without movement does not select the kitten, so the camera keeps no target.
			p.Do("drag " + K + "/call#2 0 0");
			Assert.Null(Cam.target);
			p.Do("tap " + K + "/call#2", "wait 0.5");
			Assert.Equal((second.head_kitten, true), (Cam.target, Cam.follow));
			// The first slider shows the second kitten's hunger: 2500 out of 10000 reads 0.25.
			Assert.Equal(0.25f, GameObject.Find("slider_1").GetComponent<UISlider>().value);
			// The single tap selects without calling; a call needs the second tap.
			Assert.NotEqual(S.master_call, second.curr_state);
		}

		[Fact]
		public void G6_called_it_comes_and_sits_stroking_purrs_and_the_head_follows_the_finger()
		{
			Play p = Garden();
			Call(p);
			Assert.Equal((S.master_on, "master_on"), (First.curr_state, First.GetComponent<Animator>().State));
			// The kitten must stop within 0.2 of the player's mark.
			Assert.True(Vector3.Distance(First.transform.position, First.master_transform) < 0.2f);
			p.Do("wait 1", "drag " + K + "/body 0 10", "wait 0.6");
			Assert.True(First.GetComponent<AudioSource>().isPlaying);
			// Stroking purrs, but a vertical stroke does not yet mark the look-at-finger help.
			Assert.Equal(0, PlayerPrefs.GetInt("hf_info" + (int)HFScript.list_hf.look_finger));
			p.Do("drag " + K + "/body 80 20");
			// A sideways drag turns the head towards the finger and sets that help flag, while the
			// kitten stays in master_on.
			Assert.True(First.head_kitten.GetComponent<LookAtScript>().active && First.head_kitten.forward.x > 0.3f, "head turned to the finger");
			Assert.Equal((1, S.master_on), (PlayerPrefs.GetInt("hf_info" + (int)HFScript.list_hf.look_finger), First.curr_state));
		}

		[Fact]
		public void G7_swipes_train_it_down_to_its_back_and_up_one_step_at_a_time_a_diagonal_repeats_the_last()
		{
			Play p = Garden();
			Call(p);
			// Each swipe is followed by a 0.6 s wait before the state is read.
			S Swipe(string dxdy) { p.Do("drag " + K + "/body " + dxdy, "wait 0.6"); return First.curr_state; }
			string[] swipes = { "0 -60", "-60 0", "0 -60", "-60 0", "60 0", "0 60", "60 60" };
			// Down gives sit, and left while sitting changes nothing. Down again gives couch, and
			// left then rolls the kitten onto its back. Right returns it to couch and up to sit.
			// The diagonal repeats the last direction, up, which brings the kitten back to
			// master_on.
			Assert.Equal(new[] { S.idle_sit, S.idle_sit, S.idle_couch, S.on_back, S.idle_couch, S.idle_sit, S.master_on }, swipes.Select(Swipe).ToArray());
			p.Do("wait 8");
			Assert.Equal(S.walk, First.curr_state);
			// Once the kitten has wandered off walking, a swipe no longer trains it.
			Assert.Equal(S.walk, Swipe("0 -60"));
		}
	}
}
