// Part of the player: the "shop_new" scene, the shop of accessories worn on the kitten (panelShopNewScript),
// and what the four shop scenes share: the camera with the fade, the interface root with the money
// labels, buttons, panels, and the kitten model the shops dress (KittenCustomizeScript).
using System.Linq;
using UnityEngine;
using B = Player.Build;

namespace Player
{
	public static class ShopNew
	{
		/// <summary>Items a category of the kitten model (new_stuff, new_jewel, new_neck, new_glasses, new_eyes;
		/// index = item id) and the old shop's items (stuff, index = item reference 0..23).</summary>
		public const int Accessories = 5, OldShopItems = 24;

		// Gold price and the day ("nbr_day") from which each item can be bought, by category.
		static readonly int[] HelmetPrice = { 100, 250, 400, 900, 1500 }, HelmetDay = { 1, 1, 2, 3, 5 };
		static readonly int[] JewelPrice = { 150, 300, 600, 1200, 2000 }, JewelDay = { 1, 2, 3, 4, 6 };
		static readonly int[] NeckPrice = { 120, 240, 480, 960, 1800 }, NeckDay = { 1, 1, 3, 5, 7 };
		static readonly int[] GlassesPrice = { 200, 350, 500, 1000, 2500 }, GlassesDay = { 1, 2, 4, 6, 8 };
		static readonly int[] EyesPrice = { 0, 300, 600, 900, 1500 }, EyesDay = { 1, 2, 3, 4, 9 };

		internal static FadingScript Fading;

		public static void Build()
		{
			Transform ui = Frame();
			KittenCustomizeScript kitten = Kitten(null, 0f, -0.5f, 0f);
			GameObject shop = B.U("Panel_shop_new", ui);
			Transform s = shop.transform;
			PanelShopNewScript script = shop.Add<PanelShopNewScript>();
			string[] categories = { "button_helmet", "button_jewel", "button_neck", "button_glasses", "button_eyes" };
			EventDelegate.Callback[] change = { script.Change_helmet, script.Change_jewel, script.Change_neck, script.Change_glasses, script.Change_eyes };
			for (int i = 0; i < categories.Length; i++) B.Btn(categories[i], s, -580f, 200f - 100f * i, change[i]);
			B.Btn("button_previous", s, -300f, 0f, script.Previous_item);
			B.Btn("button_next", s, 300f, 0f, script.Next_item);
			B.Btn("button_home", s, -580f, 300f, script.go_back_home);
			GameObject buy = B.Btn("button_buy", s, 0f, -250f, () => script.Buy(false), false);
			GameObject locked = B.U("locked", s, 0f, -170f, false);
			GameObject multiple = B.U("multiple_kittens", s, 560f, 150f);
			EventDelegate.Callback[] select = { script.Select_first_kitten, script.Select_second_kitten };
			UISprite[] heads = new[] { "button_first_kitten", "button_second_kitten" }.Select((n, i) => B.Btn(n, multiple.transform, 0f, -100f * i, select[i]).Add<UISprite>()).ToArray();
			GameObject video = B.U("Panel_video", ui, 0f, 0f, false);
			video.Add<GiftPanel>();
			GameObject golds = Pan("Panel_golds", ui);
			PanelGoldsScript packs = golds.Add<PanelGoldsScript>(g => { g.VedioPanel = video; g.clip = new AudioClip { name = "coins" }; });
			foreach (string pack in new[] { "buy_500", "buy_1400", "buy_2500", "buy_6500", "buy_14000" })
				B.Btn("button_" + pack, golds.transform, 200f * golds.transform.childCount - 400f, 0f).GetComponent<UIButton>().onClick.Add(new EventDelegate(packs, pack));
			GameObject unlock = Pan("Panel_unlock", ui);
			B.Btn("button_unlock", unlock.transform, 0f, -100f, script.Buy_unlock);
			PanelManagerScript manager = ui.GetComponent<PanelManagerScript>();
			manager.allTween = new[] { golds.GetComponent<TweenScale>(), unlock.GetComponent<TweenScale>() };
			shop.Add<PanelShopNewScript>(p =>
			{
				p.vedioPanel = video;
				p.price_label = L("price_label", buy.transform);
				p.unlocked = B.U("unlocked", s, 0f, -250f, false);
				p.button_buy = buy;
				p.locked = locked;
				p.day_locked = L("day_locked", locked.transform);
				p.kittenCusto = kitten;
				p.multiple_kittens = multiple;
				p.sprite_side = heads;
				p.tweenPositionKittens = heads.Select(h => Slide(h.gameObject, -30f, 0f)).ToArray();
				p.inAppGold = golds.GetComponent<PanelGoldsScript>();
				p.panelManager = manager;
				p.tweenScaleUnlock = unlock.GetComponent<TweenScale>();
				p.priceUnlock = L("price_unlock", unlock.transform);
				p.price_helmets = HelmetPrice; p.day_helmets = HelmetDay;
				p.price_jewels = JewelPrice; p.day_jewels = JewelDay;
				p.price_necks = NeckPrice; p.day_necks = NeckDay;
				p.price_glasses = GlassesPrice; p.day_glasses = GlassesDay;
				p.price_eyes = EyesPrice; p.day_eyes = EyesDay;
				p.fadingScript = Fading;
			});
		}

