/*
 * Exposes the sibling UISlider's fill through value and lets callers swap the attached sprite by
 * name.
 */
using UnityEngine;

public class ProgressBarScript : MonoBehaviour {
	
	public UISprite sprite;
	UISlider _uiSlider;

	void Awake () {
		_uiSlider = GetComponent<UISlider>();
	}

	public float value {
		set {
			_uiSlider.value = value;
		}
		get {
			return _uiSlider.value;
		}
	}

	public void define_sprite(string sprite_name) {
		sprite.spriteName = sprite_name;
	}
}
