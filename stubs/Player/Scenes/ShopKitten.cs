// Part of the player: the "shop_kitten" scene, the kitten adoption shop (PanelShopKittenScript): a
// carousel of the seven kinds of kitten, turned by the arrows; adopting costs 100 emeralds.
using UnityEngine;
using B = Player.Build;
using S = Player.ShopNew;

namespace Player
{
	public static class ShopKitten
	{
		/// <summary>The kind (GameSettingsScript.my_kittens) shown at each carousel position, as buy() adopts it.</summary>
		static readonly int[] Kinds = { 6, 5, 4, 0, 1, 2, 3 };
		static readonly float[] Angles = { 0f, 27f, 53f, 82f, 110f, 136f, 162f };

		public static void Build()
		{
			Transform ui = S.Frame();
			GameObject carousel = B.Obj("carousel", null, 0f, -0.5f, 3f);
			for (int i = 0; i < Kinds.Length; i++)
			{
				Quaternion at = Quaternion.Euler(0f, -Angles[i], 0f);
				GameObject k = B.Obj("kitten_kind_" + Kinds[i], carousel.transform);
				k.transform.localPosition = at * new Vector3(0f, 0f, -2.5f);
				k.transform.localRotation = at * Quaternion.Euler(0f, 180f, 0f);
				k.Add<SkinnedMeshRenderer>();
			}
			carousel.transform.rotation = Quaternion.Euler(6f, 0f, 0f);
			GameObject shop = Player.Build.U("Panel_shop_kitten", ui);
			Transform s = shop.transform;
			Player.Build.Btn("button_home", s, -580f, 300f, shop.Add<PanelShopKittenScript>().go_home);
			GameObject noMoney = S.Pan("Panel_no_money", ui);
			ui.GetComponent<PanelManagerScript>().allTween = new[] { noMoney.GetComponent<TweenScale>() };
			shop.Add<PanelShopKittenScript>(p =>
			{
				p.fadingScript = S.Fading;
				p.leftArrow = Player.Build.Btn("button_left", s, -400f, 0f, p.Go_left, false);
				p.rightArrow = Player.Build.Btn("button_right", s, 400f, 0f, p.Go_right);
				p.myCamera = S.Fading.gameObject;
				p.tweenRotation = carousel.Add<TweenRotation>(t => { t.from = t.to = new Vector3(6f, 0f, 0f); t.duration = 0.5f; t.enabled = false; });
				p.ui_buy = Player.Build.Btn("button_adopt", s, 0f, -250f, p.buy);
				p.sound_buy = new AudioClip { name = "adopt" };
				p.tweenScaleNoMoney = noMoney.GetComponent<TweenScale>();
			});
		}
	}
}
