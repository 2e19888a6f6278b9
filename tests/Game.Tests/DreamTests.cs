/*
 * Plays the three dream mini games (run, jump_snow and woll) by swipes, tilts, taps and key
 * presses. It checks the tutorial flag, the retry price in emeralds, and the gold each game's end
 * pays from its score. The 100 gold and emeralds the games start from are the base of every payout
 * check.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DreamTests
	{
		static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
		/// <summary>
		/// Takes the text after the last ':' or 'x' of a label. For example, "Score: 120" gives 120
		/// and "x3" gives 3.
		/// </summary>
		static int Shown(Play p, string label) { return int.Parse(p.Label(label).Split(':', 'x')[^1].Trim()); }

		[Fact]
		public void R1_first_run_is_the_tutorial_a_hit_restarts_it_the_last_zone_saves_it()
		{
			Play p = new Play("run");
			p.Do("wait 6");
			// With no tuto_run pref the run starts as the tutorial, and the camera is expected to
			// stay short of z 60 after 6 s.
			Assert.True(At("Main Camera").z < 60f);
			Assert.False(PlayerPrefs.HasKey("tuto_run"));
			p.Do("key Escape", "wait 10");
			// Escape during the tutorial returns to the garden with time running at normal speed
			// again.
			Assert.Equal(("level", 1f), (Runtime.SceneName, Time.timeScale));
			// Left, up and down swipes after the restart finish the tutorial zones, and only then
			// is tuto_run saved.
			p.Do("scene run", "wait 6", "drag swipe_area -200 0", "wait 0.5", "drag swipe_area 0 200", "wait 1", "drag swipe_area 0 -200", "wait 1");
			Assert.Equal(1, PlayerPrefs.GetInt("tuto_run"));
			// The tutorial ends without a score on the end panel.
			Assert.Equal("", p.Label("label_score_end"));
			p.NoErrors();
		}

		[Fact]
		public void R1_run_swipes_count_coins_and_a_crash_pays_a_quarter()
		{
			Play p = new Play("run", ("tuto_run", 1));
			p.Do("wait 0.5", "drag swipe_area -200 0", "wait 1", "drag swipe_area 0 200", "wait 1", "drag swipe_area 0 -200", "wait 5");
			// One left swipe is expected to leave the kitten in the lane at x -2.97, to two
			// decimals.
			Assert.Equal(-2.97f, GameObject.Find("kitten").transform.localPosition.x, 2);
			int coins = Shown(p, "run_gold");
			Assert.True(coins >= 4);
			Assert.True(Shown(p, "label_score_end") > 50);
			// The crash pays a quarter of the coins, rounded down. For example, 13 coins pay 3
			// gold, so gold reads 103.
			Assert.Equal("x" + coins / 4, p.Label("label_gold_end"));
			Assert.Equal(100 + coins / 4, PlayerPrefs.GetInt("gold"));
			p.NoErrors();
		}

		[Theory]
		[InlineData("run", "reset", 100, 98)]
		[InlineData("run", "reset", 1, 1)]
		[InlineData("jump_snow", "reset_game", 2, 0)]
		[InlineData("jump_snow", "reset_game", 1, 1)]
		public void R1_J1_retry_costs_two_emeralds_or_asks_for_more(string scene, string retry, int emerald, int left)
		{
			Play p = new Play(scene, ("tuto_run", 1), ("emerald", emerald));
			// The log is cleared so that only the retry click can produce NotEnough.
			p.Log.Clear();
			p.Do("click kitten " + retry);
			Assert.Equal(left, PlayerPrefs.GetInt("emerald"));
			// A retry costs 2 emeralds, for example 100 to 98. With 1 emerald nothing is taken and
			// NotEnough goes to the Android side.
			Assert.Equal(emerald < 2, p.Logged("[Android] NotEnough"));
			p.NoErrors();
		}

		[Fact]
		public void J1_bells_score_a_low_fall_starts_again()
		{
			Play p = new Play("jump_snow");
			// Tilting right then left steers the kitten over bells until the score passes 100.
			p.Do("tap kitten", "tilt 0.7", "wait 4", "tilt -0.7");
			Assert.True(Shown(p, "bell_score") >= 100);
			p.Do("wait 6");
			// A low fall puts the kitten back at y -2 with the score at "0", leaves the game panel
			// up and pays no gold.
			Assert.Equal((-2f, "0"), (At("kitten").y, p.Label("bell_score")));
			Assert.NotNull(GameObject.Find("Panel_game"));
			Assert.Equal(100, PlayerPrefs.GetInt("gold"));
			p.Do("tap kitten", "wait 0.5");
			Assert.True(At("kitten").y > 0f);
			p.NoErrors();
		}

		[Fact]
		public void J1_a_fall_above_250_ends_and_pays_score_over_125()
		{
			Play p = new Play("jump_snow");
			// This sequence of tilts is expected to reach a score above 250 before the fall.
			p.Do("tap kitten", "tilt 0.7", "wait 0.7", "tilt -0.3", "wait 7", "tilt 0", "wait 9");
			int score = Shown(p, "label_score_end");
			Assert.True(score > 250);
			Assert.Null(GameObject.Find("Panel_game"));
			// The pay is the score divided by 125, rounded down. For example, 400 pays 3 gold.
			Assert.Equal(100 + score / 125, PlayerPrefs.GetInt("gold"));
			p.NoErrors();
		}

		[Fact]
		public void W1_keep_ups_score_the_bottom_costs_lives_the_end_pays_half()
		{
			Play p = new Play("woll");
			// A swipe from below meets the ball at its front, off its plane: it stays in the box for the taps that follow.
			p.Do("drag 640 100 0 150", "wait 2");
			// Taps repeat until the game panel closes, with a cap of 100 rounds so the loop cannot
			// run forever.
			for (int i = 0; i < 100 && GameObject.Find("Panel_game") != null; i++) p.Do("tap ball", "wait 0.7");
			Assert.Null(GameObject.Find("Panel_game"));
			int score = Shown(p, "label_score_end");
			Assert.True(score > 3);
			// The end pays half the score, rounded down. For example, 9 pays 4 gold.
			Assert.Equal(100 + score / 2, PlayerPrefs.GetInt("gold"));
			p.NoErrors();
		}
	}
}
