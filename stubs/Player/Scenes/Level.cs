// Part of the player: the "level" scene, the garden. (Placeholder until its builder is written.)
using UnityEngine;

namespace Player
{
	public static class Level
	{
		public static void Build()
		{
		}
	}
}
