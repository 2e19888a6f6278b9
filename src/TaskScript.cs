/*
 * Keeps three task slots, each an int list_task value, plus a per-slot done flag and a progress
 * counter, all in static fields mirrored to PlayerPrefs. Awake loads that state, builds three rows
 * from prefab_task and caches the red badge, the arrow and the gold animations; Start fills in the
 * row labels. Other code reports progress through the static valid_task, which flags a matching
 * slot, raises the badge count and shows that row's button. Collecting a row pays gold and starts
 * change_task, which puts in the next scripted task or a random repeatable one and saves.
 */
using UnityEngine;
using System.Collections;

public class TaskScript : MonoBehaviour {


	/// <summary>
	/// Members are used as plain ints: slot values, indices into can_repeat, saved PlayerPrefs
	/// values and, plus 90, LanguageScript string ids, so reordering them changes all of these.
	/// </summary>
	public enum list_task {
		wool_1_star,
		wool_2_star,
		wool_3_star,
		laser_1_star,
		laser_2_star,
		laser_3_star,
		cat_tree_1_star,
		cat_tree_2_star,
		cat_tree_3_star,
		kibble_1_star,
		kibble_2_star,
		kibble_3_star,
		litter_1_star,
		litter_2_star,
		litter_3_star,
		full_happy,
		full_food,
		full_poop,
		full_clean,
		visit_pet_store,
		visit_outfit,
		buy_kibble,
		buy_ball_wool,
		buy_laser, // 23
		buy_litter,
		buy_hat,
		slots_machine_12,
		pet_cat, // 27
		take_picture,
		play_mirror,
		play_laser,
		dream_run_10000,
		bells_dream_10000,
		use_all_soap,
		play_dreams // 34
	}
	/// <summary>
	/// One flag per list_task member; give_me_task only picks indices flagged true.
	/// </summary>
	public bool[] can_repeat;

	public TweenScale tweenScale;
	public GameObject prefab_task;
	public GameObject panel_task;

	#region Vars
	public GameObject[] all_task_go;
	/// <summary>
	/// Static so that the static refresh_notif can show collect buttons; the index equals the slot
	/// number and the row's reference.
	/// </summary>
	public static TaskElementScript[] all_task_script;

	/// <summary>
	/// Static so that valid_task can compare against the slots without an instance.
	/// </summary>
	private static int task_1;
	private static int task_2;
	private static int task_3;
	/// <summary>
	/// Next index into first_order; once it passes 19, change_task draws random tasks instead.
	/// </summary>
	private static int pos_task;
	private static int[] valided_task;
	/// <summary>
	/// Counts slots flagged 1 in valided_task and is shown on the notif_go badge.
	/// </summary>
	private static int notif_count;
	private static GameObject notif_go;
	private static UILabel notif_label;

	/// <summary>
	/// Scripted sequence handed out before random picks start; pet_cat appears in it twice.
	/// </summary>
	public list_task[] first_order;

	private GameSettingsScript settings;
	private int reward_gold;
	private bool exist;

	private static GoldJumpTaskScript[] all_gold_jump;
	public AudioClip gold_audio;

	private int first_time = 1;

	private static GameObject arrow;
	#endregion

