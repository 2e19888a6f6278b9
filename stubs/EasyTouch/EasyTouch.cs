// Stand-in for EasyTouch's EasyTouch: the double-tap event. The first subscription creates an object
// "EasyTouch" kept across scenes whose EasyTouch watches Fire1; a second press within 0.3 s raises
// On_DoubleTap with the object under the pointer (a ray from the main camera).
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public delegate void DoubleTapHandler(Gesture gesture);

	const float DoubleTapTime = 0.3f;
	static DoubleTapHandler doubleTap;
	static EasyTouch instance;
	float lastTap = float.NegativeInfinity;

	public static event DoubleTapHandler On_DoubleTap
	{
		add
		{
			doubleTap += value;
			if (!instance)
			{
				GameObject go = new GameObject("EasyTouch");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<EasyTouch>();
			}
		}
		remove { doubleTap -= value; }
	}

	void Update()
	{
		if (!Input.GetButtonDown("Fire1")) return;
		float now = Time.realtimeSinceStartup;
		if (now - lastTap > DoubleTapTime) { lastTap = now; return; }
		lastTap = float.NegativeInfinity;
		Gesture gesture = new Gesture { pickObject = Pick() };
		if (doubleTap != null) doubleTap(gesture);
	}

	static GameObject Pick()
	{
		Camera cam = Camera.main;
		RaycastHit hit;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) return hit.collider.gameObject;
		return null;
	}
}
