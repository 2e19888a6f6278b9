// Part of the player: the "AdinCubeExample" scene, the ad screens (RewardedScene, InterstitialScene).
using UnityEngine;

namespace Player
{
	public static class AdinCubeExample
	{
		public static void Build()
		{
		}
	}
}
