// Part of the player: the "level" scene, the garden: the kittens GenerateKittenScript places (its
// prefab), the places they walk to, the mini games, the interface panels and the first-launch pick.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using B = Player.Build;

namespace Player
{
	/// <summary>
	/// Builds the garden scene in code, in the fixed order Build calls its steps: first the cameras
	/// and the interface root, then the top and bottom bars, the panels, the garden, the mini
	/// games, the kitten prefab, the tasks, the tutorial and the gift components, and last FillAll.
	/// Static fields carry objects from one step to later ones. For example, bot from BottomBar is
	/// read by Panels, MiniGames and Tutorial, and top, ui, progress, follow and generate are
	/// shared the same way, so the order of calls in Build must hold. Pan collects each panel's
	/// TweenScale into panels, and Build hands that list to PanelManagerScript.allTween. The list
	/// is static, so Build clears it first; otherwise a second build would keep the earlier scene's
	/// tweens. After FillAll, Build sets a few references back to null that FillAll would otherwise
	/// fill.
	/// </summary>
	public static class Level
	{
		const int UI = B.UI, Ground = 8, Body = 9, Kibble = 12, Throw = 13, Tuto = 18, LaserFloor = 19, Paw = 21, Coin = 22, Call = 30;
		const float Floor = -0.94f;
		static readonly List<TweenScale> panels = new List<TweenScale>();
		static Transform ui, top, inside, tutorialUi, starTarget;
		static GameObject progress;
		static PanelBotScript bot;
		static PanelNoMoneyScript noMoney;
		static CameraFollowScript follow;
		static GenerateKittenScript generate;
		static TweenScale starPulse;
		static KittenControllerScript kitten;

		public static void Build()
		{
			panels.Clear();
			// Roots wake in creation order: the settings first, the kittens' generator before _Tutorial hides the bottom bar.
			GameSettingsScript settings = Run.Settings(B.Obj("_GameSettings"));
			B.Obj("_ValidInApp").Add<ValidInAppScript>();
			Cameras();
			TopBar();
			BottomBar();
			Panels();
			GameObject garden = World();
			MiniGames(garden.transform);
			Kitten();
			Tasks();
			Tutorial();
			Components();
			ui.GetComponent<PanelManagerScript>().allTween = panels.ToArray();
			B.FillAll();
			// Empty in a new scene: FillAll would point them at the kitten prefab or at a stray child.
			settings.kitten_selected = null;
			UnityEngine.Object.FindObjectOfType<PanelPotionScript>().kitten_selected = null;
			progress.GetComponent<PanelInfoScript>().stats = null;
			kitten.other_kitten = null;
			follow.target = null;
		}

		// ---- helpers ----

		static T U<T>(string name, Transform parent, float x = 0f, float y = 0f, bool active = true) where T : Component => B.U(name, parent, x, y, active).Add<T>();
		static UILabel L(string name, Transform parent, string text = "", float x = 0f, float y = 0f) => B.U(name, parent, x, y).Add<UILabel>(l => l.text = text);
		/// <summary>A closed panel that PanelManagerScript.CloseAll closes.</summary>
		static GameObject Pan(string name, Transform parent = null, bool active = true)
		{
			GameObject g = B.U(name, parent ?? ui, 0f, 0f, active);
			panels.Add(g.Panel());
			return g;
		}
		static GameObject On(Transform parent, string button, params EventDelegate.Callback[] calls) => parent.Find(button).gameObject.On(calls);
		/// <summary>A tween at rest (disabled) on the object.</summary>
		static T Tw<T>(GameObject go, Action<T> set = null) where T : UITweener
		{
			T t = go.AddComponent<T>();
			set?.Invoke(t);
			t.enabled = false;
			return t;
		}
		static TweenPosition Slide(GameObject go, float dx, float dy)
		{
			Vector3 p = go.transform.localPosition;
			return Tw<TweenPosition>(go, t => { t.from = p; t.to = p + new Vector3(dx, dy, 0f); });
		}
		static T[] Many<T>(string name, Transform parent, int n, float dx = 60f, bool active = true) where T : Component => Enumerable.Range(0, n).Select(i => U<T>(name + i, parent, i * dx, 0f, active)).ToArray();
		static GameObject[] Objs(string name, Transform parent, int n, float dx = 60f, bool active = true) => Many<Transform>(name, parent, n, dx, active).Select(t => t.gameObject).ToArray();
		static T[] Art<T>(string name, int n) where T : UnityEngine.Object, new() => Enumerable.Range(0, n).Select(i => new T { name = name + i }).ToArray();
		static ParticleSystem Fx(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f) => B.Obj(name, parent, x, y, z, parent ? parent.gameObject.layer : 0).Add<ParticleSystem>();
		static Color[] Colors(int n) => new[] { new Color(0f, 1f, 0f), Color.yellow, new Color(1f, 0.5f, 0f), Color.red }.Take(n).ToArray();

		// ---- cameras ----

		static void Cameras()
		{
			// Low, just behind the laser (LaserScript aims from (3, 0.4, -8.8)), as its touch pad needs; turned so the bowl and kibbles are on screen.
			GameObject cam = B.Obj("Main Camera", null, 3f, 0.5f, -9.5f, tag: "MainCamera");
			cam.transform.LookAt(new Vector3(5.5f, Floor, 2f));
			cam.Add<Camera>();
			cam.Add<CheckSoundScript>();
			follow = cam.Add<CameraFollowScript>();
			GameObject text = B.Obj("gold_text", null, 4f, 0f, -4f, active: false);
			text.Add<TextMesh>();
			GoldTextScript gold = text.Add<GoldTextScript>(g =>
			{
				g.tweenPosition = Slide(text, 0f, 0.5f);
				g.tweenColor = Tw<TweenColor>(text, t => t.to = new Color(1f, 1f, 1f, 0f));
			});
			cam.Add<HandleTouchScript>(h => { h.goldText = gold; h.gold_particles = Fx("gold_particles", text.transform); });
			// Away from the garden, so that no interface collider stands in a kitten's way.
			GameObject root = B.Obj("UI Root", null, 0f, 500f, 0f, UI);
			root.transform.localScale = Vector3.one * (2f / 720f);
			root.Add<UIRoot>();
			root.Add<PanelManagerScript>();
			ui = root.transform;
			B.U("Camera", ui, 0f, 0f).transform.localPosition = new Vector3(0f, 0f, -100f);
			ui.Find("Camera").gameObject.Add<Camera>(c => { c.orthographic = true; c.orthographicSize = 1f; c.depth = 1f; }).gameObject.Add<UICamera>();
		}

