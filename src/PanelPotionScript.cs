/*
 * Runs the emerald-priced potion panel, which can wake the selected kitten, fill its stats, or
 * grant a one-hour stay-awake effect. Every potion goes through Check_emerald, which either
 * charges 7 emeralds or opens the in-app panel instead. The stay-awake start time is kept both in
 * save_time and in the potion_1hour pref, with -1 meaning none, so the effect survives restarts.
 * Awake restores that time into KittenStatsScript.no_sleep, and Start and Update clear it once an
 * hour has passed.
 */
using System;
using UnityEngine;

public class PanelPotionScript : MonoBehaviour {
	public PanelManagerScript panelManager;

	private TweenScale tweenScale;

	private GameSettingsScript settings;

	private PanelBotScript panelBot;

	public KittenControllerScript kitten_selected;

	private static bool invu_sleep;

	private int save_time;

	private void Awake () {
		this.settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
		this.tweenScale = base.GetComponent<TweenScale> ();
		this.panelBot = GameObject.Find ("Panel_bot").GetComponent<PanelBotScript> ();
		this.save_time = PlayerPrefs.GetInt ("potion_1hour", -1);
		KittenStatsScript.no_sleep = this.save_time != -1;
	}

	private void Start () {
		this.Check_time_no_sleep ();
	}
	
	private void Update () {
		this.Check_time_no_sleep ();
	}

	public void Toggle_panel () {
		bool open = false;
		if (this.tweenScale.transform.localScale.x > 0f) {
			open = true;
		}
		this.panelManager.CloseAll ();
		if (!open) {
			// The interstitial ad is requested only on the opening path, not when the panel was
			// already open.
			Debug.Log ("药剂？");
			AndroidTool.single.InterstitialAd ();
			this.tweenScale.Toggle ();
		}
	}

	public void Use_wake_up () {
		this.Define_last_kitten ();
		if (this.Check_emerald ()) {
			this.kitten_selected.wake_up ();
		}
	}

	public void KittenSelected (KittenControllerScript kitten_clic) {
		this.kitten_selected = kitten_clic;
	}

	public void Use_full_stats () {
		bool flag = this.Check_emerald ();
		if (flag) {
			this.Define_last_kitten ();
			KittenStatsScript stats = this.kitten_selected.GetComponent<KittenStatsScript> ();
			// Each stat gets a flat 10000 added, and no cap is applied here.
			stats.my_hunger += 10000;
			stats.my_mood += 10000;
			stats.my_fur += 10000;
			stats.my_sleep += 10000;
			stats.my_poop += 10000;
		}
	}

	/// <summary>
	/// When nothing was picked through KittenSelected, this falls back to the first object tagged
	/// kitten.
	/// </summary>
	private void Define_last_kitten () {
		if (this.kitten_selected == null) {
			this.kitten_selected = GameObject.FindWithTag ("kitten").GetComponent<KittenControllerScript> ();
		}
	}

	public void Use_stay_awake () {
		bool flag = this.Check_emerald ();
		if (flag) {
			// Buying again while the effect is active restarts the hour from now and charges
			// again.
			this.save_time = KittenStatsScript.ConvertToUnixTimestamp (DateTime.Now);
			PlayerPrefs.SetInt ("potion_1hour", this.save_time);
			KittenStatsScript.no_sleep = true;
		}
	}

	private void Check_time_no_sleep () {
		// Timestamps are in seconds, so 3600 is one hour. With no potion stored, save_time is -1,
		// so the difference always exceeds 3600 and this branch runs every frame, keeping no_sleep
		// false.
		if (KittenStatsScript.ConvertToUnixTimestamp (DateTime.Now) - this.save_time > 3600) {
			KittenStatsScript.no_sleep = false;
			PlayerPrefs.SetInt ("potion_1hour", -1);
			this.save_time = -1;
		}
	}

	private bool Check_emerald () {
		if (this.settings.emerald >= 7) {
			this.settings.emerald -= 7;
			return true;
		} else {
			this.panelBot.in_app_panel_toggle();
		}
		return false;
	}

}
