// Part of the player: the "jump_snow" scene, the bell dream (BellGameScript).
using UnityEngine;

namespace Player
{
	public static class JumpSnow
	{
		public static void Build()
		{
		}
	}
}