	void Awake() {
		// The first Awake marks the instance and keeps its object across scene loads; when exist
		// is already true, the object is destroyed.
		if (!exist) {
			exist = true;
			DontDestroyOnLoad(gameObject);
		} else {
			DestroyImmediate(gameObject);
		}
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		// The arrow starts hidden; on first run, Start shows it after a short delay.
		arrow = GameObject.Find("arrow_show_task");
		arrow.SetActive(false);
		notif_go = GameObject.Find("notif_red");
		notif_label = notif_go.GetComponentInChildren<UILabel>();
		// Reset before the recount below, so the badge reflects only the saved flags.
		notif_count = 0;
		first_time = PlayerPrefs.GetInt("first_time", 1);
		define_repeatable_task();
		define_tasks_order();

		//ID task choosen
		pos_task = PlayerPrefs.GetInt("pos_task", 3);
		// These defaults pair with pos_task 3: the slots start on wool_1_star (0), buy_laser (23)
		// and full_happy (15), which are first_order[0..2], so the first replacement is
		// first_order[3], play_laser.
		task_1 = PlayerPrefs.GetInt("task_1", 0);
		task_2 = PlayerPrefs.GetInt("task_2", 23);
		task_3 = PlayerPrefs.GetInt("task_3", 15);
		// ID Task valided (non collected reward)
		valided_task = new int[3];
		valided_task[0] = PlayerPrefs.GetInt("valided_task_1", 0);
		valided_task[1] = PlayerPrefs.GetInt("valided_task_2", 0);
		valided_task[2] = PlayerPrefs.GetInt("valided_task_3", 0);

		// Each saved flag of 1 adds one to the badge; flags 1, 0, 1 give a count of 2.
		foreach (int t in valided_task) {
			if (t == 1) {
				notif_count++;
			}
		}
		// Create tasks
		all_task_script = new TaskElementScript[3];
		all_task_go = new GameObject[3];
		// Row i is parented under panel_task and given reference i, so its collect_task reports
		// the right slot.
		for (int i = 0; i < all_task_go.Length; i++) {
			all_task_go[i] = Instantiate(prefab_task);
			all_task_go[i].transform.parent = panel_task.transform;
			all_task_go[i].transform.localScale = new Vector3(1, 1, 1);
			all_task_script[i] = all_task_go[i].GetComponent<TaskElementScript>();
			all_task_script[i].reference = i;
		}
		// Rows are stacked 75 units apart, with slot 0 on top.
		all_task_go[0].transform.localPosition = new Vector3(0, 75, 0);
		all_task_go[1].transform.localPosition = new Vector3(0, 0, 0);
		all_task_go[2].transform.localPosition = new Vector3(0, -75, 0);

		// Notif Red button
		refresh_notif();
		// Every slot shows and pays this same amount; it is set here, before define_task reads it
		// in Start.
		reward_gold = 10;

		// Gold Jump (when u take reward)
		all_gold_jump = new GoldJumpTaskScript[3];
		// The animation at each index plays when the slot with the same index is collected.
		all_gold_jump[0] = GameObject.Find("anim_gold_1").GetComponent<GoldJumpTaskScript>();
		all_gold_jump[1] = GameObject.Find("anim_gold_2").GetComponent<GoldJumpTaskScript>();
		all_gold_jump[2] = GameObject.Find("anim_gold_3").GetComponent<GoldJumpTaskScript>();
	}


	void define_repeatable_task()
	{
		// Sized to the 35 list_task members. The one-star tasks, both visits, buy_hat,
		// take_picture, play_mirror and play_laser stay false.
		can_repeat = new bool[35];
		for (int i = 0; i < can_repeat.Length; i++) {
			can_repeat[i] = false;
		}
		can_repeat[(int)list_task.wool_2_star] = true;
		can_repeat[(int)list_task.wool_3_star] = true;
		can_repeat[(int)list_task.laser_2_star] = true;
		can_repeat[(int)list_task.laser_3_star] = true;
		can_repeat[(int)list_task.cat_tree_2_star] = true;
		can_repeat[(int)list_task.cat_tree_3_star] = true;

		can_repeat[(int)list_task.kibble_2_star] = true;
		can_repeat[(int)list_task.kibble_3_star] = true;

		can_repeat[(int)list_task.litter_2_star] = true;
		can_repeat[(int)list_task.litter_3_star] = true;

		can_repeat[(int)list_task.full_happy] = true;
		can_repeat[(int)list_task.full_food] = true;
		can_repeat[(int)list_task.full_poop] = true;
		can_repeat[(int)list_task.full_clean] = true;

		can_repeat[(int)list_task.buy_kibble] = true;
		can_repeat[(int)list_task.buy_ball_wool] = true;
		can_repeat[(int)list_task.buy_laser] = true;
		can_repeat[(int)list_task.buy_litter] = true;
		can_repeat[(int)list_task.slots_machine_12] = true;
		can_repeat[(int)list_task.pet_cat] = true;
		can_repeat[(int)list_task.dream_run_10000] = true;
		can_repeat[(int)list_task.bells_dream_10000] = true;
		can_repeat[(int)list_task.use_all_soap] = true;
		can_repeat[(int)list_task.play_dreams] = true;
	}
	void define_tasks_order () 
	{
		// Only entries 0..19 are read, by change_task while pos_task is at most 19.
		first_order = new list_task[20];
		first_order[0] = list_task.wool_1_star;
		first_order[1] = list_task.buy_laser;
		first_order[2] = list_task.full_happy;
		first_order[3] = list_task.play_laser;

		first_order[4] = list_task.visit_pet_store;
		first_order[5] = list_task.laser_1_star;
		first_order[6] = list_task.buy_litter;
		first_order[7] = list_task.litter_1_star;
		first_order[8] = list_task.full_poop;

		first_order[9] = list_task.pet_cat;
		first_order[10] = list_task.buy_ball_wool;
		first_order[11] = list_task.play_dreams;
		first_order[12] = list_task.buy_kibble;
		first_order[13] = list_task.kibble_1_star;
		first_order[14] = list_task.full_food;

		first_order[15] = list_task.use_all_soap;
		first_order[16] = list_task.full_clean;
		first_order[17] = list_task.pet_cat;
		first_order[18] = list_task.cat_tree_1_star;
		first_order[19] = list_task.play_mirror;
	}

