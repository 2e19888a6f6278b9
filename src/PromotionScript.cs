/*
 * Runs a once-a-day timed promotion whose countdown survives restarts through PlayerPrefs. Start
 * opens it for players with at most 3 emeralds or when nbr_day is 4, provided it has not run today
 * and over 10 seconds have passed since startup. Awake resumes a countdown saved on the same day.
 * While launch is set, FixedUpdate calls format_time, which writes the remaining time to both
 * labels and saves it.
 */
using System;
using UnityEngine;

public class PromotionScript : MonoBehaviour {
    public UILabel  labelTime;
    public UILabel  labelTimePanel;
    public TweenScale tweenScale;
    public UILabel  price;
    int waitingTime = 600;
    float startTime, rest;
    bool    launch;
    PanelManagerScript panelManager;   
    GameSettingsScript settings;
 
    // Use this for initialization
    void Awake () {
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        if (GameObject.Find("UI Root")) {
            panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		}
		if (PlayerPrefs.GetFloat("rest", 0) > 0) {
			// Compares only the day of the month, as stored by StartPromo.
			if (PlayerPrefs.GetInt("lastPromoDay", 0) == System.DateTime.Today.Day) {
				rest = PlayerPrefs.GetFloat("rest", waitingTime);
				StartPromo(false);
			}
		}
    }

    void Start() {
        if (settings.emerald <= 3  || PlayerPrefs.GetInt("nbr_day", 0) == 4) {
            if (PlayerPrefs.GetInt("lastPromoDay", 0) != System.DateTime.Today.Day && Time.realtimeSinceStartup > 10) {
				StartPromo(true);
            }
        }
    }

    //Update is called once per frame
    void Update () {
    }

    void OnDisable() {
    }

    /// <summary>
    /// A positive x scale counts as open; every panel is closed and the promo reopens only if it
    /// was closed, so a second call just closes it.
    /// </summary>
    public void Toggle() {
        bool    isOpen = false;
        //if panel is opened
        if (tweenScale.transform.localScale.x > 0) {
            isOpen = true;
        }
        panelManager.CloseAll();
        if (!isOpen) {
            tweenScale.Toggle ();
        }
    }

    void        FixedUpdate() {
        if (launch) {
            format_time();
        }
    }

	public void StartPromo(bool toggle) {
		PlayerPrefs.SetInt("lastPromoDay", System.DateTime.Today.Day);
		if (toggle) {
			rest = waitingTime;
			Toggle();
		}
		launch = true;
		startTime = Time.realtimeSinceStartup;
	}

	public void StopPromo() {
		PlayerPrefs.SetInt("rest", 0);
		launch = false;
	}

    void    format_time() {
        // Example: rest 600 with 74.3 seconds elapsed gives 525.7, so m is 8, s is 45 and the
        // label reads 8:45.
        float   temps = rest + (startTime - Time.realtimeSinceStartup);
        if (temps <= 0) {
            StopPromo();
            temps = 0;
        }

        string  newtime = string.Empty;
        int m = ((int)temps % 3600) / 60;
        float s = (int)temps % 60;
        if (s == 60) {
            s = 0;
        }
        if(s >= 10) {
            newtime = m + ":" + s.ToString("F0");
        }
        else {
            newtime = m + ":0" + s.ToString("F0");
        }
        labelTime.text = newtime;
        labelTimePanel.text = newtime;
        PlayerPrefs.SetFloat("rest", temps);
    }
}
