// Stand-in for the AdinCube ad SDK's entry point: Rewarded.Fetch/Show and Interstitial.Show answer
// through the event managers as the ad network does, one event a frame; NativeLog writes to the log,
// NativeToast prints the toast.
using System;
using UnityEngine;

public static class AdinCube
{
	public static class Rewarded
	{
		public static void Fetch() { OneFrameApart(AdinCubeRewardedEventManager.AdFetched); }
		public static void Show()
		{
			OneFrameApart(AdinCubeRewardedEventManager.AdShown, AdinCubeRewardedEventManager.AdCompleted, AdinCubeRewardedEventManager.AdHidden);
		}
	}

	public static class Interstitial
	{
		public static void Show() { OneFrameApart(AdinCubeInterstitialEventManager.AdShown, AdinCubeInterstitialEventManager.AdHidden); }
	}

	public static void NativeLog(string message) { Debug.Log(message); }
	public static void NativeToast(string message) { Debug.Log("[toast] " + message); }

	// Runs the first step at the next frame, each following one a frame later.
	static void OneFrameApart(params Action[] steps) { Step(steps, 0); }
	static void Step(Action[] steps, int i)
	{
		if (i >= steps.Length) return;
		Runtime.NextFrame(() =>
		{
			try { steps[i](); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
			Step(steps, i + 1);
		});
	}
}
