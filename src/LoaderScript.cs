/*
 * Shows loader while this component is disabled and hides it otherwise.
 */
using UnityEngine;

public class LoaderScript : MonoBehaviour {

	public GameObject loader;

	void OnDisable()
	{
		loader.SetActive(true);
	}

	void OnEnable()
	{
		loader.SetActive(false);
	}
}
