/*
 * Holds inspector-set screen sizes and top and bottom panel offsets for several iOS device types,
 * plus a static debug selector. Its Awake and Start are empty, so nothing in this class applies
 * those values.
 */
using UnityEngine;

public class ScreenIOSScript : MonoBehaviour {
	public enum ios_active
	{
		none,
		ipad,
		iphone4,
		iphone5,
		ipadmini,
	}

	public Transform plane_show_screen;
	public Transform panel_top;
	public Transform panel_bot;
	public TweenPosition tweenPosition_panel_bot;
	
	public int ipad_size = 567;
	public int ipadMini_size = 567;
	public int iphone4_size = 503;
	public int iphone5_size = 425;
	
	public int ipad_bot_y = -60;
	public int ipad_top_y = 56;
	public int iphone4_bot_y = -28;
	public int iphone4_top_y = 23;
	public int iphone5_top_y = -11;
	public int iphone5_bot_y = 10;
	public int ipadmini_top_y = 53;
	public int ipadmini_bot_y = -53;
	
	public static ios_active debug_active = ios_active.none;
	
	private UIRoot root_camera;
	
	void Awake ()
	{
	
	}
	
	void Start () 
	{
		
	}
}
