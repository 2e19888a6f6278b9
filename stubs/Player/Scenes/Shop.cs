// Part of the player: the "shop", the old accessory shop (PanelShopScript): four categories of six items
// worn one at a time (KittenCustomizeScript.save_stuff), paid in gold or emeralds.
using UnityEngine;
using S = Player.ShopNew;

namespace Player
{
	/// <summary>
	/// Builds the old accessory shop on the shared ShopNew frame and kitten. Each category button
	/// opens its panel (only the hat panel starts active), and each item button reports reference 6
	/// * c + i, Price[i] and whether i is 3 or 5 (emeralds). For example, the third glasses item is
	/// reference 14 at 600 gold. The PanelShopScript is then given its panels, labels and tweens in
	/// a second Add call.
	/// </summary>
	public static class Shop
	{
		/// <summary>The item buttons' wiring, last_reference_and_price(reference, price, emeralds), by
		/// category (references 0-5 necklaces, 6-11 hats (the buy_hat task), 12-17 glasses, 18-23 ears);
		/// the first four of each are locked until a day (check_available), the 4th and 6th cost emeralds;
		/// a category's "none" passes reference -1 (nothing worn).</summary>
		static readonly int[] Price = { 300, 450, 600, 15, 150, 20 };
		static readonly string[] Categories = { "necklace", "hat", "glass", "ears" };

		public static void Build()
		{
			Transform ui = S.Frame();
			GameObject kitten = S.Kitten(null, 0f, -0.5f, 0f).gameObject;
			GameObject shop = Player.Build.U("Panel_shop", ui);
			Transform s = shop.transform;
			PanelShopScript script = shop.Add<PanelShopScript>();
			EventDelegate.Callback[] show = { script.aff_necklace, script.aff_hat, script.aff_glass, script.aff_ears };
			GameObject[] panels = new GameObject[4];
			for (int c = 0; c < 4; c++)
			{
				Player.Build.Btn("button_" + Categories[c], s, -580f, 200f - 100f * c, show[c]);
				panels[c] = Player.Build.U(Categories[c], s, 0f, -320f, c == 1);
				for (int i = 0; i < 6; i++)
				{
					int reference = 6 * c + i, price = Price[i];
					bool emerald = i == 3 || i == 5;
					GameObject item = Player.Build.Btn(Categories[c] + "_" + reference, panels[c].transform, 120f * i - 300f, 0f, () => script.last_reference_and_price(reference, price, emerald));
					S.L("price", item.transform, price.ToString());
					item.Add<UISprite>(sp => sp.spriteName = emerald ? "gemmes" : "gold_piece");
				}
				Player.Build.Btn(Categories[c] + "_none", panels[c].transform, 420f, 0f, () => script.last_reference_and_price(-1, 0, false));
			}
			Player.Build.Btn("button_home", s, -580f, 300f, script.go_back_home);
			GameObject parentBuy = Player.Build.U("parent_buy", s, 0f, -220f);
			GameObject priceAndBuy = Player.Build.U("price_and_buy", parentBuy.transform);
			GameObject buy = Player.Build.Btn("button_buy", priceAndBuy.transform, 0f, 0f, script.buy);
			GameObject day = Player.Build.Btn("button_day", parentBuy.transform, 0f, 0f, false);
			GameObject multiple = Player.Build.U("multiple_cat", s, 560f, 150f);
			UISprite first = Player.Build.Btn("button_first_kitten", multiple.transform, 0f, 0f, script.select_first_kitten).Add<UISprite>();
			UISprite second = Player.Build.Btn("button_second_kitten", multiple.transform, 0f, -100f, script.select_second_kitten).Add<UISprite>();
			GameObject purchased = Player.Build.U("Panel_purchased", ui, 0f, 500f);
			GameObject noMoney = S.Pan("Panel_no_money", ui);
			ui.GetComponent<PanelManagerScript>().allTween = new[] { noMoney.GetComponent<TweenScale>() };
			shop.Add<PanelShopScript>(p =>
			{
				p.necklace = panels[0]; p.hat = panels[1]; p.glass = panels[2]; p.ears = panels[3];
				p.price_label = S.L("price_label", priceAndBuy.transform);
				p.sprite_money = Player.Build.U("sprite_money", priceAndBuy.transform, -60f).Add<UISprite>();
				p.price_and_buy = priceAndBuy;
				p.button_buy = buy;
				p.button_day = day;
				p.label_day = S.L("label_day", day.transform);
				p.parent_buy = parentBuy;
				p.kitten_tween_pos = new[] { S.Slide(first.gameObject, -30f, 0f), S.Slide(second.gameObject, -30f, 0f) };
				p.sprite_side = new[] { first, second };
				p.multiple_cat = multiple;
				p.kitten = kitten;
				p.tweenPositionItemPurchasedPanel = S.Slide(purchased, 0f, -200f);
				p.panelNoMoneyScale = noMoney.GetComponent<TweenScale>();
				p.caisse_sound = new AudioClip { name = "caisse" };
				p.fadingScript = S.Fading;
			});
		}
	}
}
