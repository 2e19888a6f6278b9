/*
 * Shows the end-of-round score panel. aff fills the score label and the three gold labels, starts
 * the slide-in by enabling the position tween, and credits the gold to the shared settings.
 */
using UnityEngine;

public class PanelScoreScript : MonoBehaviour {
	public UILabel label_score;

	public UILabel label_gold;

	public UILabel label_gold_fb_1;

	public UILabel label_gold_fb_2;

	public UILabel facebookLabel;

	private GameSettingsScript settings;

	private TweenPosition tween_position;

	private int score;

	private bool only_once;

	private int gold;

	private void Awake () {
		this.tween_position = base.GetComponent<TweenPosition> ();
		this.settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
	}

	public void aff (int score, int gold) {
		this.tween_position.enabled = true;
		this.score = score;
		this.label_score.text = LanguageScript.get_string (26) + ": " + score;
		this.label_gold.text = "x" + gold;
		this.label_gold_fb_1.text = "x" + gold;
		this.label_gold_fb_2.text = "x" + gold;
		// Gold is added on every aff call, so calling it twice for one round pays twice.
		this.settings.gold += gold;
		this.gold = gold;
	}

	public void connect_or_share () {
	}
}
