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
	}
}
