// Part of the player: the "run" scene, the run dream (RunKittenScript).
using UnityEngine;

namespace Player
{
	public static class Run
	{
		public static void Build()
		{
		}
	}
}
