/*
 * Runs a shop panel where the player browses accessory categories for one of up to two kittens,
 * buys items with gold or unlocks them early with emeralds, and keeps ownership and the worn item
 * in PlayerPrefs. Awake takes the item arrays from kittenCusto and Refresh loads ownership flags
 * and worn indexes for the selected kitten. A Change_* method points the curr_* arrays at one
 * category and chooses pos. Next_item and Previous_item move pos, and Check_available picks which
 * price or lock widgets to show. Selecting a kitten changes curr_ref, reloads its data and reopens
 * the same category.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;
public class PanelShopNewScript : MonoBehaviour {
	/// <summary>
	/// Decides which category the curr_* arrays point to; eyes is the only category where pos
	/// cannot drop to -1 (no item).
	/// </summary>
	private enum stuff
	{
		helmet,neck,glass,jewel,eyes

	}
	public GameObject vedioPanel;
	public UILabel price_label;
	public GameObject unlocked;
	public GameObject button_buy;
	public GameObject locked;
	public UILabel day_locked;
	public KittenCustomizeScript kittenCusto;
	public GameObject multiple_kittens;
	/// <summary>
	/// Both arrays use index 0 for the first kitten and index 1 for the second.
	/// </summary>
	public TweenPosition[] tweenPositionKittens;
	public UISprite[] sprite_side;
	public PanelGoldsScript inAppGold;
	public PanelManagerScript panelManager;
	public TweenScale tweenScaleUnlock;
	public UILabel priceUnlock;
	public GameObject[] all_helmets;
	public int[] price_helmets;
	public int[] day_helmets;
	/// <summary>
	/// Ownership of each item for the kitten in curr_ref, rebuilt by Refresh. The matching price
	/// and day arrays are indexed by the same pos, so they need at least as many entries as the
	/// item arrays.
	/// </summary>
	private bool[] bool_helmets;
	public GameObject[] all_jewels;
	public int[] price_jewels;
	public int[] day_jewels;
	private bool[] bool_jewels;
	public GameObject[] all_necks;
	public int[] price_necks;
	public int[] day_necks;
	private bool[] bool_necks;
	public GameObject[] all_glasses;
	public int[] price_glasses;
	public int[] day_glasses;
	private bool[] bool_glasses;
	public GameObject[] all_eyes;
	public int[] price_eyes;
	public int[] day_eyes;
	private bool[] bool_eyes;

	/// <summary>
	/// Because these are arrays, they point at the selected category's own arrays and are not
	/// copies, so a write through curr_bool also changes that category's bool array.
	/// </summary>
	public GameObject [] curr_items;
	public int [] curr_prices;
	public bool [] curr_bool;
	public int [] curr_available;

	private int priceToUnlock;
	/// <summary>
	/// A value of -1 means the kitten wears nothing in the current category.
	/// </summary>
	private int pos;	//current item



	/// <summary>
	/// Worn item index for each kitten and category. These are saved under the keys
	/// "first_kitten_&lt;cat&gt;" and "second_kitten_&lt;cat&gt;".
	/// </summary>
	private int first_kitten_helmet = -1; 	//-1 if there is no helmet
	private int second_kitten_helmet = -1; 	//-1 if there is no helmet
	private int first_kitten_jewel = -1;
	private int second_kitten_jewel = -1;
	private int first_kitten_glasse = -1;
	private int second_kitten_glasse = -1;
	private int first_kitten_neck = -1;
	private int second_kitten_neck = -1;
	private int first_kitten_eyes = -1;
	private int second_kitten_eyes = -1;

	private int curr_day;		//number of the day

	private GameSettingsScript settings;
	private stuff curr_stuff;
	/// <summary>
	/// 0 selects the first kitten and 1 the second. The default is 0, so the Refresh call in Awake
	/// loads the first kitten's data.
	/// </summary>
	int curr_ref;

	bool loadGame;
	public FadingScript fadingScript;

	// Use this for initialization
	void Awake () {

		// Current day, 1 if none is saved. It is compared with the day_* arrays to decide whether
		// an item can be bought.
		curr_day = PlayerPrefs.GetInt("nbr_day",1);
		// The kitten customizer's arrays replace whatever was assigned here, and the ownership
		// arrays below take their lengths from them.
		all_helmets  = kittenCusto.new_stuff;
		all_jewels  = kittenCusto.new_jewel;
		all_necks  = kittenCusto.new_neck;
		all_glasses  = kittenCusto.new_glasses;
		all_eyes  = kittenCusto.new_eyes;
		
		// Needs an object named "_GameSettings" in the scene. Without it GetComponent is called on
		// null and Awake throws.
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();

		bool_helmets = new bool[all_helmets.Length];
		bool_jewels = new bool[all_jewels.Length];
		bool_glasses = new bool[all_glasses.Length];
		bool_necks = new bool[all_necks.Length];
		bool_eyes = new bool[all_eyes.Length];

		// With one kitten the kitten selector is hidden. Otherwise each side sprite is named from
		// my_kittens at that kitten's reference.
		if(settings.kitten_count==1){
			multiple_kittens.SetActive(false);
		}else{
			sprite_side[0].spriteName = "head_kitten_" + settings.my_kittens[GameSettingsScript.first_kitten.get_reference()];
			sprite_side[1].spriteName = "head_kitten_" + settings.my_kittens[GameSettingsScript.second_kitten.get_reference()];
		}

		Refresh();


	}

	/// <summary>
	/// Reloads ownership for curr_ref from keys like "all_helmet_&lt;i&gt;_ref_&lt;ref&gt;", where
	/// a stored 1 means owned, and then loads the worn indexes of both kittens. It must run after
	/// curr_ref changes and before any Change_* call reads these fields.
	/// </summary>
	void Refresh(){
		


		for(int i=0;i<bool_helmets.Length;i++){
			if(PlayerPrefs.GetInt("all_helmet_" + i + "_ref_" + curr_ref,0)==1){
				bool_helmets[i]=true;
			}else{
				bool_helmets[i]=false;
			}
		}

		for(int i=0;i<bool_jewels.Length;i++){
			if(PlayerPrefs.GetInt("all_jewel_" + i + "_ref_" + curr_ref,0)==1){
				bool_jewels[i]=true;
			}else{
				bool_jewels[i]=false;
			}
		}

		for(int i=0;i<bool_glasses.Length;i++){
			if(PlayerPrefs.GetInt("all_glasse_" + i + "_ref_" + curr_ref,0)==1){
				bool_glasses[i]=true;
			}else{
				bool_glasses[i]=false;
			}
		}

		for(int i=0;i<bool_necks.Length;i++){
			if(PlayerPrefs.GetInt("all_neck_" + i + "_ref_" + curr_ref,0)==1){
				bool_necks[i]=true;
			}else{
				bool_necks[i]=false;
			}
		}

		for(int i=0;i<bool_eyes.Length;i++){
			if(PlayerPrefs.GetInt("all_eyes_" + i + "_ref_" + curr_ref,0)==1){
				bool_eyes[i]=true;
			}else{
				bool_eyes[i]=false;
			}
		}
		// Eyes at index 0 always count as owned, matching the default of 0 (not -1) used for the
		// worn eyes below.
		bool_eyes[0] = true;

		first_kitten_helmet = PlayerPrefs.GetInt("first_kitten_helmet",-1);
		first_kitten_jewel = PlayerPrefs.GetInt("first_kitten_jewel",-1);
		first_kitten_glasse = PlayerPrefs.GetInt("first_kitten_glasse",-1);
		first_kitten_neck = PlayerPrefs.GetInt("first_kitten_neck",-1);
		first_kitten_eyes = PlayerPrefs.GetInt("first_kitten_eyes",0);
		second_kitten_helmet = PlayerPrefs.GetInt("second_kitten_helmet",-1);
		second_kitten_jewel = PlayerPrefs.GetInt("second_kitten_jewel",-1);
		second_kitten_glasse = PlayerPrefs.GetInt("second_kitten_glasse",-1);
		second_kitten_neck = PlayerPrefs.GetInt("second_kitten_neck",-1);
		second_kitten_eyes = PlayerPrefs.GetInt("second_kitten_eyes",0);
	}

	// Use this for initialization
	void Start () {
		// Opens the helmet category after 0.1 s. Invoke looks the method up by name, so renaming
		// Change_helmet would stop this call without a compile error.
		Invoke("Change_helmet",0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Steps forward and stops at the last item. For example, with 5 items and pos 4, pos becomes
	/// 5, is clamped back to 4, and the same item is shown again. From -1 it moves to item 0.
	/// </summary>
	public void Next_item(){
		if(pos>=0){
			curr_items[pos].SetActive(false);
		}

		pos++;

		if(pos>=curr_items.Length){
			pos=curr_items.Length-1;
		}
		curr_items[pos].SetActive(true);
		Check_available();
	}


	/// <summary>
	/// Below 0, non-eye categories go to -1 (nothing worn), and the stored worn key for the kitten
	/// is set to -1. Eyes stay at index 0.
	/// </summary>
	public void Previous_item(){
		if(pos>=0){
			curr_items[pos].SetActive(false);
		}

		pos--;
		if(pos<0 && curr_stuff!=stuff.eyes){
			pos = -1;
			if(curr_stuff == stuff.helmet){Hide_all(all_helmets);}
			if(curr_stuff == stuff.jewel){Hide_all(all_jewels);}
			if(curr_stuff == stuff.glass){Hide_all(all_glasses);}
			if(curr_stuff == stuff.neck){Hide_all(all_necks);}
			if(curr_stuff == stuff.eyes){Hide_all(all_eyes);}
		}else if(pos<0 && curr_stuff == stuff.eyes){
			pos=0;
		}
		// Clears the price, lock and owned widgets so nothing from the last item stays visible
		// when pos is -1.
		Hide_all();
		// Check_available indexes arrays with pos, so it is only called for a real item.
		if(pos>=0){
			curr_items[pos].SetActive(true);
			Check_available();
		}else if(pos==-1){
			if(curr_stuff == stuff.helmet){
				
				if(curr_ref==0){
					PlayerPrefs.SetInt("first_kitten_helmet",-1);

				}else{
					PlayerPrefs.SetInt("second_kitten_helmet",-1);
				}
			}else if(curr_stuff == stuff.jewel){
				if(curr_ref==0){
					PlayerPrefs.SetInt("first_kitten_jewel",-1);

				}else{
					PlayerPrefs.SetInt("second_kitten_jewel",-1);
				}
			}else if(curr_stuff == stuff.glass){

				if(curr_ref==0){
					PlayerPrefs.SetInt("first_kitten_glasse",-1);

				}else{
					PlayerPrefs.SetInt("second_kitten_glasse",-1);
				}
			}else if(curr_stuff == stuff.neck){

				if(curr_ref==0){
					PlayerPrefs.SetInt("first_kitten_neck",-1);

				}else{
					PlayerPrefs.SetInt("second_kitten_neck",-1);
				}
			}else if(curr_stuff == stuff.eyes){
				if(curr_ref==0){
					PlayerPrefs.SetInt("first_kitten_eyes",-1);
					
				}else{
					PlayerPrefs.SetInt("second_kitten_eyes",-1);
				}
			}
		}
	}


	/// <summary>
	/// Shows one of three states. An owned item is saved as worn and shows the unlocked badge. An
	/// item whose day has come but is not owned shows the buy button and price. An item whose day
	/// has not come shows the lock, required day, buy button and price. Only owned items are saved
	/// as worn, so browsing a locked item leaves the stored choice unchanged.
	/// </summary>
	void Check_available(){
		Hide_all();
		// Ownership overrides the day check. For example, on day 3 an item available on day 5 is
		// locked unless it is already owned.
		if(curr_day>=curr_available[pos]||curr_bool[pos]){
			if(curr_bool[pos]){		//unlocked...
				if(curr_stuff == stuff.helmet){
					
					if(curr_ref==0){
						first_kitten_helmet = pos;
						PlayerPrefs.SetInt("first_kitten_helmet",pos);
					}else{
						second_kitten_helmet = pos;
						PlayerPrefs.SetInt("second_kitten_helmet",pos);
					}
				}else if(curr_stuff == stuff.jewel){
					if(curr_ref==0){
						first_kitten_jewel = pos;
					}else{
						second_kitten_jewel = pos;
					}

					if(curr_ref==0){
						PlayerPrefs.SetInt("first_kitten_jewel",pos);

					}else{
						PlayerPrefs.SetInt("second_kitten_jewel",pos);
					}
				}else if(curr_stuff == stuff.glass){

					if(curr_ref==0){
						first_kitten_glasse = pos;
					}else{
						second_kitten_glasse = pos;
					}

					if(curr_ref==0){
						PlayerPrefs.SetInt("first_kitten_glasse",pos);
						
					}else{
						PlayerPrefs.SetInt("second_kitten_glasse",pos);
					}
				}else if(curr_stuff == stuff.neck){

					if(curr_ref==0){
						first_kitten_neck = pos;
					}else{
						second_kitten_neck = pos;
					}

					if(curr_ref==0){
						PlayerPrefs.SetInt("first_kitten_neck",pos);
						
					}else{
						PlayerPrefs.SetInt("second_kitten_neck",pos);
					}
				}else if(curr_stuff == stuff.eyes){
					if(curr_ref==0){
						first_kitten_eyes = pos;
					}else{
						second_kitten_eyes = pos;
					}

					if(curr_ref==0){
						PlayerPrefs.SetInt("first_kitten_eyes",pos);
						
					}else{
						PlayerPrefs.SetInt("second_kitten_eyes",pos);
					}
				}
				unlocked.SetActive(true);

			}else{					//not unlocked...
				button_buy.SetActive(true);
				price_label.text = "" + curr_prices[pos];
	
				
			}
		}else{
			
			locked.SetActive(true);
			button_buy.SetActive(true);
			
			// The localized string at index 0 followed by the day on which the item becomes
			// available.
			day_locked.text = LanguageScript.get_string(0) + " " + curr_available[pos];
			price_label.text = "" + curr_prices[pos];
		}
	}

	void Hide_all(){
		locked.SetActive(false);
		button_buy.SetActive(false);
		unlocked.SetActive(false);
	}

	/// <summary>
	/// force_buy skips the day and ownership check and the gold check, and no gold is taken.
	/// Buy_unlock passes true after the emerald cost has been paid.
	/// </summary>
	public void Buy(bool force_buy){
		// If the day has not come or the item is already owned, control goes to the emerald branch
		// at the bottom.
		if((curr_day >= curr_available[pos] && !curr_bool[pos]) | force_buy){
			if(settings.gold >= curr_prices[pos] | force_buy){
				// Gold is charged only on the normal purchase path.
				if(!force_buy){
					settings.gold-=curr_prices[pos];
				}

				if(curr_stuff == stuff.helmet){
					bool_helmets[pos] = true;
					curr_bool[pos] = true;
					PlayerPrefs.SetInt("all_helmet_" + pos + "_ref_" + curr_ref,1);

					if(curr_ref==0){
						first_kitten_helmet = pos;

					}else{
						second_kitten_helmet = pos;

					}
					if(curr_ref==0){
						PlayerPrefs.SetInt("first_kitten_helmet",pos);
					}else{
						PlayerPrefs.SetInt("second_kitten_helmet",pos);
					}
					// Change_helmet reads the worn index just set, so the same item stays shown
					// and Check_available marks it unlocked.
					Change_helmet();
				}else if(curr_stuff == stuff.jewel){
					bool_jewels[pos] = true;
					curr_bool[pos] = true;
					PlayerPrefs.SetInt("all_jewel_" + pos + "_ref_" + curr_ref,1);

					if(curr_ref==0){
						first_kitten_jewel = pos;
					}else{
						second_kitten_jewel = pos;
					}

					if(curr_ref==0){
						PlayerPrefs.SetInt("first_kitten_jewel",pos);
						
					}else{
						PlayerPrefs.SetInt("second_kitten_jewel",pos);
					}
					Change_jewel();
				}else if(curr_stuff == stuff.glass){
					bool_glasses[pos] = true;
					curr_bool[pos] = true;
					PlayerPrefs.SetInt("all_glasse_" + pos + "_ref_" + curr_ref,1);

					if(curr_ref==0){
						first_kitten_glasse = pos;
					}else{
						second_kitten_glasse = pos;
					}

					if(curr_ref==0){
						PlayerPrefs.SetInt("first_kitten_glasse",pos);
						
					}else{
						PlayerPrefs.SetInt("second_kitten_glasse",pos);
					}
					Change_glasses();
				}else if(curr_stuff == stuff.neck){
					bool_necks[pos] = true;
					curr_bool[pos] = true;
					PlayerPrefs.SetInt("all_neck_" + pos + "_ref_" + curr_ref,1);

					if(curr_ref==0){
						first_kitten_neck = pos;
					}else{
						second_kitten_neck = pos;
					}

					if(curr_ref==0){
						PlayerPrefs.SetInt("first_kitten_neck",pos);
						
					}else{
						PlayerPrefs.SetInt("second_kitten_neck",pos);
					}
					Change_neck();
				}else if(curr_stuff == stuff.eyes){
					bool_eyes[pos] = true;
					curr_bool[pos] = true;
					PlayerPrefs.SetInt("all_eyes_" + pos + "_ref_" + curr_ref,1);

					if(curr_ref==0){
						first_kitten_eyes = pos;
					}else{
						second_kitten_eyes = pos;
					}

					if(curr_ref==0){
						PlayerPrefs.SetInt("first_kitten_eyes",pos);
						
					}else{
						PlayerPrefs.SetInt("second_kitten_eyes",pos);
					}
					Change_eyes();
				}

				// Clears the buy and lock widgets left from the previous state before showing the
				// owned badge.
				Hide_all();
				unlocked.SetActive(true);
				
			}else{		//not enough gold to purchase
				// Opens the in-app gold panel when gold is short.
				inAppGold.Toggle_panel();
				
			}
		}else{		//use emerald to remove time...
			Debug.Log("curr_prices " + curr_prices[pos]);
			// Emerald cost is gold price × 404 / 9000 in integer math, with the multiply done
			// first. For example, 900 gives 363600 / 9000 = 40 (40.4 truncated), and any price
			// under 23 costs 0. Prices above about 5.3 million overflow int in the multiplication.
			priceToUnlock = curr_prices[pos] * 404 / 9000 ;
			priceUnlock.text = priceToUnlock + "" ;

			Toggle_unlock();
		}
	}

	/// <summary>
	/// Uses the priceToUnlock set by the last emerald branch of Buy, so that branch must run first.
	/// Emeralds are taken before Buy(true) unlocks the item, and the unlock panel is closed
	/// afterwards.
	/// </summary>
	public void Buy_unlock(){
		
		if(settings.emerald>=priceToUnlock){
			settings.emerald-=priceToUnlock;
			Buy(true);
			Toggle_unlock();
		}else{
			print("NotEnough");
			// Shows the video panel when emeralds are short.
			vedioPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the current kitten's stored helmet, or item 0 if none is stored. Item 0 is shown even
	/// when it is not owned, and Check_available decides the widgets. A stored index has to be
	/// within the array length.
	/// </summary>
	public void Change_helmet(){
		curr_stuff = stuff.helmet;
		curr_items = all_helmets;
		curr_prices = price_helmets;
		curr_bool = bool_helmets;
		curr_available = day_helmets;
		// Hides every helmet so only the one chosen below is visible.
		Hide_all(all_helmets);
		if(first_kitten_helmet!=-1 && curr_ref==0){		//if there is a helmet
			pos=first_kitten_helmet;
		}else if(second_kitten_helmet!=-1 && curr_ref==1){
			pos=second_kitten_helmet;
		}else{
			pos=0;
		}
		all_helmets[pos].SetActive(true);
		Check_available();
	}
	public void Change_jewel(){
		
		curr_stuff = stuff.jewel;
		curr_items = all_jewels;
		curr_prices = price_jewels;
		curr_bool = bool_jewels;
		curr_available = day_jewels;
		Hide_all(all_jewels);

		if(first_kitten_jewel!=-1 && curr_ref==0){		//if there is a jewel
			pos=first_kitten_jewel;
		}else if(second_kitten_jewel!=-1 && curr_ref==1){
			pos=second_kitten_jewel;
		}else{
			pos=0;
		}
		curr_items[pos].SetActive(true);
		Check_available();
	}
		
	public void Change_glasses(){

		curr_stuff = stuff.glass;
		curr_items = all_glasses;
		curr_prices = price_glasses;
		curr_bool = bool_glasses;
		curr_available = day_glasses;
		Hide_all(all_glasses);
		if(first_kitten_glasse!=-1 && curr_ref==0){		//if there is a glasse
			pos=first_kitten_glasse;
		}else if(second_kitten_glasse!=-1 && curr_ref==1){
			pos=second_kitten_glasse;
		}else{
			pos=0;
		}
		curr_items[pos].SetActive(true);
		Check_available();
	}

	
	public void Change_neck(){

		curr_stuff = stuff.neck;
		curr_items = all_necks;
		curr_prices = price_necks;
		curr_bool = bool_necks;
		curr_available = day_necks;
		Hide_all(all_necks);
		if(first_kitten_neck!=-1 && curr_ref==0){		//if there is a neck
			pos=first_kitten_neck;
		}else if(second_kitten_neck!=-1 && curr_ref==1){
			pos=second_kitten_neck;
		}else{
			pos=0;
		}
		curr_items[pos].SetActive(true);
		Check_available();
	}
	public void Change_eyes(){

		curr_stuff = stuff.eyes;
		curr_items = all_eyes;
		curr_prices = price_eyes;
		curr_bool = bool_eyes;
		curr_available = day_eyes;
		Hide_all(all_eyes);
		if(first_kitten_eyes!=-1 && curr_ref==0){		//if there is a eyes
			pos=first_kitten_eyes;
		}else if(second_kitten_eyes!=-1 && curr_ref==1){
			pos=second_kitten_eyes;
		}else{
			pos=0;
		}

		curr_items[pos].SetActive(true);
		Check_available();
	}


	/// <summary>
	/// Moves the selection tweens, points this panel and the customizer at kitten 0, redraws the
	/// customizer, and then reopens the category that was already showing.
	/// </summary>
	public void Select_first_kitten(){
		tweenPositionKittens[0].PlayForward();
		tweenPositionKittens[1].PlayReverse();
		curr_ref = 0;
		kittenCusto.reference = 0;
		kittenCusto.refresh();

		Show_last_category();
	}
	public void Select_second_kitten(){
		tweenPositionKittens[1].PlayForward();
		tweenPositionKittens[0].PlayReverse();
		curr_ref = 1;
		kittenCusto.reference = 1;
		kittenCusto.refresh();

		Show_last_category();
	}

	/// <summary>
	/// Refresh must come first because every Change_* reads the ownership arrays and worn indexes
	/// for the new curr_ref.
	/// </summary>
	void Show_last_category(){
		Refresh();
		if(curr_stuff == stuff.helmet){
			Change_helmet();
		}else if(curr_stuff == stuff.jewel){
			Change_jewel();
		}else if(curr_stuff == stuff.neck){
			Change_neck();
		}else if(curr_stuff == stuff.eyes){
			Change_eyes();
		}else if(curr_stuff == stuff.glass){
			Change_glasses();
		}
	}
		
	/// <summary>
	/// Deactivates every object in the given category array.
	/// </summary>
	void Hide_all(GameObject[] table){
		foreach(GameObject h in table){
			h.SetActive(false);
		}
	}

	/// <summary>
	/// Whether the panel is open comes from the tween's current x scale, not a flag. Any x above 0
	/// counts as open, so a panel partway through opening is closed. Other panels are closed first
	/// when a panelManager is assigned.
	/// </summary>
	public void Toggle_unlock(){
		bool opened=false;
		if(tweenScaleUnlock.transform.localScale.x>0){
			opened=true;
		}

		if(panelManager){
			panelManager.CloseAll();
		}

		if(opened){
			tweenScaleUnlock.PlayReverse();
		}else{
			tweenScaleUnlock.PlayForward();
		}
		
	}

	public void go_back_home(){
		// loadGame blocks a second fade and load from repeated taps. It is never reset because the
		// scene is replaced.
		if(!loadGame){
			StartCoroutine(return_house_cour());
		}
	}

	/// <summary>
	/// Waits for the duration returned by BeginFade(1) before loading the "level" scene.
	/// </summary>
	IEnumerator return_house_cour(){
		loadGame = true;
		float duration = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(duration);
		
		SceneManager.LoadScene("level");
	}

}
