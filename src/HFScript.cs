/*
 * Keeps a persistent list of in-game goals, one per list_hf value, each either not reached,
 * reached with an unclaimed emerald reward, or claimed. Awake loads both flags per goal from
 * PlayerPrefs, builds one panel row per goal, then refresh_panel sets each row's state and counts
 * unclaimed rewards for the red badge. Other code reports a goal through the static valid_hf,
 * which does nothing until Awake has filled the static arrays. A row's button calls take_money
 * back through the hfScript reference it was given.
 */
using UnityEngine;

public class HFScript : MonoBehaviour {
	public enum list_hf { one_star_food=0, petting, one_star_wool, shower, poop, one_star_laser, one_star_mirror, 
		happy, one_star_poop, one_star_griffoir, day, go_shower, use_all_soap, buy_balls, buy_laser, buy_food, buy_litiere, buy_stuff,
		play_dream, score_run, score_jump,  food, take_pictures, no_laser, stars_wool, stars_laser, stars_poop, stars_food, stars_griffoir, look_finger, play_casino, share_facebook, new_cat};
	public TweenScale tween_panel;
	public GameObject prefab_oneHF;
	static OneHFScript[] all_oneHF;
	public Transform parent_oneHF;
	public int[] reference_gift;
	static bool exist=false;
	/// <summary>
	/// Indexed by the list_hf value: hf_bool is true once the goal is reached, and hf_took is true
	/// once its reward is claimed. They are static so valid_hf can reach them without an instance.
	/// </summary>
	static bool[] hf_bool;
	static bool[] hf_took;
	GameSettingsScript settings;
	static int notif_count;
	static UILabel notif_label;
	static GameObject notif_go;
	void Awake()
	{
		if(!exist)
		{
			exist=true;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		notif_go = GameObject.Find("notif_red");
		notif_label = notif_go.GetComponentInChildren<UILabel>();
		notif_count = 0;
		// new_cat is the last value (32), so each array holds 33 entries. A missing key reads as
		// 0, meaning not reached.
		hf_bool = new bool[(int)list_hf.new_cat+1];
		for(int i = 0; i<hf_bool.Length; i++)
		{
			if(PlayerPrefs.GetInt("hf_info"+i,0) == 1)
			{
				hf_bool[i] = true;
			}
			else
			{
				hf_bool[i] = false;
			}
		}

		hf_took = new bool[(int)list_hf.new_cat+1];
		for(int i = 0; i<hf_took.Length; i++)
		{
			if(PlayerPrefs.GetInt("hf_took"+i,0) == 1)
			{
				hf_took[i] = true;
			}
			else
			{
				hf_took[i] = false;
			}
		}

		all_oneHF = new OneHFScript[(int)list_hf.new_cat+1];


		for(int i=0; i<all_oneHF.Length; i++)
		{
			GameObject one_hf = (GameObject)Instantiate(prefab_oneHF);
			one_hf.transform.parent=parent_oneHF;
			one_hf.transform.localScale = new Vector3(1,1,1);
			all_oneHF[i] = one_hf.GetComponent<OneHFScript>();
			// Goal texts start at string id 33, so row 0 reads 33 and row 32 reads 65.
			// reference_gift needs an entry for each of the 33 rows.
			all_oneHF[i].define_description(LanguageScript.get_string(i+33));
			all_oneHF[i].define_reward(string.Empty+reference_gift[i]);
			// Rows are stacked 80 units apart from y 70: row 1 sits at -10 and row 32 at -2490.
			all_oneHF[i].gameObject.transform.localPosition = new Vector3(0,(70-i*80),0);


			all_oneHF[i].reference = i;
			all_oneHF[i].hfScript = this;
		}
		refresh_panel();
	}

	void tmp_erase()
	{
		hf_took = new bool[(int)list_hf.new_cat+1];
		for(int i = 0; i<hf_took.Length; i++)
		{
			PlayerPrefs.SetInt("hf_took"+i,0);
			PlayerPrefs.SetInt("hf_info"+i,0);
		}
	}

	static int items_to_pos(list_hf hf)
	{
		return (int)hf;
	}

	public static void valid_hf(list_hf hf)
	{
		// Reached once: the badge counts it and its claim button shows until take_money.
		int i = items_to_pos(hf);
		if(hf_bool == null || hf_bool[i]) return;
		hf_bool[i] = true;
		PlayerPrefs.SetInt("hf_info"+i,1);
		notif_count++;
		if(notif_go)
		{
			notif_go.SetActive(true);
			notif_label.text = string.Empty+notif_count;
		}
		if(all_oneHF[i]) all_oneHF[i].change_state(OneHFScript.state.button_money);
	}
		

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Adds the goal's reference_gift amount to the emeralds, then hides the badge when the count
	/// reaches zero.
	/// </summary>
	public void take_money(int reference)
	{
		PlayerPrefs.SetInt("hf_took"+reference,1);
		hf_took[reference] = true;
		settings.emerald += reference_gift[reference];
		notif_count--;
		if(notif_count < 0 )
		{
			Debug.Log("WARNING");
		}
		notif_label.text = string.Empty+notif_count;
		if(notif_count == 0 )
		{
			notif_go.SetActive(false);
		}
		all_oneHF[reference].change_state(OneHFScript.state.valid);
	}

	/// <summary>
	/// Only goals that are reached but unclaimed count toward the badge. A claimed flag without the
	/// reached flag still shows the row as unvalid.
	/// </summary>
	void refresh_panel()
	{
		for(int i = 0; i<hf_bool.Length; i++)
		{
			if(hf_took[i] && hf_bool[i])
			{
				all_oneHF[i].change_state(OneHFScript.state.valid);
			}
			else if(hf_bool[i] && !hf_took[i])
			{
				notif_count++;
				all_oneHF[i].change_state(OneHFScript.state.button_money);
			}
			else
			{
				all_oneHF[i].change_state(OneHFScript.state.unvalid);
			}
		}
		if(notif_count == 0 )
		{
			notif_go.SetActive(false);
		}
		notif_label.text = string.Empty+notif_count;
	}

	public void open_panel()
	{
		tween_panel.PlayForward();
	}

	public void close_panel()
	{
		tween_panel.PlayReverse();
	}

	void Update()
	{
	}
}
