// Stand-in for the Unity engine's animation, audio, particles, renderers, IMGUI and the Android
// bridge: values are kept (nothing is drawn or heard), the animator follows the plain state rules of
// DESIGN.md, and the Android activity is the host app's side, printing each call and answering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object { }
	public struct AnimatorClipInfo { public AnimationClip clip; }
	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour, IEngineUpdate
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly List<string> bools = new List<string>();
		string state = "idle";
		float stateTime;
		bool timed;

		/// <summary>The current state's name.</summary>
		public string State { get { return state; } }

		void Enter(string name, bool byPlay) { state = name; stateTime = 0f; timed = byPlay; }
		public void Play(string name) { Enter(name, true); }
		/// <summary>
		/// The layer and normalizedTime are ignored here, and the state's clock restarts at zero,
		/// unlike Unity, which starts the state on that layer at that normalized time.
		/// </summary>
		public void Play(string name, int layer, float normalizedTime = 0f) { Enter(name, true); }
		public void CrossFade(string name, float transition) { Enter(name, true); }
		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
			bools.Remove(name);
			if (value) { bools.Add(name); Enter(name, false); }
			else if (state == name) Enter("idle", false);
		}
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetLayerWeight(int layer, float weight) { parameters["layer" + layer] = weight; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) { return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state } } }; }

		void IEngineUpdate.EngineUpdate(float dt)
		{
			stateTime += dt;
			if (timed && stateTime >= 1f)
				Enter(bools.Count > 0 ? bools[bools.Count - 1] : "idle", false);
		}
	}

	public class AudioClip : Object { public float length = 1f; }

	public class AudioSource : Behaviour, IEngineUpdate
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float left;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; left = clip == null ? 0f : clip.length; }
		/// <summary>
		/// Empty in this stub: nothing plays, unlike Unity, which makes a temporary object that
		/// plays the clip at that position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f) { }
		public void Stop() { isPlaying = false; }
		void IEngineUpdate.EngineUpdate(float dt) { if (isPlaying && !loop && (left -= dt) <= 0f) isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class ParticleSystem : Component, IEngineUpdate
	{
		public float duration = 1f;
		public bool loop;
		float left;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; left = duration; }
		public void Stop() { isPlaying = false; }
		/// <summary>The collision module, plain: while playing, each frame, every collider within this distance
		/// of the system gets OnParticleCollision(the system's object) and the system's object gets
		/// OnParticleCollision(the collider's object), as Unity sends both. 0 (the default): no collision.</summary>
		public float reach;
		void IEngineUpdate.EngineUpdate(float dt)
		{
			if (isPlaying && reach > 0f)
				foreach (Collider c in Physics.All().ToList())
				{
					Bounds b = c.bounds;
					Vector3 p = transform.position;
					if (c.gameObject == gameObject || !c.Live || Vector3.Distance(Vector3.Max(b.min, Vector3.Min(b.max, p)), p) > reach) continue;
					gameObject.SendMessage("OnParticleCollision", c.gameObject, SendMessageOptions.DontRequireReceiver);
					if (c.Live) c.gameObject.SendMessage("OnParticleCollision", gameObject, SendMessageOptions.DontRequireReceiver);
				}
			if (isPlaying && !loop && (left -= dt) <= 0f) isPlaying = false;
		}
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public byte[] data = new byte[0];
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Only a PNG header is read for the size, and any non-empty bytes count as loaded, unlike
		/// Unity, which decodes PNG or JPG data and returns false on data it cannot decode.
		/// </summary>
		public bool LoadImage(byte[] bytes)
		{
			data = bytes;
			if (bytes.Length > 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
			{
				width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			}
			return bytes.Length > 0;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material materialValue;
		public Material sharedMaterial { get { return materialValue; } set { materialValue = value; } }
		public Material material
		{
			// Unlike Unity, whose getter hands out a copy of the shared material, this stub
			// returns the shared one itself and makes a blank one only when none is set.
			get { return materialValue ?? (materialValue = new Material { name = name }); }
			set { materialValue = value; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TextMesh : Component { public string text = ""; public Color color = Color.white; }
	public class GUIText : Behaviour { public string text = ""; public Color color = Color.white; }

	public class GUIStyleState { public Color textColor; }
	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		/// <summary>
		/// Only fontSize is copied, unlike Unity's copy constructor, which copies the whole style.
		/// </summary>
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
	}
	public class GUISkin
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
	}

	/// <summary>IMGUI: buttons return true once for the text the player pressed; labels and boxes keep their text.</summary>
	public static class GUI
	{
		static string pressed;
		static readonly List<string> drawn = new List<string>();
		static bool pass;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin { get; } = new GUISkin();
		/// <summary>The texts drawn by the last OnGUI pass.</summary>
		public static IReadOnlyList<string> Drawn { get { return drawn; } }
		/// <summary>Presses the button with that text at the next OnGUI pass.</summary>
		public static void Press(string text) { pressed = text; }

		internal static void BeginPass() { drawn.Clear(); pass = true; }
		internal static void EndPass() { pass = false; pressed = null; }
		internal static void Reset() { drawn.Clear(); pressed = null; enabled = true; matrix = Matrix4x4.identity; }

		public static bool Button(Rect position, string text, GUIStyle style = null)
		{
			if (pass) drawn.Add("[" + text + "]");
			if (!enabled || pressed != text) return false;
			pressed = null;
			return true;
		}
		public static void Label(Rect position, string text, GUIStyle style = null) { if (pass) drawn.Add(text); }
		public static void Box(Rect position, string text, GUIStyle style = null) { if (pass && !string.IsNullOrEmpty(text)) drawn.Add(text); }
		public static void DrawTexture(Rect position, Texture image) { }
		public static Color color = Color.white;
	}

	public static class GUILayout
	{
		public static void Label(string text) { GUI.Label(new Rect(), text); }
	}

	/// <summary>
	/// The host app's Java side (the activity of com.unity3d.player.UnityPlayer, which holds the ad and
	/// store SDKs): prints each call and answers as that side does, by a message to a GameObject on the
	/// next frame. It never reports a purchase.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		internal string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string method, params object[] args)
		{
			Debug.Log("[Android] " + method + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : ""));
			if (method == "Version")
			{
				string channel = Environment.GetEnvironmentVariable("APP_CHANNEL");
				UnitySendMessage("AndroidObj", "SetVersion", string.IsNullOrEmpty(channel) ? "Other" : channel);
			}
			else if (method == "GameVideo1")
				UnitySendMessage("AndroidObj", "AdSuccessCallBack", args.Length > 0 ? args[0].ToString() : "0");
		}

		static void UnitySendMessage(string objectName, string method, string arg)
		{
			Runtime.NextFrame(() =>
			{
				GameObject target = GameObject.Find(objectName);
				if (target == null) Debug.Log("[Android] UnitySendMessage: no object " + objectName);
				else target.SendMessage(method, arg);
			});
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string field) where T : class
		{
			return className == "com.unity3d.player.UnityPlayer" && field == "currentActivity" ? new AndroidJavaObject("android.app.Activity") as T : null;
		}
	}
}
