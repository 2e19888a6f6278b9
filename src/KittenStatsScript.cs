using System;
using UnityEngine;

/// <summary>
/// The five needs of a kitten, 0 to 10000 (full), saved per kitten as "my_hunger" + reference and
/// so on, for the reference its KittenCustomizeScript holds.
/// </summary>
public class KittenStatsScript : MonoBehaviour {

	public static bool no_sleep;		// stay-awake potion: my_sleep does not go down

	private int hunger, mood, fur, sleep, poop;
	private int reference = -1;			// -1 until loaded

	public int my_hunger { get { load(); return hunger; } set { hunger = save("my_hunger", value); if (hunger == 10000) TaskScript.valid_task(TaskScript.list_task.full_food); } }
	public int my_mood { get { load(); return mood; } set { mood = save("my_mood", value); if (mood == 10000) TaskScript.valid_task(TaskScript.list_task.full_happy); } }
	public int my_fur { get { load(); return fur; } set { fur = save("my_fur", value); if (fur == 10000) TaskScript.valid_task(TaskScript.list_task.full_clean); } }
	public int my_poop { get { load(); return poop; } set { poop = save("my_poop", value); if (poop == 10000) TaskScript.valid_task(TaskScript.list_task.full_poop); } }
	public int my_sleep {
		get { load(); return sleep; }
		set {
			load();
			if (!no_sleep || value >= sleep)
				sleep = save("my_sleep", value);
		}
	}

	/// <summary>
	/// Loads the needs of the kitten KittenCustomizeScript now shows; a new kitten starts full.
	/// </summary>
	public void take_new_reference () {
		KittenCustomizeScript custo = GetComponent<KittenCustomizeScript>();
		reference = custo ? custo.reference : 0;
		hunger = PlayerPrefs.GetInt("my_hunger" + reference, 10000);
		mood = PlayerPrefs.GetInt("my_mood" + reference, 10000);
		fur = PlayerPrefs.GetInt("my_fur" + reference, 10000);
		sleep = PlayerPrefs.GetInt("my_sleep" + reference, 10000);
		poop = PlayerPrefs.GetInt("my_poop" + reference, 10000);
	}

	void load () {
		if (reference == -1)
			take_new_reference();
	}

	int save (string key, int value) {
		load();
		value = Mathf.Clamp(value, 0, 10000);
		PlayerPrefs.SetInt(key + reference, value);
		return value;
	}

	public static int ConvertToUnixTimestamp (DateTime date) {
		return (int)(date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
