/*
 * Exposes a gold sprite field and two public methods with empty bodies, so calling them has no
 * effect.
 */
using UnityEngine;

public class PanelGoldScript : MonoBehaviour {

	public GameObject gold_sprite;


	public void disable_gold_sprite()
	{

	}

	public void enable_gold_sprite()
	{

	}
}
