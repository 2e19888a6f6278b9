// Part of the player: the "StartMenu" scene, the loading screen with Play and the channel's links.
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Builds the start menu: two cameras, and a loading screen whose Play button and three
	/// initially hidden link objects are wired to LoadingScreenScript.
	/// </summary>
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
		}
	}
}
