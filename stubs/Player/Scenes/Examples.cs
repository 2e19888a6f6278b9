// Part of the player: the "examples" scene, the kits' example components, which no scene of the game holds,
// each with what it needs to show its effect.
using UnityEngine;
using B = Player.Build;

namespace Player
{
	public static class Examples
	{
		public static void Build()
		{
			B.Obj("Main Camera", null, 0f, 0f, -10f, tag: "MainCamera").Add<Camera>();
			Transform root = B.Obj("UI Root", layer: B.UI).transform;
			B.Obj("Camera", root, 0f, 0f, -10f, B.UI).Add<Camera>(c => c.orthographic = true).gameObject.Add<UICamera>();
			B.Label("credits", root, "[url=market://details?id=com.example.kitten]credits[/url]").gameObject.Add<OpenURLOnClick>().gameObject.Box(2f, 0.5f);
			B.U("Woll", root, 0f, -4f).Add<LoadLevelOnClick>(l => l.levelName = "woll").gameObject.Box();
			// The picture is fetched from a local address (the stand-in's WWW reaches no web).
			B.U("icon", root, 0f, -3f).Add<UITexture>().gameObject.Add<DownloadTexture>(d => d.url = new System.Uri(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "example.png")).AbsoluteUri);
			B.U("color_picker", root, 0f, -2f).Add<UIColorPicker>().onChange.Add(new EventDelegate(B.U("color_preview", root, 2f, -2f).Add<UISprite>().gameObject.Add<SetColorPickerColor>(), "SetToCurrent"));
			B.Obj("head", null, 3f, 0f, 0f).Add<InvAttachmentPoint>();
			Runtime.Prefab(B.Obj("party_hat")).Add<MeshRenderer>();
			B.U("spinner", root, 0f, -1f).Add<SlowRotate>();
			B.U("frame", B.U("window", root, -3f, 1f).Add<PanWithMouse>().transform).Add<WindowAutoYaw>();
			GameObject logo = B.Obj("logo", null, 0f, 1f, 0f);
			logo.Box(); logo.Add<MeshRenderer>(); logo.Add<ActRotatorExample>(); logo.Add<DoubleTap>(); logo.Add<GuiOneFinger>();
			B.Obj("_gui").Add<GuiLayer>();
			B.Obj("fps").Add<GUIText>().gameObject.Add<ShowFPS>(f => f.enable = true);
			B.Obj("_Debug").Add<Debugscript>(d => d.debuglabel = B.Label("label_debug", root));
			B.Obj("_Persistent").Add<PersistentSingleton>();
		}
	}
}
