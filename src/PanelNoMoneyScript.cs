using UnityEngine;

public class PanelNoMoneyScript : MonoBehaviour {
	public TweenScale tweenScaleInApp;

	private TweenScale tweenScale;

	private PanelManagerScript panelManager;

	private void Awake () {
		this.tweenScale = base.GetComponent<TweenScale> ();
		if (GameObject.Find ("UI Root")) {
			this.panelManager = GameObject.Find ("UI Root").GetComponent<PanelManagerScript> ();
		}
		bool flag = GameObject.Find ("Panel_InApp");
	}

	public void toggle () {
		bool enabled = false;
		if (base.transform.localScale.x > 0f) {
			enabled = true;
		}
		if (this.panelManager) {
			this.panelManager.CloseAll ();
		}
		if (!enabled) {
			this.tweenScale.Toggle ();
		}
	}

	public void toggle_inapp () {
		bool enabled = false;
		if (base.transform.localScale.x > 0f) {
			enabled = true;
		}
		if (this.panelManager) {
			this.panelManager.CloseAll ();
		}
		if (!enabled) {
			this.tweenScale.Toggle ();
			this.tweenScaleInApp.Toggle ();
		}
	}

	public void toggle_inapponly () {
		bool enabled = false;
		if (base.transform.localScale.x > 0f) {
			enabled = true;
		}
		if (this.panelManager) {
			this.panelManager.CloseAll ();
		}
		if (!enabled) {
			this.tweenScaleInApp.Toggle ();
		}
	}
}
