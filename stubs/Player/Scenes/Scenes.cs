// Part of the player: the scenes of the build, one builder a scene (the files beside this one).
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		public static void Register()
		{
			Runtime.RegisterScene("StartMenu", StartMenu.Build);
			Runtime.RegisterScene("level", Level.Build);
			Runtime.RegisterScene("shop_new", ShopNew.Build);
			Runtime.RegisterScene("shop", Shop.Build);
			Runtime.RegisterScene("shop_items", ShopItems.Build);
			Runtime.RegisterScene("shop_kitten", ShopKitten.Build);
			Runtime.RegisterScene("slot_machine_level_new", SlotMachine.Build);
			Runtime.RegisterScene("bathroom", Bathroom.Build);
			Runtime.RegisterScene("run", Run.Build);
			Runtime.RegisterScene("jump_snow", JumpSnow.Build);
			Runtime.RegisterScene("woll", Woll.Build);
			Runtime.RegisterScene("AdinCubeExample", AdinCubeExample.Build);
			Runtime.RegisterScene("examples", Examples.Build);
		}
	}
}