	/// <summary>
	/// Labels are filled here, after Awake has created the rows and loaded the saved task ids.
	/// </summary>
	void Start () {
		define_task();
		refresh_panel();
		if (first_time == 1) {
			StartCoroutine(late_move());
		}
	}

	IEnumerator late_move() {
		yield return new WaitForSeconds(.2f);
		arrow.SetActive(true);
	}

	/// <summary>
	/// Writes the same defaults Awake falls back to, which resets the saved task progress.
	/// </summary>
	void tmp_erase() {
		PlayerPrefs.SetInt("valided_task_1", 0);
		PlayerPrefs.SetInt("valided_task_2", 0);
		PlayerPrefs.SetInt("valided_task_3", 0);
		
		PlayerPrefs.SetInt("pos_task", 3);
		PlayerPrefs.SetInt("task_1", 0);
		PlayerPrefs.SetInt("task_2", 23);
		PlayerPrefs.SetInt("task_3", 15);
	}

	/// <summary>
	/// Only hides the badge when the count is zero; showing it is done in refresh_notif.
	/// </summary>
	public void refresh_panel() {
		if (notif_count == 0) {
			notif_go.SetActive(false);
		}
	}

	void define_task() {
		// 1st task
		all_task_script[0].description.text = list_task_to_string(return_task(task_1));
		// Each row shows the text for its slot's task and the shared reward amount.
		all_task_script[0].gold.text = reward_gold + "";
		// 2nd task
		all_task_script[1].description.text = list_task_to_string(return_task(task_2));
		all_task_script[1].gold.text = reward_gold + "";
		// 3rd task
		all_task_script[2].description.text = list_task_to_string(return_task(task_3));
		all_task_script[2].gold.text = reward_gold + "";
	}

	TaskScript.list_task return_task(int p) {
		return (TaskScript.list_task) p;
	}

	string list_task_to_string(list_task c_task) {
		// String ids are offset by 90: wool_1_star (0) reads string 90, and buy_laser (23) reads
		// string 113.
		return LanguageScript.get_string((int)c_task + 90);
	}

	/// <summary>
	/// At most one slot is marked per call: the first whose task matches and whose flag is not
	/// already 1. Repeating a report for a done task changes no count, and refresh_notif runs
	/// either way.
	/// </summary>
	public static void valid_task(list_task c_task) {
		if ((int)c_task == task_1 && valided_task[0] != 1) {
			valided_task[0] = 1;
			PlayerPrefs.SetInt("valided_task_1", 1);
			notif_count++;
		} else if ((int)c_task == task_2 && valided_task[1] != 1) {
			valided_task[1] = 1;
			PlayerPrefs.SetInt("valided_task_2", 1);
			notif_count++;
		} else if ((int)c_task == task_3 && valided_task[2] != 1) {
			valided_task[2] = 1;
			PlayerPrefs.SetInt("valided_task_3", 1);
			notif_count++;
		}
		refresh_notif();
	}

	static void refresh_notif() {
		// Unity's object bool test is false for a destroyed or missing badge object.
		if (notif_count != 0 && notif_go) {
			notif_go.SetActive(true);
			notif_label.text = notif_count + "";
		}
		// Buttons are only turned on here; change_task turns them off after a collection.
		if (all_task_script[0]) {
			if (valided_task[0] == 1) {
				all_task_script[0].button.SetActive(true);
			}
			if (valided_task[1] == 1) {
				all_task_script[1].button.SetActive(true);
			}
			if (valided_task[2] == 1) {
				all_task_script[2].button.SetActive(true);
			}
		}
	}

	public void collect(int reference) {
		// The badge drops at once, but the slot's done flag is only cleared later, in change_task.
		settings.gold += reward_gold;
		notif_count--;
		notif_label.text = notif_count + "";
		if (notif_count == 0) {
			notif_go.SetActive(false);
		}
		all_gold_jump[reference].play_animation();
		AudioSource.PlayClipAtPoint(gold_audio, Vector3.zero);
		// Started by name, so the slot index is passed as the coroutine's argument.
		StartCoroutine("change_task", reference);
	}

