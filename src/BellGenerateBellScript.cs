using UnityEngine;

/// <summary>
/// The column of bells of jump_snow, built from prefab_bell (tag "bell", trigger collider) upwards
/// from this object. The bells are its children and it holds a kinematic Rigidbody, so their
/// triggers reach it: the bell the kitten touches scores (+50) and hides. show_all shows them all
/// again for a new try.
/// </summary>
public class BellGenerateBellScript : MonoBehaviour {

	public GameObject prefab_bell;
	public BellPanelGameScript panel_game;
	public int nbr_bell = 200;
	public float space = 2.5f;	// height between two bells
	public float width = 6f;	// bells lie from -width to width in x

	GameObject[] all_bell;

	void Awake () {
		all_bell = new GameObject[nbr_bell];
		for(int i = 0; i < all_bell.Length; i++){
			all_bell[i] = (GameObject)Instantiate(prefab_bell, transform.position + new Vector3(Random.Range(-width, width), i * space, 0), Quaternion.identity);
			all_bell[i].transform.parent = transform;
			all_bell[i].SetActive(true);
		}
	}

	void OnTriggerEnter (Collider other) {
		if(other.GetComponent<BellGameScript>()){
			// The bell touched is the shown one nearest the kitten.
			GameObject bell = null;
			for(int i = 0; i < all_bell.Length; i++){
				if(all_bell[i].activeSelf && (bell == null || (all_bell[i].transform.position - other.transform.position).sqrMagnitude < (bell.transform.position - other.transform.position).sqrMagnitude))
					bell = all_bell[i];
			}
			if(bell){
				panel_game.add_score();
				bell.SetActive(false);
			}
		}
	}

	public void show_all () {
		for(int i = 0; i < all_bell.Length; i++){
			all_bell[i].SetActive(true);
		}
	}
}
