/*
 * Moves a colored dot down the screen and, when it passes the bottom, reports a miss to
 * GriffoirGameScript and hides itself. OnEnable colors the dot and places it in a column by color.
 * OnDisable restores the position saved in Awake and the paw sprite.
 */
using UnityEngine;
using System.Collections;

public class DotScript : MonoBehaviour {

	public enum color_sprite{blue,yellow,red,black}

	public UISprite sprite;
	public color_sprite curr_color;

	public Color[] all_color;
	public AudioClip audio_fail;

	public float speed=100;
	public GriffoirGameScript griffoirGameScript;
	public bool move=true;

	private Transform myTransform;
	private Vector3 save_pos;

	void Awake(){
		save_pos = transform.position;
		myTransform = transform;
	}
	// Use this for initialization
	void Start () {
	
	}
	public void OnEnable(){
		define_dot ();
		move = true;
	}

	public void OnDisable(){
		myTransform.position = save_pos;
		sprite.spriteName = "paw";

	}
	void define_dot(){
		if (curr_color == color_sprite.blue) {
			sprite.color = all_color [0];
			transform.localPosition = new Vector3 (108, 333, 0);
		
		} else if (curr_color == color_sprite.yellow) {
			sprite.color = all_color [1];
			transform.localPosition = new Vector3 (208, 333, 0);

		
		
		} else if (curr_color == color_sprite.red) {
			sprite.color =all_color [2];
			transform.localPosition = new Vector3 (308, 333, 0);
		
		
		} 
	}

	/// <summary>
	/// Neither OnEnable nor OnDisable resets speed or the black color. A missed dot therefore falls
	/// at 800 after it is re-enabled, and define_dot, which has no black branch, leaves its
	/// position alone.
	/// </summary>
	public void miss(){
		curr_color = color_sprite.black;
		sprite.color = Color.black;
		speed = 800;
	}
	// Update is called once per frame
	void Update () {
		if (move) {
			// At the default speed of 100, a dot starting at y 333 reaches -99 in 4.32 seconds.
			myTransform.localPosition += new Vector3 (0, -1, 0) * Time.deltaTime * speed;
		}
	}
	void FixedUpdate(){
		if (myTransform.localPosition.y <= -99 && move) {
			AudioSource.PlayClipAtPoint (audio_fail, Vector3.zero);
			griffoirGameScript.Missed ();
			move = false;
			sprite.spriteName = "cross_game";
			sprite.color = all_color [2];
			StartCoroutine ("late_hide");
		}
	}

	IEnumerator late_hide(){
		yield return new WaitForSeconds (0.5f);
		gameObject.SetActive (false);
	
	}

}
