/*
 * Plays the garden's mini games from the bottom bar: kibble, litter, scratching post, laser, wool,
 * mirror and the high-five coins. Input is fed through Play commands, using screen points
 * projected from world positions so that drags and taps land where the player would see them. Each
 * test checks the labels, bars and star sprites during the game and the needs written to
 * PlayerPrefs afterwards. Until, Drag, Scratch, Aim and Chase stand in for a player watching the
 * screen and reacting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	/// <summary>The garden's mini games (G8-G14), started from the bottom bar and played through the player's commands.</summary>
	public class MiniGameTests
	{
		/// <summary>The first kitten's needs: mood, hunger, poop, fur, sleep (a new kitten's are full).</summary>
		static int[] Needs() { return new[] { "mood", "hunger", "poop", "fur", "sleep" }.Select(n => PlayerPrefs.GetInt("my_" + n + "0", 10000)).ToArray(); }
		/// <summary>
		/// The object must exist, since GameObject.Find returning null throws before GetComponent.
		/// </summary>
		static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
		static string Spr(string name) { return Find<UISprite>(name).spriteName; }
		static KittenControllerScript Kitten => GameSettingsScript.first_kitten;
		/// <summary>
		/// Polls every 0.1 s until the condition holds, for at most 15 s by default. A timeout is
		/// not reported here; the test's next assert catches it.
		/// </summary>
		static void Until(Play p, Func<bool> done, int tenths = 150) { for (int i = 0; i < tenths && !done(); i++) p.Do("wait 0.1"); }
		/// <summary>
		/// Drag and tap commands take pixel positions, so world points are projected by the main
		/// camera.
		/// </summary>
		static Vector3 Screen(Vector3 w) { return Camera.main.WorldToScreenPoint(w); }
		/// <summary>A finger from a point of the garden towards another (part of the way), as the player sees them.</summary>
		static string Drag(Vector3 from, Vector3 to, float part = 1f) { Vector3 a = Screen(from), d = (Screen(to) - a) * part; return FormattableString.Invariant($"drag {a.x} {a.y} {d.x} {d.y}"); }

		[Theory]
		[InlineData("ask_pet_eat", "nbr_food", "No more kibble! Buy some in the shop.")]
		[InlineData("ask_pet_poop_game", "nbr_poop", "No more litter! Buy some in the shop.")]
		[InlineData("launch_laser_game", "nbr_laser", "No more laser! Buy one in the shop.")]
		[InlineData("launch_wool_game", "nbr_wool", "No more balls of wool! Buy some in the shop.")]
		public void With_no_item_left_a_game_shows_the_empty_notice_and_starts_nothing(string launch, string item, string text)
		{
			Play p = Garden((item, 0));
			p.Do("click Panel_bot " + launch, "wait 0.5");
			// The notice must show the right text and its panel must be scaled open, while the
			// games panel never appears.
			Assert.Equal(text, p.Label("label_empty"));
			Assert.True(GameObject.Find("Panel_empty").transform.localScale.x > 0f);
			Assert.Null(GameObject.Find("Panel_games"));
			// The count stays at the 0 it was saved with, so nothing was spent.
			Assert.Equal(0, Pref(item));
		}

		[Fact]
		public void G8_a_food_kibbles_swiped_into_the_bowl_fill_the_bar_and_stars_then_the_kitten_eats()
		{
			Play p = Garden(("nbr_food", 2), ("my_hunger0", 1000), ("task_1", 11));
			p.Do("tap kitten(Clone)/call", "click Panel_bot ask_pet_eat", "wait 5");
			// Starting the game spends one of the 2 food items, and the panel then offers 6
			// kibbles.
			Assert.Equal((1, "6"), (Pref("nbr_food"), p.Label("panel_food_count")));
			// The rest point is the fixed spot where the test expects each kibble to wait before a
			// swipe.
			Vector3 rest = new Vector3(9.38f, -0.79f, -4.73f), bowl = GameObject.Find("bowl_eat").transform.position;
			// Drag extends the finger to 4 times the distance to the bowl, so each kibble is
			// thrown hard towards it.
			for (int i = 0; i < 2; i++) p.Do(Drag(rest, bowl, 4f), "wait 1.2");
			// Two kibbles out of 6 fill a third of the bar and the first star.
			Assert.Equal((0.333f, "star_full", "star_empty"), ((float)Math.Round(Find<UISlider>("panel_food_bar0").value, 3), Spr("panel_food_star0"), Spr("panel_food_star1")));
			// This throw aims half a unit to the side, so it misses the bowl.
			p.Do(Drag(rest, bowl + new Vector3(-0.5f, 0f, 0f), 4f), "wait 1.2");
			for (int i = 0; i < 3; i++) p.Do(Drag(rest, bowl, 4f), "wait 1.2");
			// Five kibbles landed: the second star is full and the third empty, and 2 stars are
			// saved.
			Assert.Equal(("0", "star_full", "star_empty", 2), (p.Label("panel_food_count"), Spr("panel_food_star1"), Spr("panel_food_star2"), Pref("star")));
			p.Do("wait 10");
			// After eating, the saved needs are mood 10000, hunger 6000, poop 8500, fur 10000 and
			// sleep 9000.
			Assert.Equal(new[] { 10000, 6000, 8500, 10000, 9000 }, Needs());
			// The kibble thrown wide keeps nothing of that throw: in the next game every straight swipe lands.
			p.Do("click Panel_bot ask_pet_eat", "wait 5");
			for (int i = 0; i < 6; i++) p.Do(Drag(rest, bowl, 4f), "wait 1.2");
			// All six land, so the bar is full with three stars. Together with the first game's 2
			// stars that makes 5, and the task is validated.
			Assert.Equal((1f, "star_full", 5, 1), (Find<UISlider>("panel_food_bar0").value, Spr("panel_food_star2"), Pref("star"), Pref("valided_task_1")));
		}

		[Fact]
		public void G9_a_litter_taps_fill_the_bar_to_three_stars_then_the_kitten_uses_the_litter()
		{
			Play p = Garden(("my_poop0", 1000), ("task_1", 14));
			p.Do("click Panel_bot ask_pet_poop_game");
			// The litter game's tap button appears only after the kitten has reached it.
			Until(p, () => GameObject.Find("button_tap"));
			// The game takes one litter, leaving 3, and the kitten is in the poop state.
			Assert.Equal((3, KittenControllerScript.state.poop), (Pref("nbr_poop"), Kitten.curr_state));
			p.Do("click Poop_game tap", "click Poop_game tap");
			// Two taps earn the first star.
			Assert.Equal(("star_full", "star_empty"), (Spr("panel_poop_star0"), Spr("panel_poop_star1")));
			p.Do("click Poop_game tap", "click Poop_game tap", "click Poop_game tap");
			// Five taps earn all three stars, pay 3 stars and validate the task. The tap button
			// then goes away.
			Assert.Equal(("star_full", 3, 1), (Spr("panel_poop_star2"), Pref("star"), Pref("valided_task_1")));
			Assert.Null(GameObject.Find("button_tap"));
			p.Do("wait 12");
			Assert.Equal(new[] { 10000, 10000, 7000, 8000, 10000 }, Needs());
		}

		/// <summary>Taps the lane of each dot inside the hit zone until that many hits (the player watching the dots).</summary>
		static void Scratch(Play p, int hits)
		{
			// The lane buttons are indexed by the dot's colour value.
			string[] lanes = { "tab_blue", "tap_yellow", "tap_red" };
			// n rises only on a click, and each pass takes at most the hits still needed, so no
			// extra click is made. Every pass ends with a 0.1 s wait for the dots to move.
			for (int n = 0; n < hits; p.Do("wait 0.1"))
				foreach (DotScript d in UnityEngine.Object.FindObjectsOfType<DotScript>().Where(d => d.move && d.curr_color != DotScript.color_sprite.black && d.transform.localPosition.y is < 20f and > -80f).Take(hits - n).ToList())
				{
					// The dot list was copied with ToList before clicking, so changes made by a
					// click do not alter the pass.
					p.Do("click Griffoir_game " + lanes[(int)d.curr_color]);
					n++;
				}
		}

		[Fact]
		public void G10_scratching_post_hits_pay_gold_a_wrong_tap_blackens_a_dot_misses_after_the_first_star_end_it()
		{
			Play p = Garden(("my_mood0", 1000), ("my_fur0", 5000), ("task_1", 6));
			p.Do("click Panel_bot ask_pet_griffoir");
			Until(p, () => UnityEngine.Object.FindObjectsOfType<DotScript>().Any());
			DotScript early = UnityEngine.Object.FindObjectsOfType<DotScript>().First();
			// A tap while the first dot is still outside the hit zone blackens that dot and pays
			// no gold.
			p.Do("click Griffoir_game " + new[] { "tab_blue", "tap_yellow", "tap_red" }[(int)early.curr_color]);
			Assert.Equal((Color.black, "0"), (early.sprite.color, p.Label("panel_griffoir_gold")));
			Scratch(p, 11);
			// Eleven hits pay 11 gold and fill the bar to 0.363, which gives the first star, 1
			// saved star and the validated task.
			Assert.Equal(("11", 0.363f, "star_full", 1, 1), (p.Label("panel_griffoir_gold"), (float)Math.Round(Find<UISlider>("panel_griffoir_bar0").value, 3), Spr("panel_griffoir_star0"), Pref("star"), Pref("valided_task_1")));
			Assert.Equal(Color.white, Find<UISprite>("heart0").color);
			GriffoirGameScript game = Find<GriffoirGameScript>("Griffoir_game");
			p.Do("wait 12");
			// By the end all hearts are red, where the first one was white during the game.
			Assert.All(game.all_heart, h => Assert.Equal(Color.red, h.color));
			// After the scratching, the saved needs are mood 4000, hunger 9200, poop 9800, fur
			// 5100 and sleep 8500, and the kitten asks for a high five.
			Assert.Equal(new[] { 4000, 9200, 9800, 5100, 8500 }, Needs());
			Assert.True(Kitten.GetComponent<Animator>().GetBool("high_five"));
		}

		/// <summary>Moves the finger until the laser's dot lies on the target, as a player steering the beam does (Newton's steps on what small moves do).</summary>
		static void Aim(Play p, Vector3 target, ref Vector2 at)
		{
			// Each probe taps the screen point and returns the dot's miss from the target on the
			// ground plane, in x and z.
			Vector2 Dot(Vector2 s) { p.Do(FormattableString.Invariant($"tap {s.x} {s.y}")); Vector3 d = GameObject.Find("laser_point").transform.position - target; return new Vector2(d.x, d.z); }
			// Every round costs three taps, and there are six rounds at most.
			for (int i = 0; i < 6; i++)
			{
				Vector2 e = Dot(at);
				// A miss under 0.2 units counts as on target.
				if (e.magnitude < 0.2f) return;
				// Finite differences give the dot's move per pixel: 20 px in x scaled by 0.05 and
				// 10 px in y scaled by 0.1.
				Vector2 ex = (Dot(at + new Vector2(20f, 0f)) - e) * 0.05f, ey = (Dot(at + new Vector2(0f, 10f)) - e) * 0.1f;
				// The step solves the 2 by 2 system by its inverse matrix and moves against the
				// miss.
				Vector2 step = new Vector2(ey.y * e.x - ey.x * e.y, ex.x * e.y - ex.y * e.x) * (-1f / (ex.x * ey.y - ey.x * ex.y));
				// A step is cut to at most 150 px, so a poor slope estimate cannot throw the
				// finger far off.
				step *= Mathf.Min(1f, 150f / step.magnitude);
				// The finger is kept to x 10 to 1270 and y 200 to 360.
				at = new Vector2(Mathf.Clamp(at.x + step.x, 10f, 1270f), Mathf.Clamp(at.y + step.y, 200f, 360f));
			}
		}

		/// <summary>The dot steered just before the standing pin, on the kitten's side, for the kitten to run through it, until done.</summary>
		static void Chase(Play p, Func<bool> done)
		{
			// The finger position is passed by ref, so each aim starts where the last one ended.
			Vector2 finger = new Vector2(640f, 300f);
			for (int i = 0; i < 12 && !done(); i++)
			{
				// Only the horizontal direction from the pin to the kitten is used, so the target
				// sits on the kitten's side of the pin.
				Vector3 pin = GameObject.Find("quille(Clone)").transform.position, from = Kitten.transform.position - pin;
				// The target lies 0.5 units short of the pin, so the kitten runs through the pin
				// to reach it.
				Aim(p, pin - new Vector3(from.x, 0f, from.z).normalized * 0.5f, ref finger);
				p.Do("wait 1.5");
			}
		}

		[Fact]
		public void G11_pins_down_after_the_clock_show_the_grace_ring_whose_button_gives_ten_seconds()
		{
			Play p = Garden(("nbr_laser", 2), ("nbr_day", 3));
			// The 31 s wait runs the game's clock down before the pins are chased.
			p.Do("tap button_games", "tap button_laser", "wait 31");
			Chase(p, () => Shown("panel_timer"));
			// Ten seconds, and the round that then starts adds its 2.5.
			p.Do("tap button_more_time", "wait 0.5");
			// The grace ring closes, and the clock reads 12.0: 10 s plus the new round's 2.5, less
			// the 0.5 s waited.
			Assert.Equal((false, "12.0"), (Shown("panel_timer"), p.Label("clock")));
		}

		[Fact]
		public void G11_a_laser_the_kitten_chases_the_dot_into_the_pins_gold_bar_and_clock_move_leaving_pays_its_mood()
		{
			Play p = Garden(("nbr_laser", 2), ("nbr_day", 3), ("my_mood0", 1000), ("task_1", 30));
			p.Do("click Panel_bot launch_laser_game");
			// Starting spends one of the 2 lasers and shows level 1 of 60.
			Assert.Equal((1, "1/60"), (Pref("nbr_laser"), p.Label("panel_laser_level")));
			// The pins are chased until 3 gold is earned.
			Chase(p, () => p.Label("panel_laser_gold") == "3");
			p.Do("wait 1");
			// Three gold fill the third bar to 0.12 and move the level to 2/60.
			Assert.Equal(("3", 0.12f, "2/60"), (p.Label("panel_laser_gold"), (float)Math.Round(Find<UISlider>("panel_laser_bar2").value, 2), p.Label("panel_laser_level")));
			// The clock is parsed with the invariant culture, so the decimal point reads the same
			// everywhere.
			Assert.InRange(float.Parse(p.Label("clock"), System.Globalization.CultureInfo.InvariantCulture), 1f, 31f);
			p.Do("click Laser_game button_back");
			// Leaving early still pays the mood: mood 3500, hunger 8800, poop 9800, fur 8800 and
			// sleep 8500. The laser object is removed.
			Assert.Equal(new[] { 3500, 8800, 9800, 8800, 8500 }, Needs());
			Assert.Equal((1, false), (Pref("valided_task_1"), GameObject.Find("laser") != null));
		}

		[Fact]
		public void G12_a_wool_ball_thrown_at_the_cans_clears_a_level_for_gold_and_bar_then_the_kitten_plays_with_it()
		{
			Play p = Garden(("my_mood0", 1000));
			p.Do("click Panel_bot launch_wool_game");
			Assert.Equal((3, "4/4"), (Pref("nbr_wool"), p.Label("panel_wool_count")));
			// The ball's start point is fixed. Each throw keeps its height and aims at the can's x
			// and z.
			Vector3 ball = new Vector3(4f, -0.74f, -3f);
			for (int level = 0; level < 4; level++)
			{
				foreach (TinCanScript can in GameObject.Find("wool_level_" + level).GetComponentsInChildren<TinCanScript>())
					p.Do(Drag(ball, new Vector3(can.transform.position.x, ball.y, can.transform.position.z)), "wait 1");
				// Clearing level 0 pays 1 gold, fills the bar to 0.1 and moves to level 2/60 with
				// 3 of the balls left.
				if (level == 0) Assert.Equal(("1", 0.1f, "2/60", "3/3"), (p.Label("panel_wool_gold"), (float)Math.Round(Find<UISlider>("panel_wool_bar2").value, 2), p.Label("panel_wool_level"), p.Label("panel_wool_count")));
			}
			// The first star comes with the fourth level cleared, and with it the first daily task (wool_1_star).
			Assert.Equal(("4", 0.4f, "star_full", "star_empty", 1), (p.Label("panel_wool_gold"), (float)Math.Round(Find<UISlider>("panel_wool_bar2").value, 2), Spr("panel_wool_star0"), Spr("panel_wool_star1"), Pref("valided_task_1")));
			// Three more throws go to a fixed point, and the test then waits for the kitten to
			// come back.
			for (int i = 0; i < 3; i++) p.Do(Drag(ball, new Vector3(4f, -0.78f, -6f)), "wait 1");
			Until(p, () => Kitten.curr_state == KittenControllerScript.state.master_on);
			Assert.Equal(new[] { 3500, 8800, 9800, 8800, 8500 }, Needs());
			Assert.True(Kitten.GetComponent<Animator>().GetBool("high_five"));
		}

		[Fact]
		public void G13_the_mirror_is_locked_before_day_10_then_the_kitten_plays_at_it_and_comes_for_a_high_five()
		{
			Play p = Garden(("my_mood0", 1000), ("task_1", 29));
			p.Do("click Panel_bot ask_pet_mirror", "wait 0.5");
			// Before day 10 the lock shows "Day 10", and neither mood nor the task changes.
			Assert.Equal(("Day 10", 1000, 0), (p.Label("label_lock_day"), Pref("my_mood0"), PlayerPrefs.GetInt("valided_task_1")));
			Assert.True(GameObject.Find("Panel_lock").transform.localScale.x > 0f);
			// Setting nbr_day to 10 unlocks the mirror for the second try.
			p.Do("setpref nbr_day 10", "click Panel_bot ask_pet_mirror");
			Until(p, () => Kitten.curr_state == KittenControllerScript.state.master_on);
			// After the mirror, the saved needs are mood 3000, hunger 8800, poop 9900, fur 9500
			// and sleep 8500.
			Assert.Equal(new[] { 3000, 8800, 9900, 9500, 8500 }, Needs());
			Assert.Equal(1, Pref("valided_task_1"));
			Assert.True(Kitten.GetComponent<Animator>().GetBool("high_five"));
		}

		[Fact]
		public void G14_the_high_five_releases_the_coins_each_pays_the_games_gold_emeralds_are_picked_up()
		{
			Play p = Garden();
			p.Do("click Panel_bot ask_pet_griffoir");
			Scratch(p, 11);
			Until(p, () => Kitten.curr_state == KittenControllerScript.state.master_on);
			// Tapping the paw gives the high five, which drops a bag holding five coins tagged
			// gold.
			p.Do("tap kitten(Clone)/paw", "wait 0.5");
			Transform[] coins = GameObject.Find("bag_of_gold(Clone)").GetComponentsInChildren<Transform>().Where(t => t.tag == "gold").ToArray();
			Assert.Equal(5, coins.Length);
			// The drag runs from the first coin to 1.2 times the way to the fifth, so it sweeps
			// across the others.
			p.Do(Drag(coins[0].position, coins[4].position, 1.2f));
			int picked = coins.Count(c => !c.gameObject.activeSelf);
			Assert.True(picked >= 2);
			// Each coin picked pays the game's 11 gold. For example, 3 coins take gold from 100 to
			// 133.
			Assert.Equal(100 + 11 * picked, Pref("gold"));
			// A coin drops an emerald 9 times in 100; one more dropped where the coins drop theirs.
			EmeraldGiftScript.Create_emerald(new Vector3(1.2f, -0.5f, -6f));
			EmeraldGiftScript[] drops = UnityEngine.Object.FindObjectsOfType<EmeraldGiftScript>();
			// Each emerald is tapped at its projected screen point.
			foreach (EmeraldGiftScript e in drops) p.Do(FormattableString.Invariant($"tap {Screen(e.transform.position).x} {Screen(e.transform.position).y}"));
			// Every tapped emerald adds one and disappears.
			Assert.Equal((100 + drops.Length, 0), (Pref("emerald"), UnityEngine.Object.FindObjectsOfType<EmeraldGiftScript>().Length));
			// The next high five of the visit (after the mirror) releases a full bag again, at the same pay.
			p.Do("setpref nbr_day 10", "click Panel_bot ask_pet_mirror");
			Until(p, () => Kitten.curr_state == KittenControllerScript.state.master_on);
			p.Do("tap kitten(Clone)/paw", "wait 0.5");
			// Coins from the first bag are excluded, so only the new bag is counted.
			Transform[] more = UnityEngine.Object.FindObjectsOfType<Gold3DScript>().Select(g => g.transform).Except(coins).ToArray();
			Assert.Equal(5, more.Length);
			p.Do(Drag(more[0].position, more[4].position, 1.2f));
			// The count covers both bags, so the second sweep must pick at least two more coins.
			int paid = coins.Concat(more).Count(c => !c.gameObject.activeSelf);
			Assert.True(paid >= picked + 2);
			// The second bag pays 11 per coin as well.
			Assert.Equal(100 + 11 * paid, Pref("gold"));
		}
	}
}
