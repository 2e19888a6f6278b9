// Part of the player: the "StartMenu" scene, the loading screen with Play and the channel's links.
using UnityEngine;

namespace Player
{
	public static class StartMenu
	{
		public static void Build()
		{
			GameObject cam = Player.Build.Obj("Main Camera", null, 0f, 0f, -10f, tag: "MainCamera");
			cam.Add<Camera>();
			GameObject root = Player.Build.Obj("UI Root", layer: Player.Build.UI);
			Player.Build.Obj("Camera", root.transform, z: -10f, layer: Player.Build.UI).Add<Camera>(c => c.orthographic = true).gameObject.Add<UICamera>();
			GameObject screen = Player.Build.Obj("LoadingScreen", root.transform, layer: Player.Build.UI);
			LoadingScreenScript loading = screen.Add<LoadingScreenScript>();
			Player.Build.Obj("Play", screen.transform, 0f, -2f, layer: Player.Build.UI).On(loading.Play).Box();
			loading.kefuobj = Player.Build.Obj("KeFu", screen.transform, -2f, -3f, layer: Player.Build.UI, active: false).On(loading.KeFu);
			loading.moregameobj = Player.Build.Obj("Moregame", screen.transform, 0f, -3f, layer: Player.Build.UI, active: false).On(loading.Moregame);
			loading.priobj = Player.Build.Obj("Privacy", screen.transform, 2f, -3f, layer: Player.Build.UI, active: false).On(loading.Privacy);
			foreach (GameObject link in new[] { loading.kefuobj, loading.moregameobj, loading.priobj }) link.Box();
			// The small components (U1): the more-games icon is fetched from a local address (the stand-in's WWW reaches no web).
			Player.Build.Obj("icon", loading.moregameobj.transform, layer: Player.Build.UI).Add<UITexture>().gameObject.Add<DownloadTexture>(d => d.url = new System.Uri(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "more_games.png")).AbsoluteUri);
			Player.Build.Obj("Woll", screen.transform, 0f, -4f, layer: Player.Build.UI).Add<LoadLevelOnClick>(l => l.levelName = "woll").gameObject.Box();
			Player.Build.Label("credits", screen.transform, "[url=market://details?id=com.example.dailykitten]Daily Kitten[/url]").gameObject.Add<OpenURLOnClick>();
			Player.Build.Obj("spinner", screen.transform, 0f, -1f, layer: Player.Build.UI).Add<SlowRotate>();
			Player.Build.Obj("frame", Player.Build.Obj("window", root.transform, -3f, 1f, layer: Player.Build.UI).Add<PanWithMouse>().transform, layer: Player.Build.UI).Add<WindowAutoYaw>();
			GameObject logo = Player.Build.Obj("logo", null, 0f, 1f, 0f);
			logo.Box(); logo.Add<MeshRenderer>(); logo.Add<ActRotatorExample>(); logo.Add<DoubleTap>(); logo.Add<GuiOneFinger>();
			Player.Build.Obj("_Persistent").Add<PersistentSingleton>();
		}
	}
}
