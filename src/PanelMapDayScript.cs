/*
 * Animates the day map. move_next_day shows the map and slides the kitten head from the previous
 * day's marker to the new one, then hides the map and passes the day to panelNewDay. Visibility
 * comes from a TweenAlpha paired with an instant scale switch in Toggle. Arrive places the head at
 * the saved day when the map is hidden.
 */
using UnityEngine;
using System.Collections;

public class PanelMapDayScript : MonoBehaviour {

	void Awake(){
		tweenAlpha = GetComponent<TweenAlpha>();
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		myTransform = transform;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void move_next_day(int day){

		// Later days scroll the map further, and above 27 the second offset replaces the first.
		if(day > 17)
			scrollViewTransform.localPosition = new Vector3(0f, -303f, 0f);
		if(day > 27)
			scrollViewTransform.localPosition = new Vector3(0f, -511f, 0f);

		sprite_head.spriteName = "head_kitten_" + settings.my_kittens[GameSettingsScript.first_kitten.get_reference()];

		// day must be at least 2 so that all_day[curr_day-1] exists. Example: day 5 gives curr_day
		// 4, so the head starts at all_day[3].
		curr_day = day -1;
		
		Vector3 oldposition = all_day[curr_day-1].transform.localPosition;
		// The head sits 45 units above a day marker.
		oldposition = new Vector3(oldposition.x, oldposition.y + 45f, oldposition.z);
		linear.from = oldposition;
		linear.to = oldposition;
		linear.ResetToBeginning();
		linear.PlayForward();


		StartCoroutine(add_day());
		tweenJump.PlayForward();
	
	}

	public void Toggle() 
	{

		// Scale switches at once: a fully visible map collapses before its alpha toggles, and
		// otherwise the map is restored to full size before fading in.
		if(tweenAlpha.value == 1)
		{
			myTransform.localScale = new Vector3(0f, 0f, 0f);
		}
		else
		{
			myTransform.localScale = new Vector3(1f, 1f, 1f);
		}


		tweenAlpha.Toggle();
	}

	IEnumerator add_day(){
		Toggle();


			
		yield return new WaitForSeconds(0.6f);
		// At the last day there is no move and no new-day panel.
		if(curr_day < PanelDayScript.MAX_DAY){


			Vector3 oldposition = all_day[curr_day-1].transform.localPosition;
			Vector3 newposition = all_day[curr_day].transform.localPosition;

			oldposition = new Vector3(oldposition.x, oldposition.y + 45f, oldposition.z);
			newposition = new Vector3(newposition.x, newposition.y + 45f, newposition.z);
			print(all_day[curr_day].transform.localPosition);

			linear.from = oldposition;
			linear.to = newposition;
			linear.ResetToBeginning();
			linear.PlayForward();

			yield return new WaitForSeconds(4f);
			if(tweenAlpha.value == 1)
				Toggle();

			yield return new WaitForSeconds(0.6f);
		
			// After a 4 s hold and hiding the map, day 5 from the example above is passed as
			// curr_day + 1.
			panelNewDay.define_day(curr_day + 1);


		}

	}

	public void Arrive(){

		if(tweenAlpha.value == 1)
			tweenJump.PlayForward();
		else
		{
			tweenJump.enabled = false;
			// The saved day defaults to 1, which is the first marker.
			int day = PlayerPrefs.GetInt("nbr_day", 1);
			Vector3 oldposition = all_day[day-1].transform.localPosition;
			oldposition = new Vector3(oldposition.x, oldposition.y + 45f, oldposition.z);
			t_head.localPosition = oldposition;
		}
	}

	private int curr_day = 1;

	public TweenPosition linear;
	public TweenPosition tweenJump;
	private TweenAlpha tweenAlpha;

	public PanelNewDayScript panelNewDay;

	public UISprite sprite_head;
	public Transform t_head;
	public Transform scrollViewTransform;

	public Transform[] all_day;
	GameSettingsScript settings;
	Transform myTransform;
}
