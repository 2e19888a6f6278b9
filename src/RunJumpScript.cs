/*
 * Each time a jump obstacle is enabled, it shows either all barrier objects or all bush objects,
 * with even odds, and hides the other set.
 */
using UnityEngine;

public class RunJumpScript : MonoBehaviour {
	public GameObject[] barrier;
	public GameObject[] bush;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		
	}
	
	public void OnEnable()
	{
		int rnd = Random.Range(0,2);
		if (rnd == 0)
		{
			active_list(barrier);
			desactive_list(bush);
		}
		else
		{
			active_list(bush);
			desactive_list(barrier);
		}
	}
	
	void active_list(GameObject[] elements)
	{
		foreach (GameObject item in elements)
		{
			item.SetActive(true);
		}
	}
	
	void desactive_list(GameObject[] elements)
	{
		foreach (GameObject item in elements)
		{
			item.SetActive(false);
		}
	}
}
