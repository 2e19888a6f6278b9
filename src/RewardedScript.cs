/*
 * Toggles a scale tween whenever a press hits something on layer 31 within 200 units, provided the
 * camera interface has not taken that press.
 */
using UnityEngine;

public class RewardedScript : MonoBehaviour {

	public TweenScale tweenScale;

	void Start () 
	{		

	}
	
	// Update is called once per frame
	void Update () 
	{							
		if (Input.GetButtonDown ("Fire1")) 
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			// The mask int.MinValue has only its top bit set, so only layer 31 is tested.
			if (!CameraInterfaceScript.raycast_touch_interface () && Physics.Raycast (ray, out hit, 200, int.MinValue))
			{
				Toggle();
			}
		}
	}

	public void Toggle()
	{
		tweenScale.Toggle();
	}

	public void AskRewarded()
	{		
		print ("Ask rewarded");
	}
}
