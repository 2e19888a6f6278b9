/*
 * Keeps one settings object alive across scene loads, reading saved item choices, item counts,
 * kitten data, currencies and play flags from PlayerPrefs in Awake, with currencies read through
 * ObscuredPrefs. Each property or setter method writes its value back under the same key as soon
 * as it changes. The currency properties also push their value to UI labels, and RefreshMoney
 * looks those labels up again after every level load because they belong to the scene. Item
 * choices are references that index powerItems. PlayerPrefs.Save runs when the object is
 * destroyed.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameSettingsScript : MonoBehaviour
{
	public enum items{wool,laser,food,poop};
	public Material[] cat_body_material;
	public Material[] cat_eyes_material;
	
	/// <summary>
	/// Six play flags, two per kitten reference 0 to 2, saved as "game0" to "game5" with 1 for true
	/// and 0 for false.
	/// </summary>
	public bool[] game;

	public KittenControllerScript kitten_selected;

	public static KittenControllerScript first_kitten;
	public static KittenControllerScript second_kitten;

	public int kitten_count;
	public int last_kitten_reference;
	private static bool exist;

	private int nbr_cat;
	/// <summary>
	/// Seven slots, each holding a value that get_material_body uses as an index into
	/// cat_body_material.
	/// </summary>
	public int[] my_kittens;

	private UILabel label_gold;
	private UILabel label_emerald;
	private UILabel label_star;

	private int refresh_count=0;

	private ObscuredInt _gold=0,_emerald=0,_star=0;

	private string _nameFirstKitten,_nameSecondKitten;

	/// <summary>
	/// Indexed by the item references held in the four *_active fields, so it must have more
	/// entries than the largest reference in use.
	/// </summary>
	public int[] powerItems;
	private int wool_active,laser_active,food_active,poop_active;
	
	private int _nbr_wool,_nbr_laser,_nbr_food,_nbr_poop;
	private int _tuto_run;

	void Awake()//When script instance is loaded
	{
		// The static flag lets only the first instance persist across scene loads.
		if (!exist){ //if GameSettingsScript's doesn't exist i put this script in exist

		exist = true;
		
		DontDestroyOnLoad(gameObject);
		}else
		DestroyImmediate(gameObject);//on détruit le doublon

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		wool_active = PlayerPrefs.GetInt("wool_active",0);//la boule neutre de départ
		laser_active = PlayerPrefs.GetInt("laser_active",3);//le jouet neutre de départ
		food_active = PlayerPrefs.GetInt("food_active",6);//la bouffe ne rapportant rien de depar
		poop_active = PlayerPrefs.GetInt("poop_active",9);//la litière neutre de départ

		_nbr_wool = PlayerPrefs.GetInt("nbr_wool",4);//nombre de boule neutre
		_nbr_laser = PlayerPrefs.GetInt("nbr_laser",0);//nombre de jouet neutre
		_nbr_food = PlayerPrefs.GetInt("nbr_food",4);
		_nbr_poop = PlayerPrefs.GetInt("nbr_poop",4);

		_nameFirstKitten = PlayerPrefs.GetString("_nameFirstKitten",string.Empty);// premier chaton placer dans le jardin
		_nameSecondKitten = PlayerPrefs.GetString("_nameSecondKitten",string.Empty);

		kitten_count = PlayerPrefs.GetInt("kitten_count",0);//nbr kitten alive

		my_kittens = new int[7];

		for(int i=0;i<my_kittens.Length;i++)
			my_kittens[i] = PlayerPrefs.GetInt("my_kittens_"+i,0);

		nbr_cat = PlayerPrefs.GetInt("nbr_cat",0);//nbr kittens total

		_gold = ObscuredPrefs.GetInt("gold",100);//depart avec un peu de cash
		_emerald = ObscuredPrefs.GetInt("emerald",100);
		_star = ObscuredPrefs.GetInt("star",0);

		if(GameObject.Find("label_gold")){
			label_gold = GameObject.Find("label_gold").GetComponent<UILabel>();
		}
		
		if(GameObject.Find ("label_emerald")){
			label_emerald = GameObject.Find("label_emerald").GetComponent<UILabel>();
		}
		
		if(GameObject.Find ("label_star")){
			label_star = GameObject.Find("label_star").GetComponent<UILabel>();
		}

		// Assigning through the properties, rather than the backing fields, shows the loaded
		// values on any labels found above and saves them again.
		gold = (int)_gold;
		emerald=(int)_emerald;
		star  =(int)_star;

		game = new bool [6];//pour les dormeur

		for(int i=0;i<game.Length;i++){

			if(PlayerPrefs.GetInt("game"+i,0)==0)//si jai pas chouuffer
				game[i]=false;//jamais chouuffer
			else 
				game[i]=true;//chouuffer
		}

		_tuto_run = PlayerPrefs.GetInt("tuto_run",0);//le tuto na jamais démarer
		
	} 
	
	/// <summary>
	/// Labels from the previous scene are gone after a load, so they are looked up again here.
	/// </summary>
	void OnLevelWasLoaded(int level){
		RefreshMoney();//on recupere les labels et on affiche le nombre de monnaie
	}

	public void RefreshMoney(){
		
		// Logs only on the third and fourth calls, when refresh_count is 2 or 3 before the
		// increment.
		if(refresh_count>=2 && refresh_count<4)
			Debug.Log("zzza=="+refresh_count);
		refresh_count++;
		
		
		if(GameObject.Find("label_gold")){

			label_gold = GameObject.Find("label_gold").GetComponent<UILabel>();
		}
		
		if(GameObject.Find ("label_emerald")){
			label_emerald = GameObject.Find("label_emerald").GetComponent<UILabel>();
		}
		
		if(GameObject.Find ("label_star")){
			label_star = GameObject.Find("label_star").GetComponent<UILabel>();
		}
		
		// Reassigning each currency writes it into the freshly found labels.
		gold = (int)_gold;
		emerald=(int)_emerald;
		star  =(int)_star;
		
		if(label_gold){
			print(""+label_gold.name+" "+gold);
		}
		
	}

	public int nbr_wool{
		
		get{ return _nbr_wool;}
		
		set{
			_nbr_wool = value;
			PlayerPrefs.SetInt("nbr_wool",_nbr_wool);
		}
	}

	public int nbr_laser{
		
		get{ return _nbr_laser;}
		
		set{
			_nbr_laser = value;
			PlayerPrefs.SetInt("nbr_laser",_nbr_laser);
		}
	}

	public int nbr_food{
		get{ return _nbr_food;}
		set{
			_nbr_food = value;
			PlayerPrefs.SetInt("nbr_food",_nbr_food);
		}
	}

	public int nbr_poop{
		get{ return _nbr_poop;}
		set{
			_nbr_poop = value;
			PlayerPrefs.SetInt("nbr_poop",_nbr_poop);
		}
	}

	public int tuto_run{
		
		get{return _tuto_run;}

		set{ 
			_tuto_run = value;
			// Reads back through the getter, which returns the value just stored.
			PlayerPrefs.SetInt("tuto_run",tuto_run);
		}
		
	}


	public void define_last_kitten(KittenControllerScript ks){//prend la derniere configuration caractere du kittens

		// Keeps both the controller and its reference number so later code can use either one.
		last_kitten_reference = ks.get_reference();
		kitten_selected = ks;
	}

	void OnDestroy(){

		// The setters only stage values with SetInt and SetString, and this call writes them to
		// storage.
		PlayerPrefs.Save();

	}

	public int get_item_active(items item){

		if(item == items.wool)
			return wool_active;
		else if(item == items.laser)
			return laser_active;
		else if(item == items.food)
			return food_active;
		else if(item == items.poop)
			return poop_active;
		else 
			return 0;

	}

	/// <summary>
	/// Once an item holds its special reference (13 for wool, 16 for laser, 9 for food, 23 for
	/// poop), any other reference is ignored. A new choice resets the count through the saving
	/// property, to 3 for wool and laser or 4 for food and poop, or to 200 for the special
	/// reference. For example, wool_active 0 with reference 2 gives wool_active 2 and nbr_wool 3.
	/// </summary>
	public void set_item_active(items item,int reference){

		Debug.Log(""+item+" // "+reference);

		if(item == items.wool){

			if(wool_active == 13 && reference!=13)//bliclotte
				return;

			wool_active =reference;
			nbr_wool = 3;

			if(reference == 13)
				nbr_wool = 200;

			Debug.Log("wool="+wool_active);
			PlayerPrefs.SetInt("wool_active",wool_active);

			// Marks the purchase task as done each time a choice is accepted, even when the same
			// reference is chosen again.
			TaskScript.valid_task(TaskScript.list_task.buy_ball_wool);
			
		}else if(item == items.laser){

			if(laser_active == 16 && reference!=16)
				return;

			laser_active = reference;	
			nbr_laser=3;

			if(reference == 16)
				nbr_laser=200;

			Debug.Log("laser_active="+laser_active);
			PlayerPrefs.SetInt("laser_active",laser_active);

			TaskScript.valid_task(TaskScript.list_task.buy_laser);

		}else if(item == items.food){

			if(food_active == 9 && reference!=9)
				return;

			food_active = reference;
			nbr_food=4;

			if(reference == 9)
				nbr_food=200;

			Debug.Log("food_active="+food_active);
			PlayerPrefs.SetInt("food_active",food_active);

			TaskScript.valid_task(TaskScript.list_task.buy_kibble);

		}else if(item == items.poop){

			if(poop_active == 23 && reference!=23)
				return;

			poop_active = reference;
			nbr_poop=4;

			if(reference == 23)
				nbr_poop=200;

			Debug.Log("poop_active="+poop_active);
			PlayerPrefs.SetInt("poop_active",poop_active);

			TaskScript.valid_task(TaskScript.list_task.buy_litter);
		}

	}

	

	/// <summary>
	/// Looks up the power of the active reference for the item, so an active reference past the end
	/// of powerItems throws.
	/// </summary>
	public int get_power_item(items item){

		if(item == items.wool)
			return powerItems[wool_active];
		else if(item == items.laser)
			return powerItems[laser_active];
		else if(item == items.food)
			return powerItems[food_active];
		else if(item == items.poop)
			return powerItems[poop_active];
		else 
			return 1;
		
	}

	public int get_power_item_ref(int refitem){
		
		return powerItems[refitem];
	}
	
	public string nameFirstKitten{

		get{ return _nameFirstKitten;}

		set{ 
			_nameFirstKitten = value;
			PlayerPrefs.SetString("_nameFirstKitten",_nameFirstKitten);
		}
	}

	public string nameSecondKitten{
		
		get{ return _nameSecondKitten;}
		
		set{ 
			_nameSecondKitten = value;
			PlayerPrefs.SetString("_nameSecondKitten",_nameSecondKitten);
		}
	}
	

	/// <summary>
	/// Maps kitten reference k (0 to 2) and g (0 or 1) to slot k + 3*g, so kitten 1 with g 1 sets
	/// slot 4. Any other pair changes nothing.
	/// </summary>
	public void play_game(int kitten_reference,int g){

		if(kitten_reference==0 && g==0)
			put_true_table(0);
		else if(kitten_reference==0 && g==1)
			put_true_table(3);
		else if(kitten_reference==1 && g==0)
			put_true_table(1);
		else if(kitten_reference==1 && g==1)
			put_true_table(4);
		else if(kitten_reference==2 && g==0)
			put_true_table(2);
		else if(kitten_reference==2 && g==1)
			put_true_table(5);
	}

	/// <summary>
	/// Clears both of the kitten's slots, k and k + 3. Any reference outside 0 to 2 is ignored.
	/// </summary>
	public void wake_up_kitten(int kitten_reference){
		
		if(kitten_reference==0){
			put_false_table(3);
			put_false_table(0);
		}else if(kitten_reference==1){
			put_false_table(1);
			put_false_table(4);
		}else if(kitten_reference==2){
			put_false_table(2);
			put_false_table(5);
		}
	}

	private void put_true_table(int p){

		game[p] = true;
		PlayerPrefs.SetInt("game"+p,1);//1 veut dire chouuuffer, jouuer au jeu
	}

	private void put_false_table(int p){
		game[p] = false;
		PlayerPrefs.SetInt("game"+p,0);//0 veut dire pas chopuffer, fini le jeu
	}

	//retourne le nbr de gold
	public int gold{//une monnaie dur

		get{ return _gold;
		}

		// A negative value is stored as 0 before it is shown and saved, so subtracting more gold
		// than the player owns leaves 0. star and emerald follow the same rule.
		set{ _gold = value;
			
			if(_gold < 0) _gold = 0;
			
			if(label_gold)
				label_gold.text = _gold+"";
			
			ObscuredPrefs.SetInt("gold",_gold);
		}
	}
	
	public int star{

		get{ return _star;
		}
		
		set{ _star = value;
			
			if(_star < 0) _star = 0;
			
			if(label_star)
				label_star.text = _star +"";
			
			ObscuredPrefs.SetInt("star",_star);
		}
	}
	
	public int emerald{//une monnaie virtuelle

		get{ return _emerald;
		}

		set{ _emerald = value;
			
			if(_emerald < 0) _emerald = 0;

			if(label_emerald)
				label_emerald.text = _emerald +"";

			ObscuredPrefs.SetInt("emerald",_emerald);
		}
	}

	public void get_cat(int cat_number){
	}

	/// <summary>
	/// nbr_cat is both the next free slot and the saved total. With seven slots, an eighth call
	/// indexes past the end of the array and throws. kitten_count rises together with nbr_cat here.
	/// </summary>
	public void add_cat(int cat){
		
		my_kittens[nbr_cat] = cat;//pour ajouter un nouveau chat
		PlayerPrefs.SetInt("my_kittens_"+nbr_cat,cat);

		nbr_cat++;
		PlayerPrefs.SetInt("nbr_cat",nbr_cat);

		kitten_count++;
		PlayerPrefs.SetInt("kitten_count",kitten_count);

	}

	void OnDisable(){


	}

	/// <summary>
	/// pos selects a slot in my_kittens, and that slot's value selects the body material.
	/// </summary>
	public Material get_material_body(int pos){
		return cat_body_material[my_kittens[pos]];
	}
}
