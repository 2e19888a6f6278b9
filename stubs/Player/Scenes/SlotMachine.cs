// Part of the player: the "slot_machine_level_new" scene, the casino: the slot machine (three reels and
// the lever) and the wheel. It holds no _GameSettings or _Task: they come from the garden, which loads it
// (PanelBotScript.launch_slot_machine), and stay across the load (DontDestroyOnLoad).
using UnityEngine;

namespace Player
{
	public static class SlotMachine
	{
		/// <summary>The pay line, in a reel: a strip shows symbol e there when it stands at 66e - 66
		/// (PanelGameCasinoScript.check_items), its symbols being 66 apart top down in the order of items.</summary>
		public const float Line = -66f;
		/// <summary>The wheel's slots, in the order of PanelFortunScript.all_result and give_money.</summary>
		static readonly float[] Angles = { -65f, -115f, -155f, 155f, 115f, 65f, 22f, -25f };
		static readonly string[] Prizes = { "100 gold", "2 emerald", "10 gold", "10 emerald", "10 gold", "25 emerald", "500 gold", "100 emerald" };

		public static void Build()
		{
			const int UI = Player.Build.UI;
			Player.Build.Obj("Main Camera", null, 0f, 0f, -10f, tag: "MainCamera").Add<Camera>();
			GameObject root = Player.Build.Obj("UI Root", layer: UI);
			Player.Build.UiCamera(root.transform);
			foreach (string money in new[] { "label_gold", "label_emerald", "label_star" }) Player.Build.Label(money, root.transform);

			// The slot machine: a reel is two strips of the ten symbols, 660 apart (allItems 0/1, 2/3, 4/5).
			GameObject game = Player.Build.Obj("Panel_game", root.transform, layer: UI);
			FadingScript fading = game.Add<FadingScript>();
			PanelGameCasinoScript casino = game.Add<PanelGameCasinoScript>();
			casino.allItems = new Transform[6];
			casino.all_spin = new AudioSource[3];
			for (int r = 0; r < 3; r++)
			{
				GameObject reel = Player.Build.Obj("reel_" + (r + 1), game.transform, -150f + 150f * r, 0f, layer: UI);
				casino.all_spin[r] = reel.Add<AudioSource>(a => { a.clip = new AudioClip(); a.loop = true; });
				for (int s = 0; s < 2; s++)
				{
					GameObject strip = Player.Build.Obj("strip_" + (r + 1) + "ab"[s], reel.transform, 0f, 660f * s, layer: UI);
					casino.allItems[2 * r + s] = strip.transform;
					for (int e = 0; e < 10; e++)
					{
						string symbol = ((PanelGameCasinoScript.items)e).ToString();
						Player.Build.Obj(symbol, strip.transform, 0f, -66f * e, layer: UI).Add<UISprite>(sp => sp.spriteName = symbol);
					}
				}
			}
			Player.Build.Obj("pay_line", game.transform, 0f, Line, layer: UI).Add<UISprite>(sp => sp.spriteName = "line");
			casino.panel_buy = Player.Build.Obj("Panel_buy", root.transform, layer: UI).Panel();
			Player.Build.Btn("button_spin", game.transform, 0f, -250f, casino.Start_game);
			Player.Build.Btn("button_close", casino.panel_buy.transform, 0f, -100f, casino.Close_panel_buy);
			Player.Build.Btn("button_home", root.transform, -580f, 300f, casino.go_back_home);

			// The lever, in the world before the camera: its ball (layer 27) is touched, then it looks at the
			// finger's point on the plane behind (layer 8); pulled down, its rotation's z drops under 0.15.
			GameObject lever = Player.Build.Obj("Levier", null, 3f, -1f, 2f, layer: 27);
			lever.transform.rotation = Quaternion.LookRotation(new Vector3(0f, 0.64f, -0.77f));
			lever.Add<LevierCasinoScript>(l => { l.panelGame = casino; l.sound = new[] { new AudioClip(), new AudioClip() }; });
			Player.Build.Obj("Levier_ball", lever.transform, 0f, 0f, 2f, layer: 27).Box(0.6f, 0.6f, 0.6f);
			Player.Build.Obj("Levier_zone", null, 0f, 0f, 0f, layer: 8).Box(40f, 40f, 0.1f);

			// The wheel: slot k's label reaches the top (the arrow) when the wheel stands at all_result[k].
			GameObject fortun = Player.Build.Obj("Panel_fortun", root.transform, 400f, 0f, layer: UI);
			PanelFortunScript wheel = fortun.Add<PanelFortunScript>(f => f.fadingScript = fading);
			wheel.wheel = Player.Build.Obj("wheel", fortun.transform, layer: UI).transform;
			for (int k = 0; k < 8; k++)
			{
				Player.Build.Label("slot" + k, wheel.wheel, Prizes[k]).transform.localPosition = Quaternion.Euler(0f, 0f, -Angles[k]) * new Vector3(0f, 100f, 0f);
			}
			Player.Build.Obj("arrow", fortun.transform, 0f, 120f, layer: UI).Add<UISprite>(sp => sp.spriteName = "arrow");
			Player.Build.Btn("button_go", fortun.transform, 0f, -150f, wheel.Go);
			wheel.noStarsTween = Player.Build.Obj("Panel_no_stars", root.transform, layer: UI).Panel();
			Player.Build.Btn("button_buy", wheel.noStarsTween.transform, -100f, -100f, wheel.Buy);
			Player.Build.Btn("button_close_stars", wheel.noStarsTween.transform, 100f, -100f, wheel.Toggle);

			Player.Build.FillAll();
		}
	}
}
