using UnityEngine;

/// <summary>
/// Dresses a kitten model as the saved kitten reference (0 first, 1 second): body and eyes of its
/// kind (GameSettingsScript.my_kittens) and the accessories it wears, from the keys the shops save.
/// Switching the kitten on or setting reference applies them at once.
/// </summary>
public class KittenCustomizeScript : MonoBehaviour {

	public Renderer body;
	public Renderer eyes;
	public GameObject[] new_stuff;		// helmets of shop_new, item index = item id
	public GameObject[] new_jewel;
	public GameObject[] new_neck;
	public GameObject[] new_glasses;
	public GameObject[] new_eyes;
	public GameObject[] stuff;			// items of the old shop, index = item reference

	private int _reference;
	private GameSettingsScript settings;

	void OnEnable () {
		refresh();
	}

	public int reference {
		get { return _reference; }
		set {
			_reference = value;
			refresh();
		}
	}

	public void refresh () {
		if (!settings)
			settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		if (body)
			body.material = settings.get_material_body(_reference);
		if (eyes)
			eyes.material = settings.cat_eyes_material[settings.my_kittens[_reference]];

		string kitten = (_reference == 0) ? "first_kitten_" : "second_kitten_";
		show(new_stuff, PlayerPrefs.GetInt(kitten + "helmet", -1));
		show(new_jewel, PlayerPrefs.GetInt(kitten + "jewel", -1));
		show(new_neck, PlayerPrefs.GetInt(kitten + "neck", -1));
		show(new_glasses, PlayerPrefs.GetInt(kitten + "glasse", -1));
		show(new_eyes, PlayerPrefs.GetInt(kitten + "eyes", 0));
		show(stuff, PlayerPrefs.GetInt("stuff_" + _reference, -1));
	}

	/// <summary>
	/// Puts the old shop's item on this kitten and saves it; -1 takes it off.
	/// </summary>
	public void save_stuff (int item) {
		PlayerPrefs.SetInt("stuff_" + _reference, item);
		refresh();
	}

	void show (GameObject[] items, int pos) {
		if (items == null)
			return;
		for (int i = 0; i < items.Length; i++)
			items[i].SetActive(i == pos);
	}
}
