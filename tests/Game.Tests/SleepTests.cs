/*
 * Covers the kitten's sleep cycle: going to bed on request or when tired, waking on the wall
 * clock, the new day and its reward, the dream games opened while asleep, and the emerald-priced
 * wake and potion shortcuts. Sleep starts are saved as seconds on a fixed clock, so Ago back-dates
 * a saved sleep. Where the game compares against the current time, the tests wait in real time.
 * The local Garden hides Play.Garden and always marks the tutorial as done.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class SleepTests
	{
		// startSleep as KittenControllerScript stores it: seconds since 2000-01-01 08:00 UTC, "ago" seconds back.
		static int Ago(int ago) { return (int)(DateTime.UtcNow - new DateTime(2000, 1, 1, 8, 0, 0, DateTimeKind.Utc)).TotalSeconds - ago; }
		/// <summary>The shared saved garden with the dream's tutorial done (tuto_run 1).</summary>
		static Play Garden(params (string, object)[] more) { return Play.Garden([("tuto_run", 1), .. more]); }

		[Theory]
		[InlineData(10000, "click Panel_bot ask_pet_sleep")]
		[InlineData(50, "wait 1")]
		public void G15_asked_or_below_100_sleep_the_kitten_goes_to_bed_and_sleeps(int sleep, string ask)
		{
			// One case asks at full sleep; the other relies on a sleep of 50, below 100, which
			// sends the kitten to bed by itself. Twenty seconds covers the walk to the bed.
			Play p = Garden(("my_sleep0", sleep));
			p.Do(ask, "wait 20");
			Assert.Equal(1, PlayerPrefs.GetInt("sleep0"));
			// The saved start must lie within 30 seconds of now. Falling asleep grants two dream
			// plays, split across the run and jump counters.
			Assert.InRange(Ago(0) - PlayerPrefs.GetInt("startSleep0"), 0, 30);
			Assert.Equal(2, PlayerPrefs.GetInt("dream_run") + PlayerPrefs.GetInt("dream_jump"));
			Assert.True(GameObject.Find("button_sleeping").activeSelf);
			p.NoErrors();
		}

		[Fact]
		public void G15_two_tired_kittens_take_the_two_beds()
		{
			// Two tired kittens must end in different beds, more than one unit apart.
			Garden(("kitten_count", 2), ("nbr_cat", 2), ("my_kittens_1", 1), ("my_sleep0", 50), ("my_sleep1", 50)).Do("wait 20");
			Assert.Equal(2, PlayerPrefs.GetInt("sleep0") + PlayerPrefs.GetInt("sleep1"));
			Assert.True(Vector3.Distance(GameSettingsScript.first_kitten.transform.position, GameSettingsScript.second_kitten.transform.position) > 1f);
		}

		[Fact]
		public void G15_the_sleep_ends_on_the_clock_during_play_a_new_day_and_its_reward()
		{
			// A sleep begun 5392 seconds ago has at most 8 seconds left. Together with G16, where
			// 1000 seconds in leaves 1h 13min, both fit a sleep of 5400 seconds: 5400 - 1000 =
			// 4400 s = 1h 13min 20s.
			Play p = Garden(("sleep0", 1), ("startSleep0", Ago(5392)));
			p.Do("tap kitten(Clone)", "wait 0.5");
			Assert.Equal(1, PlayerPrefs.GetInt("sleep0"));
			Assert.Matches("^[0-8]s$", p.Label("labelTime"));
			// The end is measured on the real clock, so the thread sleeps for the seconds left
			// plus 1.5 instead of using a scripted wait.
			Thread.Sleep(int.Parse(p.Label("labelTime").TrimEnd('s')) * 1000 + 1500);
			p.Do("wait 1", "click Panel_bot Show_games");
			// Waking refills sleep to 10000 and moves to day 2, which unlocks the laser game but
			// not the griffoir one. The new-day panel then reports +120 gold, giving 220.
			Assert.Equal(0, PlayerPrefs.GetInt("sleep0"));
			Assert.Equal(10000, PlayerPrefs.GetInt("my_sleep0"));
			Assert.Equal(2, PlayerPrefs.GetInt("nbr_day"));
			Assert.Equal("Day 2", p.Label("label_day"));
			Assert.False(GameObject.Find("UI Root/Panel_bot/all_games/button_laser/lock"));
			Assert.True(GameObject.Find("UI Root/Panel_bot/all_games/button_griffoir/lock"));
			p.Do("wait 6");
			Assert.Equal("Day 2", p.Label("UI Root/Panel_new_day/label_day"));
			Assert.Equal("+120", p.Label("new_day_gold"));
			Assert.Equal(220, PlayerPrefs.GetInt("gold"));
			p.NoErrors();
		}

		[Fact]
		public void G15_two_kittens_asleep_two_hours_in_the_save_wake_on_load_one_day_passes()
		{
			// Both kittens, two hours asleep in the save, wake on load, yet the day advances only
			// once, from 4 to 5. Closing the new-day panel then opens Panel_tiger.
			Play p = Garden(("kitten_count", 2), ("nbr_cat", 2), ("my_kittens_1", 1), ("nbr_day", 4),
				("sleep0", 1), ("startSleep0", Ago(7200)), ("sleep1", 1), ("startSleep1", Ago(7200)));
			p.Do("wait 6");
			Assert.Equal(0, PlayerPrefs.GetInt("sleep0") + PlayerPrefs.GetInt("sleep1"));
			Assert.Equal(5, PlayerPrefs.GetInt("nbr_day"));
			Assert.Equal("Day 5", p.Label("label_day"));
			Assert.Equal(250, PlayerPrefs.GetInt("gold"));
			p.Do("tap button_close_new_day", "wait 0.5");
			Assert.True(Open("Panel_tiger"));
			p.Do("tap button_close_tiger", "wait 0.5");
			Assert.False(Open("Panel_tiger"));
			p.NoErrors();
		}

		[Fact]
		public void G16_countdown_first_run_dream_is_free_a_replay_costs_two_emeralds()
		{
			// The dream badge counts the two saved dream plays. The first run is free and sets
			// game0, after which the badge drops to 1. A replay shows a 2-emerald price, taking
			// emeralds from 5 to 3.
			Play p = Garden(("sleep0", 1), ("startSleep0", Ago(1000)), ("dream_run", 1), ("dream_jump", 1), ("emerald", 5));
			Assert.Equal("2", p.Label("UI Root/Panel_top/notif_dream/label"));
			p.Do("tap kitten(Clone)", "wait 1");
			Assert.True(Open("Panel_sleep"));
			Assert.StartsWith("1h 13min ", p.Label("labelTime"));
			p.Do("click Panel_sleep launch_running_game", "wait 1");
			Assert.Equal("run", Runtime.SceneName);
			Assert.Equal(1, PlayerPrefs.GetInt("game0"));
			p.Do("key Escape", "wait 2", "tap kitten(Clone)", "wait 1");
			Assert.Equal("level", Runtime.SceneName);
			Assert.Equal("1", p.Label("UI Root/Panel_top/notif_dream/label"));
			Assert.False(GameObject.Find("dream_run"));
			p.Do("click Panel_sleep launch_running_game", "wait 1");
			Assert.Equal("2", p.Label("UI Root/Panel_price/price"));
			p.Do("click Panel_price pay", "wait 2");
			Assert.Equal(3, PlayerPrefs.GetInt("emerald"));
			Assert.Equal("run", Runtime.SceneName);
			p.NoErrors();
		}

		[Theory]
		[InlineData("wake_up_kitten", 7, 0)]
		[InlineData("wake_up_kitten", 6, 1)]
		[InlineData("launch_running_game", 1, 1)]
		public void G16_wake_for_seven_emeralds_too_few_asks_for_more(string button, int emerald, int asleep)
		{
			// Waking costs 7 emeralds. With 7 the kitten wakes, emeralds reach 0 and the day moves
			// from the default 1 to 2, while with 6 the payment is refused with NotEnough. A
			// replayed run costs 2, and with 1 emerald Panel_no_money opens instead of a log
			// message.
			Play p = Garden(("sleep0", 1), ("startSleep0", Ago(1000)), ("game0", 1), ("emerald", emerald));
			p.Do("tap kitten(Clone)", "wait 1", "click Panel_sleep " + button, "wait 1");
			Assert.Equal(button == "wake_up_kitten" ? "7" : "2", p.Label("UI Root/Panel_price/price"));
			// Clearing the log first limits Logged to the payment step.
			p.Log.Clear();
			p.Do("click Panel_price pay", "wait 1");
			Assert.Equal(asleep, PlayerPrefs.GetInt("sleep0"));
			Assert.Equal(asleep == 0 ? 0 : emerald, PlayerPrefs.GetInt("emerald"));
			Assert.Equal(asleep == 0 ? 2 : 1, PlayerPrefs.GetInt("nbr_day", 1));
			Assert.Equal(emerald == 6, p.Logged("[Android] NotEnough"));
			Assert.Equal(emerald == 1, Open("Panel_no_money"));
			Assert.Equal("level", Runtime.SceneName);
			p.NoErrors();
		}

		[Fact]
		public void G17_potions_cost_seven_emeralds_each_too_few_asks_for_more()
		{
			Play p = Garden(("nbr_day", 10), ("emerald", 21), ("my_sleep0", 5000), ("my_hunger0", 5000));
			// Three potions at 7 each spend all 21 emeralds. Stay-awake keeps sleep at 5000
			// through 15 seconds while hunger falls from 5000 to 3800, and it logs a message to
			// the Android side.
			p.Do("click Panel_potion Toggle_panel", "click Panel_potion Use_stay_awake", "click Panel_bot ask_pet_mirror", "wait 15");
			Assert.True(p.Logged("[Android] ChaPing"));
			Assert.Equal(5000, PlayerPrefs.GetInt("my_sleep0"));
			Assert.Equal(3800, PlayerPrefs.GetInt("my_hunger0"));
			// Full stats fills all five needs to 10000. The wake-up potion ends the sleep and
			// moves the day to 11, and a fourth potion is refused.
			p.Do("click Panel_potion Use_full_stats");
			foreach (string need in new[] { "hunger", "mood", "fur", "sleep", "poop" })
				Assert.Equal(10000, PlayerPrefs.GetInt("my_" + need + "0"));
			p.Do("click Panel_bot ask_pet_sleep", "wait 20", "click Panel_potion Use_wake_up", "wait 1");
			Assert.Equal(0, PlayerPrefs.GetInt("sleep0"));
			Assert.Equal(11, PlayerPrefs.GetInt("nbr_day"));
			Assert.Equal(0, PlayerPrefs.GetInt("emerald"));
			p.Log.Clear();
			p.Do("click Panel_potion Use_full_stats");
			Assert.True(p.Logged("[Android] NotEnough"));
			p.NoErrors();
		}

		[Fact]
		public void G17_the_stay_awake_hour_holds_when_the_game_is_reopened()
		{
			// The stay-awake start is saved in Unix seconds. Ten minutes back it is still within
			// the hour, so sleep stays at 5000.
			Play p = Garden(("nbr_day", 10), ("my_sleep0", 5000), ("potion_1hour", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 600));
			p.Do("click Panel_bot ask_pet_mirror", "wait 15");
			Assert.Equal(5000, PlayerPrefs.GetInt("my_sleep0"));
		}
	}
}