		// ---- interface ----

		static void TopBar()
		{
			top = B.U("Panel_top", ui, 0f, 320f).transform;
			L("label_gold", top, "0", -450f);
			B.Btn("button_gold", top, -390f, 0f);
			L("label_emerald", top, "0", -300f);
			B.Btn("button_emerald", top, -240f, 0f);
			L("label_star", top, "0", -150f);
			L("kitten_name", top, "", -540f, -50f).gameObject.Add<TakeNameScript>();
			GameObject stars = B.U("stars_count", top, -150f, -50f);
			starTarget = stars.transform;
			starPulse = Tw<TweenScale>(stars, t => { t.from = Vector3.one * 1.3f; t.to = Vector3.one; });
			stars.Add<CountStarsScript>(c => c.label_nbr = L("stars_nbr", stars.transform, "0"));
			B.Btn("button_settings", top, 580f, 0f);
			B.Btn("button_task", top, 480f, 0f);
			B.U("arrow_show_task", top, 480f, -70f);
			L("notif_label", B.U("notif_red", top, 510f, 30f).transform, "0");
			B.Btn("button_hf", top, 380f, 0f);
			B.Btn("button_potion", top, 280f, 0f);
			B.Btn("button_gift", top, 180f, 0f).Add<Gift>(g => g.panel = B.U("Panel_gift", ui, 0f, 0f, false).Add<GiftPanel>().gameObject);
			B.Btn("button_learn", top, 80f, 0f);
			B.Btn("button_shop", top, -20f, 0f);
			B.Btn("button_fightkub", top, -100f, 0f);
		}

		static void BottomBar()
		{
			GameObject panel = B.U("Panel_bot", ui);
			Transform p = panel.transform;
			GameObject actions = B.U("actions", p, 0f, -300f);
			foreach (string b in new[] { "button_eat", "button_poop", "button_bath", "button_games", "button_sleep" })
				B.Btn(b, actions.transform, -560f + 100f * actions.transform.childCount, 0f);
			UILabel eat = L("nbr_food", actions.transform, "", -560f, -40f), poop = L("nbr_poop", actions.transform, "", -460f, -40f);
			GameObject games = B.U("all_games", p, -300f, -200f, false);
			foreach (string b in new[] { "button_wool", "button_laser", "button_griffoir", "button_mirror", "button_casino", "button_hide_games" })
				B.Btn(b, games.transform, 100f * games.transform.childCount, 0f);
			ButtonActivateScript Lock(string button, int day) { return games.transform.Find(button).gameObject.Add<ButtonActivateScript>(a => { a.day = day; a.locked = B.U("lock", a.transform, 0f, 0f, false); }); }
			UILabel wool = L("nbr_wool", games.transform, "", 0f, -40f), laser = L("nbr_laser", games.transform, "", 100f, -40f);
			progress = B.U("all_button_progress", p, 250f, -300f);
			UISlider[] sliders = Many<UISlider>("slider_", progress.transform, 5);
			foreach (UISlider s in sliders)
			{
				StatColorScript c = s.gameObject.Add<StatColorScript>(k => { k.green = new Color(0f, 1f, 0f); k.yellow = Color.yellow; k.orange = new Color(1f, 0.5f, 0f); k.red = Color.red;
					// A full bar is green from the start: the slider's value only signals a change.
					k.sprite_to_color = U<UISprite>("fill", s.transform); k.background_label = U<UISprite>("background", s.transform); k.sprite_to_color.color = k.background_label.color = k.green; });
				s.onChange.Add(new EventDelegate(c, "update_color"));
			}
			GameObject info = B.Btn("button_info", progress.transform, -80f, 0f);
			GameObject tabs = B.U("multiple_kitten", progress.transform, 0f, 60f, false);
			GameObject field = B.U("field_second_name", progress.transform, 0f, 100f, false);
			PanelInfoScript infoScript = progress.Add<PanelInfoScript>(i =>
			{
				i.all_slider = sliders;
				i.multiple_kitten = tabs;
				i.kittens_icon = Many<UISprite>("tab_kitten", tabs.transform, 2, 100f);
				i.first_tween = Slide(i.kittens_icon[0].gameObject, 0f, 10f);
				i.second_tween = Slide(i.kittens_icon[1].gameObject, 0f, 10f);
				i.color_state = Colors(4);
				i.spriteCatInfo = info.Add<UISprite>();
				i.buttonScale = Tw<TweenScale>(info, t => { t.from = Vector3.one; t.to = Vector3.one * 1.2f; });
				i.labelFieldSecond = L("label_field", field.transform);
				i.fieldgo = field;
			});
			info.On(infoScript.refresh);
			B.Btn("button_name_second", field.transform, 150f, 40f).On(infoScript.name_second);
			EventDelegate.Callback[] tab = { infoScript.first_kitten, infoScript.second_kitten };
			for (int k = 0; k < 2; k++) { infoScript.kittens_icon[k].gameObject.Box(80f, 80f, 1f); infoScript.kittens_icon[k].gameObject.On(tab[k]); }
			GameObject empty = Pan("Panel_empty");
			bot = panel.Add<PanelBotScript>(b =>
			{
				b.button_action = new[] { actions, B.Btn("button_sleeping", p, 0f, -300f, false) };
				b.nbrEatLabel = eat; b.nbrPoopLabel = poop; b.nbrWoolLabel = wool; b.nbrLaserLabel = laser;
				b.labelEmpty = L("label_empty", empty.transform);
				b.tweenScaleEmpty = empty.GetComponent<TweenScale>();
				b.button_settings = top.Find("button_settings").gameObject;
				b.count_stars = starTarget.GetComponent<CountStarsScript>();
				b.all_progress = progress;
				b.all_games = games;
				b.panelManager = ui.GetComponent<PanelManagerScript>();
				b.camera_follow = follow;
			});
			Lock("button_griffoir", 3); Lock("button_mirror", 10); Lock("button_laser", 2);
			B.Btn("button_close_empty", empty.transform, 0f, -80f, bot.close_empty_panel);
			Transform a = actions.transform, g = games.transform;
			On(a, "button_eat", bot.ask_pet_eat); On(a, "button_poop", bot.ask_pet_poop_game); On(a, "button_bath", bot.launch_bathroom);
			On(a, "button_games", bot.Show_games); On(a, "button_sleep", bot.ask_pet_sleep); bot.button_action[1].On(bot.kitten_panel_sleep);
			On(g, "button_wool", bot.launch_wool_game); On(g, "button_laser", bot.launch_laser_game); On(g, "button_griffoir", bot.ask_pet_griffoir);
			On(g, "button_mirror", bot.ask_pet_mirror); On(g, "button_casino", bot.launch_slot_machine); On(g, "button_hide_games", bot.Hide_games);
			Tw<TweenPosition>(panel, t => t.to = new Vector3(0f, -250f, 0f));
			panel.Add<FadingScript>();
			B.Btn("button_toggle_bot", p, 600f, -300f).On(bot.toggle);
		}

