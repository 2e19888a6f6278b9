// Part of the player: the "shop_kitten" scene, the kitten adoption shop (PanelShopKittenScript).
using UnityEngine;

namespace Player
{
	public static class ShopKitten
	{
		public static void Build()
		{
		}
	}
}
