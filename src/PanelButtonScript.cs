/*
 * Toggles one scale-tweened panel. It reads whether the panel is open, closes every panel through
 * the manager, then reopens it with an interstitial only if it was closed.
 */
using UnityEngine;

public class PanelButtonScript : MonoBehaviour {

	private TweenScale tweenScale;
	public PanelManagerScript panelManager;

	void Awake() {
		tweenScale = this.GetComponent<TweenScale> ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Toggle_panel() {
		bool isOpen = false;
		if(tweenScale.transform.localScale.x > 0)
		{
			isOpen = true;
		}
		panelManager.CloseAll();

		if (!isOpen) {
            Debug.Log("打开商店");
            AndroidTool.single.InterstitialAd();
            tweenScale.Toggle();
		}
	}
}