		static void Panels()
		{
			PanelManagerScript manager = ui.GetComponent<PanelManagerScript>();
			GameObject inApp = Pan("Panel_InApp");
			noMoney = Pan("Panel_no_money").Add<PanelNoMoneyScript>(n => n.tweenScaleInApp = inApp.GetComponent<TweenScale>());
			B.Btn("button_inapp", noMoney.transform, -100f, -80f, noMoney.toggle_inapp);
			B.Btn("button_inapp_only", noMoney.transform, 100f, -80f, noMoney.toggle_inapponly);
			On(top, "button_emerald", bot.in_app_panel_toggle);
			PanelGoldsScript golds = Pan("Panel_golds").Add<PanelGoldsScript>(g => g.VedioPanel = ui.Find("Panel_gift").gameObject);
			bot.tweenScalePanelInAppGold = golds.GetComponent<TweenScale>();
			On(top, "button_gold", bot.in_app_panel_gold_toggle);
			EventDelegate.Callback[] packs = { golds.buy_500, golds.buy_1400, golds.buy_2500, golds.buy_6500, golds.buy_14000 };
			for (int i = 0; i < packs.Length; i++) B.Btn("button_" + packs[i].Method.Name, golds.transform, 120f * i - 240f, 0f, packs[i]);
			PanelCloseScript close = Pan("Panel_close").Add<PanelCloseScript>();
			bot.tweenPanelClose = close.GetComponent<TweenScale>();
			B.Btn("button_yes", close.transform, -100f, -80f, close.close_GAME);
			B.Btn("button_no", close.transform, 100f, -80f, close.close_panel);
			GameObject potion = Pan("Panel_potion");
			PanelPotionScript potionScript = potion.Add<PanelPotionScript>(t => t.panelManager = manager);
			On(top, "button_potion", potionScript.Toggle_panel);
			B.Btn("button_wake_up", potion.transform, -100f, 0f).On(potionScript.Use_wake_up);
			B.Btn("button_full_stats", potion.transform, 0f, 0f).On(potionScript.Use_full_stats);
			B.Btn("button_stay_awake", potion.transform, 100f, 0f).On(potionScript.Use_stay_awake);
			GameObject lockPanel = Pan("Panel_lock");
			lockPanel.Add<PanelLockScript>(l => { l.tweenScale = lockPanel.GetComponent<TweenScale>(); l.label_day = L("label_lock_day", lockPanel.transform); });
			GameObject settings = Pan("Panel_settings");
			PanelSettingsScript settingsScript = settings.Add<PanelSettingsScript>(s => { s.tweenScale = settings.GetComponent<TweenScale>(); s.spriteMuted = B.U("sprite_muted", settings.transform, 0f, 0f, false); s.label_promo = L("label_promo", B.U("field_promo", settings.transform, 0f, -100f).transform); });
			top.Find("button_settings").GetComponent<UIButton>().onClick.Add(new EventDelegate(settingsScript, "Toggle"));
			B.Btn("button_sound", settings.transform, -150f, 0f, settingsScript.ChangeSound);
			B.Btn("button_rate", settings.transform, 150f, 0f, settingsScript.Rate);
			B.Btn("button_promo_ok", settings.transform, 150f, -100f, settingsScript.Check_promo_code);
			U<UIPopupList>("language_list", settings.transform, 0f, 100f).gameObject.Add<LanguageSelection>();
			GameObject promo = Pan("Panel_promo");
			PromotionScript promoScript = promo.Add<PromotionScript>(s => { s.tweenScale = promo.GetComponent<TweenScale>(); s.labelTime = L("label_promo_time", top, "", 0f, -60f); });
			B.Btn("button_close_promo", promo.transform, 250f, 150f, promoScript.Toggle);
			GameObject kub = Pan("Panel_fightkub");
			PanelFightKubScript kubScript = kub.Add<PanelFightKubScript>(k => k.tweenScale = kub.GetComponent<TweenScale>());
			On(top, "button_fightkub", kubScript.Toggle);
			EventDelegate.Callback[] links = { kubScript.OpenFightKub, kubScript.OpenDailyPanda, kubScript.Open_first_icon, kubScript.Open_second_icon };
			for (int i = 0; i < links.Length; i++) B.Btn("button_" + links[i].Method.Name, kub.transform, 120f * i - 180f, 100f, links[i]);
			GameObject shops = Pan("Panel_shop");
			On(top, "button_shop", shops.Add<PanelButtonScript>(b => b.panelManager = manager).Toggle_panel);
			B.Btn("button_shop_new", shops.transform, -150f, 0f).On(bot.launch_shop_new);
			B.Btn("button_shop_old", shops.transform, -50f, 0f).On(bot.launch_shop);
			B.Btn("button_shop_items", shops.transform, 50f, 0f).On(bot.launch_shop_items);
			B.Btn("button_shop_kitten", shops.transform, 150f, 0f).On(bot.launch_shop_kitten);
			B.U("Panel_screen", ui, 0f, 0f, false).Add<PanelScreenScript>(s => s.go_plane = B.Obj("screen_plane", active: false));
			GameObject tiger = Pan("Panel_tiger");
			B.Btn("button_close_tiger", tiger.transform, 250f, -150f, tiger.Add<PanelTigerScript>(t => t.tweenScale = tiger.GetComponent<TweenScale>()).Toggle);
			GameObject newDay = Pan("Panel_new_day");
			PanelNewDayScript newDayScript = newDay.Add<PanelNewDayScript>(n =>
			{
				n.all_items_sprite = Many<UISprite>("item", newDay.transform, 5, 100f);
				n.all_items_go = n.all_items_sprite.Select(s => s.gameObject).ToArray();
				n.all_ears = Objs("ears", newDay.transform, 6, 100f, false);
				n.tweenScalePanelRate = Pan("Panel_rate").GetComponent<TweenScale>();
				n.mid_go = Objs("mid", newDay.transform, 2, 100f);
				n.label_gold = L("new_day_gold", newDay.transform);
				n.tiger_alpha = tiger.GetComponent<TweenScale>();
			});
			B.Btn("button_close_new_day", newDay.transform, 0f, -150f, newDayScript.close_panel);
			B.Btn("button_rate_yes", ui.Find("Panel_rate"), -100f, -80f, newDayScript.rate_vote_yes);
			B.Btn("button_rate_no", ui.Find("Panel_rate"), 100f, -80f, newDayScript.rate_vote_no);
			GameObject map = B.U("Panel_map", ui);
			map.transform.localScale = Vector3.zero;
			Tw<TweenAlpha>(map, a => { a.from = 0f; a.to = 1f; }).ResetToBeginning();
			Transform scroll = B.U("scroll", map.transform).transform;
			GameObject head = B.U("map_head", scroll);
			PanelMapDayScript mapScript = map.Add<PanelMapDayScript>(m =>
			{
				m.all_day = Enumerable.Range(0, PanelDayScript.MAX_DAY).Select(i => B.U("day" + (i + 1), scroll, (i % 10) * 100f - 450f, (i / 10) * -120f).transform).ToArray();
				m.t_head = head.transform;
				m.sprite_head = head.Add<UISprite>();
				m.linear = Tw<TweenPosition>(head);
				m.tweenJump = Tw<TweenPosition>(head);
				m.scrollViewTransform = scroll;
				m.panelNewDay = newDayScript;
			});
			GameObject day = B.U("Panel_day", ui);
			GameObject banner = B.U("new_day", day.transform, 0f, 100f, false);
			banner.Panel();
			day.Add<PanelDayScript>(d =>
			{
				d.label_top = L("label_day", top, "", 150f);
				d.label_new = L("label_new_day", banner.transform);
				d.all = banner;
				d.tweenScale = banner.GetComponent<TweenScale>();
				d.tweenPosition = Slide(banner, 0f, -100f);
				d.panelNewDay = newDayScript;
				d.panelMapDay = mapScript;
				Transform g = bot.all_games.transform;
				d.griffoir_activate = g.Find("button_griffoir").GetComponent<ButtonActivateScript>();
				d.mirror_activate = g.Find("button_mirror").GetComponent<ButtonActivateScript>();
				d.laser_activate = g.Find("button_laser").GetComponent<ButtonActivateScript>();
				d.panelManager = manager;
			});
			GameObject sleep = Pan("Panel_sleep"), price = Pan("Panel_price"), facebook = Pan("Panel_facebook");
			PanelSleepScript sleepScript = sleep.Add<PanelSleepScript>(s =>
			{
				s.TweenScalePanelWakeUpFacebook = facebook.GetComponent<TweenScale>();
				s.labelFacebook = L("label_facebook", facebook.transform, "", 0f, 50f);
				s.notifDream = new[] { B.U("dream_run", B.Btn("button_run", sleep.transform, -100f, -100f).transform, 30f, 30f), B.U("dream_jump", B.Btn("button_jump", sleep.transform, 100f, -100f).transform, 30f, 30f) };
			});
			On(sleep.transform, "button_run", sleepScript.launch_running_game);
			On(sleep.transform, "button_jump", sleepScript.launch_jump_snow);
			B.Btn("button_wake", sleep.transform, 0f, -200f).On(sleepScript.wake_up_kitten);
			bot.panel_sleep = sleepScript;
			sleepScript.panelShowPrice = price.Add<PanelShowPriceScript>(s =>
			{
				s.panelSleep = sleepScript;
				s.buttonBuy = B.Btn("button_buy", price.transform, -80f, -40f);
				s.tweenScaleNoMoney = noMoney.GetComponent<TweenScale>();
			});
			sleepScript.panelShowPrice.buttonBuy.On(sleepScript.panelShowPrice.pay);
			B.Btn("button_invite", price.transform, 80f, -40f, sleepScript.ShowPanelFacebookWakeUp);
			B.Btn("button_close_price", price.transform, 0f, -120f, sleepScript.panelShowPrice.close);
			B.Btn("button_invite_friends", facebook.transform, -80f, -40f, sleepScript.FacebookInvitWakeUp);
			B.Btn("button_close_facebook", facebook.transform, 80f, -40f, sleepScript.Close_panel_facebook);
			GameObject notif = B.U("notif_dream", top, -20f, 30f);
			notif.Add<NotifDreamScript>(n => n.notif = B.U("notif_dream_badge", notif.transform, 0f, 0f, false));
		}

