/*
 * Runs the examples scene and one garden game to check the UI helpers: links, a fetched picture,
 * double taps, scene loading with a persistent singleton, and the frame-rate, colour-picker, hat
 * and debug widgets. The last test follows the stars won in a game up to the counter. Results are
 * read from the log, the scene name and component state after each command.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class ComponentTests
	{
		[Fact]
		public void U1_example_link_opens_its_address_and_the_wool_button_loads_its_level()
		{
			Play p = new Play("examples");
			p.Do("tap credits");
			// Only the start of the store address is matched, so the package id that follows is
			// not part of the check.
			Assert.True(p.Logged("OpenURL: market://details?id="));
			p.Do("click Woll OnClick");
			Assert.Equal("woll", Runtime.SceneName);
		}

		[Fact]
		public void U1_example_picture_is_fetched_from_its_address()
		{
			// The test's picture bytes are written into the temp folder first, so the scene's
			// fetch finds them at the address it reads from.
			File.WriteAllBytes(Path.Combine(Path.GetTempPath(), "example.png"), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAAEElEQVR4nGP438AARww4OQBqQBH1OV4fMAAAAABJRU5ErkJggg=="));
			Play p = new Play("examples");
			p.Do("wait 0.5");
			UITexture icon = GameObject.Find("icon").GetComponent<UITexture>();
			Assert.NotNull(icon.mainTexture);
			// The fetched texture must come out 4 by 3, so the icon is sized from the picture
			// itself.
			Assert.Equal((4, 3), (icon.width, icon.height));
		}

		[Fact]
		public void U1_a_double_tap_recolours_the_logo_only_when_it_is_on_the_logo()
		{
			Play p = new Play("examples");
			Renderer logo = GameObject.Find("logo").GetComponent<Renderer>();
			p.Do("tap 100 100", "tap 100 100");
			// A double tap away from the logo leaves its material unset. The coloured-material
			// check comes after this one.
			Assert.Null(logo.sharedMaterial);
			p.Do("tap logo", "tap logo");
			Assert.NotEqual(Color.white, logo.material.color);
		}

		[Fact]
		public void U1_main_menu_loads_the_start_menu_and_the_persistent_singleton_stays_one()
		{
			Play p = new Play("examples");
			PersistentSingleton first = UnityEngine.Object.FindObjectOfType<PersistentSingleton>();
			p.Do("gui Main menu", "wait 0.1");
			Assert.Equal("StartMenu", Runtime.SceneName);
			p.Do("scene examples");
			// Reloading the examples scene must not add a second PersistentSingleton: the one
			// found first is still the only one.
			Assert.Same(first, UnityEngine.Object.FindObjectsOfType<PersistentSingleton>().Single());
		}

		[Fact]
		public void U1_examples_show_the_frame_rate_the_picked_colour_one_hat_and_the_debug_text()
		{
			Play p = new Play("examples");
			// Attaching party_hat twice is deliberate. The later Single check proves the second
			// attach does not add another hat.
			p.Do("wait 1", "click color_picker Select 0.2,0.5", "click head Attach party_hat", "click head Attach party_hat", "click _Debug debug_purchase bought");
			Assert.Equal("30", GameObject.Find("fps").GetComponent<GUIText>().text);
			// The preview must take exactly the picked colour, and the next line rules out the
			// white it would otherwise keep.
			Assert.Equal(GameObject.Find("color_picker").GetComponent<UIColorPicker>().value, GameObject.Find("color_preview").GetComponent<UISprite>().color);
			Assert.NotEqual(Color.white, GameObject.Find("color_preview").GetComponent<UISprite>().color);
			Assert.Single(Runtime.AllObjects, g => g.name == "party_hat(Clone)" && g.transform.parent.name == "head" && g.activeInHierarchy);
			Assert.Equal("bought", p.Label("label_debug"));
		}

		[Fact]
		public void U1_stars_won_in_a_game_fly_to_the_counter_which_shows_them()
		{
			Play p = new Play("level", SavedGarden());
			Assert.Null(GameObject.Find("stars_count"));
			p.Do("wait 1", "click Panel_bot ask_pet_poop_game", "wait 3");
			// Eight litter taps are expected to give 3 stars, and the 1.6 s wait lets the star
			// count label settle.
			for (int i = 0; i < 8; i++) p.Do("click Poop_game tap");
			p.Do("wait 1.6");
			Assert.Equal("3", p.Label("stars_nbr"));
			p.Do("wait 4");
			// After the stars fly, stars_count exists and is scaled up past 1.
			Assert.True(GameObject.Find("stars_count").transform.localScale.x > 1f);
		}
	}
}
