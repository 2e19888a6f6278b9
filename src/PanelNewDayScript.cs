/*
 * Shows the start-of-day panel. define_day opens the panel, credits the day's gold bonus, and
 * rearranges the item icons, ears and middle objects for the given day. close_panel hides the
 * panel again and may first open the rating or tiger panels. reload_items always runs first to
 * reset item and ear visibility, and then one day-specific branch edits on top of that reset.
 * Sprite names and mid_go are never reset, so changes made on earlier days carry over. curr_day
 * links the two public calls, because close_panel chooses its follow-up panels from the day last
 * passed to define_day.
 */
using UnityEngine;

public class PanelNewDayScript : MonoBehaviour {
	public UISprite[] all_items_sprite;

	public UILabel label_day;

	public GameObject[] all_items_go;

	public GameObject[] all_ears;

	public TweenScale tweenScalePanelRate;

	public GameObject[] mid_go;

	public UILabel label_gold;

	public TweenScale tiger_alpha;

	private TweenScale tweenScale;

	private int curr_day;

	private GameSettingsScript settings;

	private PanelManagerScript panelManager;

	/// <summary>
	/// Awake finds the shared settings object by name. panelManager stays null when there is no UI
	/// Root, and define_day uses it without a check, so define_day needs a UI Root in the scene.
	/// </summary>
	private void Awake () {
		this.tweenScale = base.GetComponent<TweenScale> ();
		this.settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
		if (GameObject.Find ("UI Root")) {
			this.panelManager = GameObject.Find ("UI Root").GetComponent<PanelManagerScript> ();
		}
	}

	private void Start () {
	}

	public void define_day (int day) {
		// The open state is read from the x scale before CloseAll runs, and the tween is toggled
		// only when the panel was shut, so this call never toggles an already open panel closed.
		bool open = false;
		if (base.transform.localScale.x > 0f) {
			open = true;
		}
		this.panelManager.CloseAll ();
		if (!open) {
			this.tweenScale.Toggle ();
		}
		this.reload_items ();
		this.label_day.text = LanguageScript.get_string (0) + " " + day;
		this.curr_day = day;
		// The bonus grows by 10 per day. For example, day 3 gives 100 + 30 = 130 gold, and the
		// label shows +130.
		this.settings.gold += 100 + this.curr_day * 10;
		this.label_gold.text = "+" + (100 + this.curr_day * 10);
		// Each branch edits the state that reload_items just set. Days 1 and below match no branch
		// and keep that reset state, and every day from 11 up goes to above_11.
		if (day == 2) {
			this.all_items_sprite [1].spriteName = "laser_001";
			this.all_items_sprite [2].spriteName = "icon_slots";
			this.all_items_sprite [3].spriteName = "hat_001";
			this.all_items_go [0].SetActive (false);
			this.all_items_go [4].SetActive (false);
		} else if (day == 3) {
			this.all_items_sprite [0].spriteName = "ball_002";
			this.all_items_sprite [1].spriteName = "icon_griffoir";
			this.all_items_sprite [2].spriteName = "feedekat_b";
			this.all_items_sprite [3].spriteName = "neck_001";
			this.all_items_sprite [4].spriteName = "glasses_001";
		} else if (day == 4) {
			this.all_items_sprite [1].spriteName = "laser_002";
			this.all_items_sprite [3].spriteName = "hat_002";
			this.all_ears [0].SetActive (true);
			this.all_ears [4].SetActive (false);
			this.all_items_go [0].SetActive (false);
			this.all_items_go [4].SetActive (false);
		} else if (day == 5) {
			this.all_items_sprite [1].spriteName = "syra_poop_2";
			this.all_items_sprite [2].spriteName = "neck_002";
			this.all_items_sprite [3].spriteName = "glasses_002";
			this.all_items_go [0].SetActive (false);
			this.all_items_go [4].SetActive (false);
		} else if (day == 6) {
			this.all_items_sprite [1].spriteName = "ball_003";
			this.all_items_sprite [3].spriteName = "hat_003";
			this.all_ears [1].SetActive (true);
			this.all_ears [4].SetActive (false);
			this.all_items_go [0].SetActive (false);
			this.all_items_go [4].SetActive (false);
		} else if (day == 7) {
			this.all_items_sprite [1].spriteName = "feedekat_c";
			this.all_items_sprite [2].spriteName = "neck_003";
			this.all_items_sprite [3].spriteName = "glasses_003";
			this.all_items_go [0].SetActive (false);
			this.all_items_go [4].SetActive (false);
		} else if (day == 8) {
			this.all_items_sprite [1].spriteName = "laser_003";
			this.all_items_sprite [3].spriteName = "hat_004";
			this.all_ears [2].SetActive (true);
			this.all_ears [4].SetActive (false);
			this.all_items_go [0].SetActive (false);
			this.all_items_go [4].SetActive (false);
		} else if (day == 9) {
			this.all_items_sprite [1].spriteName = "syra_poop_3";
			this.all_items_sprite [2].spriteName = "neck_004";
			this.all_items_sprite [3].spriteName = "glasses_004";
			this.all_items_go [0].SetActive (false);
			this.all_items_go [4].SetActive (false);
		} else if (day == 10) {
			// Day 10 is the only branch that hides ear 5 and item slots 2 and 3 along with slot 4.
			this.all_items_sprite [0].spriteName = "icon_mirror";
			this.all_ears [3].SetActive (true);
			this.all_ears [5].SetActive (false);
			this.all_items_go [2].SetActive (false);
			this.all_items_go [3].SetActive (false);
			this.all_items_go [4].SetActive (false);
		} else if (day == 11) {
			this.above_11 ();
		} else if (day == 12) {
			this.above_11 ();
		} else if (day == 13) {
			this.above_11 ();
		} else if (day == 14) {
			this.above_11 ();
		} else if (day == 15) {
			this.above_11 ();
		} else if (day == 16) {
			this.above_11 ();
		} else if (day == 17) {
			this.above_11 ();
		} else if (day == 18) {
			this.above_11 ();
		} else if (day == 19) {
			this.above_11 ();
		} else if (day >= 20) {
			this.above_11 ();
		}
	}

