/*
 * Opens a panel that shows an item icon and a day label, after first closing all panels through
 * the PanelManagerScript on UI Root.
 */
using UnityEngine;

public class PanelLockScript : MonoBehaviour {

	void Awake(){
		if(GameObject.Find("UI Root"))
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
	}

	void Start () {
	
	}

	public void define_item(int day, items_lock item)
	{
		panelManager.CloseAll();
		tweenScale.PlayForward();
		#region switch
		switch(item)
		{
			case items_lock.laser:
				sprite_img.spriteName = "laser_icon";
				break;
			case items_lock.griffoir:
				sprite_img.spriteName = "icon_griffoir";
				break;
			case items_lock.mirroir:
				sprite_img.spriteName = "icon_mirror";
				break;
		}
		#endregion
		// The label is the localized string at index 0 followed by a space and the day number.
		label_day.text = LanguageScript.get_string(0) + " " + day;
	}

	public UILabel label_day;
	public UISprite sprite_img;
	public TweenScale tweenScale;
	private PanelManagerScript panelManager;

	public items_lock curr_item;

	public enum items_lock{
		laser,
		griffoir,
		mirroir
	}
}
