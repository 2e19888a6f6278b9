using UnityEngine;
	
public class Debugscript : MonoBehaviour {
	public UILabel debuglabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Replaces the label text with the given purchase message.
	/// </summary>
	public void debug_purchase(string str){
		debuglabel.text = str;
	}
}
