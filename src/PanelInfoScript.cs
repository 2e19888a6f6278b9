/*
 * Shows one kitten's stats as five sliders plus a status tint, and lets the player switch between
 * two kittens and name the second one. Start fills in the kitten icons when GenerateKittenScript
 * reports two kittens. It then calls refresh, which picks a tagged kitten if none is set. Each
 * switch or selection replaces stats and reruns refresh_stats, which updates the sliders and then
 * Change_color.
 */
using UnityEngine;

public class PanelInfoScript : MonoBehaviour {
	void Awake () {
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		label_name.text = settings.nameFirstKitten;
	}
	void Start () 
	{
		if(GenerateKittenScript.kitten_count == 2){
			// Each icon's sprite name is built from that kitten's value in settings.my_kittens.
			kittens_icon[0].spriteName = "head_kitten_" + settings.my_kittens[GenerateKittenScript.kitten_1_reference];
			kittens_icon[1].spriteName = "head_kitten_" + settings.my_kittens[GenerateKittenScript.kitten_2_reference];
			multiple_kitten.SetActive(true);
		}
		else
			multiple_kitten.SetActive(false);
		refresh();
	}

	public void name_second()
	{
		// Saves the typed name, then swaps the input field back for the name label.
		settings.nameSecondKitten = labelFieldSecond.text;
		fieldgo.SetActive(false);
		label_name.gameObject.SetActive(true);
		label_name.text = settings.nameSecondKitten;
	}

	public void first_kitten()
	{
		// Does nothing when that kitten is already shown, so both tweens toggle only on an actual
		// switch.
		if(stats != GenerateKittenScript.first_kitten.GetComponent<KittenStatsScript>()){
			stats = GenerateKittenScript.first_kitten.GetComponent<KittenStatsScript>();
			refresh_stats();
			first_tween.Toggle();
			second_tween.Toggle();
			label_name.text = settings.nameFirstKitten;
			if(fieldgo.activeInHierarchy){
				label_name.gameObject.SetActive(true);
				fieldgo.SetActive(false);
			}
		}
	}

	public void second_kitten()
	{
		if(stats != GenerateKittenScript.second_kitten.GetComponent<KittenStatsScript>()){
			stats = GenerateKittenScript.second_kitten.GetComponent<KittenStatsScript>();
			refresh_stats();
			first_tween.Toggle();
			second_tween.Toggle();
			// When the stored second name is empty or absent, the input field replaces the label
			// so the player can enter one.
			if(PlayerPrefs.GetString("_nameSecondKitten" , "") == ""){
				label_name.gameObject.SetActive(false);
				fieldgo.SetActive(true);
			}
			else
				label_name.text = settings.nameSecondKitten;
		}
	}

	public void KittenSelected(KittenControllerScript kittenControllerScript){
		stats = kittenControllerScript.GetComponent<KittenStatsScript>();
		refresh_stats();
	}

	public void close()
	{
		tweenScale.Toggle();
	}

	public void refresh()
	{
		// Falls back to the first object tagged kitten when none has been selected.
		if(stats == null){
			stats = GameObject.FindWithTag("kitten").GetComponent<KittenStatsScript>();
		}
		refresh_stats();
	}

	void refresh_stats()
	{
		// Stats range over 0..10000 and map to slider values 0..1; for example, 5230 gives 0.523.
		all_slider[0].value = stats.my_mood / 10000f;
		all_slider[1].value = stats.my_hunger / 10000f;
		all_slider[2].value = stats.my_poop / 10000f;
		all_slider[3].value = stats.my_fur / 10000f;
		all_slider[4].value = stats.my_sleep / 10000f;

		// Values under 0.01 (stats below 100) show as empty; for example, 80 gives 0.008, which
		// becomes 0.
		if(all_slider[0].value < 0.01f)
			all_slider[0].value = 0;
		if(all_slider[1].value < 0.01f)
			all_slider[1].value = 0;
		if(all_slider[2].value < 0.01f)
			all_slider[2].value = 0;
		if(all_slider[3].value < 0.01f)
			all_slider[3].value = 0;
		if(all_slider[4].value < 0.01f)
			all_slider[4].value = 0;

		Change_color();
	}

	void Change_color()
	{
		// Averages mood, hunger, poop and fur with integer division, leaving sleep out. Example:
		// 8000, 6000, 4000 and 6000 average to 6000, which selects color_state[1] and a 0.8 s
		// pulse.
		int value = (stats.my_mood + stats.my_hunger + stats.my_poop + stats.my_fur) / 4;
		buttonScale.ResetToBeginning();
		// Lower bands pulse faster; at 7000 or more the pulse tween is disabled.
		if(value >= 7000)
		{
			buttonScale.enabled = false;
			spriteCatInfo.color = color_state[0];
		}
		else if(value >= 5000)
		{
			buttonScale.enabled = true;
			buttonScale.duration = 0.8f;
			spriteCatInfo.color = color_state[1];
		}
		else if(value >= 3000)
		{
			buttonScale.enabled = true;
			buttonScale.duration = 0.5f;
			spriteCatInfo.color = color_state[2];
		}
		else if(value >= 0)
		{
			buttonScale.enabled = true;
			buttonScale.duration = 0.2f;
			spriteCatInfo.color = color_state[3];
		}
	}

	public UISlider[] all_slider;
	public GameObject multiple_kitten;
	public KittenStatsScript stats;
	public UISprite[] kittens_icon;

	public TweenPosition first_tween;
	public TweenPosition second_tween;

	public TweenScale tweenScale;
	public Color[] color_state;

	public UISprite spriteCatInfo;
	public TweenScale buttonScale;

	public UILabel labelFieldSecond;
	public GameObject fieldgo;

	public UILabel label_name;

	private GameSettingsScript settings;

}
