/*
 * Runs a bath mini-game where the player drags a soap tool or a water tool with the pointer,
 * leaving soap marks on surfaces or clearing objects with water. Soap marks come from a pool of
 * 100 hidden instances created in Awake, which current_touch activates one by one while a progress
 * bar shows how many are left. Update sends held input to current_touch and, on release, puts the
 * held tool back where it started. Escape fades out and loads the "level" scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class BathroomScript : MonoBehaviour {
	
	
	public GameObject prefab_soap;
	public Transform soap_3d, water_3d;
	public ParticleSystem water_particles;
	public WaterParticlesScript water_script;
	
	public ParticleSystem soapParticles;
	public ProgressBarScript progressBarScript;
	
	public ParticleSystem soapParticlesFinish;

	/// <summary>
	/// Pool of soap marks; pos_soap is the index of the next unused mark and also the count placed
	/// so far.
	/// </summary>
	GameObject[] all_soap;
	int pos_soap;

	/// <summary>
	/// Only one tool can be held at once: each pick-up check in current_touch is skipped while the
	/// other tool is held.
	/// </summary>
	bool soap_3d_follow, water_3d_follow;
	Vector3 save_soap_3d_pos, save_water_3d_pos;
	

	

	
	public AudioSource clip_shower;

	public FadingScript fadingScript;
	
	
	void Awake () {
		// Every instance is made here and hidden, so placing soap later only reuses objects and
		// never instantiates one.
		all_soap = new GameObject[100];
		for(int i=0; i<all_soap.Length; i++){
			all_soap[i] = (GameObject)Instantiate(prefab_soap);
			all_soap[i].SetActive(false);
		}

		save_soap_3d_pos = soap_3d.transform.position;
		save_water_3d_pos = water_3d.transform.position;
		progressBarScript.define_sprite("soap_icon");
	}
	
	void Start () {

		
	}
	
	public float timer_soap=0.1f;


	void Update () {
		if(Input.GetButton("Fire1") && can_touch){
			current_touch();
		}
		if(Input.GetKey(KeyCode.Escape)){
			return_house();
		}

		// Releasing the button drops whichever tool is held, stops its effects and returns it to
		// its saved start position.
		if(Input.GetButtonUp("Fire1")){
			if(soap_3d_follow){
				if(soapParticles.isPlaying){
					soapParticles.Stop();
				}
				soap_3d_follow = false;
				progressBarScript.gameObject.SetActive(false);
				soap_3d.transform.position = save_soap_3d_pos;
			}

			if(water_3d_follow){
				clip_shower.Stop();
				water_3d_follow = false;
				if(water_particles.isPlaying){
					water_particles.Stop();
				}
				water_3d.position = save_water_3d_pos;
			}
		}

	}

	/// <summary>
	/// Hides every placed mark and restarts the pool index, which makes the full soap supply
	/// available again.
	/// </summary>
	public void reset () {
		for(int i=0; i<all_soap.Length; i++){
			all_soap[i].SetActive(false);
		}
		pos_soap = 0;
	}
	
	bool can_touch=true;
	
	void current_touch () {

		Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		
		
		// The pos_soap bound keeps the pool index in range; once all 100 marks are used, this
		// branch never runs again.
		if (Physics.Raycast (myRay, out hit, 200, 512) && pos_soap < all_soap.Length) {
			if(soap_3d_follow){
				if(!soapParticles.isPlaying){
					soapParticles.Play();
				}
				// Blocks further touches until wait_for_touch has waited timer_soap seconds, so
				// holding the button places at most one mark per interval.
				can_touch=false;
				StartCoroutine(wait_for_touch());
				all_soap[pos_soap].SetActive(true);
				all_soap[pos_soap].transform.position = hit.point;
				// Parenting to the hit object makes the mark move with that surface.
				all_soap[pos_soap].transform.parent = hit.transform;
				pos_soap++;
				// Fraction of soap left, for example 90 marks placed gives (100-90)/100 = 0.1,
				// which also meets the task threshold below.
				progressBarScript.value = (all_soap.Length-pos_soap)/(all_soap.Length*1f);

				if(progressBarScript.value <= 0.1f){
					TaskScript.valid_task(TaskScript.list_task.use_all_soap);
				}

				// True when pos_soap reaches 99, one step before the pool runs out.
				if((pos_soap+1) == all_soap.Length){
					soapParticlesFinish.Play();
					StartCoroutine(stop_finish_particles());
				}
			}else{
				if(soapParticles.isPlaying){
					soapParticles.Stop();
				}
			}
		}
		if(water_3d_follow){
			if (Physics.Raycast (myRay, out hit, 200, 32768)) {
				water_script.count++;
				// Each object hit by the water ray is hidden and counted once on the water script.
				hit.transform.gameObject.SetActive(false);
			}
		}
		if(!water_3d_follow){
			if (Physics.Raycast (myRay, out hit, 200, 65536)) {
				soap_3d_follow = true;
				progressBarScript.gameObject.SetActive(true);
			}
		}
		if(!soap_3d_follow){

			if (Physics.Raycast (myRay, out hit, 200, 131072)) {
				if(!clip_shower.isPlaying){
					clip_shower.Play();
				}
				water_3d_follow = true;
			}
		}

		// The held tool follows the point where the ray meets this layer; water particles sit at a
		// fixed offset from that point.
		if (Physics.Raycast (myRay, out hit, 200, 256)) {
			if(soap_3d_follow){
				soap_3d.position = hit.point;
			}
			if(water_3d_follow){
				water_3d.position = hit.point;
				if(!water_particles.isPlaying){
					water_particles.Play();
				}
				Vector3 add_pos = new Vector3(-0.127f, -0.12f, 0.457f);
				water_particles.transform.position = hit.point + add_pos;
			}
		}
	}
	
	IEnumerator stop_finish_particles() {
		yield return new WaitForSeconds(0.8f);
		soapParticlesFinish.Stop();
	}
	
	IEnumerator wait_for_touch () {
		yield return new WaitForSeconds(timer_soap);
		can_touch = true;
	}

	
	bool loadGame;
	
	public void return_house(){
		// loadGame makes sure only one fade and scene load starts, even though Escape is read
		// every frame.
		if(!loadGame){
			StartCoroutine(return_house_cour());
		}
	}
	
	IEnumerator return_house_cour(){
		
		loadGame = true;
		
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		SceneManager.LoadScene("level");
		
	}
}
