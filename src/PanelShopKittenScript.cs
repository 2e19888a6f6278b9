/*
 * Runs the kitten shop. The left and right arrows step pos through seven breeds by rotating the
 * display, and buy spends 100 emeralds to add the breed at pos. Arrow visibility is kept in step
 * with pos, so the left arrow hides at 0 and the right arrow at 6. The buy UI hides after one
 * purchase, or from the start when two or more kittens are already owned. go_home fades out to the
 * level scene only once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelShopKittenScript : MonoBehaviour {
	public FadingScript fadingScript;

	public GameObject leftArrow;

	public GameObject rightArrow;

	public GameObject myCamera;

	public AnimationCurve animationCurve;

	public TweenRotation tweenRotation;

	public GameObject ui_buy;

	public AudioClip sound_buy;

	public TweenScale tweenScaleNoMoney;

	private int pos;

	private bool loadGame;

	private GameSettingsScript settings;

	private void Awake () {
		this.settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
		if (this.settings.kitten_count >= 2) {
			this.ui_buy.SetActive (false);
		}
	}
	
	private void Start () {
	}
	
	private void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			this.go_home ();
		}
	}

	/// <summary>
	/// Each pos has a fixed target rotation, changing only y. A pos outside 0 to 6 matches no
	/// branch and returns the zero vector.
	/// </summary>
	private Vector3 Position_to_vector3 (int pos) {
		Vector3 result = default(Vector3);
		if (pos == 0) {
			result = new Vector3 (6f, 0f, 0f);
		}
		if (pos == 1) {
			result = new Vector3 (6f, 27f, 0f);
		}
		if (pos == 2) {
			result = new Vector3 (6f, 53f, 0f);
		}
		if (pos == 3) {
			result = new Vector3 (6f, 82f, 0f);
		}
		if (pos == 4) {
			result = new Vector3 (6f, 110f, 0f);
		}
		if (pos == 5) {
			result = new Vector3 (6f, 136f, 0f);
		}
		if (pos == 6) {
			result = new Vector3 (6f, 162f, 0f);
		}
		return result;
	}

	public void Go_left () {
		if (this.pos > 0) {
			this.pos--;
		}
		// Only the arrow on the side moved toward is checked for hiding; otherwise the opposite
		// arrow is shown again. For example, stepping from 6 to 5 brings the right arrow back.
		if (this.pos == 0 && this.leftArrow.activeInHierarchy) {
			this.leftArrow.SetActive (false);
		} else if (this.pos != 6 && !this.rightArrow.activeInHierarchy) {
			this.rightArrow.SetActive (true);
		}
		// from is captured before ResetToBeginning, so the reset snaps to the current rotation and
		// the tween turns from there to the new target.
		this.tweenRotation.from = this.tweenRotation.transform.rotation.eulerAngles;
		this.tweenRotation.ResetToBeginning ();
		this.tweenRotation.to = this.Position_to_vector3 (this.pos);
		this.tweenRotation.PlayForward ();
	}

	public void Go_right () {
		// The increment stops at 6, so extra presses only replay the tween toward the same target.
		if (this.pos < 6) {
			this.pos++;
		}
		if (this.pos == 6 && this.rightArrow.activeInHierarchy) {
			this.rightArrow.SetActive (false);
		} else if (this.pos != 0 && !this.leftArrow.activeInHierarchy) {
			this.leftArrow.SetActive (true);
		}
		this.tweenRotation.from = this.tweenRotation.transform.rotation.eulerAngles;
		this.tweenRotation.ResetToBeginning ();
		this.tweenRotation.to = this.Position_to_vector3 (this.pos);
		this.tweenRotation.PlayForward ();
	}

	public void buy () {
		int kind = 0;
		if (this.settings.emerald >= 100) {
			this.settings.emerald -= 100;
			HFScript.valid_hf (HFScript.list_hf.new_cat);
			// Display positions do not map to breed kinds in order: pos 0 gives kind 6, pos 3
			// gives kind 0, and pos 6 gives kind 3.
			if (this.pos == 0) {
				kind = 6;
			} else if (this.pos == 1) {
				kind = 5;
			} else if (this.pos == 2) {
				kind = 4;
			} else if (this.pos == 3) {
				kind = 0;
			} else if (this.pos == 4) {
				kind = 1;
			} else if (this.pos == 5) {
				kind = 2;
			} else if (this.pos == 6) {
				kind = 3;
			}
			this.settings.add_cat (kind);
			AudioSource.PlayClipAtPoint (this.sound_buy, Vector3.zero);
			// Hiding the buy UI limits the shop to one purchase per visit to this scene.
			this.ui_buy.SetActive (false);
		} else {
			print ("NotEnough");
			// When fewer than 100 emeralds are held, nothing is charged and only the TimerAD path
			// runs.
			AndroidTool.single.TimerAD ();
		}
	}

	public void go_home () {
		if (!this.loadGame) {
			base.StartCoroutine (this.go_home_cour ());
		}
	}

	private IEnumerator go_home_cour () {
		this.loadGame = true;
		float time = this.fadingScript.BeginFade (1);
		yield return new WaitForSeconds (time);
		SceneManager.LoadScene ("level");
	}
}
