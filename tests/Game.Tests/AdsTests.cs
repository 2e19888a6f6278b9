/*
 * Drives the ad example scene and the garden's gift, shop and gold buttons through Play's scripted
 * commands. It then checks three things: the toasts and Android calls that reach the log, the
 * emerald count in PlayerPrefs, and the label that shows it. The gift tests start from
 * SavedGarden, so their emerald arithmetic begins at 100.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class AdsTests
	{
		[Fact]
		public void A1_rewarded_ad_is_fetched_then_shown_to_its_end_and_each_event_toasts()
		{
			Play p = new Play("AdinCubeExample");
			// The 0.2 s waits let each ad step's callbacks run before the next command. The event
			// name is passed as the assert message, so a failure names the missing toast.
			p.Do("gui Fetch", "wait 0.2", "gui Show", "wait 0.2");
			foreach (string e in new[] { "OnAdFetched", "OnAdShown", "OnAdCompleted", "OnAdHidden" })
				Assert.True(p.Logged("[toast] " + e), e);
		}

		[Fact]
		public void A1_show_before_a_fetch_shows_the_interstitial_not_the_video()
		{
			Play p = new Play("AdinCubeExample");
			// With no fetch first, only OnAdHidden is expected. The absence of OnAdCompleted is
			// what tells the interstitial from the rewarded video.
			p.Do("gui Show", "wait 0.2");
			Assert.True(p.Logged("[toast] OnAdHidden"));
			Assert.False(p.Logged("OnAdCompleted"));
		}

		[Fact]
		public void G24_closing_the_gift_gives_nothing_the_video_watched_to_its_end_gives_200_emeralds()
		{
			Play p = new Play("level", SavedGarden());
			p.Do("click button_gift OnClick");
			Assert.True(Shown("Panel_gift") && !Shown("button_gift"));
			p.Do("click button_close OnClick", "wait 0.2");
			Assert.True(!Shown("Panel_gift") && Shown("button_gift"));
			// Closing the panel pays nothing: the saved 100 emeralds stand, and no GameVideo1 call
			// reaches the Android log.
			Assert.Equal(100, PlayerPrefs.GetInt("emerald"));
			Assert.False(p.Logged("GameVideo1"));
			p.Do("click button_gift OnClick", "click button_watch OnClick", "wait 0.2");
			Assert.True(p.Logged("[Android] GameVideo1(1)"));
			// The watched video adds 200, so 100 becomes 300 in PlayerPrefs and on label_emerald
			// alike.
			Assert.Equal((300, "300"), (PlayerPrefs.GetInt("emerald"), p.Label("label_emerald")));
			Assert.True(!Shown("Panel_gift") && Shown("button_gift"));
			p.NoErrors();
		}

		[Fact]
		public void G24_a_video_whose_callback_was_removed_answers_into_the_exception_and_gives_nothing()
		{
			Play p = new Play("level", SavedGarden());
			p.Do("click button_gift OnClick");
			GiftPanel panel = GameObject.Find("Panel_gift").GetComponent<GiftPanel>();
			// BuyClick starts the video, and GetDiamonds is removed before the 0.2 s wait. The
			// video's answer therefore arrives with no VideoClick handler left.
			panel.BuyClick();
			AndroidTool.single.RemoveEvent(AndroidToolEnum.VideoClick, panel.GetDiamonds);
			p.Do("wait 0.2");
			// Only the start of the error message is matched, and the emeralds must still read
			// 100.
			Assert.Contains(Runtime.Errors, e => e.StartsWith("Exception: 此委托没有数据VideoClick"));
			Assert.Equal(100, PlayerPrefs.GetInt("emerald"));
		}

		[Fact]
		public void G25_each_pack_grants_its_emeralds_an_unknown_product_nothing()
		{
			Play p = new Play("level", SavedGarden());
			int expected = 100;
			// The gains accumulate into expected: 100, 150, 270, 520, 1170, 2570, 4570. The last
			// product, 50_emerald, is not a known pack and adds 0.
			foreach (var (product, gain) in new[] { ("50_emeralds", 50), ("100_emerald", 120), ("200_emerald", 250), ("500_emerald", 650), ("1000_emerald", 1400), ("2000_emerald", 2000), ("50_emerald", 0) })
			{
				p.Do("click _ValidInApp Add_item " + product);
				Assert.Equal(expected += gain, PlayerPrefs.GetInt("emerald"));
			}
			Assert.Equal("4570", p.Label("label_emerald"));
		}

		[Fact]
		public void Gold_packs_show_an_interstitial_and_too_little_money_asks_the_android_side()
		{
			Play p = new Play("level", SavedGarden());
			// One tap on each button must log both an interstitial call (ChaPing) and the
			// not-enough request to the Android side.
			p.Do("tap button_gold", "tap button_emerald");
			Assert.True(p.Logged("[Android] ChaPing"));
			Assert.True(p.Logged("[Android] NotEnough"));
		}
	}
}
