// Test helper: a fresh runtime with the player's scenes, driven by the player's own commands.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class Play
	{
		public readonly List<string> Log = new List<string>();
		readonly Player.Commands commands = new Player.Commands();

		public Play(string scene = "StartMenu", params (string key, object value)[] prefs)
		{
			Runtime.Reset();
			Runtime.Log = Log.Add;
			Player.Scenes.Register();
			foreach (var (key, value) in prefs)
			{
				if (value is int i) PlayerPrefs.SetInt(key, i);
				else if (value is float f) PlayerPrefs.SetFloat(key, f);
				else PlayerPrefs.SetString(key, (string)value);
			}
			Runtime.LoadSceneNow(scene);
			Runtime.Frame();
		}

		public string Do(params string[] lines)
		{
			return string.Join("\n", lines.Select(commands.Run));
		}

		public string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
		public bool Logged(string text) { return Log.Any(l => l.Contains(text)); }
		public void NoErrors() { Assert.Empty(Runtime.Errors); }

		// Helpers the test classes share (they import them with "using static Game.Tests.Play").

		/// <summary>The saved game the garden tests start from: one kitten picked (my_kittens_0 2), the tutorial done; <paramref name="more"/> adds saved values or overrides these.</summary>
		public static (string, object)[] SavedGarden(params (string, object)[] more)
		{
			return [("select_kitten", 1), ("kitten_count", 1), ("nbr_cat", 1), ("my_kittens_0", 2), ("tutorial", 15), .. more];
		}
		/// <summary>The garden loaded from <see cref="SavedGarden"/>, after one second of play ("wait 1").</summary>
		public static Play Garden(params (string, object)[] more)
		{
			Play p = new Play("level", SavedGarden(more));
			p.Do("wait 1");
			return p;
		}
		/// <summary>A saved int, -99 when there is none.</summary>
		public static int Pref(string key) { return PlayerPrefs.GetInt(key, -99); }
		/// <summary>An active object of that name is there.</summary>
		public static bool Shown(string name) { return GameObject.Find(name) != null; }
		/// <summary>The panel is open: its scale is not zero.</summary>
		public static bool Open(string panel) { return GameObject.Find(panel).transform.localScale.x > 0f; }
	}
}
