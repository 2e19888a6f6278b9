using UnityEngine;
using System.Collections;

public class HighFiveScript : MonoBehaviour {
	public Animator kitten_animator;
	public ParticleSystem particles;
	public ParticleSystem particles_clap;

	public GameObject prefab_gold;
	public KittenControllerScript kitten_script;
	GameObject bag_of_gold;
	ParticleSystem hearth_full;
	/// <summary>
	/// hearth_full stays null if no object with that name exists.
	/// </summary>
	void Awake()
	{
		if(GameObject.Find("hearth_full_particles"))
		{
			hearth_full = GameObject.Find("hearth_full_particles").GetComponent<ParticleSystem>();
		}
	}

	// Use this for initialization
	void Start (){
	
	}
	
	// Update is called once per frame
	void Update () {
		// Clearing high_five after a hit stops repeat rewards until the animator sets it again.
		if( kitten_animator.GetBool("high_five") && kitten_animator.GetBool("master_on") )
		{
			if(!particles.isPlaying)
				particles.Play();
			if( Input.GetButtonDown("Fire1") )
			{
				RaycastHit hit;
				Ray touch_screen = Camera.main.ScreenPointToRay(Input.mousePosition);	
				// Only taps on layer 21 that are not over the interface count.
				if(Physics.Raycast(touch_screen, out hit, 200, 1<<21 ) )
				{
					if(!CameraInterfaceScript.raycast_touch_interface() )
					{
						if(hearth_full)
							hearth_full.Play();
						kitten_script.kitten_high_five();
						kitten_animator.SetBool("high_five" , false);
						kitten_animator.CrossFade("surprise",0.3f);
						// A new bag each time: collected coins are hidden and parked, so a bag pays once.
						bag_of_gold =(GameObject) Instantiate(prefab_gold);
						bag_of_gold.SetActive(true);
						this.gameObject.GetComponent<AudioSource>().Play();
						particles.Stop();
						particles_clap.Play();
						StartCoroutine("stop_clap_particles");
					}
				}
			}
		}
	}

	public void stop_high_five()
	{
		particles_clap.Stop();
	}

	IEnumerator stop_clap_particles()
	{
		yield return new WaitForSeconds(0.5f);
		particles_clap.Stop();
	}
}
