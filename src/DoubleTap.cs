/*
 * Gives this object's material a random color when an EasyTouch double tap picks it, subscribing
 * on enable and unsubscribing on disable or destroy.
 */
using UnityEngine;

public class DoubleTap : MonoBehaviour {

	void OnEnable(){
		EasyTouch.On_DoubleTap +=new EasyTouch.DoubleTapHandler(On_DoubleTap);
	}


	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_DoubleTap -= On_DoubleTap;

	}

	void On_DoubleTap(Gesture gesture){
		if (gesture.pickObject == gameObject ){
			// Simple change color
			gameObject.GetComponent<Renderer>().material.color = new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f));
		}
		
	}
}
