// Part of the player: the "run" scene, the run dream (RunKittenScript). The camera runs forward with the
// kitten as its child over four ground tiles (scale 9 x 0.05 x 200: lanes of 2.97, tiles of 200) that
// pool their walls, jumps, slides and coin lines; swipes are measured on a surface (layer 8) in front of
// the camera; the first tile holds the tutorial's zones and obstacles until "tuto_run" is 1.
using UnityEngine;

namespace Player
{
	public static class Run
	{
		const int UI = Player.Build.UI;

		public static void Build()
		{
			GameObject gs = Player.Build.Obj("_GameSettings");
			GameObject wall = Obstacle("wall", null, 0f, 0f, 0f, 2f, 3f, "run_wall", true);
			GameObject jump = Obstacle("jump", null, 0f, 0f, 0f, 9f, 0.5f, "run_wall", true);
			jump.Add<RunJumpScript>(j => { j.barrier = new[] { Player.Build.Obj("barrier", jump.transform) }; j.bush = new[] { Player.Build.Obj("bush", jump.transform) }; });
			GameObject slide = Obstacle("slide", null, 0f, 0f, 0f, 9f, 1f, "run_portal", true);
			GameObject coin = Runtime.Prefab(Player.Build.Obj("gold", tag: "gold"));
			coin.Add<SphereCollider>(s => s.isTrigger = true);
			GameObject line = Runtime.Prefab(Player.Build.Obj("gold_line"));
			line.Add<RunGoldLineScript>(l => l.gold_prefab = coin);

			GameObject cam = Player.Build.Obj("Main Camera", null, 0f, 3.6f, 53.5f, tag: "MainCamera");
			cam.Add<Camera>();
			FadingScript fading = cam.Add<FadingScript>();
			RunCameraScript run_camera = cam.Add<RunCameraScript>(c => { c.list_ground = new GameObject[4]; c.list_script = new RunGroundScript[4]; });
			RunFingerScript finger = cam.Add<RunFingerScript>();
			Player.Build.Obj("swipe_area", cam.transform, 0f, 0f, 10f, layer: 8).Box(40f, 30f, 0.1f, true);
			GameObject kitten = Player.Build.Obj("kitten", cam.transform, 0f, -2f, 7.728f, tag: "kitten");
			kitten.Add<Animator>();
			kitten.Add<CharacterController>(c => { c.height = 1f; c.radius = 0.4f; });
			kitten.Add<KittenCustomizeScript>();
			// inspector values: a lane change eased in ~0.2 s, a jump 2.5 high for 1 s (the coin arcs' shape)
			RunKittenScript run_kitten = kitten.Add<RunKittenScript>(k => { k.speed = 10f; k.jump_speed = 10f; k.gravity = 20f; k.run_camera = run_camera; k.run_finger = finger; k.fadingScript = fading; });
			finger.kitten = run_kitten;
			// a trigger of the kitten's own, without a rigidbody: it meets nothing (as in Unity)
			Player.Build.Obj("collider_head", kitten.transform, 0f, 0.4f, 0.3f).Box(0.5f, 0.5f, 0.5f, true).gameObject.Add<RunColliderScript>(c => c.kitten = run_kitten);

			// tiles centred at 0, 200, 400 and one behind; passed tiles go two ahead (RunCameraScript.check_pos)
			float[] at = { 0f, 200f, 400f, -200f };
			for (int i = 0; i < 4; i++)
			{
				GameObject g = Player.Build.Obj("ground_" + i, null, 0f, -2f, at[i]);
				g.transform.localScale = new Vector3(9f, 0.05f, 200f);
				g.Add<BoxCollider>(b => { b.size = new Vector3(1f, 100000f, 1f); b.center = new Vector3(0f, -50000f, 0f); });
				run_camera.list_ground[i] = g;
				run_camera.list_script[i] = g.Add<RunGroundScript>(r => { r.wall_prefab = wall; r.jump_prefab = jump; r.slide_down_prefab = slide; r.line_gold_prefab = line; r.camera_script = run_camera; r.cube_at_start = true; r.tutorial_area = i == 0; });
			}

			GameObject ui = Player.Build.Obj("UI Root", layer: UI);
			Player.Build.UiCamera(ui.transform);
			GameObject panel = Player.Build.Obj("Panel_game", ui.transform, layer: UI);
			run_kitten.panel_game = panel.Add<RunPanelGameScript>(p => { p.score = Player.Build.Label("run_score", panel.transform, "0"); p.gold = Player.Build.Label("run_gold", panel.transform, "0"); });
			GameObject[] arrows = new GameObject[3];
			string[] names = { "arrow_left", "arrow_up", "arrow_down" };
			for (int i = 0; i < 3; i++) { arrows[i] = Player.Build.Obj(names[i], ui.transform, layer: UI, active: false); arrows[i].Add<UISprite>(); }
			run_kitten.all_arrow_tuto = arrows;
			run_kitten.panel_score = ScorePanel(ui.transform, run_kitten.reset, run_kitten.go_home);

			// the tutorial, ahead of the start (kitten at z 61.2): left past a wall, jump a barrier, duck a portal
			GameObject decor = Player.Build.Obj("tutorial_decor");
			RunGroundScript tile = run_camera.list_script[0];
			Zone(decor, "zone_left", 63.5f, true, arrows[0], tile);
			Obstacle("wall_tuto", decor, 0f, -0.9f, 69f, 2f, 3f, "run_wall", false);
			Zone(decor, "zone_left_done", 71f, false, arrows[0], tile);
			Zone(decor, "zone_jump", 72f, true, arrows[1], tile);
			Obstacle("barrier_tuto", decor, 0f, -1.75f, 78f, 9f, 0.5f, "run_wall", false);
			Zone(decor, "zone_jump_done", 84f, false, arrows[1], tile);
			Zone(decor, "zone_duck", 85f, true, arrows[2], tile);
			Obstacle("portal_tuto", decor, 0f, -0.65f, 89f, 9f, 1f, "run_portal", false);
			Zone(decor, "zone_end", 91f, false, arrows[2], tile).last_one = true;

			Player.Build.FillAll();
			Settings(gs);
		}

