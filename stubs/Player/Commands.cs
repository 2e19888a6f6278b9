// Part of the player (the stand-in for Unity's player): the commands a player gives, one a line,
// turned into button presses, touches, keys and time, and the answers printed back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	public class Commands
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// <summary>Runs one command line and returns its answer.</summary>
		public string Run(string line)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return "";
			try
			{
				switch (w[0])
				{
					case "click":
						GameObject target = Lead(w, out int at);
						return Click(target, w[at], w.Skip(at + 1).ToArray());
					case "tap": return w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, Inv, out float x) ? Tap(new Vector3(x, F(w[2]), 0f)) : Tap(ScreenPoint(Need(Rest(w, 1))));
					case "drag": return Drag(w.Length == 5 && float.TryParse(w[1], NumberStyles.Float, Inv, out float dx) ? new Vector3(dx, F(w[2]), 0f) : ScreenPoint(Need(string.Join(" ", w.Skip(1).Take(w.Length - 3)))), F(w[w.Length - 2]), F(w[w.Length - 1]));
					case "type":
						UILabel label = Lead(w, out int from).GetComponentInChildren<UILabel>(true);
						label.text = Rest(w, from);
						return "typed " + label.text;
					case "key":
						Input.Feed(w[1], true); Runtime.Frame();
						Input.Feed(w[1], false); Runtime.Frame();
						return "key " + w[1];
					case "tilt": Input.FeedTilt(F(w[1])); Runtime.Frame(); return "tilt " + w[1];
					case "gui": GUI.Press(Rest(w, 1)); Runtime.Frame(); return "gui " + Rest(w, 1);
					case "wait": Runtime.Play(F(w[1])); return "waited " + w[1] + " s, scene " + Runtime.SceneName;
					case "show": return Show(Need(Rest(w, 1)));
					case "find":
						return string.Join("\n", Runtime.AllObjects.Where(g => g.activeInHierarchy && g.name.Contains(Rest(w, 1))).Select(g => Path(g) + (g.GetComponent<UILabel>() is UILabel l ? " \"" + l.text + "\"" : "")));
					case "prefs":
						return string.Join("\n", PlayerPrefs.All().Where(p => w.Length < 2 || p.Key == w[1]).Select(p => p.Key + " = " + Convert.ToString(p.Value, Inv)));
					case "setpref":
						string v = Rest(w, 2);
						if (int.TryParse(v, NumberStyles.Integer, Inv, out int i)) PlayerPrefs.SetInt(w[1], i);
						else if (v.Contains('.') && float.TryParse(v, NumberStyles.Float, Inv, out float f)) PlayerPrefs.SetFloat(w[1], f);
						else PlayerPrefs.SetString(w[1], v);
						return w[1] + " = " + v;
					case "scene": SceneManager.LoadScene(w[1]); Runtime.Frame(); return "scene " + Runtime.SceneName;
					case "quit": Application.Quit(); return "bye";
					default: return "unknown command: " + w[0];
				}
			}
			catch (IndexOutOfRangeException) { return "missing argument: " + line; }
			catch (ArgumentException e) { return e.Message; }
		}

		static string Rest(string[] w, int from) { return string.Join(" ", w.Skip(from)); }
		static float F(string s) { return float.Parse(s, Inv); }

		static GameObject Need(string name)
		{
			string[] nth = name.Split('#');	// "NAME#2": the second active object of that name or path
			GameObject go = nth.Length == 2 && int.TryParse(nth[1], out int n) ? Runtime.AllObjects.Where(g => g.activeInHierarchy && (g.name == nth[0] || Path(g) == nth[0])).Skip(n - 1).FirstOrDefault()
				: GameObject.Find(name) ?? Runtime.AllObjects.FirstOrDefault(g => g.activeInHierarchy && Path(g) == name);
			if (go == null) throw new ArgumentException("no active object " + name);
			return go;
		}

		/// <summary>The object named by the longest run of words after the command.</summary>
		static GameObject Lead(string[] w, out int next)
		{
			for (next = w.Length - 1; next > 1; next--)
			{
				string name = string.Join(" ", w.Skip(1).Take(next - 1));
				if (GameObject.Find(name) != null) return Need(name);
			}
			return Need(w[1]);
		}

		static string Path(GameObject g)
		{
			return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
		}

		static string Click(GameObject go, string method, string[] args)
		{
			if (method == "OnClick") { go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); Runtime.Frame(); return "clicked " + go.name; }
			// The game's own scripts first: the kit's tweens and widgets have methods of the same names.
			foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>().OrderBy(m => m is UITweener || m is UIWidget || m is UIWidgetContainer))
			{
				MethodInfo mi = m.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				if (mi == null) continue;
				object[] values = mi.GetParameters().Select((p, i) => Arg(args[i], p.ParameterType)).ToArray();
				object r;
				try { r = mi.Invoke(m, values); }
				catch (TargetInvocationException x) { Debug.LogError(x.InnerException.GetType().Name + ": " + x.InnerException.Message); Runtime.Frame(); return "clicked " + go.name + "." + method + ": " + x.InnerException.GetType().Name; }
				if (r is IEnumerator e) m.StartCoroutine(e);
				Runtime.Frame();
				return "clicked " + go.name + "." + method + (r is IEnumerator || r == null ? "" : " = " + r);
			}
			return "no public " + method + " with " + args.Length + " arguments on " + go.name;
		}

		static object Arg(string s, Type t)
		{
			if (t.IsEnum) return Enum.Parse(t, s);
			if (t == typeof(Vector2)) { string[] v = s.Split(','); return new Vector2(F(v[0]), F(v[1])); }
			if (t == typeof(GameObject)) return Runtime.AllObjects.FirstOrDefault(g => g.name == s) ?? throw new ArgumentException("no object " + s);
			return Convert.ChangeType(s, t, Inv);
		}

		/// <summary>The object's point on screen: its collider's centre (or its position) seen by the camera that shows it.</summary>
		public static Vector3 ScreenPoint(GameObject go)
		{
			Collider c = go.GetComponent<Collider>();
			Vector3 p = c != null ? c.bounds.center : go.transform.position;
			Camera cam = go.layer == Build.UI ? UnityEngine.Object.FindObjectsOfType<Camera>().FirstOrDefault(k => k.GetComponent<UICamera>() != null) : null;
			cam = cam ?? Camera.main;
			if (cam == null) throw new ArgumentException("no camera shows " + go.name);
			return cam.WorldToScreenPoint(p);
		}

		static string Tap(Vector3 at)
		{
			Input.FeedPointer(at);
			Input.Feed("Fire1", true); Runtime.Frame(); Runtime.Frame();
			Input.Feed("Fire1", false); Runtime.Frame();
			return string.Format(Inv, "tapped {0:0} {1:0}", at.x, at.y);
		}

		static string Drag(Vector3 from, float dx, float dy)
		{
			const int steps = 8;
			Input.FeedPointer(from);
			Input.Feed("Fire1", true); Runtime.Frame();
			for (int i = 1; i <= steps; i++)
			{
				Input.FeedPointer(from + new Vector3(dx * i / steps, dy * i / steps, 0f));
				Runtime.Frame();
			}
			Input.Feed("Fire1", false); Runtime.Frame();
			return string.Format(Inv, "dragged from {0:0} {1:0} by {2} {3}", from.x, from.y, dx, dy);
		}

		public static string Show(GameObject go)
		{
			StringBuilder s = new StringBuilder();
			s.AppendFormat(Inv, "{0} [{1}] at {2} rotation {3} scale {4}", Path(go), go.activeInHierarchy ? "active" : "inactive", go.transform.position, go.transform.eulerAngles, go.transform.localScale);
			foreach (Component c in go.GetComponents<Component>().Skip(1))
			{
				string state = Describe(c);
				s.Append("\n  ").Append(c.GetType().Name).Append(state.Length > 0 ? ": " + state : "");
			}
			if (go.GetComponents<MonoBehaviour>().Any(m => m.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
				s.Append("\n  GUI: ").Append(string.Join(" ", GUI.Drawn));
			return s.ToString();
		}

		static string Describe(Component c)
		{
			switch (c)
			{
				case UILabel l: return "\"" + l.text + "\" " + l.color;
				case UISprite sp: return sp.spriteName + " fill " + sp.fillAmount.ToString(Inv) + " " + sp.color;
				case UISlider sl: return "value " + sl.value.ToString("0.###", Inv);
				case UIPopupList pl: return pl.value + " of " + string.Join(", ", pl.items);
				case UITweener t: return t.enabled ? "playing" : "idle";
				case Animator a: return "state " + a.State;
				case Camera cam: return "fov " + cam.fieldOfView.ToString(Inv) + (cam.depthTextureMode != 0 ? " depth texture " + cam.depthTextureMode : "");
				case UITexture tx: return (tx.mainTexture != null ? "texture " : "no texture ") + tx.width + "x" + tx.height;
				case AudioSource au: return au.isPlaying ? "playing" : "stopped";
				case ParticleSystem ps: return ps.isPlaying ? "playing" : "stopped";
				case TextMesh tm: return "\"" + tm.text + "\"";
				case GUIText gt: return "\"" + gt.text + "\"";
				case Renderer r: return (r.enabled ? "shown" : "hidden") + (r.sharedMaterial != null ? " " + r.sharedMaterial.name + " " + r.sharedMaterial.color : "");
				case Collider col: return (col.enabled ? "on" : "off") + " layer " + col.gameObject.layer;
				case KittenControllerScript k: return "state " + k.curr_state;
				case CameraFollowScript cf: return "target " + (cf.target ? Path(cf.target.gameObject) : "none") + (cf.follow ? ", following" : "");
				case Behaviour b: return b.enabled ? "" : "disabled";
				default: return "";
			}
		}
	}
}
