// Stand-in for the Unity player loop: the runtime that plays frames of the engine stand-in (lifecycle
// messages, coroutines, Invoke, end-of-frame destroys and scene loads), feeds input and resets all
// between tests. Not a Unity API: the player (stubs/Player) and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Runtime
	{
		/// <summary>
		/// Each frame advances time by exactly this many seconds, times Time.timeScale, unlike
		/// Unity, where a frame's time follows real elapsed time.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Scheduled> invokes = new List<Scheduled>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool building;
		static string pendingScene;
		static float fixedTime;

		/// <summary>Where the game's log goes (Debug.Log, print, errors).</summary>
		public static Action<string> Log = Console.WriteLine;
		/// <summary>Errors and exceptions logged since the last reset.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static string SceneName { get; private set; } = "";

		internal class Scheduled
		{
			public object owner;
			public string name;
			public float time;
			public Action action;
		}

		public static void RegisterScene(string name, Action builder)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = builder;
		}
		internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

		/// <summary>All the objects of the scene, active or not (prefabs included).</summary>
		public static IEnumerable<GameObject> AllObjects { get { return objects.Where(g => !g.destroyed).ToList(); } }

		/// <summary>The objects of the loaded scene, without those kept across loads.</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return AllObjects.Where(g => !g.transform.root.gameObject.keep).ToList(); } }

		/// <summary>Marks an object as a prefab: kept aside, inactive in the scene, active when instantiated.</summary>
		public static GameObject Prefab(GameObject go) { go.isAsset = true; return go; }

		internal static void LoadScene(string name) { pendingScene = name; }

		/// <summary>Loads a scene at once, as the end of a frame does.</summary>
		public static void LoadSceneNow(string name)
		{
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action builder)) { Error("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (GameObject g in objects.Where(g => g.transform.parentValue == null && !g.keep).ToList()) DestroyNow(g);
			List<GameObject> survivors = objects.ToList();
			SceneName = name;
			Time.levelLoadTime = Time.time;
			building = true;
			try { builder(); }
			finally { building = false; }
			foreach (GameObject g in objects.Except(survivors).Where(g => g.transform.parentValue == null).ToList())
				if (g.activeInHierarchy) ActivationChanged(g, true);
			int index = SceneIndex(name);
			foreach (GameObject g in survivors.Where(g => g.activeInHierarchy))
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnLevelWasLoaded", index, true);
		}

		/// <summary>Runs an action at the start of the next frame (how the Android side's messages arrive).</summary>
		public static void NextFrame(Action action) { nextFrame.Add(action); }

		internal static void Error(string message)
		{
			Errors.Add(message);
			Log(message);
		}

		// ---- lifecycle ----

		static IEnumerable<MonoBehaviour> Behaviours(GameObject g) { return g.components.OfType<MonoBehaviour>().ToList(); }

		internal static void Awaken(Component c)
		{
			if (c is MonoBehaviour m && !m.destroyed)
			{
				if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
				if (m.enabledValue && !m.destroyed && m.go.activeInHierarchy) Call(m, "OnEnable");
			}
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (building || go.destroyed) return;
			foreach (MonoBehaviour m in Behaviours(go))
			{
				if (active) Awaken(m);
				else
				{
					foreach (Coroutine c in m.coroutines.ToList()) Stop(c);
					if (m.awoken && m.enabledValue) Call(m, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelfValue) ActivationChanged(child.gameObject, active);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				List<Transform> all = go.transform.Self().ToList();
				foreach (Transform t in all)
					if (t.gameObject.activeInHierarchy)
						foreach (MonoBehaviour m in Behaviours(t.gameObject)) if (m.awoken && m.enabledValue) Call(m, "OnDisable");
				foreach (Transform t in all)
					foreach (MonoBehaviour m in Behaviours(t.gameObject)) if (m.awoken) Call(m, "OnDestroy");
				go.transform.SetParentRaw(null);
				foreach (Transform t in all)
				{
					foreach (Component c in t.gameObject.components) Forget(c);
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour m && m.awoken)
				{
					if (m.enabledValue && m.go.activeInHierarchy) Call(m, "OnDisable");
					Call(m, "OnDestroy");
				}
				Forget(c);
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			if (c is MonoBehaviour m) { foreach (Coroutine co in m.coroutines.ToList()) Stop(co); }
			invokes.RemoveAll(s => s.owner == (object)c);
			c.destroyed = true;
		}

		// ---- messages by name ----

		static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(mi => mi.Name == name).ToArray();
				found = all.FirstOrDefault(mi => mi.GetParameters().Length == args) ?? all.FirstOrDefault(mi => mi.GetParameters().Length <= 1);
			}
			methods[(type, name, args)] = found;
			return found;
		}

		/// <summary>Calls a method by name (private too) on a behaviour; false when it has none.</summary>
		internal static bool Call(MonoBehaviour m, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo mi = Find(m.GetType(), name, hasArg ? 1 : 0);
			if (mi == null) return false;
			object r = Run(m, mi, arg, hasArg);
			if (r is IEnumerator e && m.go.activeInHierarchy) StartCoroutine(m, e, name);
			return true;
		}

		internal static object Invoke(MonoBehaviour m, string name, object arg, bool hasArg)
		{
			MethodInfo mi = Find(m.GetType(), name, hasArg ? 1 : 0);
			if (mi == null) { Error("Coroutine '" + name + "' couldn't be started!"); return null; }
			return Run(m, mi, arg, hasArg);
		}

		static object Run(MonoBehaviour m, MethodInfo mi, object arg, bool hasArg)
		{
			ParameterInfo[] ps = mi.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0]) };
			try { return mi.Invoke(m, args); }
			catch (TargetInvocationException e) { Exception(e.InnerException, m); return null; }
		}

		static object Convert(object arg, ParameterInfo p)
		{
			if (arg == null) return p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null);
			if (p.ParameterType.IsInstanceOfType(arg)) return arg;
			if (p.ParameterType.IsEnum) return Enum.ToObject(p.ParameterType, arg);
			return System.Convert.ChangeType(arg, p.ParameterType, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void Exception(Exception e, Object context)
		{
			Error(e.GetType().Name + ": " + e.Message + (context ? " (" + context.name + ")" : "") + "\n" + e.StackTrace);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.go.activeInHierarchy)
			{
				Error("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(Coroutine c)
		{
			c.done = true;
			c.owner.coroutines.Remove(c);
			coroutines.Remove(c);
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Exception(e, c.owner); Stop(c); return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Stop(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = y;
				c.yieldFrame = Time.frameCount;
				if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.yieldFrame >= Time.frameCount) return false;
			// Any yield value not listed here resumes on the first frame after the yield, after
			// Update and the invokes. So values that Unity times in their own way, such as waiting
			// for a fixed step or for the end of a frame, get no timing of their own here.
			switch (c.waitFor)
			{
				case WaitForSeconds _: return Time.time >= c.resumeAt;
				case Coroutine inner: return inner.done;
				case WWW www: return www.isDone;
				default: return true;
			}
		}

		// ---- cloning ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			copy.activeSelfValue = src.activeSelfValue;
			if (copy.activeInHierarchy) ActivationChanged(copy, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name) { layer = src.layer, tag = src.tag, activeSelfValue = false };
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = dst;
				dst.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.activeSelfValue = child.gameObject.activeSelfValue;
				cc.transform.SetParentRaw(dst.transform);
			}
			return dst;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Transform st)
			{
				Transform dt = (Transform)dst;
				dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
				return;
			}
			if (src is Behaviour sb) ((Behaviour)dst).enabledValue = sb.enabledValue;
			// Copies every writable instance field, private ones included, and deep-copies
			// Serializable class values through Remap. Unity's Instantiate copies only serialized
			// fields, so a private field without SerializeField carries over to the clone here but
			// gets its default value in Unity.
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object n) ? n : o;
				case Array a:
					Array copy = (Array)a.Clone();
					for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
					return copy;
				case IList list when value.GetType().IsGenericType:
					IList l = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) l.Add(Remap(item, map));
					return l;
			}
			Type type = value.GetType();
			if (type.IsClass && type != typeof(string) && type.IsSerializable && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(type, true);
				for (Type t = type; t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			return value;
		}

		// ---- frames ----

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour m && m.enabledValue && m.awoken) list.Add(m);
			return list;
		}

		static void Each(List<MonoBehaviour> list, string message, Func<MonoBehaviour, bool> when = null)
		{
			foreach (MonoBehaviour m in list)
				if (!m.destroyed && m.enabledValue && m.go.activeInHierarchy && (when == null || when(m))) Call(m, message);
		}

		/// <summary>Plays one frame of FrameTime seconds.</summary>
		public static void Frame()
		{
			float dt = FrameTime;
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (Action a in nextFrame.ToList()) { nextFrame.Remove(a); try { a(); } catch (Exception e) { Exception(e, null); } }

			fixedTime += Time.deltaTime;
			// FixedUpdate reaches only behaviours already started, and Start runs after this loop.
			// So a behaviour that becomes live this frame gets its first FixedUpdate one frame
			// later, whereas Unity calls Start before the first FixedUpdate.
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Each(Live(), "FixedUpdate", m => m.started);
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}

			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour m in live)
				if (!m.started && !m.destroyed && m.enabledValue && m.go.activeInHierarchy) { m.started = true; Call(m, "Start"); }
			Each(Live(), "Update", m => m.started);

			foreach (Scheduled s in invokes.Where(s => s.time <= Time.time).OrderBy(s => s.time).ToList())
			{
				invokes.Remove(s);
				try { s.action(); } catch (Exception e) { Exception(e, s.owner as Object); }
			}
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && Ready(c)) Advance(c);

			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToList())
						if (c is IEngineUpdate u && !(c is Behaviour b && !b.enabledValue)) u.EngineUpdate(Time.deltaTime);

			Each(Live(), "LateUpdate", m => m.started);
			GUI.BeginPass();
			Each(Live(), "OnGUI", m => m.started);
			GUI.EndPass();

			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingScene != null) LoadSceneNow(pendingScene);
			Input.EndFrame();
		}

		/// <summary>Plays frames for that much game time (unscaled).</summary>
		public static void Play(float seconds)
		{
			// Rounds to whole frames and plays at least one, so Play(0.05f) plays 2 frames (0.05 /
			// (1/30) = 1.5, rounded to 2), which is about 0.067 s of game time.
			int frames = Mathf.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		/// <summary>Sets everything back as a new start of the player does, without the scene builders.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); nextFrame.Clear(); Errors.Clear();
			pendingScene = null; fixedTime = 0f; building = false; QuitRequested = false; SceneName = "";
			PlayerPrefs.Clear();
			Input.Reset();
			Time.Reset();
			AudioListener.volume = 1f;
			GUI.color = Color.white;
			GUI.Reset();
			Physics.Reset();
			// Unity seeds its generator differently at each start, whereas every reset here
			// replays the same sequence.
			Random.Reseed(0);
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Game"))
				foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
					if (t.TypeInitializer == null) continue;
					System.Reflection.Emit.DynamicMethod rerun = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
					System.Reflection.Emit.ILGenerator il = rerun.GetILGenerator();
					il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
					il.Emit(System.Reflection.Emit.OpCodes.Ret);
					((Action)rerun.CreateDelegate(typeof(Action)))();
				}
		}
	}

	/// <summary>An engine component that the runtime advances each frame (animator, particles, audio).</summary>
	internal interface IEngineUpdate { void EngineUpdate(float dt); }
}
