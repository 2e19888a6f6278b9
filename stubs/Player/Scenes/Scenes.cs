// Part of the player: the scenes of the build, one builder a scene (the files beside this one).
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		public static void Register()
		{
			Runtime.RegisterScene("StartMenu", StartMenu.Build);
			//Runtime.RegisterScene("level", Level.Build);
		}
	}
}
