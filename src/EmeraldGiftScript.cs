using UnityEngine;

/// <summary>
/// An emerald dropped by a game. It is touched (a tap or a drag over it, as the coins) to collect
/// it: one emerald more.
/// </summary>
public class EmeraldGiftScript : MonoBehaviour {

	public static void Create_emerald(Vector3 position){
		GameObject emerald = new GameObject("emerald_gift");
		emerald.layer = 22; // the coins' layer
		emerald.transform.position = position;
		SphereCollider touch = emerald.AddComponent<SphereCollider>();
		touch.radius = 0.2f;
		touch.isTrigger = true; // only touched, never in the kitten's way
		emerald.AddComponent<EmeraldGiftScript>();
	}

	void Update(){
		RaycastHit hit;
		if(Input.GetButton("Fire1") && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 200, 1 << 22) && hit.transform == transform){
			GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>().emerald++;
			Destroy(gameObject);
		}
	}
}
