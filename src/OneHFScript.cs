/*
 * Drives one reward row for an HFScript. The chosen state decides which of the emerald cost, take
 * button and done mark are shown. Pressing the button plays a click sound and passes this row's
 * reference number to HFScript.take_money. The description and reward texts are set from outside
 * through the two define methods.
 */
using UnityEngine;

public class OneHFScript : MonoBehaviour {

	public UILabel description;

	public UILabel emerald_label;

	public GameObject emerald;

	public GameObject valid;

	public GameObject button_take;

	public AudioClip audio_button;
	public HFScript hfScript;

	public int reference;

	public enum state{unvalid, button_money, valid}

	private state curr_state;
	// Use this for initialization

	void Awake(){
		// Runs in Awake, so the row starts in the unvalid layout before any later change_state
		// call sets it.
		change_state (state.unvalid);
	}
	void Start () {
	
	}
	public void change_state(state stt){
		this.curr_state = stt;
		if (this.curr_state == state.unvalid) {
			NGUITools.SetActive (this.emerald, true);
			NGUITools.SetActive (this.button_take, false);
			NGUITools.SetActive (this.valid, false);
		}
		if (this.curr_state == state.button_money) {
			NGUITools.SetActive (this.button_take, true);
			NGUITools.SetActive (this.emerald, true);
			NGUITools.SetActive (this.valid, false);
		}
		if (this.curr_state == state.valid) {
			NGUITools.SetActive (this.valid, true);
			NGUITools.SetActive (this.button_take, false);
			NGUITools.SetActive (this.emerald, false);
		}
	}
	public void button_money(){
		AudioSource.PlayClipAtPoint (audio_button, Vector3.zero);
		hfScript.take_money (reference);
	}
	public void define_description(string str){
		this.description.text = str;
	}
	public void define_reward(string str){
		this.emerald_label.text = str;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
