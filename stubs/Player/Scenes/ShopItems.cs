// Part of the player: the "shop_items" scene, the shop of game items (PanelShopItemScript): wool balls,
// laser toys, food and litters; a bought item becomes the active one of its kind with its uses.
using System.Linq;
using UnityEngine;
using S = Player.ShopNew;

namespace Player
{
	/// <summary>
	/// Builds the game-item shop on the shared ShopNew frame, with only the wool panel active at
	/// the start. Each button's x comes from its panel's child count before the button is added, so
	/// a category's six items sit from -300 to 300. Its price is Price[reference], and it costs
	/// emeralds only when the reference is in Emerald. For example, reference 13 costs 40 emeralds.
	/// </summary>
	public static class ShopItems
	{
		/// <summary>Item references by category, as the garden reads them (ActiveWoolScript, LaserScript,
		/// ActiveFoodItemScript, ActivePoopScript); the item buttons' wiring is select_item(reference,
		/// emeralds): 13, 16 and 23 (200 uses) cost emeralds, the others gold.</summary>
		static readonly int[][] Items = { new[] { 0, 1, 2, 11, 12, 13 }, new[] { 3, 4, 5, 14, 15, 16 }, new[] { 6, 7, 8, 17, 18, 19 }, new[] { 9, 10, 20, 21, 22, 23 } };
		static readonly int[] Price = { 50, 150, 250, 50, 150, 250, 30, 100, 200, 30, 100, 350, 500, 40, 350, 500, 40, 300, 400, 600, 150, 250, 350, 40 };
		static readonly int[] Emerald = { 13, 16, 23 };
		static readonly string[] Categories = { "wool", "laser", "eat", "poop" };

		public static void Build()
		{
			Transform ui = S.Frame();
			GameObject shop = Player.Build.U("Panel_shop_items", ui);
			Transform s = shop.transform;
			PanelShopItemScript script = shop.Add<PanelShopItemScript>();
			EventDelegate.Callback[] show = { script.active_wool, script.active_laser, script.active_eat, script.active_poop };
			GameObject[] panels = new GameObject[4];
			for (int c = 0; c < 4; c++)
			{
				Player.Build.Btn("button_" + Categories[c], s, -580f, 200f - 100f * c, show[c]);
				panels[c] = Player.Build.U("panel_" + Categories[c], s, 0f, -320f, c == 0);
				foreach (int r in Items[c])
				{
					GameObject item = Player.Build.Btn(Categories[c] + "_" + r, panels[c].transform, 120f * panels[c].transform.childCount - 300f, 0f, () => script.select_item(r, Emerald.Contains(r)));
					S.L("price", item.transform, Price[r].ToString());
					item.Add<UISprite>(sp => sp.spriteName = Emerald.Contains(r) ? "gemmes" : "gold_piece");
				}
			}
			Player.Build.Btn("button_home", s, -580f, 300f, script.go_home);
			Transform preview = Player.Build.U("items_preview", s, 0f, 100f).transform;
			GameObject buy = Player.Build.U("parent_buy", s, 300f, -200f, false);
			GameObject stats = Player.Build.U("parent_stats", s, -300f, -200f, false);
			GameObject dayButton = Player.Build.Btn("button_day", buy.transform, 0f, 0f, false);
			GameObject purchased = Player.Build.U("Panel_purchased", ui, 0f, 500f);
			GameObject noMoney = S.Pan("Panel_no_money", ui);
			ui.GetComponent<PanelManagerScript>().allTween = new[] { noMoney.GetComponent<TweenScale>() };
			shop.Add<PanelShopItemScript>(p =>
			{
				p.reference_go = Enumerable.Range(0, Price.Length).Select(i => Player.Build.U("item_" + i, preview, 0f, 0f, false)).ToArray();
				p.priceItems = Price;
				p.panel_items = panels;
				p.spriteStat = Player.Build.U("sprite_stat", stats.transform).Add<UISprite>();
				p.labelStat = S.L("label_stat", stats.transform);
				p.labelBonusGold = S.L("label_bonus_gold", stats.transform);
				p.parentBuyButton = buy;
				p.parentStatsButton = stats;
				p.labelPrice = S.L("label_price", buy.transform);
				p.sprite_gold = Player.Build.U("sprite_gold", buy.transform, -60f).Add<UISprite>();
				p.all_button = new[] { Player.Build.Btn("button_buy", buy.transform, 0f, 0f, script.buy_item, false), dayButton };
				p.label_day = S.L("label_day", dayButton.transform);
				p.tweenScaleNoMoney = noMoney.GetComponent<TweenScale>();
				p.tweenPositionItemPurchasedPanel = S.Slide(purchased, 0f, -200f);
				p.caisse_sound = new AudioClip { name = "caisse" };
				p.fadingScript = S.Fading;
			});
		}
	}
}
