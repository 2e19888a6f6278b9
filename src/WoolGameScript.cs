/*
 * Runs one round of a wool-throwing minigame using a pool of four wool balls. Start_game must run
 * first: it sets kitten_script and progress_bar, which cast and Next_level use, hides the menus
 * and resets the counters. Each cast spends one throw and each Next_level refills throws, adds
 * gold and raises the progress bar that awards stars. Running out of throws starts a delayed
 * countdown whose expiry calls Game_over, and late_end then restores the menus and publishes the
 * gold won. The wool_left, pos_wool, end and isPlaying fields tie these steps together across
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class WoolGameScript : MonoBehaviour {
	
	public PanelBotScript panel_bot;
	public GameObject panel_top;
	public GameObject panel_tutorial;
	public GameObject panel_wool;
	public GameObject[] all_progress;
	public UISlider[] all_slider;
	public UISprite[] all_sprite_stars;
	public ParticleSystem[] all_particles;
	public StarsScript[] all_stars;
	public AudioClip star_sound;
	public AudioClip applause_sound;
	public GameObject inside_panel;
	
	/// <summary>
	/// Suffix appended to wool_left for the counter label, so 3 throws left with "/4" reads "3/4".
	/// </summary>
	private string max_wool = "/4";
	public GameObject prefab_wool;
	public GameObject ground;
	public GameObject[] all_level;
	public UILabel label_nbr_wool;
	public UILabel label_nbr_gold;
	
	private int gold_win = 0;
	private UISlider progress_bar;
	
	public float speed_slider = 2.0f;
	
	private GameSettingsScript settings;
	
	private bool isPlaying = false;
	private bool end = false;
	private GameObject[] all_wool;
	private int pos_wool;
	private int level_game;
	private int wool_left;
	private int count_wool; // compte le nombre de wool qui ont été utilisé
	
	private int game_level = 2;  // le niveau de difficulté du jeu, 0: easy - 1: medium - 2: hard
		
	public GameObject panel_timer;
	public UISprite circle_timer;
	
	public PanelNoMoneyScript panelNoMoney;
	
	public UILabel level_wool;
	public TweenAlpha tweenAlphaLevel;
	
	private float startTime;
	
	private KittenControllerScript kitten_script;
	
	private BallScript ballScript;
	private Transform ballTransform;
	
	/// <summary>
	/// Builds the pool of four inactive wool instances under this object. Slot 0's BallScript and
	/// Transform are cached because that ball is the one handed to the kitten in cast.
	/// </summary>
	void Awake(){
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		
		all_wool = new GameObject[4];
		for(int i = 0 ; i < all_wool.Length ; i++){
			all_wool[i] = Instantiate(prefab_wool) as GameObject;
			all_wool[i].transform.parent = transform;
			all_wool[i].SetActive(false);
			
			if(i == 0){
				ballScript = all_wool[i].GetComponent<BallScript>();
				ballTransform = all_wool[i].transform;
			}
		}
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(isPlaying && panel_timer.activeInHierarchy){
			// Mathf.Lerp clamps its factor to 0..1, so the circle empties linearly and reaches
			// exactly 0 once 0.35 times the elapsed time hits 1, about 2.86 seconds after
			// startTime.
			circle_timer.fillAmount = Mathf.Lerp(1.0f, 0.0f, (0.35f * (Time.time - startTime)));  
			if(circle_timer.fillAmount == 0.0f){
				panel_timer.SetActive(false);
				Game_over();
			}
		}
	}
	
	public void Pre_start(){

	}
	
	public void Start_game(KittenControllerScript kittens){
		kitten_script = kittens;
		isPlaying = true;
		end = false;
		
		pos_wool = 0;
		count_wool = 0;
		
		gold_win = 0;
		
		// Shows slot 0 first, because cast binds that ball to the kitten while pos_wool is 0.
		all_wool[pos_wool].SetActive(true);
		
		if(settings.get_item_active(GameSettingsScript.items.wool) == 0)
			game_level = 0;
		if(settings.get_item_active(GameSettingsScript.items.wool) == 1)
			game_level = 1;
		if(settings.get_item_active(GameSettingsScript.items.wool) == 2)
			game_level = 2;
		if(settings.get_item_active(GameSettingsScript.items.wool) == 13)
			game_level = 2;
		
		game_level = 2;
		
		all_progress[game_level].SetActive(true);
		progress_bar = all_slider[game_level];
		progress_bar.value = 0.0f;
		
		all_stars[0].gameObject.SetActive(true);
		all_stars[1].gameObject.SetActive(true);
		all_stars[2].gameObject.SetActive(true);
		
		NGUITools.SetActive(inside_panel, true);
		NGUITools.SetActive(panel_wool, true);
		
		NGUITools.SetActive(panel_bot.gameObject, false);
		NGUITools.SetActive(panel_top, false);
		NGUITools.SetActive(panel_tutorial, false);
		
		all_sprite_stars[0].spriteName = "star_empty";
		all_sprite_stars[1].spriteName = "star_empty";
		all_sprite_stars[2].spriteName = "star_empty";
		
		ground.SetActive(true);
		
		level_game = 0;
		all_level[level_game].SetActive(true);
		
		wool_left = 4;
		max_wool = "/4";
		label_nbr_wool.text = wool_left + max_wool;
		
		// remet les stars à 0
		if(game_level == 0){
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(false);
			all_stars[2].gameObject.SetActive(false);
		}
		else if(game_level == 1){
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(false);
		}
		else if(game_level == 2 || game_level == 3){
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(true);
		}
		
		label_nbr_gold.text = 0 + "";
		label_nbr_wool.text = wool_left + max_wool;
		
		level_wool.text = "1/60";
		
		tweenAlphaLevel.PlayForward();
	}
	
	private void Game_over(){
		// The end flag lets late_end start only once, even though Update can call this on several
		// frames.
		if(!end){
			StartCoroutine("late_end");
		}
		
		end = true;
	}
	
	/// <summary>
	/// After a 1.5 second delay, hides the pool and levels, restores the menus and hands gold_win
	/// to HandleTouchScript for the parent panel.
	/// </summary>
	private IEnumerator late_end(){
		yield return new WaitForSeconds(1.5f);
		for(int k = 0 ; k < all_wool.Length ; k++){ // on cache les wool/
			all_wool[k].SetActive(false);
		}
		for(int i = 0 ; i < all_level.Length ; i++){ // on cache les levels
			all_level[i].SetActive(false);
		}
		ballScript.can_disable = true;
		
		NGUITools.SetActive(inside_panel, false);
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		panel_tutorial.SetActive(true);
		
		all_progress[game_level].SetActive(false); // on cache les barres de progress du niveau
		
		ground.SetActive(false);
		
		HandleTouchScript.bonus_gold_game = gold_win; // on set l'argent gagné dans la base pour la réafficher dans le panel parent
		
		// A filled star is activated and an enabled empty one is hidden. Disabled star sprites are
		// left untouched.
		if(all_sprite_stars[0].enabled && all_sprite_stars[0].spriteName == "star_full"){
			all_stars[0].activate();
		}
		else if(all_sprite_stars[0].enabled){
			all_stars[0].Hide();
		}
		
		if(all_sprite_stars[1].enabled && all_sprite_stars[1].spriteName == "star_full"){
			all_stars[1].activate();
		}
		else if(all_sprite_stars[1].enabled){
			all_stars[1].Hide();
		}
		
		if(all_sprite_stars[2].enabled && all_sprite_stars[2].spriteName == "star_full"){
			all_stars[2].activate();
		}
		else if(all_sprite_stars[2].enabled){
			all_stars[2].Hide();
		}
	}
	
	public void Next_level(){		
		// Reads the progress from before this level's increment. On hard, calls 1 to 4 see 0, 0.1,
		// 0.2 and 0.3 and grant 3 throws, and later calls see 0.4 and up and grant 2.
		if(progress_bar.value >= 0.33f){
			wool_left = 2;
			max_wool = "/2";
			label_nbr_wool.text = wool_left + max_wool;
		}
		else{
			wool_left = 3;
			max_wool = "/3";
			label_nbr_wool.text = wool_left + max_wool;
		}
		
		gold_win++;
		label_nbr_gold.text = gold_win + "";
		
		StartCoroutine(refresh_wool());

		level_game++;
		
		level_wool.text = (level_game + 1) +"/60";

		tweenAlphaLevel.ResetToBeginning();
		tweenAlphaLevel.PlayForward();
		
		// Past the last authored level, a random one is reused. The label still counts up toward
		// 60.
		if(level_game >= all_level.Length)
			level_game = Random.Range(0, all_level.Length);
		all_level[level_game].SetActive(true);
		
		if(game_level == 0){ // easy 1 étoile
			progress_bar.value += 0.20f;
			// Each star check also requires the sprite to be empty yet, so settings.star and the
			// task are credited once per star, not on every later level.
			if(progress_bar.value >= 1 && all_sprite_stars[0].spriteName != "star_full"){
				
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				
				// Task
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.wool_1_star);
			}
		}
		
		if(game_level == 1){ // medium 2 étoiles
			progress_bar.value += 0.14f;
			if(progress_bar.value >= 0.5f && all_sprite_stars[0].spriteName != "star_full"){
				
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				
				// Task
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.wool_1_star);
			}
			
			if(progress_bar.value >= 1 && all_sprite_stars[1].spriteName != "star_full"){
				
				all_particles[1].Play();
				all_sprite_stars[1].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				
				// Task
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.wool_2_star);
			}
		}
		
		if(game_level == 2 || game_level == 3){ // hard 3 étoiles

			
			// Hard needs ten levels to fill the bar, with stars at 0.33, 0.66 and 1. The first
			// star comes after the fourth level at 0.4.
			progress_bar.value += 0.1f;
			if(progress_bar.value >= 0.33f && all_sprite_stars[0].spriteName != "star_full"){
				
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				
				// Task
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.wool_1_star);
			}
			
			if(progress_bar.value >= 0.66f && all_sprite_stars[1].spriteName != "star_full"){
				
				all_particles[1].Play();
				all_sprite_stars[1].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				
				// Task
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.wool_2_star);
			}
			
			if(progress_bar.value >= 1 && all_sprite_stars[2].spriteName != "star_full"){
				
				all_particles[2].Play();
				all_sprite_stars[2].spriteName = "star_full";
				AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
				
				// Task
				settings.star++;
				TaskScript.valid_task(TaskScript.list_task.wool_3_star);
			}
		}
	}
	
	/// <summary>
	/// Leaves the round without scoring. It hides everything, tells panel_bot to cancel, and clears
	/// isPlaying so Update and cast stop acting.
	/// </summary>
	public void button_back(){
		for(int k = 0 ; k < all_wool.Length ; k++){ // on cache les wool/
			all_wool[k].SetActive(false);
		}
		for(int i = 0 ; i < all_level.Length ; i++){ // on cache les levels
			all_level[i].SetActive(false);
		}
		ground.SetActive(false);
		
		NGUITools.SetActive(inside_panel, false);
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);
		NGUITools.SetActive(panel_wool, false);
		
		NGUITools.SetActive(panel_timer, false);
		
		panel_bot.Cancel_game();
		isPlaying = false;
	}
	
	/// <summary>
	/// Starts the 4 second countdown over when out of throws. Because the coroutine is started by
	/// name, StopCoroutine can cancel the pending one first.
	/// </summary>
	public void Add_tin_can_down(){
		if(wool_left == 0){
			StopCoroutine("late_panel_timer");
			StartCoroutine("late_panel_timer");
		}
	}
	
	public void buy_wool(){
		panel_timer.SetActive(false);
	}
	
	/// <summary>
	/// Adds two throws and sets the suffix to "/2", so 0 left becomes "2/2".
	/// </summary>
	public void BuyWool_CallBack(){ // appelé par le panel_no_money
		wool_left += 2;
		max_wool = "/2";
		label_nbr_wool.text = wool_left + max_wool;
		
		StartCoroutine(refresh_wool());
	}
	
	public void cast(){ // appelé par le perso
		if(isPlaying){ // si le mode est séléctioné
			// Binds ball 0 to the kitten only on the first throw of a round, since Start_game
			// resets pos_wool to 0.
			if(pos_wool == 0){
				kitten_script.wool_script = ballScript;
				kitten_script.wool = ballTransform;
				
				ballScript.Kitten_whool(kitten_script);
			}
			
			count_wool++;
			pos_wool++;
			// pos_wool then cycles 1, 2, 3, 1 and so on, skipping slot 0.
			if(pos_wool >= all_wool.Length)
				pos_wool = 1; // on démarre après la 1er boule car on l'active et on la désactive pas -> elle est cachée dans le personnage
			
			
			wool_left--;
			label_nbr_wool.text = wool_left + max_wool;
			
			// The timer coroutine is started by name so Add_tin_can_down can stop and restart it.
			if(wool_left > 0)
				StartCoroutine(refresh_wool());
			else if(!panel_timer.activeInHierarchy){ // si on n'a plus de wool on affiche le panel timer après quelques secondes
				StartCoroutine("late_panel_timer");
			}
		}
	}
	
	private IEnumerator late_panel_timer(){
		yield return new WaitForSeconds(4.0f);
		// Rechecks after the wait, because the round may have ended or wool may have been bought
		// meanwhile. Setting startTime makes Update's fill start from full.
		if(!end && wool_left == 0){ // si il ne nous reste plus de wool
			startTime = Time.time;
			panel_timer.SetActive(true);
		}
	}

    private IEnumerator refresh_wool(){
		// The ball is kept, as pos_wool may move on during the wait.
		int pos = pos_wool;
		all_wool[pos].SetActive(false);
		yield return new WaitForSeconds(0.1f);
		all_wool[pos].SetActive(true);
	}
}
