using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AdsTests
	{
		[Fact]
		public void A1_rewarded_ad_is_fetched_then_shown_to_its_end_and_each_event_toasts()
		{
			Play p = new Play("AdinCubeExample");
			p.Do("gui Fetch", "wait 0.2", "gui Show", "wait 0.2");
			foreach (string e in new[] { "OnAdFetched", "OnAdShown", "OnAdCompleted", "OnAdHidden" })
				Assert.True(p.Logged("[toast] " + e), e);
		}

		[Fact]
		public void A1_show_before_a_fetch_shows_the_interstitial_not_the_video()
		{
			Play p = new Play("AdinCubeExample");
			p.Do("gui Show", "wait 0.2");
			Assert.True(p.Logged("[toast] OnAdHidden"));
			Assert.False(p.Logged("OnAdCompleted"));
		}
	}
}