		// ---- the garden ----

		static GameObject World()
		{
			GameObject garden = B.Obj("garden");
			Transform g = garden.transform;
			B.Obj("garden_ground", g, 4f, Floor - 10000f, 3f, Ground).Box(60f, 20000f, 60f);
			B.Obj("laser_floor", g, 4f, Floor, 3f, LaserFloor).Box(60f, 0.01f, 60f, true);
			B.Obj("bed", g, 2.1f, Floor, 8.5f);
			B.Obj("griffoir", g, 6.38f, Floor, 9.8f);
			B.Obj("mirror", g, 10.3f, Floor, 1f);
			GameObject litter = B.Obj("litter", g, 11.3f, Floor, 7.7f);
			litter.Add<ActivePoopScript>(a => { a.litiere_renderer = litter.Add<MeshRenderer>(); a.all_items = Art<Material>("litter", 4); });
			Fx("dust_litter", litter.transform);
			GameObject bowl = B.Obj("bowl_eat", g, 10.5f, Floor + 0.2f, -3.89f);
			bowl.Box(0.8f, 0.4f, 0.8f, true);
			bowl.Add<ActiveFoodItemScript>(a => a.all_items = Enumerable.Range(0, 6).Select(i => B.Obj("food" + i, bowl.transform, active: false)).ToArray());
			Fx("hearth_full_particles", g, 4f, 0f, -3f);
			return garden;
		}

