// Part of the player: the "shop_items" scene, the shop of game items (PanelShopItemScript).
using UnityEngine;

namespace Player
{
	public static class ShopItems
	{
		public static void Build()
		{
		}
	}
}
