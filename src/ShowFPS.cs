/*
 * Writes an averaged frame rate into the attached GUIText every updateInterval seconds while
 * enable is true. If Start finds no GUIText, the component disables itself.
 */
using UnityEngine;

[System.Serializable]
public class ShowFPS : MonoBehaviour
{
	public float updateInterval;
	public bool showDelta;
	public bool enable;
	private float accum;
	private int frames;
	private float timeleft;
	
	public ShowFPS()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		if( !GetComponent<GUIText>() )
		{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		if( enable == true )
		{
			timeleft -= Time.deltaTime;
			// Each frame adds timeScale/deltaTime: at timeScale 1 and 20 ms frames it adds 50, and
			// the text shows the mean of these values over the interval.
			accum += Time.timeScale/Time.deltaTime;
			++frames;
			if( timeleft <= 0.0f )
			{
				if( showDelta == true )
				{
				GetComponent<GUIText>().text = "" + (accum/frames).ToString("f2") + " delta :" + Time.deltaTime.ToString()+
					" deltaSM :" + Time.smoothDeltaTime.ToString();
				}
				if( showDelta == false )
				{
				GetComponent<GUIText>().text = "" + (accum/frames).ToString("f0");
				}
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
