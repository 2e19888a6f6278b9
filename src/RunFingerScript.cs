/*
 * Turns a press, drag and release over layer 8 into one swipe command for the kitten: up jumps,
 * down crouches, and sideways changes lane. Positions are world hit points on that layer. A swipe
 * fires on release, or as soon as the drag reaches 0.4 units, provided it has moved at least 0.03.
 */
using UnityEngine;

public class RunFingerScript : MonoBehaviour {
	public RunKittenScript kitten;
	
	private Vector2 start_position;
	private Vector2 current_position;
	
	private bool ready;
	private bool new_touch;
	private bool minimum_size;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if (Input.GetButtonDown("Fire1"))
		{
			start_touch();
			new_touch = true;
		}
		
		if (Input.GetButtonUp("Fire1") || ready)
		{
			if (new_touch && minimum_size)
			{
				// Flags and positions are cleared before dispatch, so a drag that passed 0.4 fires
				// once rather than every frame until release.
				ready = false;
				new_touch = false;
				minimum_size = false;
				Vector3 move = current_position - start_position;
				
				start_position = Vector2.zero;
				current_position = Vector2.zero;
			
				// A vertical swipe needs horizontal drift within 0.3: move (0.1, 0.6) jumps, (0.6,
				// 0.1) goes right, and a diagonal such as (0.5, 0.5) matches no branch and is
				// dropped.
				if (move.y > 0 && move.x >= -0.3f && move.x <= 0.3f && move.y >= move.x)
				{
					kitten.jump();
				}
				else if (move.y < 0 && move.x >= -0.3f && move.x <= 0.3f && move.y <= move.x)
				{
					kitten.down();	
				}
				else if (move.x > 0 && move.y >= -0.3f && move.y <= 0.3f)
				{
					kitten.go_right();
				}
				else if (move.x < 0 && move.y >= -0.3f && move.y <= 0.3f)
				{
					kitten.go_left();	
				}
			}
		}
		
		// start_position stays zero when the first ray missed layer 8, and then no tracking
		// happens; nor does it once the finger is lifted.
		if (start_position != Vector2.zero && Input.GetButton("Fire1"))
		{
			current_touch();
		}
	}
	
	void start_touch()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 200, 256))
		{		
			start_position = hit.point;
		}
	}
	
	void current_touch()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 200, 256))
		{
			current_position = hit.point;
			Vector3 drag = current_position - start_position;
			if (drag.magnitude >= 0.4f)
			{
				ready = true;
			}
			
			if (drag.magnitude >= 0.03f)
			{
				minimum_size = true;
			}	
		}
	}
}
