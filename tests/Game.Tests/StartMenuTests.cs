/*
 * Starts the loading screen under an APP_CHANNEL environment value and checks two things: the
 * saved VersionNum, which falls back to "Other" when the variable is unset, and which of the three
 * link buttons show.
 */
using System;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class StartMenuTests
	{
		[Theory]
		[InlineData("Oppo", true, true, true)]
		[InlineData("Vivo", true, false, true)]
		[InlineData(null, false, false, false)]
		public void L1_channel_shows_its_buttons_and_play_loads_the_garden(string channel, bool kefu, bool more, bool privacy)
		{
			// The value is set before the Play is created and cleared in finally, so later tests
			// start without a channel.
			Environment.SetEnvironmentVariable("APP_CHANNEL", channel);
			try
			{
				Play p = new Play();
				p.Do("wait 0.5");
				Assert.Equal(channel ?? "Other", PlayerPrefs.GetString("VersionNum"));
				Assert.Equal((kefu, more, privacy), (Shown("KeFu"), Shown("Moregame"), Shown("Privacy")));
				p.Do("click LoadingScreen Play");
				Assert.Equal("level", Runtime.SceneName);
			}
			finally { Environment.SetEnvironmentVariable("APP_CHANNEL", null); }
		}

		[Fact]
		public void L2_links_reach_the_android_side()
		{
			Play p = new Play();
			// Each link button sends its own message to the Android side.
			p.Do("click LoadingScreen Moregame", "click LoadingScreen KeFu", "click LoadingScreen Privacy");
			Assert.True(p.Logged("[Android] MoreGame"));
			Assert.True(p.Logged("[Android] KeFu"));
			Assert.True(p.Logged("[Android] YinSiXieYi"));
		}
	}
}
