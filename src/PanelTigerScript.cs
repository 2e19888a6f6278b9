using UnityEngine;

	/// <summary>
	/// Simple popup opened and closed by its scale tween.
	/// </summary>
	public class PanelTigerScript : MonoBehaviour {
		public TweenScale tweenScale;
		// Use this for initialization
		void Awake () {
			
		}
		
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}
	
		public void Toggle()
		{
				tweenScale.Toggle();
		}
	}
