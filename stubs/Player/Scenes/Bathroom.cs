// Part of the player: the "bathroom" scene, the bath (BathroomScript).
using UnityEngine;

namespace Player
{
	public static class Bathroom
	{
		public static void Build()
		{
		}
	}
}