	/// <summary>
	/// Hides every item and ear and swaps mid_go[0] for mid_go[1]. reload_items does not restore
	/// mid_go, so once this has run, mid_go[1] stays shown on later calls.
	/// </summary>
	private void above_11 () {
		foreach (GameObject item in this.all_items_go) {
			item.SetActive (false);
		}
		foreach (GameObject ear in this.all_ears) {
			ear.SetActive (false);
		}
		this.mid_go [0].SetActive (false);
		this.mid_go [1].SetActive (true);
	}

	/// <summary>
	/// Resets visibility before the day branches run: all items are shown, and all ears are hidden
	/// except ears 4 and 5, which several day branches then switch off again.
	/// </summary>
	private void reload_items () {
		foreach (GameObject item in this.all_items_go) {
			item.SetActive (true);
		}
		foreach (GameObject ear in this.all_ears) {
			ear.SetActive (false);
		}
		this.all_ears [4].SetActive (true);
		this.all_ears [5].SetActive (true);
	}

	/// <summary>
	/// The rating panel appears only when closing on day 3. The tiger panel appears on the first
	/// close at day 4 or later; after that, the tiger_panel pref value of 1 stops it for good.
	/// </summary>
	public void close_panel () {
		if (this.curr_day == 3) {
			this.tweenScalePanelRate.Toggle ();
		}
		if (this.curr_day >= 4 && PlayerPrefs.GetInt ("tiger_panel", 0) == 0) {
			PlayerPrefs.SetInt ("tiger_panel", 1);
			this.tiger_alpha.Toggle ();
		}
		this.tweenScale.Toggle ();
	}

	public void rate_vote_no () {
		this.tweenScalePanelRate.Toggle ();
	}

	public void rate_vote_yes () {
		this.tweenScalePanelRate.Toggle ();
		Application.OpenURL ("market://details?id=com.example.dailykitten");
	}
}
