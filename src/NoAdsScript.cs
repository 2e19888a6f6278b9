using UnityEngine;

/// <summary>
/// Attaches no behaviour; Start and Update are both empty.
/// </summary>
public class NoAdsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
