/*
 * Pools ten coin objects under this transform and lays them out either as rows or as arcs. A
 * hidden coin sits at the world origin with its collider off. Each layout first hides all ten,
 * then places and enables the coins it needs, so consecutive layouts never leave stale coins
 * behind.
 */
using UnityEngine;

public class RunGoldLineScript : MonoBehaviour {
	public GameObject gold_prefab;
	public float offset = 2;
	
	private GameObject[] all_gold;
	private Transform[] gold_transform;
	private Collider[] all_collider;
	
	void Awake () 
	{
		all_gold = new GameObject[10];
		gold_transform = new Transform[10];
		all_collider = new Collider[10];
		
		for (int i = 0; i < all_gold.Length; i++)
		{		
			all_gold[i] = (GameObject)Instantiate(gold_prefab, Vector3.zero, Quaternion.identity);
			all_gold[i].transform.parent = transform;		
			gold_transform[i] = all_gold[i].transform;
			gold_transform[i].position = Vector3.zero;					
			all_collider[i] = all_gold[i].GetComponent<Collider>();			
		}
	}	
	
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Hiding keeps the objects active; parking them at the origin and disabling their colliders is
	/// what takes them out of play.
	/// </summary>
	public void hide_all()
	{
		foreach (Transform item in gold_transform)
		{
			item.position = Vector3.zero;
		}
		foreach (Collider item in all_collider)
		{
			item.enabled = false;	
		}
	}

	public void aff_line_gold(int nbr_gold)
	{	
		hide_all();
		int i = 0;
		// Up to five coins form one column spaced offset apart; for example, three coins with
		// offset 2 sit at local z 0, 2 and 4.
		if (nbr_gold <= 5)
		{
			while (nbr_gold > 0)
			{
				gold_transform[i].localPosition = new Vector3(0,0,offset * i);
				all_collider[i].enabled = true;	
				i++;
				nbr_gold--;
			}
		}
		else
		{
			// Above five, coins go in pairs at x -0.6 and 0.6, and pair k sits at z offset × k.
			// With offset 2, eight coins give pairs at z 0, 2, 4 and 6. Because the count drops by
			// two, an odd count such as 7 also places eight coins.
			while (nbr_gold > 0)
			{
				gold_transform[i].localPosition = new Vector3(-0.6f,0,(offset * i)/2);
				all_collider[i].enabled = true;	
				i++;
				gold_transform[i].localPosition = new Vector3(0.6f,0,(offset * (i-1))/2);
				all_collider[i].enabled = true;	
				i++;
				nbr_gold -= 2;
			}
		}
	}
	
	public void aff_circle_gold(int nbr_gold)
	{
		hide_all();		
		// The arc ignores the exact count. Up to five shows one five-coin arch from z -4.2 to 4.2,
		// peaking at height 2.2; above five it shows the same arch twice, at x 0.6 and -0.6.
		if (nbr_gold <= 5)
		{
			show_this_gold(gold_transform[0],new Vector3(0f,1f,-4.2f));
			show_this_gold(gold_transform[1],new Vector3(0f,1.7f,-2f));
			show_this_gold(gold_transform[2],new Vector3(0f,2.2f,0f));
			show_this_gold(gold_transform[3],new Vector3(0f,1.7f,2f));
			show_this_gold(gold_transform[4],new Vector3(0f,1f,4.2f));		
			all_collider[0].enabled = true;
			all_collider[1].enabled = true;
			all_collider[2].enabled = true;
			all_collider[3].enabled = true;
			all_collider[4].enabled = true;
		}
		else
		{
			show_this_gold(gold_transform[0],new Vector3(0.6f,1f,-4.2f));
			show_this_gold(gold_transform[1],new Vector3(0.6f,1.7f,-2f));
			show_this_gold(gold_transform[2],new Vector3(0.6f,2.2f,0f));
			show_this_gold(gold_transform[3],new Vector3(0.6f,1.7f,2f));
			show_this_gold(gold_transform[4],new Vector3(0.6f,1f,4.2f));
			
			show_this_gold(gold_transform[5],new Vector3(-0.6f,1f,-4.2f));
			show_this_gold(gold_transform[6],new Vector3(-0.6f,1.7f,-2f));
			show_this_gold(gold_transform[7],new Vector3(-0.6f,2.2f,0f));
			show_this_gold(gold_transform[8],new Vector3(-0.6f,1.7f,2f));
			show_this_gold(gold_transform[9],new Vector3(-0.6f,1f,4.2f));
			
			all_collider[0].enabled = true;
			all_collider[1].enabled = true;
			all_collider[2].enabled = true;
			all_collider[3].enabled = true;
			all_collider[4].enabled = true;
			all_collider[5].enabled = true;
			all_collider[6].enabled = true;
			all_collider[7].enabled = true;
			all_collider[8].enabled = true;
			all_collider[9].enabled = true;
		}
	}
	
	void show_this_gold(Transform go, Vector3 pos)
	{
		go.localPosition = pos;	
	}
}
