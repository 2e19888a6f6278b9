/*
 * Drives the home scene through Play's scripted input, then checks saved PlayerPrefs values, UI
 * labels and widget state for the status panel, tasks, achievements, settings, scene launches and
 * the gold and promotion panels. Each test starts from the Garden helper, which seeds the save
 * before the scene loads, so any pref a test relies on must be passed there rather than set
 * afterwards. Commands such as "tap", "click panel method", "type field text", "key" and "wait
 * seconds" advance the scene. Assertions read state only after the waits that let scene loads and
 * panel animations finish.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class PanelTests
	{
		/// <summary>The shared saved garden with one kitten (two with kittens = 2), my_kittens_1 5, 1000 gold and the extra saved values.</summary>
		static Play Garden(int kittens = 1, params (string, object)[] more)
		{
			return Play.Garden([("kitten_count", kittens), ("nbr_cat", kittens), ("my_kittens_1", 5), ("gold", 1000), .. more]);
		}

		/// <summary>
		/// Reads the static task list in display order, so index 0 is the first task slot; the
		/// laser test expects "Buy a laser" at index 1, which matches valided_task_2.
		/// </summary>
		static string[] Tasks() { return TaskScript.all_task_script.Select(t => t.description.text).ToArray(); }

		[Fact]
		public void G18_status_panel_shows_each_kittens_needs_and_names_the_second()
		{
			// Slider values are need/10000: mood 2000 gives 0.2, hunger 4000 gives 0.4, poop 3000
			// gives 0.3 and fur 2000 gives 0.2, while the unsaved fifth need reads full at 1. The
			// four saved needs average (2000+4000+3000+2000)/4 = 2750, which is below 3000, so the
			// info button is red.
			Play p = Garden(2, ("_nameFirstKitten", "Tom"), ("my_mood0", 2000), ("my_hunger0", 4000), ("my_poop0", 3000), ("my_fur0", 2000));
			UISlider[] s = GameObject.Find("all_button_progress").GetComponent<PanelInfoScript>().all_slider;
			Assert.Equal(new[] { 0.2f, 0.4f, 0.3f, 0.2f, 1f }, s.Select(x => x.value));
			Color orange = new Color(1f, 0.5f, 0f), green = new Color(0f, 1f, 0f);
			// 0.2 maps to red and 0.3 to orange, so the red/orange boundary lies between them.
			Assert.Equal(new[] { Color.red, orange, orange, Color.red, green }, s.Select(x => x.GetComponent<StatColorScript>().sprite_to_color.color));
			Assert.Equal(Color.red, GameObject.Find("button_info").GetComponent<UISprite>().color);
			Assert.Equal(("Tom", "Tom"), (p.Label("kitten_name"), p.Label("label_name")));
			// The second kitten has no saved needs, so all five sliders read full and the info
			// button turns green. Its name label stays hidden until a name is set.
			p.Do("tap tab_kitten1");
			Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1f }, s.Select(x => x.value));
			Assert.Equal(green, GameObject.Find("button_info").GetComponent<UISprite>().color);
			Assert.False(Shown("label_name"));
			p.Do("type field_second_name Mimi", "tap button_name_second");
			Assert.Equal(("Mimi", "Mimi"), (PlayerPrefs.GetString("_nameSecondKitten"), p.Label("label_name")));
			// Switching back must re-read the first kitten's saved needs rather than keep the
			// second kitten's values.
			p.Do("tap tab_kitten0");
			Assert.Equal(0.2f, s[0].value);
			// The full-stats potion costs seven emeralds, leaving 93, and raises mood to full.
			p.Do("tap button_potion", "wait 0.5", "tap button_full_stats", "tap button_info");
			Assert.Equal((93, 1f), (Pref("emerald"), s[0].value));
			p.NoErrors();
		}

		[Theory]
		[InlineData(7000, 0)]
		[InlineData(5000, 1)]
		[InlineData(3000, 2)]
		[InlineData(2999, 3)]
		public void G18_info_button_colour_follows_the_average_of_four_needs(int need, int colour)
		{
			// All four averaged needs get the same value, so the average equals need, and sleep is
			// set to 0 to show it takes no part. The cases pin the boundaries: 7000 gives colour
			// 0, 5000 gives 1, 3000 still gives 2, and 2999 falls to 3.
			Garden(1, ("my_mood0", need), ("my_hunger0", need), ("my_poop0", need), ("my_fur0", need), ("my_sleep0", 0));
			PanelInfoScript info = GameObject.Find("all_button_progress").GetComponent<PanelInfoScript>();
			Assert.Equal(info.color_state[colour], info.spriteCatInfo.color);
		}

		[Fact]
		public void G19_a_bought_laser_does_its_task_collected_at_home_for_10_gold_then_the_next_task()
		{
			Play p = Garden();
			Assert.Equal("Buy a laser", Tasks()[1]);
			// Buying the laser in the shop completes the second task while the player is away from
			// home. The task panel at home then shows it ready to collect.
			p.Do("click Panel_bot launch_shop_items", "wait 3", "click Panel_shop_items active_laser", "click Panel_shop_items select_item 4 false",
				"click Panel_shop_items buy_item", "key Escape", "wait 3", "click button_task OnClick", "wait 0.5");
			// The laser costs 150 gold, taking 1000 to 850.
			Assert.Equal(("level", 850, 1), (Runtime.SceneName, Pref("gold"), Pref("valided_task_2")));
			Assert.True(Open("Panel_tasks"));
			// Collecting pays 10 gold, giving 860.
			p.Do("click button_collect OnClick");
			Assert.Equal(860, Pref("gold"));
			// After the slot refills, the laser task is replaced by the next scripted task, its
			// counter resets to 0, task_2 holds id 30 and pos_task advances to 4. With nothing
			// left to collect, the collect button and the red badge both hide.
			p.Do("wait 1.5");
			Assert.Equal(new[] { "Get 1 star in the wool game", "Play with the laser", "Fill your kitten's mood" }, Tasks());
			Assert.Equal((0, 30, 4), (Pref("valided_task_2"), Pref("task_2"), Pref("pos_task")));
			Assert.False(Shown("button_collect") || Shown("notif_red"));
			p.NoErrors();
		}

		[Fact]
		public void G19_after_the_scripted_order_a_repeatable_task_not_on_the_list_is_drawn()
		{
			// pos_task 20 is past the scripted order, so the next task is drawn at random from the
			// repeatable ones. task_1 29 is completed by the mirror request below.
			Play p = Garden(1, ("nbr_day", 10), ("task_1", 29), ("pos_task", 20));
			p.Do("click Panel_bot ask_pet_mirror", "wait 1");
			Assert.Equal(("1", 1), (p.Label("notif_label"), Pref("valided_task_1")));
			p.Do("click button_collect OnClick", "wait 1.5");
			TaskScript task = GameObject.Find("_Task").GetComponent<TaskScript>();
			Assert.True(task.can_repeat[Pref("task_1")]);
			// The drawn task must be repeatable and must differ from 29, 23 and 15.
			Assert.DoesNotContain(Pref("task_1"), new[] { 29, 23, 15 });
			Assert.Equal(1010, Pref("gold"));
		}

		[Fact]
		public void G19_the_full_needs_potion_does_the_full_food_clean_and_mood_tasks()
		{
			// Tasks 16 and 18 fill slots 1 and 2, and hunger, fur and mood start at 3000 so the
			// potion has something to fill. One potion validates all three slots, and the badge
			// counts 3.
			Play p = Garden(1, ("emerald", 7), ("task_1", 16), ("task_2", 18), ("my_hunger0", 3000), ("my_fur0", 3000), ("my_mood0", 3000));
			p.Do("click Panel_potion Use_full_stats");
			Assert.Equal((1, 1, 1, "3"), (Pref("valided_task_1"), Pref("valided_task_2"), Pref("valided_task_3"), p.Label("notif_label")));
		}

		[Fact]
		public void G20_touching_the_ground_by_the_called_kitten_reaches_look_finger_claimed_for_its_emeralds()
		{
			Play p = Garden();
			// Calling twice brings the kitten over, and tapping the ground at screen point (200,
			// 650) after it arrives reaches achievement 29.
			p.Do("tap call", "tap call", "wait 4", "tap 200 650");
			Assert.Equal(("1", 1), (p.Label("notif_label"), Pref("hf_info29")));
			p.Do("click button_hf OnClick", "wait 0.5");
			Assert.True(Open("Panel_hf"));
			p.Do("click button_take OnClick");
			// Claiming adds 15 emeralds, giving 115, and marks the achievement taken. The take
			// button and the badge then hide and the valid mark shows.
			Assert.Equal((115, 1), (Pref("emerald"), Pref("hf_took29")));
			Assert.False(Shown("button_take") || Shown("notif_red"));
			Assert.True(Shown("valid"));
		}

		[Fact]
		public void G20_a_claimed_achievement_is_not_reached_twice_and_a_reached_one_stays_claimable_after_a_shop()
		{
			// Achievement 29 is already reached and taken, while 10 is reached but unclaimed. The
			// trip to a shop and back shows that the unclaimed state survives a scene change.
			Play p = Garden(1, ("hf_info29", 1), ("hf_took29", 1), ("hf_info10", 1));
			p.Do("click Panel_bot launch_shop_items", "wait 3", "key Escape", "wait 3", "tap call", "tap call", "wait 4", "tap 200 650");
			// The kitten still answers the call, but 29 is not reached again. The only claim left
			// is 10, worth 10 emeralds.
			Assert.Equal(("level", KittenControllerScript.state.master_on), (Runtime.SceneName, GameSettingsScript.first_kitten.curr_state));
			p.Do("click button_take OnClick");
			Assert.Equal((110, 1), (Pref("emerald"), Pref("hf_took10")));
			Assert.False(Shown("button_take") || Shown("notif_red"));
		}

		[Fact]
		public void G21_sound_rate_promo_code_once_and_a_new_language_in_the_next_task()
		{
			Play p = Garden(1, ("nbr_day", 10), ("task_1", 29));
			// Muting sets sound_state to 0 and the volume to 0, and unmuting restores both to 1.
			// The rate button's store link shows up only in the log.
			p.Do("tap button_settings", "wait 0.5", "tap button_sound");
			Assert.Equal((true, 0, 0f), (Shown("sprite_muted"), Pref("sound_state"), AudioListener.volume));
			p.Do("tap button_sound", "tap button_rate");
			Assert.Equal((false, 1, 1f), (Shown("sprite_muted"), Pref("sound_state"), AudioListener.volume));
			Assert.True(p.Logged("OpenURL: market://details?id="));
			// A valid promo code adds 1000 gold and 100 emeralds once. Submitting again, or
			// entering a different code, changes nothing, and promo_code_1 records the use.
			p.Do("type field_promo Purrfect", "tap button_promo_ok");
			Assert.Equal((2000, 200), (Pref("gold"), Pref("emerald")));
			p.Do("tap button_promo_ok", "type field_promo PURRFECTT", "tap button_promo_ok");
			Assert.Equal((2000, 200, 1), (Pref("gold"), Pref("emerald"), Pref("promo_code_1")));
			// The language pref is read when the next task is drawn, so the task that follows the
			// collect shows in French.
			p.Do("click language_list set_value French", "click Panel_bot ask_pet_mirror", "wait 1", "click button_collect OnClick", "wait 1.5");
			Assert.Equal(("French", "Joue avec le laser"), (PlayerPrefs.GetString("Language"), Tasks()[0]));
			p.NoErrors();
		}

		[Fact]
		public void G21_a_saved_mute_holds_in_a_new_garden()
		{
			// A saved mute is applied when the garden loads, without opening the settings panel.
			Garden(1, ("sound_state", 0));
			Assert.Equal((true, 0f), (Shown("sprite_muted"), AudioListener.volume));
		}

		[Theory]
		[InlineData("launch_slot_machine", "slot_machine_level_new", "key Escape")]
		[InlineData("launch_shop_new", "shop_new", "click Panel_shop_new go_back_home")]
		[InlineData("launch_shop", "shop", "key Escape")]
		[InlineData("launch_shop_items", "shop_items", "key Escape")]
		[InlineData("launch_bathroom", "bathroom", "key Escape")]
		[InlineData("launch_shop_kitten", "shop_kitten", "key Escape")]
		public void G22_each_launch_reaches_its_scene_and_comes_back(string launch, string scene, string back)
		{
			// Each launch gets three seconds to load its scene. Going back must restore the home
			// scene with the kitten counter intact, which reads "1/2" for one kitten. shop_new
			// returns through its own go_back_home button rather than Escape.
			Play p = Garden();
			p.Do("click Panel_bot " + launch, "wait 3");
			Assert.Equal(scene, Runtime.SceneName);
			p.Do(back, "wait 3");
			Assert.Equal(("level", "1/2"), (Runtime.SceneName, p.Label("label_nbr_kitten")));
			p.NoErrors();
		}

		[Fact]
		public void G22_games_list_and_escape_to_quit()
		{
			// Showing the games list hides the progress buttons and shows the wool count taken
			// from nbr_wool.
			Play p = Garden(1, ("nbr_wool", 3));
			p.Do("click Panel_bot Show_games");
			Assert.Equal((true, false, "3"), (Shown("all_games"), Shown("all_button_progress"), p.Label("nbr_wool")));
			// Escape at home opens the quit dialog. "No" closes it, and "yes" only requests a
			// quit, which Runtime records.
			p.Do("click Panel_bot Hide_games", "key Escape", "wait 0.5");
			Assert.Equal((false, true, true), (Shown("all_games"), Shown("all_button_progress"), Open("Panel_close")));
			p.Do("tap button_no", "wait 0.5");
			Assert.False(Open("Panel_close"));
			p.Do("key Escape", "wait 0.5", "tap button_yes");
			Assert.True(Runtime.QuitRequested);
		}

		[Fact]
		public void G23_gold_packs_for_emeralds_and_one_refused_for_want_of_them()
		{
			// The 500-gold pack costs 15 emeralds, taking emeralds from 40 to 25 and gold from
			// 1000 to 1500. The 1400 pack is then refused: balances stay the same, Panel_gift
			// opens and a NotEnough message is logged.
			Play p = Garden(1, ("emerald", 40));
			p.Do("tap button_gold", "wait 0.5", "tap button_buy_500");
			Assert.True(Open("Panel_golds"));
			Assert.Equal((1500, 25, "25"), (Pref("gold"), Pref("emerald"), p.Label("label_emerald")));
			p.Do("tap button_buy_1400");
			Assert.Equal((1500, 25, true), (Pref("gold"), Pref("emerald"), Shown("Panel_gift")));
			Assert.True(p.Logged("NotEnough"));
			// Opening that offer twice grants 30 emeralds only once, which FKPromo records.
			p.Do("tap button_fightkub", "wait 0.5", "tap button_OpenFightKub", "tap button_OpenFightKub");
			Assert.Equal((55, 1), (Pref("emerald"), Pref("FKPromo")));
		}

		[Fact]
		public void G23_the_promotion_opens_once_a_day_when_emeralds_run_low()
		{
			// Three emeralds counts as low. After ten seconds in the garden, returning from a shop
			// opens the promotion and stores today's day of the month. Once it is closed, the same
			// round trip does not reopen it that day.
			Play p = Garden(1, ("emerald", 3));
			p.Do("wait 10", "click Panel_bot launch_shop_items", "wait 3", "key Escape", "wait 3");
			Assert.True(Open("Panel_promo"));
			Assert.Equal(DateTime.Today.Day, Pref("lastPromoDay"));
			p.Do("tap button_close_promo", "wait 0.5", "click Panel_bot launch_shop_items", "wait 3", "key Escape", "wait 3");
			Assert.False(Open("Panel_promo"));
		}

		[Fact]
		public void G23_a_promotion_saved_today_counts_down_and_ends()
		{
			// A promotion saved today with 4 seconds left resumes its countdown on load. After 4
			// seconds the label reads 0:00 and rest is saved as 0.
			Play p = Garden(1, ("rest", 4f), ("lastPromoDay", DateTime.Today.Day));
			Assert.Equal("0:02", p.Label("label_promo_time"));
			p.Do("wait 4");
			Assert.Equal(("0:00", 0f), (p.Label("label_promo_time"), PlayerPrefs.GetFloat("rest")));
		}
	}
}
