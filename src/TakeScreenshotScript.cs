/*
 * Defines a MonoBehaviour whose Start, Update and button_touch have empty bodies, so it changes
 * nothing.
 */
using UnityEngine;

public class TakeScreenshotScript : MonoBehaviour {

	void Start() 
	{
	}

	void Update () {
	}

	public void button_touch() {
	}
}
