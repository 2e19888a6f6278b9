/*
 * Handles the settings panel: opening it with an interstitial ad, switching sound on and off,
 * opening the store page, and redeeming promo codes. The sound state lives in the sound_state
 * pref, which is 1 (on) by default and 0 when muted. The muted sprite mirrors that pref at Start
 * and on every change.
 */
using UnityEngine;

public class PanelSettingsScript : MonoBehaviour {
	public TweenScale tweenScale;

	public GameObject spriteMuted;

	public UILabel label_promo;

	private GameSettingsScript settings;

	private PanelManagerScript panelManager;

	private void Awake () {
		this.settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
		if (GameObject.Find ("UI Root")) {
			this.panelManager = GameObject.Find ("UI Root").GetComponent<PanelManagerScript> ();
		}
	}

	private void Start () {
		if (PlayerPrefs.GetInt ("sound_state", 1) == 0) {
			this.spriteMuted.SetActive (true);
		}
	}

	private void Update () {
	}

	/// <summary>
	/// As with the other panels, the open state is read before CloseAll, so this call only opens,
	/// and the ad is requested only when opening.
	/// </summary>
	public void Toggle () {
		bool open = false;
		if (base.transform.localScale.x > 0f) {
			open = true;
		}
		this.panelManager.CloseAll ();
		if (!open) {
			Debug.Log ("打开设置");
			AndroidTool.single.InterstitialAd ();
			this.tweenScale.Toggle ();
		}
	}

	public void ChangeSound () {
		if (PlayerPrefs.GetInt ("sound_state", 1) == 1) {
			PlayerPrefs.SetInt ("sound_state", 0);
			this.spriteMuted.SetActive (true);
			CheckSoundScript.Mute ();
		} else {
			PlayerPrefs.SetInt ("sound_state", 1);
			this.spriteMuted.SetActive (false);
			CheckSoundScript.ActiveSound ();
		}
	}

	public void Rate () {
		Application.OpenURL ("market://details?id=com.example.dailykitten");
	}

	/// <summary>
	/// Each code is matched only in three fixed spellings and pays out once, guarded by its own
	/// promo_code pref. Only the second code clears the input label after redeeming.
	/// </summary>
	public void Check_promo_code () {
		if (this.label_promo.text == "PURRFECT" || this.label_promo.text == "purrfect" || this.label_promo.text == "Purrfect") {
			if (PlayerPrefs.GetInt ("promo_code_1", 0) == 0) {
				PlayerPrefs.SetInt ("promo_code_1", 1);
				this.settings.gold += 1000;
				this.settings.emerald += 100;
			}
		}
		if (this.label_promo.text == "netangels" || this.label_promo.text == "Netangels" || this.label_promo.text == "NetAngels") {
			if (PlayerPrefs.GetInt ("promo_code_2", 0) == 0) {
				PlayerPrefs.SetInt ("promo_code_2", 1);
				this.settings.gold += 100000;
				this.settings.emerald += 100000;
				this.label_promo.text = string.Empty;
			}
		}
	}

	public void ShareDailyKitten () {
	}
}
