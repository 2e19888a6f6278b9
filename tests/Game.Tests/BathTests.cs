/*
 * Opens the bathroom from a garden past the tutorial, with fur and poop at 5000. It soaps the
 * kitten by repeated drags, counts the active soap marks, and rinses them with the shower. The
 * mark count n then drives every expected number: the progress bar, the four needs, the shine
 * flag, the help flag and the soap task.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BathTests
	{
		/// <summary>
		/// Extra prefs are appended after the fixed ones, so a test can add a daily task without
		/// repeating the base save.
		/// </summary>
		static Play Bath(params (string, object)[] prefs)
		{
			Play p = new Play("level", new (string, object)[] { ("select_kitten", 1), ("kitten_count", 1), ("tutorial", 16), ("my_fur0", 5000), ("my_poop0", 5000) }.Concat(prefs).ToArray());
			// The waits let the garden load and the bathroom scene take over before the first soap
			// drag.
			p.Do("wait 1", "click Panel_bot launch_bathroom", "wait 1.5");
			return p;
		}

		static int Soap(Play p, int drags)
		{
			// The vertical offset cycles -20, 0, 20, so successive strokes cover three bands
			// instead of soaping one line.
			for (int i = 0; i < drags; i++) p.Do("drag soap 600 " + (i % 3 * 20 - 20));
			// Only active clones are counted, so marks already removed do not inflate n.
			return Runtime.AllObjects.Count(g => g.name == "soap_mark(Clone)" && g.activeInHierarchy);
		}

		[Fact]
		public void B1_soap_then_shower_washes_the_marks_into_the_needs_and_the_kitten_shines()
		{
			Play p = Bath();
			int n = Soap(p, 36);
			// Thirty-six drags are expected to leave between 70 and 89 marks, which is enough for
			// the shine but short of the 90 the soap task needs.
			Assert.InRange(n, 70, 89);
			// The bar falls as marks rise: with n = 80 it reads 0.2, compared to three decimals.
			Assert.Equal(1f - n / 100f, Runtime.AllObjects.Single(g => g.name == "progress_bar").GetComponent<UISlider>().value, 3);
			p.Do("drag shower -600 0", "wait 0.5");
			// Rinsing fills fur to 10000, takes 10 per mark from sleep and hunger and adds 2 per
			// mark to poop. With n = 80 that gives sleep and hunger 9200 and poop 5160.
			Assert.Equal((10000, 10000 - 10 * n, 10000 - 10 * n, 5000 + 2 * n), (PlayerPrefs.GetInt("my_fur0"), PlayerPrefs.GetInt("my_sleep0"), PlayerPrefs.GetInt("my_hunger0"), PlayerPrefs.GetInt("my_poop0")));
			Assert.Equal(1, PlayerPrefs.GetInt("shine0"));
			Assert.Equal(1, PlayerPrefs.GetInt("hf_info" + (int)HFScript.list_hf.go_shower));
			Assert.Equal("shake", GameObject.Find("kitten").GetComponent<Animator>().State);
			p.Do("click Bathroom return_house", "wait 1.5");
			Assert.Equal("level", Runtime.SceneName);
			p.NoErrors();
		}

		[Fact]
		public void Fewer_than_70_washed_marks_neither_shine_nor_shake()
		{
			Play p = Bath();
			int n = Soap(p, 10);
			p.Do("drag shower -600 0", "wait 0.5");
			// Below 70 marks fur only gains 200 per mark. For example, 20 marks take it from 5000
			// to 9000, and neither shine0 nor the help flag is written.
			Assert.Equal(5000 + 200 * n, PlayerPrefs.GetInt("my_fur0"));
			Assert.False(PlayerPrefs.HasKey("shine0"));
			Assert.False(PlayerPrefs.HasKey("hf_info" + (int)HFScript.list_hf.go_shower));
		}

		[Fact]
		public void Ninety_marks_complete_the_use_all_soap_task()
		{
			Play p = Bath(("task_1", (int)TaskScript.list_task.use_all_soap));
			// Fifty drags must reach 90 or more marks, which validates task slot 1.
			Assert.InRange(Soap(p, 50), 90, 100);
			Assert.Equal(1, PlayerPrefs.GetInt("valided_task_1"));
		}
	}
}
