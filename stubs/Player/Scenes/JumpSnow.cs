// Part of the player: the "jump_snow" scene, the bell dream (BellGameScript). The kitten (Rigidbody)
// stands on the snow at (0, -2, -3) inside the "loose" trigger; a tap starts its jump, tilt steers it, and
// the bells (BellGenerateBellScript, a column 2.5 apart from y 0) bounce it up; the camera follows its height.
using UnityEngine;

namespace Player
{
	public static class JumpSnow
	{
		const int UI = Player.Build.UI;

		public static void Build()
		{
			GameObject gs = Player.Build.Obj("_GameSettings");
			GameObject cam = Player.Build.Obj("Main Camera", null, 0f, 0f, -18f, tag: "MainCamera");
			cam.Add<Camera>();
			FadingScript fading = cam.Add<FadingScript>();
			SmoothFollowScript follow = cam.Add<SmoothFollowScript>(f => f.offset = 2f);

			Player.Build.Obj("ground", null, 0f, -7f, -3f).Box(30f, 10f, 4f);
			Player.Build.Obj("loose", null, 0f, -2f, -3f).Box(30f, 1f, 4f, true);
			GameObject kitten = Player.Build.Obj("kitten", null, 0f, -2f, -3f, tag: "kitten");
			kitten.Add<Animator>();
			kitten.Add<Rigidbody>();
			kitten.Add<BoxCollider>(b => b.center = new Vector3(0f, 0.5f, 0f));
			kitten.Add<KittenCustomizeScript>();
			BellGameScript game = kitten.Add<BellGameScript>(g => { g.myCamera = cam.transform; g.fadingScript = fading; });
			follow.cat = kitten.transform;

			GameObject bell = Runtime.Prefab(Player.Build.Obj("bell", tag: "bell"));
			bell.Box(1f, 1f, 1f, true);
			GameObject bells = Player.Build.Obj("bells", null, 0f, 0f, -3f);
			bells.Add<Rigidbody>(r => r.isKinematic = true);
			BellGenerateBellScript generate = game.firstBellGenerate = bells.Add<BellGenerateBellScript>(b => b.prefab_bell = bell);

			GameObject ui = Player.Build.Obj("UI Root", layer: UI);
			Player.Build.UiCamera(ui.transform);
			GameObject panel = Player.Build.Obj("Panel_game", ui.transform, layer: UI);
			game.panel_game = panel.Add<BellPanelGameScript>(p => { p.score = Player.Build.Label("bell_score", panel.transform, "0"); p.tutorial_snow = Player.Build.Obj("tutorial_snow", panel.transform, layer: UI); Player.Build.Btn("button_close_tutorial", p.tutorial_snow.transform, 0f, -250f, p.close_tutorial); });
			generate.panel_game = game.panel_game;
			game.panel_score = Run.ScorePanel(ui.transform, game.reset_game, game.go_home);

			Player.Build.FillAll();
			Run.Settings(gs);
		}
	}
}
