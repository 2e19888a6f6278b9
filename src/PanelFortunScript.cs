/*
 * A fortune wheel paid for with stars. Go takes 5 stars, picks the result slot in advance, and
 * starts the spin. Update rotates the wheel each frame until stop_wheel sets target, then snaps it
 * to the slot's angle and starts give_money. give_money pays gold or emeralds and clears launch,
 * stop and target so another spin can begin. Buy converts emeralds into stars.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PanelFortunScript : MonoBehaviour {

	public float smooth = 1.0f;
	private float speed = 10.0f;
	public Transform wheel;
	public bool launch;
	public bool target;
	public ParticleSystem emerald;
	private Vector3[] all_result;
	int random;
	int pos;
	private GameSettingsScript settings;
	bool stop;
	private int timeWheel = 82800;
	int startwheel;
    public TweenScale noStarsTween;
    private PanelManagerScript panelManager;
    public FadingScript fadingScript;
    private bool loading;

    void Awake () {
		// Eight z-rotations, one per wheel slot. The index pos selects both the final angle and
		// the reward in give_money.
		all_result = new Vector3[8];
		all_result [0] = new Vector3(0f,0f,-65f);
		all_result [1] = new Vector3(0f,0f,-115f);
		all_result [2] = new Vector3(0f,0f,-155f);
		all_result [3] = new Vector3(0f,0f,155f);
		all_result [4] = new Vector3(0f,0f,115f);
		all_result [5] = new Vector3(0f,0f,65f);
		all_result [6] = new Vector3(0f,0f,22f);
		all_result [7] = new Vector3(0f,0f,-25f);
        if (GameObject.Find ("UI Root")) {
            panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
        }
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (launch) {
			if (!target) {
				if (!stop) {
					wheel.Rotate(new Vector3(0,0,-speed));
				}
			}
			else{
				// Once target is set, the rotation is forced to the slot angle every frame until
				// give_money clears launch.
				wheel.transform.rotation = Quaternion.Euler(all_result[pos]);
				if(!stop)
					StartCoroutine(give_money());		
			}
		}
	}

	IEnumerator give_money() {

		// This line runs before the first yield inside StartCoroutine, so the next frame's Update
		// cannot start a second payout.
		stop = true;
		yield return new WaitForSeconds (0.5f);
		emerald.Play();
        Debug.Log(all_result[pos]);
		if(pos == 0) {
			 settings.gold += 100;
		}
		else if(pos == 1) {
			settings.emerald += 2;
		}
		else if(pos == 2) {
			settings.gold += 10;
		}
		else if(pos == 3) {
			settings.emerald += 10;
		}
		else if(pos == 4) {
			settings.gold += 10;
		}
		else if(pos == 5) {
			settings.emerald += 25;
		}
		else if(pos == 6) {
			settings.gold += 500;
		}
		else if(pos == 7) {
			settings.emerald += 100;
		}
		
		launch = false;
		stop = false;
		target = false;
	}

	IEnumerator stop_wheel() {
		// Integer Random.Range excludes its upper bound, so the spin lasts 2 to 5 whole seconds.
		int time = Random.Range (2, 6);
		yield return new WaitForSeconds(time);
		target = true;
	}

	public void Go() {
		if (settings.star >= 5) {
			// A press during a spin is ignored and costs nothing.
			if (!stop && !launch) {
				settings.star -= 5;
				stop = false;
                launch = true;
                target = false;
				StartCoroutine (stop_wheel ());
				// random is 0 to 9999, and the slot shares are: 0 at 5%, 1 at 10%, 2 at 44.5%, 3
				// at 1%, 4 at 34%, 5 at 1%, 6 at 4%, 7 at 0.5%. Slots 1, 2 and 4 each cover two
				// ranges. For example, 6000 falls into slot 2's second range and pays 10 gold.
				random = Random.Range (0, 10000);
				if (random < 500) {
					pos = 0;
				} else if (random < 1000) {
                    pos = 1;
				} else if (random < 3000) {
					pos = 2;
				} else if (random < 3100) {
					pos = 3;
                } else if (random < 5000) {
                    pos = 4;
                } else if (random < 5100) {
                    pos = 5;
                } else if (random < 5500) {
                    pos = 6;
                } else if (random < 5550) {
                    pos = 7;
                } else if (random < 8000) {
                    pos = 2;
                } else if (random < 8500) {
                    pos = 1;
                } else {
                    pos = 4;
                }
			}
		} else {
            Toggle();
        }
    }

    public void Toggle() {
        bool isOpen = false;
        // The open state is read before CloseAll. panelManager exists only if Awake found a UI
        // Root object.
        if (noStarsTween.transform.localScale.x > 0) {
            isOpen = true;
        }
        if (panelManager) {
            panelManager.CloseAll();
        }

        if (isOpen) {
            noStarsTween.PlayReverse();
        } else {
            noStarsTween.PlayForward();
        }
    }

    public void Buy() {
        // 15 emeralds buy 50 stars, enough for ten spins. Without 15 emeralds, a timed ad is
        // requested instead.
        if(settings.emerald >= 15) {
            settings.emerald -= 15;
            settings.star += 50;
        }else {
            print("NotEnough");
            AndroidTool.single.TimerAD();
        }
    }

    // go back
    public void go_back_home() {
        if (!loading) {
            loading = true;
            StartCoroutine(launch_home());
        }
    }

    IEnumerator launch_home() {
        float time = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("level");
    }
}
