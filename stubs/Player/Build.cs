// Part of the player (the stand-in for Unity's player): what the scene builders share to create a
// scene's objects, as the editor's saved scene holds them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class Build
	{
		public const int UI = 5;

		/// <summary>A new object, placed under a parent (local position) or in the world.</summary>
		public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f, int layer = 0, string tag = null, bool active = true)
		{
			GameObject go = new GameObject(name) { layer = layer };
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, z);
			if (!active) go.SetActive(false);
			return go;
		}

		public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
		{
			T c = go.GetComponent<T>() ?? go.AddComponent<T>();
			set?.Invoke(c);
			return c;
		}

		/// <summary>An object on the interface layer.</summary>
		public static GameObject U(string name, Transform parent, float x = 0f, float y = 0f, bool active = true)
		{
			return Obj(name, parent, x, y, 0f, UI, null, active);
		}

		/// <summary>A button the player can touch: a collider on the interface layer.</summary>
		public static GameObject Btn(string name, Transform parent, float x, float y, bool active = true)
		{
			GameObject g = U(name, parent, x, y, active);
			g.Box(80f, 80f, 1f);
			g.Add<UIButton>();
			return g;
		}

		/// <summary>The button's onClick as the scene wires it (a UIButton added where there is none): each call in turn.</summary>
		public static GameObject On(this GameObject button, params EventDelegate.Callback[] calls)
		{
			foreach (EventDelegate.Callback c in calls) button.Add<UIButton>().onClick.Add(new EventDelegate(c));
			return button;
		}

		/// <summary>A button whose onClick calls what the scene's button calls.</summary>
		public static GameObject Btn(string name, Transform parent, float x, float y, EventDelegate.Callback onClick, bool active = true)
		{
			return Btn(name, parent, x, y, active).On(onClick);
		}

		/// <summary>The interface camera of an unscaled root (a unit a pixel of the 720-high screen), through which
		/// a tap reaches a button.</summary>
		public static void UiCamera(Transform root)
		{
			Obj("Camera", root, 0f, 0f, -100f, UI).Add<Camera>(c => { c.orthographic = true; c.orthographicSize = 360f; c.depth = 1f; }).gameObject.Add<UICamera>();
		}

		/// <summary>A box collider of that size on the object.</summary>
		public static BoxCollider Box(this GameObject go, float sx = 1f, float sy = 1f, float sz = 1f, bool trigger = false)
		{
			return go.Add<BoxCollider>(b => { b.size = new Vector3(sx, sy, sz); b.isTrigger = trigger; });
		}

		/// <summary>A closed panel: scale 0 with its TweenScale ready to open it.</summary>
		public static TweenScale Panel(this GameObject go)
		{
			go.transform.localScale = Vector3.zero;
			return go.Add<TweenScale>(t => { t.from = Vector3.zero; t.to = Vector3.one; t.duration = 0.3f; t.enabled = false; });
		}

		public static UILabel Label(string name, Transform parent, string text = "")
		{
			return Obj(name, parent, layer: UI).Add<UILabel>(l => l.text = text);
		}

		/// <summary>Fills each null public field of the loaded scene's components that holds an object: a game
		/// component of that type already there (not a widget or tween: each field has its own), else a new
		/// child named after the field carrying it (blank art for clips, materials and textures); arrays get
		/// one element.</summary>
		public static void FillAll()
		{
			List<Component> all = Runtime.AllObjects.SelectMany(g => g.GetComponents<Component>()).ToList();
			foreach (Component c in Runtime.SceneObjects.SelectMany(g => g.GetComponents<Component>()).Where(c => c.GetType().Assembly.GetName().Name == "Game"))
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.GetValue(c) != null) continue;
					Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
					if (!typeof(UnityEngine.Object).IsAssignableFrom(t)) continue;
					UnityEngine.Object value = Make(c, f.Name, t, all);
					if (value == null) continue;
					if (f.FieldType.IsArray) { Array a = Array.CreateInstance(t, 1); a.SetValue(value, 0); f.SetValue(c, a); }
					else f.SetValue(c, value);
				}
		}

		static UnityEngine.Object Make(Component owner, string field, Type t, List<Component> all)
		{
			bool widget = typeof(UIWidget).IsAssignableFrom(t) || typeof(UIWidgetContainer).IsAssignableFrom(t) || typeof(UITweener).IsAssignableFrom(t);
			if (typeof(Component).IsAssignableFrom(t) && t.Assembly.GetName().Name == "Game" && !widget)
			{
				Component found = all.FirstOrDefault(t.IsInstanceOfType);
				if (found != null) return found;
			}
			if (t == typeof(GameObject)) return Obj(field, owner.transform, layer: owner.gameObject.layer);
			if (t == typeof(Transform)) return Obj(field, owner.transform, layer: owner.gameObject.layer).transform;
			if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
			{
				Component c = Obj(field, owner.transform, layer: owner.gameObject.layer).AddComponent(t);
				if (c is UITweener tween) tween.enabled = false;
				return c;
			}
			if (!t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
			{
				UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(t);
				art.name = field;
				return art;
			}
			return null;
		}
	}
}
