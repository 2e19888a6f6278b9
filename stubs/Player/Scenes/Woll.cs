// Part of the player: the "woll" scene, the keep-up wool game (WollScript), which no code loads. The ball
// (layer 8, Rigidbody) falls onto "bot"; a touch that meets it on the touch surface (layer 8, the ball's
// plane) scores and pushes it up; side walls and a top keep it on screen, walls in front and behind (off
// the touch layer) in its plane.
using UnityEngine;

namespace Player
{
	public static class Woll
	{
		const int UI = Player.Build.UI;

		public static void Build()
		{
			GameObject gs = Player.Build.Obj("_GameSettings");
			Player.Build.Obj("Main Camera", null, 0f, 1f, -10f, tag: "MainCamera").Add<Camera>();
			Player.Build.Obj("surface", null, 0f, 1f, 0f, layer: 8).Box(20f, 20f, 0.01f, true);
			Player.Build.Obj("bot", null, 0f, -3f, 0f).Box(20f, 1f, 4f);
			Player.Build.Obj("wall_left", null, -6.5f, 1f, 0f).Box(1f, 20f, 4f);
			Player.Build.Obj("wall_right", null, 6.5f, 1f, 0f).Box(1f, 20f, 4f);
			Player.Build.Obj("top", null, 0f, 7.5f, 0f).Box(14f, 1f, 4f);
			Player.Build.Obj("front", null, 0f, 1f, -1.1f).Box(14f, 20f, 1f);
			Player.Build.Obj("back", null, 0f, 1f, 1.1f).Box(14f, 20f, 1f);
			GameObject ball = Player.Build.Obj("ball", null, 0f, 0f, 0f, layer: 8);
			ball.Add<Rigidbody>(r => r.mass = 0.5f);
			ball.Add<SphereCollider>();
			WollScript woll = ball.Add<WollScript>();

			GameObject ui = Player.Build.Obj("UI Root", layer: UI);
			Player.Build.UiCamera(ui.transform);
			GameObject panel = Player.Build.Obj("Panel_game", ui.transform, layer: UI);
			WollPanelGameScript home = panel.Add<WollPanelGameScript>();
			woll.panel_game_go = panel;
			woll.label_score = Player.Build.Label("woll_score", panel.transform, "Score : 0");
			woll.label_life = Player.Build.Label("woll_life", panel.transform, "x3");
			GameObject tuto = Player.Build.Obj("tuto_hand", panel.transform, layer: UI);
			tuto.Add<TweenPosition>(t => { t.from = new Vector3(0f, -100f, 0f); t.to = new Vector3(0f, 100f, 0f); t.enabled = false; });
			tuto.Add<WollTutoScript>();
			woll.sprite_tuto = tuto.Add<UISprite>();
			// home: Panel_game's Escape handler (Panel_game is hidden at the end); no script offers a retry: that
			// button loads the scene as the start menu's wool button does
			woll.panel_score = Run.ScorePanel(ui.transform, null, home.get_back_home);
			woll.panel_score.transform.Find("button_retry").gameObject.Add<LoadLevelOnClick>(l => l.levelName = "woll");

			Player.Build.FillAll();
			Run.Settings(gs);
		}
	}
}
