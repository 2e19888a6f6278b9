/*
 * Stores and displays the jump game score, adding 50 per call, and hides the snow tutorial for
 * good once a score above 500 has been reached in an earlier session.
 */
using UnityEngine;

public class BellPanelGameScript : MonoBehaviour {

	public UILabel score;
	public bool finish=false;
	int nbr_score=0;

	public int my_nbr_score {
		get {
			return nbr_score;
		}
	}
	
	public GameObject tutorial_snow;
	int tuto_snow;
	
	void Awake () {
		// The saved flag is read only once here, so the tutorial stays visible for the rest of the
		// current session even after the flag is set.
		tuto_snow = PlayerPrefs.GetInt("tuto_snow", 0);
		if(tuto_snow == 1){
			tutorial_snow.SetActive(false);
		}
	}
	


	void Start () {
		
	}
	
	public void close_tutorial () {
		tutorial_snow.SetActive(false);
	}
	
	public void set_score (int new_value) {
		nbr_score = new_value;
		score.text = nbr_score+"";
	}
	
	public int get_score () {
		return nbr_score;
	}
	
	public void add_score () {
		// After finish is set, further calls do not change the score.
		if(!finish){
			nbr_score += 50;
			score.text = nbr_score+"";
			if(tuto_snow == 0 && nbr_score > 500){
				PlayerPrefs.SetInt("tuto_snow", 1);
			}
		}
	}
}
