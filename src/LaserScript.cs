/*
 * Steers a laser beam from touch coordinates, draws it with a LineRenderer and places a dot where
 * it meets a surface, passing that point to the kitten set by define_kitten. The first tap while
 * the laser game is playing starts the kitten's play after 0.2 s. disable_script ends a session
 * and deactivates the object, and OnEnable sets the beam up from the active laser item each time
 * the object is shown again.
 */
using UnityEngine;
using System.Collections;


public class LaserScript : MonoBehaviour {

	public float duration = 20f;
	public bool available = true;

	public CameraFollowScript cameraFollow;
	public Transform laser_point;
	public GameObject tweenMenuBot;
	public ProgressBarScript progressBarScript;

	public Material[] all_materials;
	public Renderer myRenderer;

	public GameObject laser_standard;
	public GameObject laser_ball;

	public LaserGameScript laserGameScript;


	private LineRenderer laser_line;
	/// <summary>
	/// The touch position that aims the beam straight ahead, at 18 degrees pitch and 0 yaw.
	/// </summary>
	private Vector3 _vectorReference;

	private KittenControllerScript kitten_script;
	private bool game_start;
	private bool ready;
	private GameSettingsScript settings;

	void Awake () {
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		laser_line = GetComponent<LineRenderer>();
		_vectorReference = new Vector3(3f, 0.4f, -8.8f);
	}
	
	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}

	void OnEnable () {
		
		if (ready) {
			laser_point.gameObject.SetActive(true);
			// The active laser item id picks the material, or the ball variant for 16; other ids
			// show neither.
			laser_standard.SetActive(false);
			laser_ball.SetActive(false);
			if (settings.get_item_active(GameSettingsScript.items.laser) == 3) {
				myRenderer.material = all_materials[0];
				laser_standard.SetActive(true);
			} else if (settings.get_item_active(GameSettingsScript.items.laser) == 4) {
				myRenderer.material = all_materials[1];
				laser_standard.SetActive(true);
			} else if (settings.get_item_active(GameSettingsScript.items.laser) == 5) {
				myRenderer.material = all_materials[2];
				laser_standard.SetActive(true);
			} else if (settings.get_item_active(GameSettingsScript.items.laser) == 14) {
				myRenderer.material = all_materials[3];
				laser_standard.SetActive(true);
			}  else if (settings.get_item_active(GameSettingsScript.items.laser) == 15) {
				myRenderer.material = all_materials[4];
				laser_standard.SetActive(true);
			} else if (settings.get_item_active(GameSettingsScript.items.laser) == 16) {
				laser_ball.SetActive(true);
			}
			available = true;
			// A zero coordinate means no touch, so Update keeps the current rotation until a new
			// touch arrives.
			HandleTouchScript.curr_coord = Vector3.zero;
			tweenMenuBot.SetActive(false);
		}

	}
	/// <summary>
	/// Start deactivates the object once, and that first OnDisable only sets ready, so the setup in
	/// OnEnable and the tweenMenuBot toggling apply from the second activation on.
	/// </summary>
	void OnDisable () {
		if (ready) {
			tweenMenuBot.SetActive(true);
		}
		ready = true;
	}

	void Update () {
		Vector3 beam_end = transform.position + transform.forward*25;
		if (Input.GetButtonDown("Fire1")) {
			if (kitten_script) {
				cameraFollow.target = kitten_script.head_kitten;
			}
			if (!game_start) {
				StartCoroutine(late_play());
			}
		}
		if (HandleTouchScript.curr_coord != Vector3.zero) {
			Vector3 deltaMousePosition = _vectorReference - HandleTouchScript.curr_coord;
			// Example: a touch one unit right of the reference in x and level with it in y gives a
			// delta of (-1, 0), which means yaw -80 and pitch 18.
			transform.rotation = Quaternion.Euler(deltaMousePosition.y*-1f*60f +18f, deltaMousePosition.x*80f, 0f);
		}
		laser_line.SetPosition(0, transform.position);
		laser_line.SetPosition(1, beam_end);

		Ray ray = new Ray();
		ray.origin = transform.position;
		Vector3 vision = beam_end - transform.position;
		float distance = vision.magnitude;
		// The ray reaches 200 units, while the drawn line stops at 25.
		ray.direction = vision / distance;

		RaycastHit hit;

		// define_kitten must have run before the beam first hits anything, because kitten_script
		// is called here directly. The dot is raised by 0.02 so it sits just above the surface
		// that was hit.
		if (Physics.Raycast(ray, out hit, 200f, 1<<19)) {
			Debug.Log("Ok");
			kitten_script.update_pos_laser(hit.point);
			Debug.DrawLine(ray.origin, hit.point, Color.red);
			Vector3 fix_pos = hit.point + new Vector3(0f, 0.02f, 0f);
			laser_point.position = fix_pos;
		} else {
			Debug.Log(" ??????? ");
		}
	}

	/// <summary>
	/// The delay and the repeated checks start the kitten only once per session, and only while the
	/// laser game is playing; disable_script clears game_start.
	/// </summary>
	IEnumerator late_play () {
		yield return new WaitForSeconds(0.2f);
		if (!game_start && laserGameScript.isPlaying) {
			game_start = true;
			kitten_script.go_play_laser();
		}
	}

	public void define_kitten (KittenControllerScript kitten_s) {
		kitten_script = kitten_s;
	}

	public void disable_script () {
		cameraFollow.follow = true;
		available = false;
		game_start = false;
		gameObject.SetActive(false);
	}
}
