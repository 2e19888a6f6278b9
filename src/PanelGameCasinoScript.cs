/*
 * Runs a three-reel slot machine in which each spin costs one star and the outcome is chosen
 * before the reels move. While stop is false, Update scrolls two stacked strips per reel and wraps
 * any strip that leaves the bottom. Start_game fills line_items through define_line and starts
 * stop_at, which after two seconds sets stop_items. Update then slows reel 1, reel 2 and reel 3 in
 * turn, and each reel may lock onto its target only after the previous reel has stopped. When reel
 * 3 locks on a preset triple (win), Victory pays the reward.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelGameCasinoScript : MonoBehaviour
{
	void Awake()
	{
		// settings is assigned only when a _GameSettings object exists in the scene.
		if (GameObject.Find("_GameSettings"))
			settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		vectorDown = new Vector3(0, -1, 0);
		fadingScript = GetComponent<FadingScript>();
		// Holds one target symbol per reel, rewritten by define_line before every spin.
		line_items = new items[3];
		// Counts spins toward the twelve-spin task and is kept between sessions through
		// PlayerPrefs.
		played_star = PlayerPrefs.GetInt("played_star", 0);
	}

	void Start ()
	{

	}

	void Update ()
	{

		// Free scrolling runs while stop is false. A reel whose speed is 0 still goes through
		// these steps but does not move.
		if(!stop){
			allItems[0].localPosition += vectorDown * speed_1 * Time.deltaTime;
			// Keeps the second strip exactly one strip height (660) from the first, on whichever
			// side it already sits, so the pair tiles without a gap.
			if(allItems[0].localPosition.y < allItems[1].localPosition.y){
				allItems[1].localPosition = new Vector3(0f, allItems[0].localPosition.y + 660f, 0f);
			}
			else if(allItems[0].localPosition.y > allItems[1].localPosition.y){
				allItems[1].localPosition = new Vector3(0f, allItems[0].localPosition.y - 660f, 0f);
			}



			allItems[2].localPosition += vectorDown * speed_2 * Time.deltaTime;
			if(allItems[2].localPosition.y < allItems[3].localPosition.y){
				allItems[3].localPosition = new Vector3(0f, allItems[2].localPosition.y + 660f, 0f);
			}
			else if(allItems[2].localPosition.y > allItems[3].localPosition.y){
				allItems[3].localPosition = new Vector3(0f, allItems[2].localPosition.y - 660f, 0f);
			}




			allItems[4].localPosition += vectorDown * speed_3 * Time.deltaTime;
			if(allItems[4].localPosition.y < allItems[5].localPosition.y){
				allItems[5].localPosition = new Vector3(0f, allItems[4].localPosition.y + 660f, 0f);
			}
			else if(allItems[4].localPosition.y > allItems[5].localPosition.y){
				allItems[5].localPosition = new Vector3(0f, allItems[4].localPosition.y - 660f, 0f);
			}


			// A strip below -198 jumps to 1122, which is 1320 units up, or two strip heights, so
			// the pair keeps cycling in order.
			check_out_screen(allItems[0]);
			check_out_screen(allItems[1]);

			check_out_screen(allItems[2]);
			check_out_screen(allItems[3]);

			check_out_screen(allItems[4]);
			check_out_screen(allItems[5]);
		}

		// The slowdown phase, switched on by stop_at two seconds into the spin.
		if(stop_items){
			
			//If we still speeding first bandit and the speed is lower than 350, we start to scrolling the second one
			//And check first bandit position
			if(speed_1 != 0f){
				// Lerp toward 250 cannot go below 250, so the reel keeps moving until check_items
				// finds the target and sets the speed to exactly 0. Example with speed_decrease 1
				// at 50 fps: 1500 becomes 1475 after one frame. The excess over 250 then shrinks
				// by 2% per frame, so the speed falls below 350 after about 125 frames, roughly
				// 2.5 s.
				speed_1 = Mathf.Lerp(speed_1, 250f, Time.deltaTime * speed_decrease);
				if(speed_1 < 350f){
					launch_2 = true;
					check_items(line_items[0], 0, 1);
				}
			}
			else if(speed_1 == 0f){
				// Once the reel has stopped, each strip inside a symbol window snaps onto its
				// exact grid position. pos_reference returns -1 for strips off the grid, and those
				// are left where they are.
				if(pos_reference(allItems[0].localPosition.y) != -1)
					allItems[0].localPosition = new Vector3(0f, pos_reference(allItems[0].localPosition.y), 0f);
				if(pos_reference(allItems[1].localPosition.y) != -1)
					allItems[1].localPosition = new Vector3(0f, pos_reference(allItems[1].localPosition.y), 0f);
			}

			//If we started the second bandit, lowring till the last point to stop and made the value of speed to 0. Check items 3 and 4.
			if(launch_2){
				speed_2 = Mathf.Lerp(speed_2, 250f, Time.deltaTime * speed_decrease);

				// Reel 3 starts slowing at this same point, but reel 2 may lock onto its symbol
				// only after reel 1 has stopped, which keeps the stop order 1, 2, 3.
				if(speed_2 < 350f){
					launch_3 = true;

					//Check first / second items only if the first bandit is stopped
					if(speed_1 == 0f){
						check_items(line_items[1], 2, 3);
					}

				}
			}

			// Reel 2 snaps the same way, and clearing launch_2 ends its slowdown.
			if(speed_2 == 0f){

				if(pos_reference(allItems[2].localPosition.y) != -1)
					allItems[2].localPosition = new Vector3(0f, pos_reference(allItems[2].localPosition.y), 0f);
				if(pos_reference(allItems[3].localPosition.y) != -1)
					allItems[3].localPosition = new Vector3(0f, pos_reference(allItems[3].localPosition.y), 0f);

				launch_2 = false;
			}



			//If we started the third bandit, lowring till the last point to stop and made the value of speed to 0. Check items 5 and 6.
			if(launch_3){
				speed_3 = Mathf.Lerp(speed_3, 250f, Time.deltaTime * speed_decrease);

				// Reel 3 may lock only after reel 2 has stopped.
				if(speed_3 < 350f && speed_2 == 0f){
					check_items(line_items[2], 4, 5);
				}
			}

			// Reel 3 stopping ends the spin: the slowdown phase is cleared and a preset triple
			// pays out. check_items has already set stop once all three speeds reached 0.
			if(speed_3 == 0f){

				if(pos_reference(allItems[4].localPosition.y) != -1)
					allItems[4].localPosition = new Vector3(0f, pos_reference(allItems[4].localPosition.y), 0f);
				if(pos_reference(allItems[5].localPosition.y) != -1)
					allItems[5].localPosition = new Vector3(0f, pos_reference(allItems[5].localPosition.y), 0f);

				launch_3 = false;
				
				stop_items = false;

				if(win)
					Victory();
			}
		}

		if(Input.GetKey(KeyCode.Escape)){
			go_back_home();
			return;
		}
	}

	/// <summary>
	/// Pays the reward for the symbol in line_items[0]. Update calls it only when win is set, and
	/// only triple_item sets win, so all three reels show the same symbol.
	/// </summary>
	public void Victory(){

		AudioSource.PlayClipAtPoint(victory_sound, Vector3.zero);
		artifice_particles.Play();

		if(line_items[0] == items.baseball){
			settings.set_item_active(GameSettingsScript.items.wool, 2);
		}
		else if(line_items[0] == items.emeraude_high){
			settings.emerald += 50;
		}
		else if(line_items[0] == items.emeraude_low){
			settings.emerald += 3;
		}
		else if(line_items[0] == items.food){
			settings.set_item_active(GameSettingsScript.items.food, 8);
		}
		else if(line_items[0] == items.gold_high){
			settings.gold += 7000;
		}
		else if(line_items[0] == items.gold_low){
			settings.gold += 500;
		}
		else if(line_items[0] == items.hat){
			// hat and moustache unlock by writing a flag under a numbered all_stuff_ preference
			// key rather than through settings.
			PlayerPrefs.SetInt("all_stuff_" + 10, 1);
		}
		else if(line_items[0] == items.jeton){
			settings.star += 1;
		}
		else if(line_items[0] == items.moustache){
			PlayerPrefs.SetInt("all_stuff_" + 17, 1);
		}
		else if(line_items[0] == items.poop){
			settings.set_item_active(GameSettingsScript.items.poop, 22);
		}

	}

	/// <summary>
	/// Snaps a strip's y onto the symbol grid, the multiples of 66 from -66 to 528, when y lies
	/// inside the window around one of them; otherwise it returns -1, which matches no grid value.
	/// Example: 263.4 falls in (258, 274) and returns 264. Every window in check_items lies inside
	/// the matching window here, so a reel stopped by check_items is always snapped.
	/// </summary>
	public int pos_reference(float curr_pos)
	{
		if(curr_pos > -76 && curr_pos < -60)
			return -66;

		else if(curr_pos > -10 && curr_pos < 6)
			return 0;

		else if(curr_pos < 76 && curr_pos > 60)
			return 66;



		else if(curr_pos > 126 && curr_pos < 142)
			return 132;

		else if(curr_pos > 192 && curr_pos < 208)
			return 198;

		else if(curr_pos > 258 && curr_pos < 274)
			return 264;

		else if(curr_pos > 324 && curr_pos < 340)
			return 330;

		else if(curr_pos > 390 && curr_pos < 406)
			return 396;

		else if(curr_pos > 456 && curr_pos < 472)
			return 462;


		else if(curr_pos > 522 && curr_pos < 538)
			return 528;

		else
		{
			return -1;
		}

	}

	/// <summary>
	/// A spin starts only while the reels are idle (stop is true) and at least one star remains;
	/// otherwise the buy panel opens.
	/// </summary>
	public void Start_game(){
		if(stop){
			if(settings.star > 0)
			{
				played_star += 1; 	//Val de la tâche
				// The twelfth counted spin validates the task and resets the counter. For example,
				// a stored 11 becomes 12, fires the task and saves 0.
				if(played_star >= 12)
				{
					TaskScript.valid_task(TaskScript.list_task.slots_machine_12);
					played_star = 0;
					PlayerPrefs.SetInt("played_star", 0);
				}
				else{
					PlayerPrefs.SetInt("played_star", played_star);
				}
				settings.star -= 1;

				all_spin[0].Play();
				all_spin[1].Play();
				all_spin[2].Play();
				// The outcome is fixed before the reels move: win is cleared here and may be set
				// again by define_line through triple_item.
				win = false;
				define_line();
				stop_items = false;
				launch_2 = false;
				launch_3 = false;
				// All reels restart at full speed, replacing the inspector defaults of 10.
				speed_1 = 1500f;
				speed_2 = 1500f;
				speed_3 = 1500f;
				StartCoroutine(stop_at());
			}
			else
			{
				panel_buy.PlayForward();
			}

		}

	}

	/// <summary>
	/// Draws 0..9999 (the upper bound of Range is exclusive) and maps bands to outcomes; shared
	/// endpoints such as 2500 and 3000 go to the earlier branch. Counts out of 10000: food,
	/// baseball and poop 250 each, jeton 1500, emeraude_low 600, gold_low 1000, gold_high,
	/// moustache and hat 100 each, emeraude_high 1. The remaining 5849 values (750..999 and
	/// 4401..9999) give a losing line.
	/// </summary>
	void define_line(){
		int rndLine = UnityEngine.Random.Range(0, 10000);
		// This is checked first, so 1337 pays emeraude_high instead of falling into the jeton
		// band.
		if(rndLine == 1337)
		{
			triple_item(items.emeraude_high);
			return;
		}

		//Loose
		if(rndLine >= 0 && rndLine <= 749)
		{
			// These three bands still go through triple_item, so win is set and Victory grants
			// their reward.
			if(rndLine >= 0 && rndLine <=249)
			{
				triple_item(items.food);
				return;
			}
			else if(rndLine >= 250 && rndLine <=499)
			{
				triple_item(items.baseball);
				return;
			}
			else if(rndLine >= 500 && rndLine <=749)
			{
				triple_item(items.poop);
				return;
			}
		}
		//MegaWin
		else if(rndLine >= 1000 && rndLine <= 2500)
		{
			triple_item(items.jeton);
			return;
		}

		//Win
		else if(rndLine >= 2500 && rndLine <= 3000)
		{
			triple_item(items.emeraude_low);
			return;
		}
		else if(rndLine >= 3000 && rndLine <= 4000)
		{
			triple_item(items.gold_low);
			return;
		}
		else if(rndLine >= 4000 && rndLine <= 4100)
		{
			triple_item(items.gold_high);
			return;
		}		
		else if(rndLine >= 4100 && rndLine <= 4200)
		{
			triple_item(items.moustache);
			return;
		}		
		else if(rndLine >= 4200 && rndLine <= 4300)
		{
			triple_item(items.hat);
			return;
		}
		else if(rndLine >= 4300 && rndLine <= 4400)
		{
			triple_item(items.emeraude_low);
			return;
		}

		Loose_line();//For Unwrited lines
	}

	/// <summary>
	/// Builds a non-matching line. Reels 1 and 2 are random and may match each other, but reel 3 is
	/// redrawn until it differs from reel 1, so all three can never be equal.
	/// </summary>
	void Loose_line(){
		line_items[0] = return_one_item();
		line_items[1] = return_one_item();
		items tmp = line_items[0];
		while(tmp == line_items[0])
		{
			tmp = return_one_item();
		}
		line_items[2] = tmp;
	}

	/// <summary>
	/// Picks uniformly among the ten symbols, each with a 1/10 chance. The initial baseball is
	/// overwritten in every case.
	/// </summary>
	items return_one_item(){
		int tmp = UnityEngine.Random.Range(0, 10);
		items value = items.baseball;
		if(tmp == 0){
			value = items.baseball;
		}
		if(tmp == 1){
			value = items.emeraude_high;
		}
		if(tmp == 2){
			value = items.emeraude_low;
		}
		if(tmp == 3){
			value = items.food;
		}
		if(tmp == 4){
			value = items.gold_high;
		}
		if(tmp == 5){
			value = items.gold_low;
		}
		if(tmp == 6){
			value = items.hat;
		}
		if(tmp == 7){
			value = items.jeton;
		}
		if(tmp == 8){
			value = items.moustache;
		}
		if(tmp == 9){
			value = items.poop;
		}
		return value;
	}

	/// <summary>
	/// Putting the same symbol on all three reels marks the spin as a win.
	/// </summary>
	void triple_item(items item)
	{
		line_items[0] = item;
		line_items[1] = item;
		line_items[2] = item;
		win = true;
	}

	/// <summary>
	/// Releases the reels to scroll, then after two seconds starts the staggered slowdown in
	/// Update.
	/// </summary>
	IEnumerator stop_at(){
		stop = false;
		yield return new WaitForSeconds(2f);
		stop_items = true;
	}

	void check_out_screen(Transform items_t){
		if(items_t.localPosition.y < -198f)
		{
			items_t.localPosition = new Vector3(0, 1122f, 0);
		}
	}

	/// <summary>
	/// Called every frame while a reel is slowing. If either strip of the pair (a, b) sits in the
	/// narrow y window where symbol i is on the payline, that reel's speed becomes 0 and its spin
	/// sound stops. The windows follow the enum order, from about -66 for jeton up to 528 for poop
	/// in steps of 66.
	/// </summary>
	void check_items(items i, int a, int b){
		//Btw -72 & -60
		bool ring = false;
		if(i == items.jeton){
			if((allItems[a].localPosition.y > -72f && allItems[a].localPosition.y < -60f) || (allItems[b].localPosition.y > -72f && allItems[b].localPosition.y < -60f))
			{
				ring = true;
			}
		}
		if(i == items.moustache){
			if((allItems[a].localPosition.y > -6f && allItems[a].localPosition.y < 6f) || (allItems[b].localPosition.y > -6f && allItems[b].localPosition.y < 6f))
			{
				ring = true;
			}
		}
		if(i == items.gold_low){
			if((allItems[a].localPosition.y > 60f && allItems[a].localPosition.y < 72f) || (allItems[b].localPosition.y > 60f && allItems[b].localPosition.y < 72f))
			{
				ring = true;
			}
		}
		if(i == items.hat){
			if((allItems[a].localPosition.y > 126f && allItems[a].localPosition.y < 138f) || (allItems[b].localPosition.y > 126f && allItems[b].localPosition.y < 138f))
			{
				ring = true;
			}
		}
		if(i == items.gold_high){
			if((allItems[a].localPosition.y > 192f && allItems[a].localPosition.y < 204f) || (allItems[b].localPosition.y > 192f && allItems[b].localPosition.y < 204f))
			{
				ring = true;
			}
		}
		if(i == items.food){
			if((allItems[a].localPosition.y > 258f && allItems[a].localPosition.y < 272f) || (allItems[b].localPosition.y > 258f && allItems[b].localPosition.y < 272f))
			{
				ring = true;
			}
		}		
		if(i == items.emeraude_low){
			if((allItems[a].localPosition.y > 324f && allItems[a].localPosition.y < 336f) || (allItems[b].localPosition.y > 324f && allItems[b].localPosition.y < 336f))
			{
				ring = true;
			}
		}
		if(i == items.baseball){
			if((allItems[a].localPosition.y > 390f && allItems[a].localPosition.y < 402f) || (allItems[b].localPosition.y > 390f && allItems[b].localPosition.y < 402f))
			{
				ring = true;
			}
		}
		if(i == items.emeraude_high){
			if((allItems[a].localPosition.y > 456f && allItems[a].localPosition.y < 468f) || (allItems[b].localPosition.y > 456f && allItems[b].localPosition.y < 468f))
			{
				ring = true;
			}
		}
		if(i == items.poop){
			if((allItems[a].localPosition.y > 523f && allItems[a].localPosition.y < 534f) || (allItems[b].localPosition.y > 522f && allItems[b].localPosition.y < 534f))
			{
				ring = true;
			}
		}
		// a selects the reel: 0, 2 and 4 are the leading strips of reels 1, 2 and 3.
		if(ring){
			if(a == 0){
				speed_1 = 0f;
				all_spin[0].Stop();
			}
			if(a == 2){
				speed_2 = 0f;
				all_spin[1].Stop();
			}
			if(a == 4){
				speed_3 = 0f;
				all_spin[2].Stop();
			}

			AudioSource.PlayClipAtPoint(valid_sound, Vector3.zero);
		}
		
		// When all three reels have stopped, free scrolling ends and Start_game can run again.
		if(speed_1 == 0f && speed_2 == 0f && speed_3 == 0){
			stop = true;
		}
	}

	/// <summary>
	/// loading makes repeated calls start only one fade and scene load; this matters because Escape
	/// is polled every frame.
	/// </summary>
	public void go_back_home()
	{
		if(loading == false){
			loading = true;
			StartCoroutine(launch_home());
		}
	}
	
	IEnumerator launch_home()
	{
		// The value returned by BeginFade is used as the wait before the level scene loads.
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		SceneManager.LoadScene("level");
	}

	/// <summary>
	/// Closes the buy panel that Start_game opens when no stars are left.
	/// </summary>
	public void Close_panel_buy()
	{
		panel_buy.PlayReverse();
	}

	public Transform[] transformItems;
	/// <summary>
	/// Six strips, two per reel (indices 0/1, 2/3 and 4/5). The first strip of each pair leads, and
	/// the second follows it 660 units away.
	/// </summary>
	public Transform[] allItems;

	/// <summary>
	/// One spin sound per reel, indexed 0..2 and stopped as each reel locks.
	/// </summary>
	public AudioSource[] all_spin;
	public AudioClip valid_sound;
	public AudioClip applause_sound;
	public AudioClip victory_sound;
	public TweenScale panel_buy;

	public ParticleSystem artifice_particles;

	/// <summary>
	/// Per-reel scroll speeds in units per second. Update tests for exactly 0 to tell that a reel
	/// has stopped.
	/// </summary>
	public float speed_2 = 10;
	public float speed_1 = 10;
	public float speed_3 = 10;
	/// <summary>
	/// Rate factor for the Lerp that slows each reel toward 250.
	/// </summary>
	public float speed_decrease = 1f;

	/// <summary>
	/// Set only by triple_item. It tells Update to call Victory after the last reel stops.
	/// </summary>
	bool win = false;

	/// <summary>
	/// true while the machine is idle. Start_game requires it, stop_at clears it and check_items
	/// sets it again.
	/// </summary>
	bool stop = true;
	/// <summary>
	/// true during the slowdown phase, until reel 3 stops.
	/// </summary>
	bool stop_items = false;

	FadingScript fadingScript;
	bool loading = false;
	/// <summary>
	/// Mark reels 2 and 3 as slowing; each is set once the previous reel drops below 350.
	/// </summary>
	bool launch_2 = false;
	bool launch_3 = false;

	Vector3 vectorDown;

	items[] line_items;

	/// <summary>
	/// The values follow the same order as the symbols' y positions on the strip, from -66 upward
	/// in steps of 66.
	/// </summary>
	public enum items
	{
		jeton = 0,
		moustache = 1,
		gold_low = 2,
		hat = 3,
		gold_high = 4,
		food = 5,
		emeraude_low = 6,
		baseball = 7,
		emeraude_high = 8,
		poop = 9
	};

	GameSettingsScript settings;

	int played_star = 0;
}
