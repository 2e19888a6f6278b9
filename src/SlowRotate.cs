using UnityEngine;

public class SlowRotate : MonoBehaviour {
	public float rotateSpeed;

	// Use this for initialization
	void Start () {
		// Each instance spins at a random rate between -60 and 60 degrees per second around z.
		rotateSpeed = Random.Range(-60.0f, 60.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	    transform.Rotate( new Vector3(0.0f,0.0f,rotateSpeed)*Time.deltaTime);
	}
}
