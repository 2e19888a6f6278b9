// Part of the player: the "woll" scene, the keep-up wool game (WollScript), which no code loads.
using UnityEngine;

namespace Player
{
	public static class Woll
	{
		public static void Build()
		{
		}
	}
}
