/*
 * Drives the item shop. An active_* call picks the category panel and sets curr_item. select_item
 * then shows one item with its stat strength, gold bonus, price and currency. buy_item charges
 * gold or emeralds and hands the purchase to settings. curr_item, last_reference and the emerald
 * flag are the shared state: the active_* call and select_item must set them before buy_item reads
 * them. Some items are locked until a day compared against the nbr_day pref. Escape or go_home
 * fades out and loads the level scene only once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelShopItemScript : MonoBehaviour {
	public GameObject[] reference_go;

	public int[] priceItems;

	public GameObject[] panel_items;

	public UISprite spriteStat;

	public UILabel labelStat;

	public UILabel labelPrice;

	public UILabel labelBonusGold;

	public GameObject parentBuyButton;

	public GameObject parentStatsButton;

	public UISprite sprite_gold;

	public TweenScale tweenScaleNoMoney;

	public TweenPosition tweenPositionItemPurchasedPanel;

	public AudioClip caisse_sound;

	public FadingScript fadingScript;

	public GameObject[] all_button;

	public UILabel label_day;

	private GameSettingsScript.items curr_item;

	private int last_reference;

	private GameSettingsScript settings;

	private bool emerald;

	private bool loadGame;

	private void Awake () {
		this.settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
	}

	private void Start () {
	}
	
	private void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			this.go_home ();
		}
	}

	/// <summary>
	/// em chooses the currency for both the displayed icon and the later purchase. reference
	/// indexes reference_go and priceItems, so it must be in range for both arrays.
	/// </summary>
	public void select_item (int reference, bool em) {
		this.emerald = em;
		if (!this.parentBuyButton.activeInHierarchy) {
			NGUITools.SetActive (this.parentBuyButton, true);
		}
		Debug.Log (reference);
		this.check_item (reference);
		if (!this.parentStatsButton.activeInHierarchy) {
			this.parentStatsButton.SetActive (true);
		}
		this.last_reference = reference;
		this.desactive_all_items ();
		this.reference_go [reference].SetActive (true);
		// The stat strength from settings drives both labels. For example, strength 2 shows ++ and
		// a gold bonus of +400.
		this.labelStat.text = this.int_to_plus (this.settings.get_power_item_ref (this.last_reference));
		this.labelBonusGold.text = this.int_to_gold (this.settings.get_power_item_ref (this.last_reference));
		this.labelPrice.text = this.priceItems [reference].ToString ();
		// The stat icon comes from the category last chosen by an active_* call, not from
		// reference. Wool and laser share the mood icon, and any other category keeps the previous
		// icon.
		if (this.curr_item == GameSettingsScript.items.wool) {
			this.spriteStat.spriteName = "icon_mood";
		} else if (this.curr_item == GameSettingsScript.items.laser) {
			this.spriteStat.spriteName = "icon_mood";
		} else if (this.curr_item == GameSettingsScript.items.food) {
			this.spriteStat.spriteName = "icon_hunger";
		} else if (this.curr_item == GameSettingsScript.items.poop) {
			this.spriteStat.spriteName = "icon_poop_panel";
		}
		if (this.emerald) {
			this.sprite_gold.spriteName = "gemmes";
		} else {
			this.sprite_gold.spriteName = "gold_piece";
		}
	}

	/// <summary>
	/// A locked item swaps the buy button (all_button[0]) for the locked one (all_button[1]) and
	/// shows its unlock day. For example, reference 2 with nbr_day 4 is below 6, so the label reads
	/// the day word followed by 6. A missing pref counts as day 1.
	/// </summary>
	private void check_item (int reference) {
		int day = PlayerPrefs.GetInt ("nbr_day", 1);
		bool locked = true;
		if (reference == 1 && day < 3) {
			this.label_day.text = LanguageScript.get_string (0) + " " + 3;
		} else if (reference == 2 && day < 6) {
			this.label_day.text = LanguageScript.get_string (0) + " " + 6;
		} else if (reference == 3 && day < 2) {
			this.label_day.text = LanguageScript.get_string (0) + " " + 2;
		} else if (reference == 4 && day < 4) {
			this.label_day.text = LanguageScript.get_string (0) + " " + 4;
		} else if (reference == 14 && day < 8) {
			this.label_day.text = LanguageScript.get_string (0) + " " + 8;
		} else if (reference == 7 && day < 3) {
			this.label_day.text = LanguageScript.get_string (0) + " " + 3;
		} else if (reference == 8 && day < 7) {
			this.label_day.text = LanguageScript.get_string (0) + " " + 7;
		} else if (reference == 21 && day < 5) {
			this.label_day.text = LanguageScript.get_string (0) + " " + 5;
		} else if (reference == 22 && day < 9) {
			this.label_day.text = LanguageScript.get_string (0) + " " + 9;
		} else {
			locked = false;
		}
		if (locked) {
			this.all_button [0].SetActive (false);
			this.all_button [1].SetActive (true);
		} else {
			this.all_button [0].SetActive (true);
			this.all_button [1].SetActive (false);
		}
	}

	public void buy_item () {
		// Because the emerald flag is either true or false, each call runs exactly one outcome:
		// the purchase, or the TimerAD path when the chosen balance is short.
		if (!this.emerald && this.settings.gold >= this.priceItems [this.last_reference]) {
			AudioSource.PlayClipAtPoint (this.caisse_sound, Vector3.zero);
			this.toggle_purchased ();
			this.settings.gold -= this.priceItems [this.last_reference];
			this.settings.set_item_active (this.curr_item, this.last_reference);
			NGUITools.SetActive (this.parentBuyButton, false);
			this.parentStatsButton.SetActive (false);
			this.Send_analytics (this.last_reference);
		} else if (!this.emerald) {
			print ("NotEnough");
			AndroidTool.single.TimerAD ();
		}
		if (this.emerald && this.settings.emerald >= this.priceItems [this.last_reference]) {
			AudioSource.PlayClipAtPoint (this.caisse_sound, Vector3.zero);
			this.toggle_purchased ();
			this.settings.emerald -= this.priceItems [this.last_reference];
			this.settings.set_item_active (this.curr_item, this.last_reference);
			NGUITools.SetActive (this.parentBuyButton, false);
			this.parentStatsButton.SetActive (false);
			this.Send_analytics (this.last_reference);
		} else if (this.emerald) {
			print ("NotEnough");
			AndroidTool.single.TimerAD ();
		}
	}

	private void Send_analytics (int reference) {
		if (reference != 0 && reference != 1 && reference != 2 && reference != 3 && reference != 4 && reference != 5 && reference != 6 && reference != 7 && reference != 8 && reference != 9 && reference != 13 && reference != 16 && reference != 20 && reference != 21 && reference != 22) {
		}
	}

	/// <summary>
	/// Stopping the coroutine by name before restarting it keeps the purchased panel out until 1.5
	/// s after the latest purchase, even when purchases come in quick succession.
	/// </summary>
	private void toggle_purchased () {
		this.tweenPositionItemPurchasedPanel.PlayForward ();
		base.StopCoroutine ("toggle_back_item_purchased");
		base.StartCoroutine ("toggle_back_item_purchased");
	}

	private IEnumerator toggle_back_item_purchased () {
		yield return new WaitForSeconds (1.5f);
		this.tweenPositionItemPurchasedPanel.PlayReverse ();
	}

	/// <summary>
	/// Maps strength 1, 2 and 3 to +150, +400 and +650; any other value yields the text error.
	/// </summary>
	private string int_to_gold (int power) {
		if (power == 1) {
			return "+150";
		}
		if (power == 2) {
			return "+400";
		}
		if (power != 3) {
			return "error";
		}
		return "+650";
	}

	/// <summary>
	/// Uses the same ranges as int_to_gold, but returns one to three plus signs.
	/// </summary>
	private string int_to_plus (int power) {
		if (power == 1) {
			return "+";
		}
		if (power == 2) {
			return "++";
		}
		if (power != 3) {
			return "error";
		}
		return "+++";
	}

	public void active_wool () {
		this.desactive_all_panel_items ();
		this.panel_items [0].SetActive (true);
		this.curr_item = GameSettingsScript.items.wool;
	}

	public void active_laser () {
		this.desactive_all_panel_items ();
		this.panel_items [1].SetActive (true);
		this.curr_item = GameSettingsScript.items.laser;
	}

	public void active_eat () {
		this.desactive_all_panel_items ();
		this.panel_items [2].SetActive (true);
		this.curr_item = GameSettingsScript.items.food;
	}

	public void active_poop () {
		this.desactive_all_panel_items ();
		this.panel_items [3].SetActive (true);
		this.curr_item = GameSettingsScript.items.poop;
	}

	private void desactive_all_items () {
		foreach (GameObject item in this.reference_go) {
			if (item.activeInHierarchy) {
				item.SetActive (false);
			}
		}
	}

	private void desactive_all_panel_items () {
		foreach (GameObject item in this.panel_items) {
			if (item.activeInHierarchy) {
				item.SetActive (false);
			}
		}
	}

	/// <summary>
	/// The loadGame flag set inside the coroutine blocks repeat calls, which matters because Update
	/// calls this every frame while Escape is held.
	/// </summary>
	public void go_home () {
		if (!this.loadGame) {
			base.StartCoroutine (this.return_house_cour ());
		}
	}

	private IEnumerator return_house_cour () {
		this.loadGame = true;
		// The duration returned by BeginFade is waited out, so the scene loads only after the fade
		// finishes.
		float time = this.fadingScript.BeginFade (1);
		yield return new WaitForSeconds (time);
		SceneManager.LoadScene ("level");
	}
}