		/// <summary>A trigger box (a prefab when asked) tagged for the kitten to meet.</summary>
		static GameObject Obstacle(string name, GameObject parent, float x, float y, float z, float sx, float sy, string tag, bool prefab)
		{
			GameObject o = Player.Build.Obj(name, parent ? parent.transform : null, x, y, z, tag: tag);
			o.Box(sx, sy, 1f, true);
			return prefab ? Runtime.Prefab(o) : o;
		}

		static TutorialRunScript Zone(GameObject decor, string name, float z, bool activate, GameObject arrow, RunGroundScript tile)
		{
			GameObject o = Player.Build.Obj(name, decor.transform, 0f, -1.5f, z);
			o.Box(12f, 4f, 0.5f, true);
			return o.Add<TutorialRunScript>(t => { t.activate = activate; t.arrow = arrow; t.tutorial_decor_tuto = decor; t.groundTutorial = tile; });
		}

		/// <summary>The score panel of the dream games, with its retry and home buttons: off screen until
		/// PanelScoreScript.aff plays its tween.</summary>
		public static PanelScoreScript ScorePanel(Transform ui, EventDelegate.Callback retry, EventDelegate.Callback home)
		{
			GameObject p = Player.Build.Obj("Panel_score", ui, 0f, -1000f, layer: UI);
			Player.Build.Btn("button_retry", p.transform, -150f, -200f, retry);
			Player.Build.Btn("button_home", p.transform, 150f, -200f, home);
			p.Add<TweenPosition>(t => { t.from = p.transform.localPosition; t.to = Vector3.zero; t.duration = 0.5f; t.enabled = false; });
			return p.Add<PanelScoreScript>(s =>
			{
				s.label_score = Player.Build.Label("label_score_end", p.transform);
				s.label_gold = Player.Build.Label("label_gold_end", p.transform);
				s.label_gold_fb_1 = Player.Build.Label("label_gold_fb_1", p.transform);
				s.label_gold_fb_2 = Player.Build.Label("label_gold_fb_2", p.transform);
				s.facebookLabel = Player.Build.Label("facebookLabel", p.transform);
			});
		}

		/// <summary>The scene's own _GameSettings, as the garden's (materials, item powers): a duplicate destroys
		/// itself when the garden's survives, else it is the one kept. Made first so it wakes first; given its
		/// component after FillAll, which must not fill kitten_selected.</summary>
		public static GameSettingsScript Settings(GameObject gs)
		{
			Material[] body = new Material[7], eyes = new Material[7];
			for (int i = 0; i < 7; i++) { body[i] = new Material { name = "body" + i }; eyes[i] = new Material { name = "eyes" + i }; }
			return gs.Add<GameSettingsScript>(s =>
			{
				s.cat_body_material = body;
				s.cat_eyes_material = eyes;
				s.powerItems = new[] { 1, 2, 3, 1, 2, 3, 1, 2, 3, 1, 1, 1, 2, 3, 2, 3, 3, 1, 2, 3, 1, 2, 3, 3 };
			});
		}
	}
}
