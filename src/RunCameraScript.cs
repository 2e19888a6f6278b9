/*
 * Moves the camera forward at a speed the ground pieces keep raising. Every half second it checks
 * whether the camera has passed the next piece boundary. When it has, it moves the next of four
 * ground slots two pieces ahead and refills that slot's obstacles.
 */
using System.Collections;
using UnityEngine;

public class RunCameraScript : MonoBehaviour {
	public float speed = 10;
	public GameObject[] list_ground;
	public RunGroundScript[] list_script;
	public int item_size = 200;
	
	private int pos = 0;
	private int pos_element = 1;
	private Transform myTransform;
	
	void Awake()
	{
		myTransform = transform;
	}
	
	void Start () 
	{	
		Screen.sleepTimeout = -1;
		StartCoroutine(check_pos());	
	}
	
	void Update () 
	{
		myTransform.position += Vector3.forward * speed * Time.deltaTime;
	}
	
	public void reset()
	{
		transform.position = new Vector3(0,3.6f,53.5f);
	}
	
	IEnumerator check_pos()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			if (myTransform.position.z > pos_element*item_size)
			{
				// Example with item_size 200: once z passes 200, slot 0 moves to z 600 (1 + 2
				// pieces), and the next check waits for z 400.
				list_ground[pos].transform.position = new Vector3(0,-2,item_size*(pos_element + 2));
				list_script[pos].change_pos_cube();
				pos_element++;
				pos++;
				if (pos > 3)
				{
					pos = 0;
				}
			}
		}
	}
}
