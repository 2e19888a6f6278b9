/*
 * Plays the casino scene's slot machine and fortune wheel from a garden save with a chosen number
 * of stars and emeralds. Each spin's gold, emerald and star changes are read as differences of
 * Money() snapshots taken before and after it. Those differences are checked against the symbols
 * left on the pay line, or against the wheel slot at the top.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CasinoTests
	{
		// A game past the tutorial; the bottom bar's launch takes the garden's settings to the casino.
		static Play Casino(int stars, int emeralds = 100)
		{
			Play p = new Play("level", ("tutorial", 15), ("select_kitten", 1), ("kitten_count", 1), ("star", stars), ("emerald", emeralds),
				("task_1", (int)TaskScript.list_task.slots_machine_12));
			// The 2 s wait lets the scene switch finish before the scene name is checked.
			p.Do("click Panel_bot launch_slot_machine", "wait 2");
			Assert.Equal("slot_machine_level_new", Runtime.SceneName);
			return p;
		}

		// The item prizes of Victory: the active item (or the stuff owned) each symbol gives.
		static readonly Dictionary<string, (string, int)> Items = new Dictionary<string, (string, int)> {
			{ "baseball", ("wool_active", 2) }, { "food", ("food_active", 8) }, { "poop", ("poop_active", 22) }, { "hat", ("all_stuff_10", 1) }, { "moustache", ("all_stuff_17", 1) } };

		// Unlike the shared Play.Pref (-99), an absent value reads 0 here, as Money() and the item prizes count it.
		static int Pref(string key) { return PlayerPrefs.GetInt(key, 0); }
		/// <summary>
		/// Money() returns gold, emerald and star in that order, and the spin asserts compare
		/// against that same order.
		/// </summary>
		static int[] Money() { return new[] { Pref("gold"), Pref("emerald"), Pref("star") }; }

		// The symbol nearest the pay line of a reel.
		static string OnLine(int reel)
		{
			Transform r = GameObject.Find("reel_" + reel).transform;
			// Each reel's sprites are ranked by how far their height, taken relative to the reel,
			// lies from the pay-line offset, and the closest one wins.
			return r.GetComponentsInChildren<UISprite>().OrderBy(s => Mathf.Abs(s.transform.position.y - r.position.y - Player.SlotMachine.Line)).First().spriteName;
		}

		[Fact]
		public void C1_each_spin_costs_a_star_and_three_alike_pay_their_prize()
		{
			Play p = Casino(12);
			int wins = 0;
			for (int spin = 1; spin <= 12; spin++)
			{
				int[] before = Money();
				// The last spin pulls the lever instead of pressing Start, so both ways of
				// spinning are exercised. The 30 s wait lets the reels stop.
				p.Do(spin == 12 ? "drag Levier_ball 0 -80" : "click Panel_game Start_game", "wait 30");
				string[] line = { OnLine(1), OnLine(2), OnLine(3) };
				// A win needs all three symbols alike; anything else leaves won empty.
				string won = line.Distinct().Count() == 1 ? line[0] : "";
				wins += won == "" ? 0 : 1;
				int[] paid = Money().Zip(before, (a, b) => a - b).ToArray();
				// Each spin pays gold_low 500, gold_high 7000, emeraude_low 3 or emeraude_high 50,
				// and costs one star. Three jeton give the star back, so the star change is 0.
				Assert.Equal(new[] { won == "gold_low" ? 500 : won == "gold_high" ? 7000 : 0, won == "emeraude_low" ? 3 : won == "emeraude_high" ? 50 : 0, won == "jeton" ? 0 : -1 }, paid);
				// Three item symbols must leave their key at the listed count. For example, three
				// food set food_active to 8.
				if (Items.TryGetValue(won, out (string key, int value) item)) Assert.Equal(item.value, Pref(item.key));
			}
			// The task slot was given slots_machine_12, so twelve spins must validate it. At least
			// one of the twelve must have won.
			Assert.True(wins > 0);
			Assert.Equal(1, Pref("valided_task_1"));
			p.NoErrors();
		}

		[Fact]
		public void C1_no_star_opens_the_buy_panel()
		{
			Play p = Casino(0);
			p.Do("click Panel_game Start_game", "wait 1");
			// A panel counts as open when its x scale is above 0.
			Assert.True(GameObject.Find("Panel_buy").transform.localScale.x > 0f);
			// The first reel must still show moustache, so a spin without a star does not turn the
			// reels.
			Assert.Equal("moustache", OnLine(1));
		}

		[Fact]
		public void C2_each_spin_costs_5_stars_and_pays_the_slot_at_the_arrow()
		{
			Play p = Casino(40);
			for (int spin = 0; spin < 8; spin++)
			{
				int[] before = Money();
				p.Do("click Panel_fortun Go", "wait 7");
				// The wheel child highest on screen is taken as the slot under the arrow.
				Transform top = GameObject.Find("wheel").transform.Cast<Transform>().OrderBy(t => t.position.y).Last();
				string[] prize = top.GetComponent<UILabel>().text.Split(' ');
				// A label reads as an amount and a kind. For example, "250 gold" pays 250 gold,
				// and any other kind counts the amount as emeralds.
				int gold = prize[1] == "gold" ? int.Parse(prize[0]) : 0;
				Assert.Equal(new[] { gold, int.Parse(prize[0]) - gold, -5 }, Money().Zip(before, (a, b) => a - b));
			}
			p.NoErrors();
		}

		[Fact]
		public void C2_too_few_stars_open_the_star_panel_and_15_emeralds_buy_50()
		{
			Play p = Casino(4, 20);
			p.Do("click Panel_fortun Go", "wait 1");
			Assert.True(GameObject.Find("Panel_no_stars").transform.localScale.x > 0f);
			Assert.Equal(4, Pref("star"));
			p.Do("click Panel_fortun Buy", "click Panel_fortun Buy");
			// The first Buy trades 15 of the 20 emeralds for 50 stars, giving 5 and 54. The second
			// click finds too few emeralds, and NotEnough is logged.
			Assert.Equal(new[] { 5, 54 }, new[] { Pref("emerald"), Pref("star") });
			Assert.True(p.Logged("NotEnough"));
		}
	}
}
