// Part of the player: the "shop" scene, the old accessory shop (PanelShopScript).
using UnityEngine;

namespace Player
{
	public static class Shop
	{
		public static void Build()
		{
		}
	}
}