		// ---- shared by the four shops ----

		/// <summary>The main camera (with the fade the shops wait on before going home) and the interface
		/// root: its camera, the panel manager and the money labels GameSettingsScript finds after a load.</summary>
		internal static Transform Frame()
		{
			GameObject cam = B.Obj("Main Camera", null, 0f, 0.5f, -4f, tag: "MainCamera");
			cam.Add<Camera>();
			Fading = cam.Add<FadingScript>();
			GameObject root = B.Obj("UI Root", layer: B.UI);
			root.transform.localScale = Vector3.one * (2f / 720f);
			root.Add<UIRoot>();
			root.Add<PanelManagerScript>(m => m.allTween = new TweenScale[0]);
			GameObject uiCam = B.U("Camera", root.transform);
			uiCam.transform.localPosition = new Vector3(0f, 0f, -100f);
			uiCam.Add<Camera>(c => { c.orthographic = true; c.orthographicSize = 1f; c.depth = 1f; });
			uiCam.Add<UICamera>();
			Transform top = B.U("Panel_top", root.transform, 0f, 320f).transform;
			L("label_gold", top, "0").transform.localPosition = new Vector3(-450f, 0f, 0f);
			L("label_emerald", top, "0").transform.localPosition = new Vector3(-300f, 0f, 0f);
			L("label_star", top, "0").transform.localPosition = new Vector3(-150f, 0f, 0f);
			return root.transform;
		}

		/// <summary>The kitten model "kitten" the shops dress, in front of the main camera.</summary>
		internal static KittenCustomizeScript Kitten(Transform parent, float x, float y, float z)
		{
			GameObject k = B.Obj("kitten", parent, x, y, z);
			k.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			GameObject head = B.Obj("head", k.transform, 0f, 0.45f, 0.35f);
			return k.Add<KittenCustomizeScript>(c => Dress(c, head.transform));
		}

		/// <summary>Body, eyes and the blank accessories of a kitten (also fit for the garden's kitten).</summary>
		public static void Dress(KittenCustomizeScript c, Transform head)
		{
			c.body = B.Obj("body_mesh", c.transform).Add<SkinnedMeshRenderer>();
			c.eyes = B.Obj("eyes_mesh", head).Add<MeshRenderer>();
			GameObject[] Items(string name, int n) { return Enumerable.Range(0, n).Select(i => B.Obj(name + i, head, active: false)).ToArray(); }
			c.new_stuff = Items("helmet", Accessories); c.new_jewel = Items("jewel", Accessories); c.new_neck = Items("neck", Accessories);
			c.new_glasses = Items("glasses", Accessories); c.new_eyes = Items("new_eyes", Accessories); c.stuff = Items("stuff", OldShopItems);
		}

		internal static UILabel L(string name, Transform parent, string text = "") { return B.Label(name, parent, text); }

		/// <summary>A closed panel (scale 0) with the TweenScale that opens it.</summary>
		internal static GameObject Pan(string name, Transform parent)
		{
			GameObject g = B.U(name, parent);
			g.Panel();
			return g;
		}

		/// <summary>A TweenPosition at rest that moves the object by dx, dy.</summary>
		internal static TweenPosition Slide(GameObject go, float dx, float dy)
		{
			Vector3 p = go.transform.localPosition;
			return go.Add<TweenPosition>(t => { t.from = p; t.to = p + new Vector3(dx, dy, 0f); t.duration = 0.3f; t.enabled = false; });
		}
	}
}
