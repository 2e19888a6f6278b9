using UnityEngine;

/// <summary>
/// A tin can of a wool level. Knocked down (hit by a wool ball or by a fallen can, or tipped over)
/// it tells its level once; Active() arms it again when the level puts it back.
/// </summary>
public class TinCanScript : MonoBehaviour {

	public LevelWoolScript levelWoolscript;
	private bool down;

	void Update () {
		if(transform.up.y < 0.5f) // tipped over
			Knock_down();
	}

	void OnCollisionEnter(Collision collision){
		TinCanScript other = collision.gameObject.GetComponent<TinCanScript>();
		if(collision.gameObject.tag == "wool" || (other && other.down))
			Knock_down();
	}

	void Knock_down(){
		if(!down){
			down = true;
			levelWoolscript.Remove_tin();
		}
	}

	public void Active(){ // appelé par le level quand il remet la boîte en place
		down = false;
	}
}