		// ---- mini games ----

		class Kit
		{
			public GameObject panel, timer, back;
			public UISlider[] sliders;
			public UISprite[] stars;
			public ParticleSystem[] particles;
			public StarsScript[] flying;
			public UILabel gold, level, count;
			public GameObject[] bars => sliders.Select(s => s.gameObject).ToArray();
		}

		static Kit Game(string name)
		{
			Kit k = new Kit { panel = B.U(name, inside, 0f, 0f, false) };
			Transform p = k.panel.transform;
			k.back = B.Btn("button_back_" + name, p, -580f, 300f);
			k.sliders = Many<UISlider>(name + "_bar", p, 3, 0f, false);
			k.timer = B.U("panel_timer", p, 0f, 0f, false);
			k.gold = L(name + "_gold", p, "0", 500f, 300f);
			k.level = L(name + "_level", p, "", 0f, 300f);
			k.count = L(name + "_count", p, "", -400f, 300f);
			k.stars = Many<UISprite>(name + "_star", p, 3);
			foreach (UISprite s in k.stars) s.spriteName = "star_empty";
			k.particles = k.stars.Select(s => Fx("particles", s.transform)).ToArray();
			k.flying = k.stars.Select(s =>
			{
				GameObject f = B.U("flying_star", s.transform, 0f, 0f, false);
				Tw<TweenRotation>(f);
				Tw<TweenTransform>(f);
				return f.Add<StarsScript>(x => { x.to = starTarget; x.tweenScaleButton = starPulse; x.trail = Fx("trail", f.transform); });
			}).ToArray();
			return k;
		}

		/// <summary>A mini game's script, with the fields the games share set by name.</summary>
		static T Wire<T>(GameObject go, Kit k, Action<T> set) where T : MonoBehaviour
		{
			T s = go.Add<T>();
			Dictionary<string, object> v = new Dictionary<string, object>
			{
				["panel_bot"] = bot, ["panel_top"] = top.gameObject, ["panel_tutorial"] = tutorialUi.gameObject, ["inside_panel"] = inside.gameObject, ["panelNoMoney"] = noMoney,
				["panel_foodgame"] = k.panel, ["panel_poopgame"] = k.panel, ["panel_laser"] = k.panel, ["panel_griffoir"] = k.panel, ["panel_wool"] = k.panel,
				["progress_bar"] = k.bars[0], ["mySlider"] = k.sliders[0], ["all_progress_bar"] = k.bars, ["all_progress"] = k.bars, ["all_slider"] = k.sliders,
				["all_sprite_stars"] = k.stars, ["all_particles"] = k.particles, ["all_stars"] = k.flying, ["panel_timer"] = k.timer, ["circle_timer"] = k.timer.Add<UISprite>(),
				["label_gold"] = k.gold, ["gold_label"] = k.gold, ["label_nbr_gold"] = k.gold, ["level_quille"] = k.level, ["level_wool"] = k.level, ["label_croquette"] = k.count, ["label_nbr_wool"] = k.count,
				["tweenLevel"] = Tw<TweenAlpha>(k.level.gameObject, a => a.from = 0f), ["tweenAlphaLevel"] = k.level.GetComponent<TweenAlpha>(),
			};
			// Only public fields of T whose names match a key get a value, and a key with no
			// matching field is ignored. The set callback runs afterwards, so it can overwrite any
			// of these values. Building the dictionary also adds a UISprite to k.timer and a
			// TweenAlpha to k.level on every call, so each Kit must be wired only once.
			foreach (FieldInfo f in typeof(T).GetFields())
				if (v.TryGetValue(f.Name, out object o)) f.SetValue(s, o);
			set(s);
			return s;
		}

