using UnityEngine;

/// <summary>
/// Spawns the player's kittens when the scene loads. The static fields let other scripts reach the
/// kittens and their references.
/// </summary>
public class GenerateKittenScript : MonoBehaviour {

	public GameObject prefab_kitten;
	public static int kitten_count;
	public static int kitten_1_reference = 0;
	public static int kitten_2_reference = 0;

	public static KittenControllerScript first_kitten;
	public static KittenControllerScript second_kitten;

	public UISprite spriteKitten;

	private GameSettingsScript settings;
	private KittenCustomizeScript KittenCustoFirst;

	GameObject goFirstKitten;

	void Awake()
	{
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript>();

		//généré le premièr petit chat
		if (PlayerPrefs.GetInt ("select_kitten", 0) == 1) {

			// Used when "select_kitten" is 1. The first kitten spawns active at a random spot,
			// with x in -0.7..8.6, z in -2.9..4.3 and a fixed height of -0.94.
			GameObject first_cat = (GameObject) Instantiate (prefab_kitten);
			first_kitten = first_cat.GetComponent<KittenControllerScript> ();
			GameSettingsScript.first_kitten = first_kitten;
			first_cat.transform.position = new Vector3 (Random.Range (-0.7f, 8.6f), -0.94f, Random.Range (-2.9f, 4.3f));
			first_cat.GetComponent<KittenCustomizeScript> ().reference = 0;
			kitten_1_reference = 0;

			//set the correct head sprite depending on the kitten skin
			define_sprite ();
			//partie2 si le joueur a 2 chats, généré le second chat
			if (settings.kitten_count == 2) {
				GameObject second_cat = (GameObject)Instantiate (prefab_kitten);
				second_kitten = second_cat.GetComponent<KittenControllerScript> ();
				GameSettingsScript.second_kitten = second_kitten;
				second_cat.transform.position = new Vector3 (Random.Range (-0.7f, 8.6f), -0.94f, Random.Range (-2.9f, 4.3f));		
				second_cat.GetComponent<KittenCustomizeScript> ().reference = 1;
				kitten_2_reference = 1;
				kitten_count = 2; 
				// The kittens are linked to each other only after both exist.
				second_kitten.other_kitten = first_kitten;


				first_kitten.other_kitten = second_kitten;
			}
		}

		//sinon generé 1 seul chat inactif
		else {
			// With no selection, one kitten is spawned inactive. goFirstKitten is assigned only
			// here, so generate_first_kitten relies on this branch having run.
			goFirstKitten = (GameObject) Instantiate (prefab_kitten);
			first_kitten = goFirstKitten.GetComponent<KittenControllerScript> ();
			KittenCustoFirst = goFirstKitten.GetComponent<KittenCustomizeScript> ();
			KittenCustoFirst.reference = 0;
			GameSettingsScript.first_kitten = first_kitten;
			goFirstKitten.SetActive (false);
		}

	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	//set the head sprite depending on the current kitten skin
	public void define_sprite(){
		// The head sprite name is "head_kitten_" plus the skin stored at index kitten_1_reference
		// of my_kittens.
		spriteKitten.spriteName = "head_kitten_" + settings.my_kittens [kitten_1_reference];
	}

	//met en place et actif le petit chat lorsq'on le choisi
	public void generate_first_kitten(Vector3 position, Quaternion rotation , int selected_kitten)
	{
		// The kitten is placed before SetActive, so it appears directly at the chosen pose.
		goFirstKitten.transform.position = position;
		goFirstKitten.transform.rotation = rotation;
		goFirstKitten.SetActive (true);
		first_kitten.ask_camera_to_follow ();
		kitten_1_reference = 0;
		settings.kitten_count = 1;

		//define kitten head sprite
		define_sprite();
	}

	
}
