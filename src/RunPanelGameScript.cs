/*
 * Counts the score up by one per frame until finish is set, counts gold by one per add_gold call,
 * and shows both on labels.
 */
using UnityEngine;

public class RunPanelGameScript : MonoBehaviour 
{
	public UILabel score;
	public UILabel gold;
	public bool finish;
	
	private int nbr_score;
	private int nbr_gold;
	
	void Start () 
	{
		gold.text = nbr_gold + "";
	}
	
	void Update () 
	{
		if (!finish)
		{
			nbr_score += 1;
			score.text = nbr_score + "";
		}
	}
	
	public void add_gold()
	{
		nbr_gold += 1;
		gold.text = nbr_gold + "";
	}
	
	public int my_score
	{
		get
		{
			return nbr_score;
		}
	}
	
	public int my_gold
	{
		get
		{
			return nbr_gold;
		}
	}
}
