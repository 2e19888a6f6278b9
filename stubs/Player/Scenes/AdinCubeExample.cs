// Part of the player: the "AdinCubeExample" scene, the ad screens (RewardedScene, InterstitialScene).
using UnityEngine;

namespace Player
{
	public static class AdinCubeExample
	{
		public static void Build()
		{
			Player.Build.Obj("Main Camera", null, 0f, 0f, -10f, tag: "MainCamera").Add<Camera>();
			Player.Build.Obj("Rewarded").Add<RewardedScene>();
			Player.Build.Obj("Interstitial").Add<InterstitialScene>();
		}
	}
}
