/*
 * Drives the kitten's bottom action panel. Its button handlers choose which kitten to act on,
 * spend a consumable count held on the shared GameSettingsScript, start the matching mini-game or
 * kitten action, and then slide the panel away. When a count is zero or less, they instead close
 * other panels and show a localized empty message in a popup. Scene-changing handlers share a
 * loading flag and a fade coroutine, so one press starts one transition. Awake caches mini-game
 * components by object name, so those objects must be in the scene before any handler runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PanelBotScript : MonoBehaviour {

	public ActiveWoolScript wool;
	public LaserScript laser;
	public CameraFollowScript camera_follow;
	public GameObject[] button_action;
	public PanelSleepScript panel_sleep;
	public UILabel nbrWoolLabel;
	public UILabel nbrLaserLabel;
	public UILabel nbrEatLabel;
	public UILabel nbrPoopLabel;
	public UILabel labelEmpty;
	public TweenScale tweenScaleEmpty;
	private PanelLockScript panelLockScript;
    private WoolGameScript woolGameScript;
	private PoopGameScript poopGameScript;
	private FoodGameScript foodGameScript;
	private GriffoirGameScript griffoirGameScript;
	private LaserGameScript laserGameScript;
	public bool up;
	public UILabel label_nbr_kitten;
    public GameObject button_settings;

    private TweenPosition tween;
    private KittenControllerScript kitten_script;
    private GameSettingsScript settings;
    private KittenControllerScript last_kitten;
    public TweenScale tweenScalePanelInAppGold;
    public TweenScale tweenPanelClose;
    public CountStarsScript count_stars;
    public GameObject all_progress;
    public GameObject all_games;
    public PanelManagerScript panelManager;
    public GameObject arrow_tuto;
    private bool loading;
    private FadingScript fadingScript;

    /// <summary>
    /// Each lookup uses an exact object name. If one is absent, GetComponent is called on null and
    /// Awake throws. Setting gravity here changes world gravity for every rigidbody in the scene
    /// each time this panel wakes.
    /// </summary>
    void Awake() {
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
		foodGameScript = GameObject.Find ("MiniGames").GetComponent<FoodGameScript> ();
		poopGameScript = GameObject.Find ("Poop_game").GetComponent<PoopGameScript> ();
		griffoirGameScript = GameObject.Find ("Griffoir_game").GetComponent<GriffoirGameScript> ();
		laserGameScript = GameObject.Find ("Laser_game").GetComponent<LaserGameScript> ();
        woolGameScript = GameObject.Find("Wool_game").GetComponent<WoolGameScript>();
        panelLockScript = GameObject.Find("Panel_lock").GetComponent<PanelLockScript>();
        tween = this.GetComponent<TweenPosition>();
        fadingScript = this.GetComponent<FadingScript>();
		
		Physics.gravity = new Vector3(0, -9.81f, 0);
	}

	// Use this for initialization
	void Start () {
		// Shows the kitten count over a fixed maximum of 2, for example "1/2".
		label_nbr_kitten.text = settings.kitten_count+"/2";
	}
	
	// Update is called once per frame
	void Update () {
		// Pressing L deletes every saved PlayerPrefs key. Escape toggles the close panel's tween.
		if (Input.GetKeyDown (KeyCode.L)) {
			PlayerPrefs.DeleteAll();
		}

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            tweenPanelClose.Toggle();
        }
    }

    /// <summary>
    /// Refreshes the counters each time the panel becomes active. If the games grid was left open,
    /// it switches back to the progress view, so the panel always reopens on progress.
    /// </summary>
    public void OnEnable() {
		count_stars.Refresh ();
        nbrEatLabel.text = settings.nbr_food + "";
        nbrPoopLabel.text = settings.nbr_poop + "";
        if (all_games.activeInHierarchy) {
            all_progress.SetActive(true);
            all_games.SetActive(false);
        }
	}

    public void OnDisable() {
        // The tutorial arrow is optional, so this check skips it when it is not assigned.
        if(arrow_tuto)
            arrow_tuto.SetActive(false);
    }
	
	public void toggle() {
        tween.Toggle();
    }

	/// <summary>
	/// Plays the slide tween backwards. Every action calls this after it starts, whereas toggle
	/// flips the current direction.
	/// </summary>
	public void toggle_panel() {
		tween.PlayReverse ();
	}


    /// <summary>
    /// Stores the target in kitten_script: the selected kitten if any, otherwise the first kitten
    /// unless it is sleeping or going to sleep, otherwise the second under the same test. It
    /// returns false when both are asleep or going to sleep; every caller then does nothing, so no
    /// item is spent.
    /// </summary>
    private bool define_kitten() {
        if (settings.kitten_selected) {
            kitten_script = settings.kitten_selected;
        } else {
            if (GameSettingsScript.first_kitten.curr_state != KittenControllerScript.state.sleep &&
                GameSettingsScript.first_kitten.curr_state != KittenControllerScript.state.go_sleep) {
                kitten_script = GameSettingsScript.first_kitten;
            } else if (GameSettingsScript.second_kitten.curr_state != KittenControllerScript.state.sleep &&
                GameSettingsScript.second_kitten.curr_state != KittenControllerScript.state.go_sleep) {
                kitten_script = GameSettingsScript.second_kitten;
            } else {
                return false;
            }
        }
        return true;
    }

    public void Cancel_game() {
		if (define_kitten()) {
			// This overload passes 0 as level_of_win. reset then restores the default buttons.
			kitten_script.cancel_game (0);
			reset ();
		}
	}
	
	public void Cancel_game(int level_of_win) {
		Debug.Log ("call: cancel_game - level_of_win: " + level_of_win);
		if (define_kitten()) {
			kitten_script.cancel_game (level_of_win);
			reset ();
		}
	}

	public void ask_pet_eat() {
		// Food is decremented only once a kitten is found, so pressing while both kittens sleep
		// costs nothing. The order is: start the food mini-game, put the kitten into its eat-game
		// state, then slide the panel away.
		if (settings.nbr_food > 0) {
            if (define_kitten()) {
                settings.nbr_food--;
                foodGameScript.Start_game();
                kitten_script.Action_eat_game();
                toggle_panel();
            }
		} else if (settings.nbr_food <= 0){
			labelEmpty.text = "" + LanguageScript.get_string (27);
			panelManager.CloseAll();
			tweenScaleEmpty.PlayForward();
		}
	}

    /// <summary>
    /// Runs when the food game ends. define_kitten runs again here, so the eating kitten is the one
    /// chosen at this moment.
    /// </summary>
    public void Game_food_finish() {
        if (define_kitten()) {
            kitten_script.action_eat();
            toggle_panel();
        }
    }
	
	/// <summary>
	/// Follows the same pattern as eating, but uses the poop count, Pre_start, and string 28 for
	/// the empty message.
	/// </summary>
	public void ask_pet_poop_game() {
		if (settings.nbr_poop > 0) {
            if (define_kitten()) {
                settings.nbr_poop--;
                poopGameScript.Pre_start();
                kitten_script.Action_poop_game();
                toggle_panel();
            }
		} else if (settings.nbr_poop <= 0){
			labelEmpty.text = LanguageScript.get_string (28);
			panelManager.CloseAll();
			tweenScaleEmpty.PlayForward();
		}
	}
	
	public void ask_pet_poop() {
        if (define_kitten()) {
            kitten_script.action_poop();
            toggle_panel();
        }
	}

    public void ask_pet_griffoir() {
        // Day gate: if the saved nbr_day (default 1) is below the threshold, the lock panel is
        // shown for this item and nothing else runs.
        if(PlayerPrefs.GetInt("nbr_day", 1) < 0) {
            panelLockScript.define_item(3, PanelLockScript.items_lock.griffoir);
            return;
        }
        // At least one object tagged kitten must exist before a kitten is chosen.
        if (GameObject.FindWithTag("kitten")) {
            if (define_kitten()) {
                griffoirGameScript.Pre_start();
                kitten_script.Start_game_griffoir();
                toggle_panel();
            }
        }
    }

    public void stop_scrape() {
        if (GameObject.FindWithTag("kitten")) {
            if (define_kitten()) {
                kitten_script.griffoir_game_over();
            }
        }
    }

    public void ask_pet_scrape() {
        if (GameObject.FindWithTag("kitten")) {
            if (define_kitten()) {
                kitten_script.kitten_scrape_now();
            }
        }
    }

    /// <summary>
    /// Receives the kitten that fell asleep. It calls toggle_panel only when the panel's local y is
    /// not 0, remembers the kitten for kitten_panel_sleep, and hides button_action[0].
    /// </summary>
    public void kitten_sleep(KittenControllerScript kitten_controller) {
        if (transform.localPosition.y != 0)
            toggle_panel ();

        last_kitten = kitten_controller;
		button_action [0].SetActive (false);
	}


	/// <summary>
	/// button_action needs at least two entries. Here index 0 is hidden and index 1 shown; reset
	/// swaps them back and also hides the games grid.
	/// </summary>
	public void show_sleep_button() {
		button_action [0].SetActive (false);
		button_action [1].SetActive (true);
	}

	public void reset() {
        Debug.Log("RESET PANEL");
		button_action [0].SetActive (true);
		button_action [1].SetActive (false);
        all_games.SetActive(false);
    }

    /// <summary>
    /// Relies on the kitten stored by kitten_sleep, so kitten_sleep must have run first. The sleep
    /// panel receives that kitten and its time_to_sleep() value.
    /// </summary>
    public void kitten_panel_sleep() {
		panel_sleep.toggle (last_kitten, last_kitten.time_to_sleep() );
	}

    /// <summary>
    /// The counts are written just before the grid appears, so they include items spent since
    /// OnEnable.
    /// </summary>
    public void Show_games() {
        nbrWoolLabel.text = settings.nbr_wool + "";
        nbrLaserLabel.text = settings.nbr_laser + "";
        all_progress.SetActive(false);
        all_games.SetActive(true);
    }

    public void Hide_games() {
        all_progress.SetActive(true);
        all_games.SetActive(false);
	}

	public void ask_pet_mirror() {
        // The mirror unlocks at saved day 10. On day 9 or earlier, the lock panel shows mirroir
        // with 10, and the task is not credited.
        if (PlayerPrefs.GetInt("nbr_day", 1) < 10) {
            panelLockScript.define_item(10, PanelLockScript.items_lock.mirroir);
            return;
        }
        if (GameObject.FindWithTag("kitten")) {
            if (define_kitten()) {
                // The play_mirror task is credited only when a kitten is available, and before the
                // kitten's action.
                TaskScript.valid_task(TaskScript.list_task.play_mirror);
                kitten_script.action_mirror();
                toggle_panel();
            }
        }
    }

	public void ask_pet_sleep() {
        if (GameObject.FindWithTag("kitten")) {
            if (define_kitten()) {
                kitten_script.action_sleep();
                toggle_panel();
            }
        }
    }

	public void launch_laser_game() {
        if (PlayerPrefs.GetInt("nbr_day", 1) < 0) {
            panelLockScript.define_item(2, PanelLockScript.items_lock.laser);
            return;
        }
        // Same spend-or-empty pattern, using string 29. The laser is bound to the chosen kitten
        // before its object is activated.
        if (settings.nbr_laser > 0) {
            if (define_kitten()) {
                settings.nbr_laser--;
                laserGameScript.Start_game();
                laser.define_kitten(kitten_script);
                // Camera following is switched off while the laser game runs.
                camera_follow.follow = false;
                laser.gameObject.SetActive(true);
                toggle_panel();
            }
		} else if (settings.nbr_laser <= 0){
			labelEmpty.text = LanguageScript.get_string (29);
			panelManager.CloseAll();
			tweenScaleEmpty.PlayForward();
		}
	}


	public void launch_wool_game() {
		// Same spend-or-empty pattern, using string 30. The wool game receives the chosen kitten
		// directly.
		if (settings.nbr_wool > 0) {
            if (define_kitten()) {
                settings.nbr_wool--;
                camera_follow.follow = false;
                woolGameScript.Start_game(kitten_script);
                toggle_panel();
            }
		} else if (settings.nbr_wool <= 0){
			labelEmpty.text = LanguageScript.get_string (30);
			panelManager.CloseAll();
			tweenScaleEmpty.PlayForward();
		}
	}

    public void launch_slot_machine() {
        // The interstitial is requested on press, before the fade. loading then blocks further
        // presses, so only one coroutine runs.
        if (!loading) {
            print("ccc");
            AndroidTool.single.InterstitialAd();
            loading = true;
            StartCoroutine(launch_slot_machine_cour());
        }
    }

    IEnumerator launch_slot_machine_cour() {
        // BeginFade(1) returns the fade length. A fade of t seconds delays the scene load by t, so
        // the screen darkens first.
        float time = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("slot_machine_level_new");
    }

    public void launch_whool_game() {
    }

	public void launch_shop_new() {
        if (!loading) {
            loading = true;
            TaskScript.valid_task(TaskScript.list_task.visit_outfit);
            StartCoroutine(launch_shop_cour_new());
        }
	}

    IEnumerator launch_shop_cour_new() {
        float time = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(time);
        // Here the interstitial is requested after the fade, just before the load.
        AndroidTool.single.InterstitialAd();
        SceneManager.LoadScene("shop_new");
    }

	public void launch_shop() {
        if (!loading) {
            loading = true;
            TaskScript.valid_task(TaskScript.list_task.visit_outfit);
            StartCoroutine(launch_shop_cour());
        }
    }

    IEnumerator launch_shop_cour() {
        float time = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("shop");
    }

    public void launch_shop_items() {
        if (!loading) {
            loading = true;
            StartCoroutine(launch_shop_items_cour());
        }
    }

    IEnumerator launch_shop_items_cour() {
        float time = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(time);
        AndroidTool.single.InterstitialAd();
        SceneManager.LoadScene("shop_items");
    }

    public void launch_bathroom() {
        if (!loading) {
            loading = true;
            StartCoroutine(launch_bathroom_cour());
        }
    }

    IEnumerator launch_bathroom_cour() {
        float time = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("bathroom");
    }

    /// <summary>
    /// Closes the popup opened by the empty-count branches.
    /// </summary>
    public void close_empty_panel() {
		tweenScaleEmpty.PlayReverse ();
	}

    public void launch_shop_kitten() {
        if (!loading) {
            StartCoroutine(go_kitten_shop_cour());
        }
	}

    IEnumerator go_kitten_shop_cour() {
        // loading is set inside the coroutine, but StartCoroutine runs it synchronously up to the
        // first yield. The flag is therefore already true when launch_shop_kitten returns, and a
        // second press is ignored.
        loading = true;
        float time = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(time);
        TaskScript.valid_task(TaskScript.list_task.visit_pet_store);
        Debug.Log("商店");
        AndroidTool.single.InterstitialAd();
        SceneManager.LoadScene("shop_kitten");
    }

    public void change_state_button_settings() {

    }

	public void in_app_panel_toggle() {
		print ("NotEnough");
		// Only prints a log line and calls TimerAD on the shared AndroidTool instance.
		AndroidTool.single.TimerAD ();
	}

	public void in_app_panel_gold_toggle() {
        // The open state (scale x above 0) is read before CloseAll can change it. A press while
        // the panel is open therefore only closes everything. A press while it is closed also
        // requests an interstitial and opens the gold panel.
        bool isOpen = false;
		if(tweenScalePanelInAppGold.transform.localScale.x > 0)
		{
			isOpen = true;
		}
		panelManager.CloseAll();

		if (!isOpen) {
            AndroidTool.single.InterstitialAd();
			tweenScalePanelInAppGold.Toggle();
		}
	}
}
