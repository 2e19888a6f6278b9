// The player: the stand-in for Unity's player, the one start of the game. It registers a builder for
// each scene, loads "StartMenu", then reads the player's commands from standard input.
using System;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main()
		{
			Scenes.Register();
			Runtime.LoadSceneNow("StartMenu");
			Runtime.Frame();
			Console.WriteLine("scene " + Runtime.SceneName);
			Commands commands = new Commands();
			string line;
			while (!Runtime.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "") continue;
				Console.WriteLine("> " + line.Trim());
				string answer = commands.Run(line);
				if (answer.Length > 0) Console.WriteLine(answer);
			}
			PlayerPrefs.Save();
			return 0;
		}
	}
}