		static void MiniGames(Transform garden)
		{
			tutorialUi = B.U("tutorial_ui", ui).transform;
			inside = B.U("Panel_games", ui).transform;
			inside.gameObject.SetActive(false);
			B.U("games_background", inside);
			GameObject root = B.Obj("MiniGames");
			Transform m = root.transform;
			GameObject bar = progress;

			Kit food = Game("panel_food");
			// The kibble waits between the camera and the bowl; the swipe is read on a slope rising away from the camera, a swipe towards the bowl lobs it in.
			B.Obj("throw_plane", m, 9.38f, Floor + 0.15f, -4.73f, Throw).Box(20f, 0.01f, 20f, true).transform.rotation = Quaternion.Euler(-45f, 53f, 0f);
			Wire<FoodGameScript>(root, food, f =>
			{
				f.all_croquette = Enumerable.Range(0, 6).Select(i =>
				{
					GameObject c = B.Obj("croquette", m, 10.2f, Floor + 0.15f, -5.5f, Kibble, "croquette", false);
					c.Add<SphereCollider>(s => s.radius = 0.1f);
					c.Add<Rigidbody>(r => { r.isKinematic = true; r.mass = 0.5f; });
					Tw<TweenPosition>(c, t => { t.from = c.transform.localPosition; t.to = new Vector3(9.38f, Floor + 0.15f, -4.73f); t.duration = 0.5f; });
					c.Add<CroquetteScript>(s => { s.typeOfCroquette = (CroquetteScript.kind)(i % 4); s.all_croquettes = Enumerable.Range(0, 4).Select(j => B.Obj("shape" + j, c.transform, layer: Kibble, active: false)).ToArray(); });
					return c;
				}).ToArray();
			});

			Kit poop = Game("panel_poop");
			GameObject tap = B.Btn("button_tap", poop.panel.transform, 0f, -91f, false);
			Wire<PoopGameScript>(B.Obj("Poop_game", m), poop, p =>
			{
				p.button_tap = tap.On(p.tap); p.tap_button = tap.transform;
				poop.back.On(p.button_back);
				p.all_poop = Enumerable.Range(0, 3).Select(i => B.Obj("poop" + i, garden.Find("litter"), active: false)).ToArray();
			});

			Kit laser = Game("panel_laser");
			// The laser's touch pad (layer 8) while its panel shows: upright before the camera through the aim's reference point.
			GameObject pad = B.Obj("laser_pad", laser.panel.transform, layer: Ground);
			pad.transform.position = new Vector3(3f, 0.4f, -8.8f);
			pad.transform.localScale = Vector3.one / ui.localScale.x;
			pad.Box(40f, 20f, 0.01f, true);
			GameObject laserGo = B.Obj("laser", m, 3f, 0.4f, -8.8f);
			laserGo.transform.LookAt(new Vector3(4f, Floor, 2f));
			laserGo.Add<LineRenderer>();
			GameObject quille = Runtime.Prefab(B.Obj("quille", m, tag: "quille"));
			quille.Box(0.25f, 0.8f, 0.25f);
			quille.Add<Rigidbody>();
			quille.Add<AudioSource>();
			quille.Add<QuilleScript>(q => { q.tap = Art<AudioClip>("tap", 3); q.shadow = B.Obj("shadow", quille.transform); q.exclamation = B.Obj("exclamation", quille.transform); });
			LaserGameScript laserGame = Wire<LaserGameScript>(B.Obj("Laser_game", m), laser, l =>
			{
				l.prefab_quille = quille;
				l.particle_touch = Fx("particle_touch", m);
				l.clock = L("clock", laser.panel.transform).gameObject.Add<ClockScript>(c => c.label_color = new[] { new Color(1f, 0.5f, 0f), Color.red, Color.white });
				laser.back.On(l.button_back);
				B.Btn("button_more_time", laser.timer.transform, 0f, -100f, l.Buy_croquette);
			});
			bot.laser = laserGo.Add<LaserScript>(l =>
			{
				l.cameraFollow = follow;
				l.laser_point = B.Obj("laser_point", m, 4f, Floor, 2f).transform;
				l.tweenMenuBot = bar;
				l.all_materials = Art<Material>("laser", 5);
				l.myRenderer = laserGo.Add<MeshRenderer>();
				l.laser_standard = B.Obj("laser_standard", laserGo.transform, active: false);
				l.laser_ball = B.Obj("laser_ball", laserGo.transform, active: false);
				l.laserGameScript = laserGame;
			});
			laserGame.laserScript = bot.laser;

			Kit griffoir = Game("panel_griffoir");
			Transform area = B.U("game_area", griffoir.panel.transform).transform;
			GameObject dot = Runtime.Prefab(B.U("dot", area, 0f, 0f, false));
			dot.Add<DotScript>(d => { d.sprite = dot.Add<UISprite>(); d.all_color = new[] { new Color(0f, 0f, 1f), Color.yellow, Color.red }; });
			Wire<GriffoirGameScript>(B.Obj("Griffoir_game", m), griffoir, gr =>
			{
				// The lanes rest at local y 0 (tap_button drops a pressed one to -9, reset_tap puts it back): their parent is placed.
				Transform lanes = B.U("lanes", griffoir.panel.transform, 0f, -200f).transform;
				GameObject[] buttons = new[] { "tab_blue", "tap_yellow", "tap_red" }.Select((b, i) => B.Btn(b, lanes, 100f * i - 100f, 0f)).ToArray();
				gr.all_button = buttons.Select(b => b.transform).ToArray();
				buttons[0].On(gr.tab_blue); buttons[1].On(gr.tap_yellow); buttons[2].On(gr.tap_red); griffoir.back.On(gr.button_back);
				gr.all_tween_color = buttons.Select(b => Tw<TweenColor>(b)).ToArray();
				gr.prefab_dot = dot;
				gr.game_area = area.gameObject;
				gr.all_small_explode = buttons.Select(b => Fx("small_explode", b.transform)).ToArray();
				gr.all_big_explode = buttons.Select(b => Fx("big_explode", b.transform)).ToArray();
				gr.all_heart = Many<UISprite>("heart", griffoir.panel.transform, 3);
			});

			Kit wool = Game("panel_wool");
			GameObject ball = Runtime.Prefab(B.Obj("wool_ball", m, 4f, Floor + 0.2f, -3f, tag: "wool"));
			ball.Add<SphereCollider>(s => s.radius = 0.15f);
			ball.Add<Rigidbody>(r => r.isKinematic = true);
			ball.Add<BallScript>(b => b.strength = 415f); // lands at the cans, 7 away
			Wire<WoolGameScript>(B.Obj("Wool_game", m), wool, w =>
			{
				w.prefab_wool = ball;
				wool.back.On(w.button_back);
				B.Btn("button_more_wool", wool.timer.transform, 0f, -100f, w.buy_wool);
				w.ground = B.Obj("wool_ground", m, 4f, Floor, 3f, active: false);
				// Ten levels (stars at the 4th, 7th and 10th) where a throw comes down, 6.8 from the ball and 10 degrees apart: two cans across the throw, far enough apart that a ball dropped before one leaves the way to the other free.
				w.all_level = Enumerable.Range(0, 10).Select(i =>
				{
					Quaternion turn = Quaternion.Euler(0f, 10f * i - 45f, 0f);
					GameObject level = B.Obj("wool_level_" + i, m, active: false);
					level.transform.position = new Vector3(4f, Floor, -3f) + turn * new Vector3(0f, 0f, 6.8f);
					for (int c = 0; c < 2; c++)
					{
						GameObject can = B.Obj("tin_can", level.transform);
						can.transform.localPosition = turn * new Vector3(0.5f * c - 0.25f, 0.16f, 0f);
						can.Box(0.2f, 0.3f, 0.2f);
						can.Add<Rigidbody>();
						can.Add<TinCanScript>();
					}
					level.Add<LevelWoolScript>();
					return level;
				}).ToArray();
			});
			bot.wool = B.Obj("wool_toys", m).Add<ActiveWoolScript>(a => a.all_items = new GameObject[0]);
		}