	IEnumerator change_task(int reference) {
		// The row stays hidden for one second while the gold animation plays, then comes back with
		// its new task.
		all_task_script[reference].go.SetActive(false);
		yield return new WaitForSeconds(1);
		all_task_script[reference].button.SetActive(false);
		if (reference == 0) {
			// While pos_task is 0..19, the next scripted task fills whichever slot was collected;
			// after that, give_me_task picks a random repeatable task.
			if (pos_task <= 19) {
				task_1 = (int)first_order[pos_task];
			} else {
				task_1 = give_me_task(task_1);
			}
			PlayerPrefs.SetInt("valided_task_1", 0);
		} else if (reference == 1) {
			if (pos_task <= 19) {
				task_2 = (int)first_order[pos_task];
			} else {
				task_2 = give_me_task(task_2);
			}
			PlayerPrefs.SetInt("valided_task_2", 0);
		} else if (reference == 2) {
			if (pos_task <= 19) {
				task_3 = (int)first_order[pos_task];
			} else {
				task_3 = give_me_task(task_3);
			}
			PlayerPrefs.SetInt("valided_task_3", 0);
		}
		// Advances on every collection, past 19 as well.
		pos_task++;

		// All three ids and the position are saved, although only one slot changed.
		PlayerPrefs.SetInt("task_1", task_1);
		PlayerPrefs.SetInt("task_2", task_2);
		PlayerPrefs.SetInt("task_3", task_3);
		PlayerPrefs.SetInt("pos_task", pos_task);
		valided_task[reference] = 0;

		all_task_script[reference].go.SetActive(true);

		// Relabels all three rows, not only the replaced one.
		define_task();
	}

	/// <summary>
	/// Keeps drawing 0..34 until it gets an index flagged in can_repeat that is not held by any
	/// slot. For example, drawing 23 while a slot holds buy_laser is rejected and drawn again.
	/// </summary>
	public int give_me_task(int t) {
		int a = t;
		while (a == t) {
			a = Random.Range(0, 35);
			if (can_repeat[a] == false) { // Si pas une task réutilisable
				a = t;
			} else { // Si task réutilisable
				// check si de auter task est la meme
				if (a == task_1 || a == task_2 || a == task_3) {
					a = t;
				}
			}
		}
		return a;
	}

	public void Toggle_panel() {
		// On first run, opening the panel hides the arrow and saves first_time as 0 for later
		// sessions.
		if (first_time == 1) {
			arrow.SetActive(false);
			PlayerPrefs.SetInt("first_time", 0);
		}
		tweenScale.Toggle();
	}

	void Update () {
		// Pressing A reports every task, buy_ball_wool twice, which flags whichever slots hold
		// matching tasks.
		if (Input.GetKeyDown(KeyCode.A)) {
			valid_task(list_task.wool_1_star);
			valid_task(list_task.wool_2_star);
			valid_task(list_task.wool_3_star);

			valid_task(list_task.laser_1_star);
			valid_task(list_task.laser_2_star);
			valid_task(list_task.laser_3_star);

			valid_task(list_task.cat_tree_1_star);
			valid_task(list_task.cat_tree_2_star);
			valid_task(list_task.cat_tree_3_star);

			valid_task(list_task.kibble_1_star);
			valid_task(list_task.kibble_2_star);
			valid_task(list_task.kibble_3_star);

			valid_task(list_task.litter_1_star);
			valid_task(list_task.litter_2_star);
			valid_task(list_task.litter_3_star);

			valid_task(list_task.full_happy);
			valid_task(list_task.full_food);
			valid_task(list_task.full_poop);
			valid_task(list_task.full_clean);

			valid_task(list_task.visit_pet_store);
			valid_task(list_task.visit_outfit);
			valid_task(list_task.buy_kibble);
			valid_task(list_task.buy_ball_wool);
			valid_task(list_task.buy_ball_wool);
			valid_task(list_task.buy_laser);
			valid_task(list_task.buy_litter);
			valid_task(list_task.buy_hat);
			valid_task(list_task.slots_machine_12);

			valid_task(list_task.pet_cat);
			valid_task(list_task.take_picture);

			valid_task(list_task.play_mirror);
			valid_task(list_task.play_laser);

			valid_task(list_task.dream_run_10000);
			valid_task(list_task.bells_dream_10000);

			valid_task(list_task.use_all_soap);
			valid_task(list_task.play_dreams);
		}
	}
}
