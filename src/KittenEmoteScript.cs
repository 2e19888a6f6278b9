using UnityEngine;

/// <summary>
/// Shows above the kitten the need it lacks most (its KittenStatsScript), while enabled and
/// define_enable, once that need is below show_below.
/// </summary>
public class KittenEmoteScript : MonoBehaviour {

	public GameObject[] emotes;		// mood, hunger, poop, fur, sleep, as in the status panel
	public int show_below = 3000;
	public bool define_enable = true;

	private KittenStatsScript stats;
	private float hide_until;

	void Awake () {
		stats = GetComponent<KittenStatsScript>();
	}

	void Update () {
		int need = -1;
		if (define_enable && Time.time >= hide_until) {
			int[] values = { stats.my_mood, stats.my_hunger, stats.my_poop, stats.my_fur, stats.my_sleep };
			int lowest = show_below;
			for (int i = 0; i < values.Length; i++) {
				if (values[i] < lowest) {
					lowest = values[i];
					need = i;
				}
			}
		}
		show(need);
	}

	void OnDisable () {
		show(-1);
	}

	/// <summary>
	/// Hides the emote for that many seconds, while the kitten scratches or washes.
	/// </summary>
	public void hide_emote_time (int seconds) {
		hide_until = Time.time + seconds;
	}

	void show (int need) {
		for (int i = 0; i < emotes.Length; i++)
			emotes[i].SetActive(i == need);
	}
}
