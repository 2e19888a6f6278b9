/*
 * Covers the four shops reached from the home scene's bottom bar: helmets bought or unlocked per
 * kitten, hats bought with gold or emeralds, items with a number of uses, and adopting a second
 * kitten. Shop seeds the save and launches the shop, so each test begins inside that scene.
 * Purchases are checked through saved prefs, where -99 means not owned or not active. Refusals are
 * checked through the NotEnough message logged for the Android side.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class ShopTests
	{
		/// <summary>The shared saved garden with a kitten (two with kittens = 2, my_kittens_1 5), then the bottom bar's launch of a shop.</summary>
		static Play Shop(string launch, int kittens = 1, int gold = 100, int emerald = 100)
		{
			Play p = Garden(("kitten_count", kittens), ("nbr_cat", kittens), ("my_kittens_1", 5), ("gold", gold), ("emerald", emerald));
			p.Do("click Panel_bot " + launch, "wait 3");
			return p;
		}

		/// <summary>
		/// True when the kitten's new_stuff object at that helmet index is active.
		/// </summary>
		static bool Worn(KittenControllerScript k, int helmet) { return k.GetComponent<KittenCustomizeScript>().new_stuff[helmet].activeSelf; }

		[Fact]
		public void S1_buy_wear_unlock_with_emeralds_switch_kitten_and_see_it_worn_at_home()
		{
			Play p = Shop("launch_shop_new", kittens: 2, gold: 1000);
			Assert.Equal("shop_new", Runtime.SceneName);
			// The first helmet costs 100 gold, is recorded as owned and is worn by the first
			// kitten.
			p.Do("click Panel_shop_new Buy false");
			Assert.Equal((900, 0, 1), (Pref("gold"), Pref("first_kitten_helmet"), Pref("all_helmet_0_ref_0")));
			// Helmet 3 is locked until day 3. Buying it offers an unlock for 40 emeralds, paid
			// from 100 down to 60, with gold left at 900.
			p.Do("click Panel_shop_new Next_item", "click Panel_shop_new Next_item", "click Panel_shop_new Next_item");
			Assert.Equal("Day 3", p.Label("day_locked"));
			p.Do("click Panel_shop_new Buy false", "wait 0.5");
			Assert.Equal("40", p.Label("price_unlock"));
			p.Do("click Panel_shop_new Buy_unlock");
			Assert.Equal((60, 900, 3), (Pref("emerald"), Pref("gold"), Pref("first_kitten_helmet")));
			// Selecting the second kitten before buying sends helmet 0 to it, so at home the first
			// kitten wears only helmet 3 and the second wears helmet 0.
			p.Do("click Panel_shop_new Select_second_kitten", "click Panel_shop_new Buy false", "click Panel_shop_new go_back_home", "wait 2");
			Assert.Equal("level", Runtime.SceneName);
			Assert.True(Worn(GameSettingsScript.first_kitten, 3) && !Worn(GameSettingsScript.first_kitten, 0));
			Assert.True(Worn(GameSettingsScript.second_kitten, 0));
			p.NoErrors();
		}

		[Fact]
		public void S1_too_little_gold_opens_the_gold_packs()
		{
			Play p = Shop("launch_shop_new", gold: 50);
			p.Do("click Panel_shop_new Buy false", "wait 0.5");
			// The gold packs panel is shown by scaling it up, so its x scale is what gets checked.
			Assert.True(GameObject.Find("Panel_golds").transform.localScale.x > 0f);
			Assert.Equal((50, -99), (Pref("gold"), Pref("all_helmet_0_ref_0")));
		}

		[Fact]
		public void S2_day_lock_buy_with_gold_and_emeralds_worn_through_save_stuff()
		{
			Play p = Shop("launch_shop", gold: 500);
			p.Do("tap button_hat", "tap hat_7");
			Assert.Equal("Day 4", p.Label("label_day"));
			// Hat 10 costs 150 gold (500 to 350), becomes owned and is worn through stuff_0. Hat
			// 11 costs 20 emeralds (100 to 80). At home the worn hat is rebuilt on the kitten from
			// the saved stuff.
			p.Do("tap hat_10", "tap button_buy");
			Assert.Equal((350, 1, 10), (Pref("gold"), Pref("all_stuff_10"), Pref("stuff_0")));
			p.Do("tap hat_11", "tap button_buy");
			Assert.Equal((80, 11), (Pref("emerald"), Pref("stuff_0")));
			Assert.True(GameObject.Find("kitten").GetComponent<KittenCustomizeScript>().stuff[11].activeSelf);
			p.Do("tap button_home", "wait 2");
			Assert.Equal("level", Runtime.SceneName);
			Assert.NotNull(GameObject.Find("kitten(Clone)/head/stuff11"));
		}

		[Fact]
		public void S2_too_little_money_asks_the_android_side()
		{
			Play p = Shop("launch_shop", gold: 100);
			// 100 gold is below hat 10's price of 150, so nothing is bought.
			p.Do("tap hat_10", "tap button_buy");
			Assert.True(p.Logged("[Android] NotEnough"));
			Assert.Equal((100, -99), (Pref("gold"), Pref("all_stuff_10")));
		}

		[Fact]
		public void S3_bought_items_become_active_with_their_uses()
		{
			Play p = Shop("launch_shop_items", gold: 1000);
			// Wool 12 costs 500 gold and gives 3 uses, and laser 16 costs 40 emeralds and gives
			// 200. Food 19 is refused with 500 gold left and stays inactive.
			p.Do("tap wool_12", "tap button_buy");
			Assert.Equal((500, 12, 3), (Pref("gold"), Pref("wool_active"), Pref("nbr_wool")));
			p.Do("tap button_laser", "tap laser_16", "tap button_buy");
			Assert.Equal((60, 16, 200), (Pref("emerald"), Pref("laser_active"), Pref("nbr_laser")));
			p.Do("tap button_eat", "tap eat_19", "tap button_buy");
			Assert.True(p.Logged("[Android] NotEnough"));
			Assert.Equal((500, -99), (Pref("gold"), Pref("food_active")));
		}

		[Theory]
		[InlineData(150, 2)]
		[InlineData(99, 1)]
		public void S4_adopt_for_100_emeralds_and_find_two_kittens_at_home(int emerald, int kittens)
		{
			Play p = Shop("launch_shop_kitten", emerald: emerald);
			// Adoption costs 100 emeralds. With 150, 50 is left, both kitten counters go to 2 and
			// my_kittens_1 becomes 4. With 99 the adoption is refused and NotEnough is logged. The
			// number of kitten controllers at home must match the count.
			p.Do("click Panel_shop_kitten Go_right", "click Panel_shop_kitten Go_right", "wait 1", "click Panel_shop_kitten buy");
			Assert.Equal((kittens, kittens, kittens == 2 ? 50 : 99), (Pref("kitten_count"), Pref("nbr_cat"), Pref("emerald")));
			Assert.True(kittens == 1 || Pref("my_kittens_1") == 4);
			Assert.Equal(kittens == 1, p.Logged("[Android] NotEnough"));
			p.Do("click Panel_shop_kitten go_home", "wait 2");
			Assert.Equal(kittens, Object.FindObjectsOfType<KittenControllerScript>().Length);
		}
	}
}
