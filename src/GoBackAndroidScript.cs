/*
 * Keeps one instance across scene loads: the first survives, later copies are destroyed at once.
 */
using UnityEngine;

public class GoBackAndroidScript : MonoBehaviour {


	static bool exist;

	void Awake()
	{
		
		if (!exist) {
			exist = true;
			DontDestroyOnLoad (gameObject);
		} else {
			DestroyImmediate (gameObject);
		}
	}


	void OnLevelWasLoaded(int level){
	}

	void Start () {
	}
	
	void Update () {
	
	}
}