		// ---- the kitten ----

		static void Kitten()
		{
			GameObject k = Runtime.Prefab(B.Obj("kitten", null, 0f, Floor, 0f, Body, "kitten"));
			Transform t = k.transform;
			// A trigger to the others, so two kittens walking into each other do not stop each other.
			k.Add<CharacterController>(c => { c.center = new Vector3(0f, 0.25f, 0f); c.radius = 0.2f; c.height = 0.5f; c.isTrigger = true; });
			Animator animator = k.Add<Animator>();
			k.Add<AudioSource>(a => { a.clip = new AudioClip { name = "purr" }; a.loop = true; });
			B.Obj("body", t, 0f, 0.25f, 0f, Body).Box(0.35f, 0.35f, 0.7f, true);
			GameObject head = B.Obj("head", t, 0f, 0.45f, 0.35f, Body);
			head.Box(0.25f, 0.25f, 0.25f, true);
			LookAtScript look = head.Add<LookAtScript>(l => l.cam_transform = Camera.main.transform);
			GameObject call = B.Obj("call", t, 0f, 0.3f, 0f, Call);
			call.Box(0.7f, 0.7f, 1f, true);
			// Upright before it, on layer 8: sitting before the camera, swipes over it read by x and y (HandleTouchScript), the head follows the finger.
			B.Obj("swipe", t, 0f, 0.8f, 0.5f, Ground).Box(2f, 2.4f, 0.02f, true);
			GameObject paw = B.Obj("paw", t, 0.1f, 0.3f, 0.4f, Paw);
			paw.Box(0.2f, 0.2f, 0.2f, true);
			paw.Add<AudioSource>();
			KittenControllerScript controller = k.Add<KittenControllerScript>();
			HighFiveScript five = paw.Add<HighFiveScript>(h => { h.kitten_animator = animator; h.kitten_script = controller; h.prefab_gold = Gold(); });
			controller.kittenCallTransform = call.transform;
			controller.master_transform = new Vector3(4f, Floor, -3.5f);
			controller.highFiveScript = five;
			controller.finger = B.Obj("finger", paw.transform).transform;
			controller.head_kitten = head.transform;
			controller.nameHash = new[] { "idle", "walk", "run" };
			controller.sleepParticles = Fx("sleep_particles", t);
			controller.peeParticles = Fx("pee_particles", t);
			controller.pooParticles = Fx("poo_particles", t);
			k.Add<MoveHeadKittenScript>(m => m.all_lookat = new[] { look });
			k.Add<KittenEmoteScript>(e => e.emotes = new[] { "mood", "hunger", "poop", "fur", "sleep" }.Select(n => B.Obj("emote_" + n, t, 0f, 0.9f, 0f, active: false)).ToArray());
			k.Add<KittenStatsScript>();
			k.Add<KittenCustomizeScript>(c => ShopNew.Dress(c, head.transform));
			generate = B.Obj("_GenerateKitten").Add<GenerateKittenScript>(g => { g.prefab_kitten = k; g.spriteKitten = U<UISprite>("head_kitten", top, -600f); });
			kitten = controller;
		}

		/// <summary>The bag of coins a high five releases (HighFiveScript's prefab), before the kitten at its place (4, Floor, -3.5), clear of it.</summary>
		static GameObject Gold()
		{
			GameObject bag = Runtime.Prefab(B.Obj("bag_of_gold", null, 4f, Floor + 0.1f, -4.5f, active: false));
			for (int i = 0; i < 5; i++)
			{
				GameObject coin = B.Obj("coin", bag.transform, 0.3f * i - 0.6f, 0f, 0.2f * (i % 2), Coin, "gold");
				coin.Add<SphereCollider>(s => { s.radius = 0.12f; s.isTrigger = true; });
				coin.Add<Gold3DScript>();
			}
			return bag;
		}

		// ---- daily tasks and achievements ----

		static void Tasks()
		{
			GameObject taskPanel = Pan("Panel_tasks");
			for (int i = 0; i < 3; i++)
			{
				GameObject anim = B.U("anim_gold_" + (i + 1), taskPanel.transform, 200f, 75f - 75f * i);
				anim.Add<UILabel>(l => l.text = "+10");
				Slide(anim, 0f, 40f);
				Tw<TweenAlpha>(anim, a => { a.from = 1f; a.to = 0f; });
				anim.Add<GoldJumpTaskScript>();
			}
			GameObject task = Runtime.Prefab(B.U("task", null));
			task.Add<TaskElementScript>(e =>
			{
				e.go = B.U("content", task.transform);
				e.description = L("description", e.go.transform);
				e.gold = L("gold", e.go.transform, "", 150f);
				e.button = B.Btn("button_collect", task.transform, 250f, 0f, false);
				e.button.GetComponent<UIButton>().onClick.Add(new EventDelegate(e, "collect_task"));
			});
			TaskScript tasks = B.Obj("_Task").Add<TaskScript>(s => { s.tweenScale = taskPanel.GetComponent<TweenScale>(); s.prefab_task = task; s.panel_task = B.U("tasks", taskPanel.transform); });
			top.Find("button_task").GetComponent<UIButton>().onClick.Add(new EventDelegate(tasks, "Toggle_panel"));
			GameObject hfPanel = Pan("Panel_hf");
			GameObject hf = Runtime.Prefab(B.U("hf", null));
			hf.Add<OneHFScript>(o =>
			{
				o.description = L("description", hf.transform);
				o.emerald = B.U("emerald", hf.transform, 150f);
				o.emerald_label = L("emerald_label", o.emerald.transform);
				o.valid = B.U("valid", hf.transform, 250f, 0f, false);
				o.button_take = B.Btn("button_take", hf.transform, 250f, 0f, false);
				o.button_take.GetComponent<UIButton>().onClick.Add(new EventDelegate(o, "button_money"));
			});
			// The panel's own tween: the _HF kept from an earlier visit holds the old panel.
			top.Find("button_hf").GetComponent<UIButton>().onClick.Add(new EventDelegate(hfPanel.GetComponent<TweenScale>(), "Toggle"));
			B.Obj("_HF").Add<HFScript>(h =>
			{
				h.tween_panel = hfPanel.GetComponent<TweenScale>();
				h.prefab_oneHF = hf;
				h.parent_oneHF = B.U("hf_list", hfPanel.transform).transform;
				h.reference_gift = Enumerable.Range(0, (int)HFScript.list_hf.new_cat + 1).Select(i => 5 + 5 * (i % 3)).ToArray();
			});
		}

