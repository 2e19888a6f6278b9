/*
 * Drives the kitten accessory shop. Picking an item checks whether enough in-game days have passed
 * and shows its gold or gem price, and buy() spends the currency and records ownership. Ownership
 * of the 24 items lives in the static all_stuff array, which Awake loads from PlayerPrefs and each
 * purchase writes back. With two kittens, the side selector switches which kitten
 * KittenCustomizeScript edits and hides sleeping ones. Escape or go_back_home fades out and loads
 * the level scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PanelShopScript : MonoBehaviour {
	 public GameObject necklace, hat, glass, ears;
	 public UILabel price_label;
	 public GameObject price_and_buy;
	 public TweenPosition[] kitten_tween_pos;
	 public UISprite[] sprite_side;
	 public GameObject multiple_cat, kitten;
	 public GameObject parent_buy;
	 public TweenPosition tweenPositionItemPurchasedPanel;
	 public TweenScale panelNoMoneyScale;
	 public UISprite sprite_money;
	 public AudioClip caisse_sound;
	 public FadingScript fadingScript;
	 public GameObject button_buy;
	 public GameObject button_day;
	 public UILabel label_day;

	 /// <summary>
	 /// Set once the return coroutine starts, so Escape held over several frames doesn't start more
	 /// fades and scene loads.
	 /// </summary>
	 private bool loadGame = false;
	 private bool emerald;
	 private GameSettingsScript _settings;
	 /// <summary>
	 /// _reference and _price hold the item last offered for sale; buy() acts on them.
	 /// </summary>
	 int _reference;
	 int _price;

	 /// <summary>
	 /// Static, so every instance shares it; the index is the item reference, and the value is true
	 /// when owned.
	 /// </summary>
	 static bool[] all_stuff;
	 KittenCustomizeScript kitten_custo;

//UNITY________________________________________________________________________
	 // Use this for initialization
	 void Awake () {
			_settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript> ();
			kitten_custo = GameObject.Find("kitten").GetComponent<KittenCustomizeScript> ();
			// Any stored value other than 1, including a missing key, reads as not owned.
			all_stuff = new bool[24];
			for(int i = 0;i < all_stuff.Length;i++)
			{
				 if(PlayerPrefs.GetInt("all_stuff_"+i, 0) == 1)
				 {
						all_stuff[i] = true;
				 }
				 else
				 {
						all_stuff[i] = false;
				 }
			}
			price_and_buy.SetActive(false);
	 }

		// Use this for initialization
		void Start () {
			 // With one kitten the side selector is hidden, and a sleeping kitten is not shown, nor
			 // are the buy controls.
			 if(_settings.kitten_count == 1)
			 {
					 if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.first_kitten.get_reference(), 0) == 1)
					 {
							 kitten.SetActive(false);  
							 parent_buy.SetActive(false);
					 }
					 multiple_cat.SetActive(false);
			 }
			 else
			 {
					 // If the first kitten sleeps, its slot shows the sleep icon and the second
					 // kitten becomes the one being dressed.
					 if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.first_kitten.get_reference(), 0) == 0)
					 {
							 sprite_side[0].spriteName = "head_kitten_"+_settings.my_kittens[GameSettingsScript.first_kitten.get_reference()];
					 }
					 else
					 {
							 sprite_side[0].spriteName = "icon_sleep";
							 select_second_kitten();
					 }
			 
					 if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.second_kitten.get_reference(), 0) == 0)
					 {
							 sprite_side[1].spriteName = "head_kitten_"+_settings.my_kittens[GameSettingsScript.second_kitten.get_reference()];
					 }
					 else
					 {
							 sprite_side[1].spriteName = "icon_sleep";
					 }
			 }
		}
		
		// Update is called once per frame
		void Update () {
			 if(Input.GetKey(KeyCode.Escape))
			 {
					 go_back_home();
			 }
		}

		/// <summary>
		/// Slides the purchased notice in and restarts the timer that slides it back, so a quick
		/// second purchase keeps it visible for a full 1.5 s.
		/// </summary>
		void toggle_purchased()
		{
				tweenPositionItemPurchasedPanel.PlayForward();
				StopCoroutine("toggle_back_item_purchased");
				StartCoroutine("toggle_back_item_purchased");
		}

		IEnumerator toggle_back_item_purchased()
		{
				 yield return new WaitForSeconds(1.5f);
				 tweenPositionItemPurchasedPanel.PlayReverse();
		}
//-----------------------------------------------------------------------------------------

		public void last_reference_and_price(int reference, int price, bool em)
		{
				// Locked items show the day requirement instead of the buy button; unlocked ones
				// show the price only if not yet owned. Owned items, and reference -1 (which skips
				// the ownership lookup), are applied at once through save_stuff.
				if(check_available(reference))
				{
						button_day.SetActive(false);
						button_buy.SetActive(true);
						if(reference != -1 && !already_bough(reference))
						{
								price_and_buy.SetActive(true);
								price_label.text = price+"";
								_price = price;
								_reference = reference;
						}
						else
						{
								price_and_buy.SetActive(false);
								kitten_custo.save_stuff(reference);
						}
						// The currency flag is stored even for owned items; buy() uses it to
						// choose between gold and gems.
						emerald = em;
						if(emerald)
						{
								sprite_money.spriteName = "gemmes";
						}
						else
						{
								sprite_money.spriteName = "gold_piece";
						}
				}
				else
				{
						button_day.SetActive(true);
						button_buy.SetActive(false);
				}
		}

		/// <summary>
		/// Returns false while nbr_day (default 1) is below an item's unlock day, writing that day
		/// into label_day; the '...' placeholder doubles as the locked flag. Only references 0-3,
		/// 6-9, 12-15 and 18-21 have thresholds, and the others are always available. Example:
		/// reference 7 on day 3 needs day 4, so the label gets string 0 plus ' 4' and false is
		/// returned.
		/// </summary>
		bool check_available(int reference)
		{
				int myNbrDay = PlayerPrefs.GetInt("nbr_day", 1);
				label_day.text = "...";			
				Debug.Log ("reference: " + reference);
				if(reference == 0 && myNbrDay < 3)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 3;
				}
				else if(reference == 1 && myNbrDay < 5)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 5;
				}
				else if(reference == 2 && myNbrDay < 7)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 7;
				}
				else if(reference == 3 && myNbrDay < 9)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 9;
				}

				if(reference == 6 && myNbrDay < 2)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 2;
				}
				else if(reference == 7 && myNbrDay < 4)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 4;
				}
				else if(reference == 8 && myNbrDay < 6)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 6;
				}
				else if(reference == 9 && myNbrDay < 8)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 8;
				}

				if(reference == 12 && myNbrDay < 3)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 3;
				}
				else if(reference == 13 && myNbrDay < 5)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 5;
				}
				else if(reference == 14 && myNbrDay < 7)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 7;
				}
				else if(reference == 15 && myNbrDay < 9)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 9;
				}

				if(reference == 18 && myNbrDay < 4)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 4;
				}
				else if(reference == 19 && myNbrDay < 6)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 6;
				}
				else if(reference == 20 && myNbrDay < 8)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 8;
				}
				else if(reference == 21 && myNbrDay < 10)
				{
						label_day.text = LanguageScript.get_string (0) +" "+ 10;
				}

				if(label_day.text != "...")
						return false;

				return true;
		}

		/// <summary>
		/// Acts only when switching to a different kitten, and toggles both selector tweens
		/// together. A sleeping kitten hides the model and the buy controls; otherwise the model is
		/// refreshed for the new kitten.
		/// </summary>
		public void select_first_kitten()
		{
				 if(kitten_custo.reference != GameSettingsScript.first_kitten.get_reference())
				 {
						 kitten_custo.reference = GameSettingsScript.first_kitten.get_reference();
						 kitten_tween_pos[0].Toggle();
						 kitten_tween_pos[1].Toggle();
						 if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.first_kitten.get_reference(), 0) == 1)
						 {
								 kitten.SetActive(false);
                                 parent_buy.SetActive(false);
						 }
						 else
						 {
                                 parent_buy.SetActive(true);
								 kitten.SetActive(true);
								 kitten_custo.refresh();
						 }
				 }
		}

		public void select_second_kitten()
		{
				 // Ignored when there is a single kitten.
				 if(_settings.kitten_count == 2 && kitten_custo.reference != GameSettingsScript.second_kitten.get_reference())
				 {
						 kitten_custo.reference = GameSettingsScript.second_kitten.get_reference();
						 kitten_tween_pos[0].Toggle();
						 kitten_tween_pos[1].Toggle();
						 if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.second_kitten.get_reference(), 0) == 1)
						 {
                                 parent_buy.SetActive(false);
								 kitten.SetActive(false);
						 }
						 else
						 {
                                 parent_buy.SetActive(true);
								 kitten.SetActive(true);
								 kitten_custo.refresh();
						 }
				 }
		}


		/// <summary>
		/// The reference must lie in 0..23, the size of all_stuff.
		/// </summary>
		public bool already_bough(int reference)
		{
				return all_stuff[reference];
		}

		/// <summary>
		/// The gold and gem paths are separate blocks, but the emerald flag makes exactly one of
		/// them run. On success the price is deducted, the item is marked owned in memory and in
		/// PlayerPrefs, and it is applied; without enough currency TimerAD is called instead.
		/// </summary>
		public void buy()
		{
				if(_settings.gold >= _price && !emerald)
				{
						AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
						_settings.gold -= _price;
						toggle_purchased();
						price_and_buy.SetActive(false);
						all_stuff[_reference] = true;
						PlayerPrefs.SetInt("all_stuff_"+_reference, 1);
						kitten_custo.save_stuff(_reference);

						// References 6 to 11 count as hats for the buy_hat task.
						if(_reference >= 6 && _reference <= 11)
						{
								TaskScript.valid_task (TaskScript.list_task.buy_hat);
						}

						Send_analytics (_reference);
				}
				else if(!emerald)
				{
						print("NotEnough");
						AndroidTool.single.TimerAD ();
				}
			
				if(_settings.emerald >= _price && emerald)
				{
						AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
						_settings.emerald -= _price;
						toggle_purchased();
						price_and_buy.SetActive(false);
						all_stuff[_reference] = true;
						PlayerPrefs.SetInt("all_stuff_"+_reference, 1);
						kitten_custo.save_stuff(_reference);

						if(_reference >= 6 && _reference <= 11)
						{
								TaskScript.valid_task (TaskScript.list_task.buy_hat);
						}

						Send_analytics (_reference);
				}
				else if(emerald)
				{
						print("NotEnough");
						AndroidTool.single.TimerAD ();
				}
		}

		void Send_analytics(int reference)
		{
				if(reference == 0 || reference == 1 || reference == 2 || reference == 3 || reference == 4 || 
					 reference == 5 || reference == 6 || reference == 7 || reference == 8 || reference == 9 ||
					 reference == 10 || reference == 11 || reference == 12 || reference == 13 || reference == 14 || 
					 reference == 15 || reference == 16 || reference == 17 || reference == 18 || reference == 19 ||
					 reference == 20 || reference == 21 || reference == 22)
				{
				}
		}

		/// <summary>
		/// Each aff_ method hides all four categories and then shows one, so only one is visible at
		/// a time.
		/// </summary>
		public void aff_hat()
		{
				hide_all();
				hat.SetActive(true);
		}

		public void aff_ears()
		{	
				hide_all();
				ears.SetActive(true);
		}

		public void aff_necklace()
		{		
				hide_all();
				necklace.SetActive(true);
		}

		public void aff_glass()
		{
				hide_all();
				glass.SetActive(true);
		}

		public void hide_all()
		{
				ears.SetActive(false);
				glass.SetActive(false);
				necklace.SetActive(false);
				hat.SetActive(false);
		}

		public void go_back_home()
		{

            if(!loadGame)
				StartCoroutine(return_house_cour());
		}

		/// <summary>
		/// Waits for the fade duration returned by BeginFade before switching scenes.
		/// </summary>
		IEnumerator return_house_cour()
		{
				loadGame = true;
                float fadingTime = fadingScript.BeginFade(1);
				yield return new WaitForSeconds(fadingTime);
				SceneManager.LoadScene("level");
		}
}
