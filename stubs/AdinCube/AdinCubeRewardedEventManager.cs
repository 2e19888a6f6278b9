// Stand-in for the AdinCube SDK's rewarded-ad event manager: the static events the game subscribes to,
// raised by the AdinCube stand-in (fetch: OnAdFetched; show: OnAdShown, OnAdCompleted, OnAdHidden).
using System;

public static class AdinCubeRewardedEventManager
{
	public static event Action OnAdFetched;
	public static event Action<string> OnFetchError;
	public static event Action OnAdShown;
	public static event Action<string> OnError;
	public static event Action OnAdClicked;
	public static event Action OnAdCompleted;
	public static event Action OnAdHidden;

	internal static void AdFetched() { if (OnAdFetched != null) OnAdFetched(); }
	internal static void AdShown() { if (OnAdShown != null) OnAdShown(); }
	internal static void AdCompleted() { if (OnAdCompleted != null) OnAdCompleted(); }
	internal static void AdHidden() { if (OnAdHidden != null) OnAdHidden(); }
}
