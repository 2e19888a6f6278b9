/*
 * Loading screen that starts AndroidTool in Awake and, 0.4 s later, passes it three menu objects;
 * its buttons forward to AndroidTool or load the level scene.
 */
using UnityEngine;

public class LoadingScreenScript : MonoBehaviour {

	public GameObject kefuobj;
	public GameObject moregameobj;
	public GameObject priobj;

	// Use this for initialization
	void Awake () {
		AndroidTool.single.IniVersion();
		this.Invoke("UpdateVersion", 0.4f);
	}

	public void UpdateVersion()
	{
		AndroidTool.single.UpdateVersion(this.kefuobj, this.moregameobj, this.priobj);
	}
	
	public void Play () {
		Application.LoadLevel("level");
	}

	public void Moregame()
	{
		AndroidTool.single.MoreGame();
	}

	public void KeFu()
	{
		AndroidTool.single.ContactSupport();
	}

	public void Privacy()
	{
		AndroidTool.single.PrivacyAgreement();
	}
}
