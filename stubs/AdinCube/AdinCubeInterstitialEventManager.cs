// Stand-in for the AdinCube SDK's interstitial event manager: the static events the game subscribes
// to, raised by the AdinCube stand-in (show: OnAdShown, then OnAdHidden).
using System;

public static class AdinCubeInterstitialEventManager
{
	public static event Action OnAdCached;
	public static event Action OnAdShown;
	public static event Action<string> OnError;
	public static event Action OnAdClicked;
	public static event Action OnAdHidden;

	internal static void AdShown() { if (OnAdShown != null) OnAdShown(); }
	internal static void AdHidden() { if (OnAdHidden != null) OnAdHidden(); }
}
