// Part of the player: the "shop_new" scene, the shop of accessories worn on the kitten (panelShopNewScript).
using UnityEngine;

namespace Player
{
	public static class ShopNew
	{
		public static void Build()
		{
		}
	}
}
