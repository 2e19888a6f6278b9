// Part of the player: the "slot_machine_level_new" scene, the casino, slot machine and wheel.
using UnityEngine;

namespace Player
{
	public static class SlotMachine
	{
		public static void Build()
		{
		}
	}
}
