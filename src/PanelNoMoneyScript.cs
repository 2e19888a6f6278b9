/*
 * Opens the no-money panel, the in-app panel, or both. Each call first calls CloseAll on the panel
 * manager when one was found. Whether this panel is open is sampled from its x scale before
 * CloseAll, and the tweens are toggled only when this panel was closed, so these calls only ever
 * open panels.
 */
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
	}

	public void toggle () {
		bool open = false;
		if (base.transform.localScale.x > 0f) {
			open = true;
		}
		if (this.panelManager) {
			this.panelManager.CloseAll ();
		}
		if (!open) {
			this.tweenScale.Toggle ();
		}
	}

	public void toggle_inapp () {
		bool open = false;
		if (base.transform.localScale.x > 0f) {
			open = true;
		}
		if (this.panelManager) {
			this.panelManager.CloseAll ();
		}
		if (!open) {
			this.tweenScale.Toggle ();
			this.tweenScaleInApp.Toggle ();
		}
	}

	public void toggle_inapponly () {
		bool open = false;
		if (base.transform.localScale.x > 0f) {
			open = true;
		}
		if (this.panelManager) {
			this.panelManager.CloseAll ();
		}
		if (!open) {
			this.tweenScaleInApp.Toggle ();
		}
	}
}
