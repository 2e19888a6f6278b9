/*
 * On trigger contact, a wall tag ends the run through the kitten, and a gold tag adds one gold on
 * the panel.
 */
using UnityEngine;

public class RunColliderScript : MonoBehaviour {
	public RunKittenScript kitten;
	public RunPanelGameScript panel_game;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "run_wall")
		{
			kitten.finish();
			return;
		}
		
		if (other.tag == "gold")
		{
			panel_game.add_gold();
		}
		
	}
}
