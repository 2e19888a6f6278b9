/*
 * A promotion panel. Toggle scales it in or out, and each Open method hands a fixed external link
 * to Application.OpenURL.
 */
using UnityEngine;

public class PanelFightKubScript : MonoBehaviour {

	private GameSettingsScript settings;
	public TweenScale tweenScale;

	void Awake() {
		// This replaces any inspector value of tweenScale with this object's own TweenScale.
		tweenScale = this.GetComponent<TweenScale> ();
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Toggle() {
		tweenScale.Toggle();
	}

	public void OpenDailyPanda() {
		Application.OpenURL ("market://details?id=com.example.promoapp&referrer=utm_source%3Ddailykitten%26utm_campaign%3Ddailykitten");
	}

	public void OpenFightKub() {
		// The 30-emerald bonus is granted only once. Setting FKPromo to 1 in PlayerPrefs means
		// later presses just open the link.
		if (PlayerPrefs.GetInt ("FKPromo", 0) == 0) {
			settings.emerald += 30;
			PlayerPrefs.SetInt("FKPromo", 1);
		}
		
		Application.OpenURL ("market://details?id=com.example.promogame&referrer=utm_source%3Ddailykitten%26utm_campaign%3Ddailykitten");
	}

    public void Open_first_icon() {
        Application.OpenURL("http://c.afftrx.com/?s=AFFILIATE_ID_1");

    }

    public void Open_second_icon() {
        Application.OpenURL("http://c.afftrx.com/?s=AFFILIATE_ID_2");
    }
}
