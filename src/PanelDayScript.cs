/*
 * Advances and displays the day count, which is saved in PlayerPrefs under nbr_day and capped at
 * MAX_DAY. add_day raises and saves the count, refreshes the day-gated buttons, and shows a
 * banner. stay_alive hides that banner after two waits of duration seconds each.
 */
using UnityEngine;
using System.Collections;

public class PanelDayScript : MonoBehaviour {
    public static int MAX_DAY = 40;
    private int nbr_day = 1;
	public float duration = 2.0f;
	public UILabel label_top;
    public UILabel label_new;
    public TweenScale tweenScale;
    public TweenPosition tweenPosition;
    public GameObject all;
    public PanelNewDayScript panelNewDay;
    public PanelMapDayScript panelMapDay;
    public ButtonActivateScript griffoir_activate;
    public ButtonActivateScript mirror_activate;
    public ButtonActivateScript laser_activate;
    public PanelManagerScript panelManager;
    private bool enable_by_kitten;

    void Awake () {
        nbr_day = PlayerPrefs.GetInt("nbr_day", 1);
	}

	// Use this for initialization
	void Start () {
		label_top.text = LanguageScript.get_string (0) + " " + nbr_day;
	}

    /// <summary>
    /// Activation outside add_day keeps the banner hidden. enable_by_kitten stays true during
    /// stay_alive, so the banner remains visible then.
    /// </summary>
    void OnEnable() {
        if(!enable_by_kitten)
            NGUITools.SetActive(all, false);
    }

    public void add_day() {
        nbr_day++;
        panelMapDay.move_next_day(nbr_day);
		// Clamp: from day 40 onward, the stored value stays 40.
		if (nbr_day > MAX_DAY)
        {
            nbr_day = MAX_DAY;
        }
		
        // The day achievement fires only on the increment that reaches exactly 10.
        if(nbr_day == 10) {
            HFScript.valid_hf(HFScript.list_hf.day);
        }
        PlayerPrefs.SetInt("nbr_day", nbr_day);
		label_top.text = LanguageScript.get_string (0) +" "+ nbr_day;
        label_new.text = LanguageScript.get_string(0) + " " + nbr_day;
        NGUITools.SetActive(all, true);
        panelManager.CloseAll();
        tweenScale.PlayForward();
        tweenPosition.PlayForward();
        enable_by_kitten = true;
        StartCoroutine(stay_alive());
        griffoir_activate.refresh();
        mirror_activate.refresh();
        laser_activate.refresh();
    }

    IEnumerator stay_alive() {
        // With duration 2, the banner slides back after 2 seconds and is deactivated after 4.
        yield return new WaitForSeconds(duration);
        tweenPosition.PlayReverse();
        yield return new WaitForSeconds(duration);
        enable_by_kitten = false;
        NGUITools.SetActive(all, false);
    }
}
