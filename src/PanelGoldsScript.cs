/*
 * Sells gold for emerald in five fixed bundles and opens or closes the shop through a scale tween.
 * Each buy checks the emerald balance, then deducts emerald, adds gold and plays a sound. When
 * emerald is short, it shows VedioPanel instead.
 */
using UnityEngine;

public class PanelGoldsScript : MonoBehaviour {

	public GameObject VedioPanel;

	void Awake(){
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		tweenScale = GetComponent<TweenScale>();
		// panelManager stays null when the scene has no UI Root, and Toggle_panel checks for that.
		if(GameObject.Find("UI Root"))
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
	}

	void Start () {
	
	}

	public void Toggle_panel(){
		// The open state is read before CloseAll so the decision reflects the panel as it was; a
		// nonzero x scale counts as open.
		bool open = false;
		if(tweenScale.transform.localScale.x > 0f)
			open = true;
		if(panelManager)
			panelManager.CloseAll();
		if(open){
			tweenScale.PlayReverse();
			return;
		}
		tweenScale.PlayForward();
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Larger bundles give a better rate: 15 emerald buy about 33 gold each, while 300 emerald buy
	/// about 47 each.
	/// </summary>
	public void buy_500()
	{
		if(settings.emerald >= 15){
			settings.emerald -= 15;
			settings.gold += 500;
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, 0.5f);
		}
		else{
			print("NotEnough");
			VedioPanel.SetActive(true);
		}
		
	}

	public void buy_1400()
	{
		if(settings.emerald >= 30){
			settings.emerald -= 30;
			settings.gold += 1400;
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, 0.5f);
		}
		else{
			print("NotEnough");
			VedioPanel.SetActive(true);
		}
	}

	public void buy_2500()
	{
		if(settings.emerald >= 60){
			settings.emerald -= 60;
			settings.gold += 2500;
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, 0.5f);
		}
		else{
			print("NotEnough");
			VedioPanel.SetActive(true);
		}
	}

	public void buy_6500()
	{
		if(settings.emerald >= 150){
			settings.emerald -= 150;
			settings.gold += 6500;
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, 0.5f);
		}
		else{
			print("NotEnough");
			VedioPanel.SetActive(true);
		}
	}

	public void buy_14000()
	{
		if(settings.emerald >= 300){
			settings.emerald -= 300;
			settings.gold += 14000;
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, 0.5f);
		}
		else{
			print("NotEnough");
			VedioPanel.SetActive(true);
		}
	}

	private PanelManagerScript panelManager;
	public AudioClip clip;
	TweenScale tweenScale;
	GameSettingsScript settings;
}
