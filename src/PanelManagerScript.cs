/*
 * Closes every registered panel whose x scale is above zero by reversing its scale tween, skipping
 * null entries.
 */
using UnityEngine;

public class PanelManagerScript : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
	
	}

	public void CloseAll()
	{
		foreach(TweenScale allT in allTween)
		{
			if(allT && allT.transform.localScale.x > 0f)
			{
				allT.PlayReverse();
			}
		}
	}

	public TweenScale[] allTween;
}
