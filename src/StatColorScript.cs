/*
 * When update_color is called, recolors sprites from the value of UIProgressBar.current, and does
 * nothing if no bar is current.
 */
using UnityEngine;

public class StatColorScript : MonoBehaviour {


	public UISprite sprite_to_color;
	public UISprite background_label;
	public Color green;
	public Color yellow;
	public Color orange;
	public Color red;
	public bool reverse;

	void Start () {
	
	}
	

	void Update () {
	
	}

	public void update_color() {
		if (UIProgressBar.current != null) {
			float value = UIProgressBar.current.value;
			if (reverse == false) {
				// Normal order: 0.8 and up is green, 0.5 yellow, 0.3 orange, lower red; a value of
				// 0.6 gives yellow on both sprites.
				if (value >= .8f) {
					sprite_to_color.color = green;
					background_label.color = green;
				} else if (value >= .5f) {
					sprite_to_color.color = yellow;
					background_label.color = yellow;
				} else if (value >= .3f) {
					sprite_to_color.color = orange;
					background_label.color = orange;
				} else {
					sprite_to_color.color = red;
					background_label.color = red;
				}
			} else {
				// Reversed order: high values are red, the yellow cut is 0.2 rather than 0.3, and
				// only sprite_to_color changes.
				if (value >= .8f) {
					sprite_to_color.color = red;
				} else if (value >= .5f) {
					sprite_to_color.color = orange;
				} else if (value >= .2f) {
					sprite_to_color.color = yellow;
				} else {
					sprite_to_color.color = green;
				}
			}
		}
	}

}
