// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs: reads and writes UnityEngine.PlayerPrefs under
// the same key, in the clear.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	}
}