		// ---- first launch: the kitten pick and the guided steps ----

		static void Tutorial()
		{
			GameObject[] kittens = Enumerable.Range(1, 3).Select(i =>
			{
				GameObject k = B.Obj("kitten_tuto_00" + i, null, 1.5f * i + 1f, Floor, 0f, Tuto, active: false);
				k.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				k.Box(0.6f, 0.6f, 0.9f).center = new Vector3(0f, 0.3f, 0f);
				B.Obj("head", k.transform, 0f, 0.45f, 0.35f, Tuto);
				return k;
			}).ToArray();
			GameObject select = B.U("Panel_select", ui, 0f, -250f);
			GameObject bubble = Pan("bubble", tutorialUi, false);
			bubble.transform.localPosition = new Vector3(0f, 150f, 0f);
			GameObject completed = B.U("completed", tutorialUi, 0f, 500f);
			GameObject arrow = B.U("arrow_tuto", tutorialUi, 0f, 0f, false);
			bot.arrow_tuto = arrow;
			GameObject medal = B.U("medal_name", ui, 0f, 0f, false);
			TutorialScript tutorial = B.Obj("_Tutorial").Add<TutorialScript>(s =>
			{
				s.all_kitten = kittens;
				s.head_kitten = kittens.Select(k => k.transform.Find("head").gameObject).ToArray();
				s.cameraFollowScript = follow;
				s.text = L("label_select", select.transform, LanguageScript.get_string(21), 0f, 80f);
				s.buttonSelect = new[] { B.Btn("button_valid_kitten", select.transform, -100f, 0f, false), B.Btn("button_other_kitten", select.transform, 100f, 0f, false) };
				s.select_kitten_panel = select;
				s.othersPanel = new[] { bot.gameObject };
				s.generateKitten = generate;
				s.myBubble = bubble;
				s.label_bubble = L("label_bubble", bubble.transform);
				s.tweenScaleBubble = bubble.GetComponent<TweenScale>();
				s.tweenPositionBubble = Slide(bubble, 0f, -50f);
				s.tweenCompleted = Slide(completed, 0f, -200f);
				s.tweenPanelBot = bot.transform.Find("button_toggle_bot").GetComponent<UIButton>();
				s.medal_name = medal;
				s.nameKitten = L("label_name_kitten", medal.transform);
				s.unlock_laser = B.U("unlock_laser", tutorialUi, 0f, 0f, false);
				s.button_learn = top.Find("button_learn").gameObject;
				s.hf_button = top.Find("button_hf").gameObject;
				s.button_yellow = B.Btn("button_ok", bubble.transform, 200f, -60f);
				s.arrow_tuto = arrow.transform;
				s.all_pos_arrow = Enumerable.Range(0, 12).Select(i => B.U("arrow_pos" + i, tutorialUi, 100f * (i % 6) - 250f, i < 6 ? -200f : 250f)).ToArray();
				s.color_icon = Color.yellow;
			});
			// Each step is passed by the button its bubble names, wired with its step; the arrow goes with the buttons it points at.
			On(progress.transform, "button_info", () => tutorial.valid_step(1));
			tutorial.buttonSelect[0].On(tutorial.valid_kitten); tutorial.buttonSelect[1].On(tutorial.desactive_button_select);
			tutorial.button_yellow.On(tutorial.button_ok); tutorial.button_learn.On(tutorial.toggle_current);
			B.Btn("button_name_ok", medal.transform, 0f, -80f).On(tutorial.name_kitten);
			Transform a = bot.transform.Find("actions"), sleep = ui.Find("Panel_sleep");
			foreach (string b in new[] { "button_eat", "button_poop" }) On(a, b, tutorial.Hide_arrow);
			On(a, "button_bath", tutorial.watch_kitten, tutorial.Hide_arrow); On(a, "button_games", tutorial.Change_arrow_wool);
			On(bot.all_games.transform, "button_wool", tutorial.Hide_arrow); bot.button_action[1].On(tutorial.Change_arrow_sleep);
			foreach (string b in new[] { "button_run", "button_jump" }) On(sleep, b, tutorial.play_dream, tutorial.Hide_arrow);
			On(top, "button_potion", tutorial.change_arrow_potion); On(top, "button_shop", tutorial.change_arrow_shop);
			On(ui.Find("Panel_shop"), "button_shop_new", tutorial.shop, tutorial.Hide_arrow);
		}

		// ---- the gift video's buttons (G24) and the small components (U1) ----

		static void Components()
		{
			Transform gift = ui.Find("Panel_gift");
			GameObject button = top.Find("button_gift").gameObject;
			button.GetComponent<UIButton>().onClick.Add(new EventDelegate(button.GetComponent<Gift>(), "Click"));
			B.Btn("button_watch", gift, -100f, -100f).GetComponent<UIButton>().onClick.Add(new EventDelegate(gift.GetComponent<GiftPanel>(), "BuyClick"));
			B.Btn("button_close", gift, 100f, -100f).GetComponent<UIButton>().onClick.Add(new EventDelegate(gift.GetComponent<GiftPanel>(), "CloseClick"));
			gift.gameObject.Add<LoaderScript>(l => l.loader = button);
			follow.gameObject.Add<TCP2_CameraDepth>();
		}
	}
}
