// Stands in for the NGUI interface kit's widgets and input (UIWidget, UILabel, UISprite, UITexture,
// UIProgressBar, UISlider, UIPopupList, UIButton, UIRoot, UIColorPicker, UICamera, InvBaseItem),
// written from what the game calls: widgets keep their values, nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";

	/// <summary>No layout here: the link of the label's text ([url=...]), wherever the point is.</summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		Match m = Regex.Match(text ?? "", @"\[url=([^\]]*)\]");
		return m.Success ? m.Groups[1].Value : null;
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	float fill = 1f;
	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public void MakePixelPerfect() { if (mainTexture != null) { width = mainTexture.width; height = mainTexture.height; } }
}

public class UIProgressBar : UIWidgetContainer
{
	/// <summary>The bar whose onChange is firing.</summary>
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			UIProgressBar before = current;
			current = this;
			try { EventDelegate.Execute(onChange); } finally { current = before; }
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIPopupList : UIWidgetContainer
{
	/// <summary>The list whose onChange is firing.</summary>
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;

	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			UIPopupList before = current;
			current = this;
			try { EventDelegate.Execute(onChange); } finally { current = before; }
		}
	}

	public void Clear() { items.Clear(); }
}

public class UIColorPicker : MonoBehaviour
{
	/// <summary>The picker whose onChange is firing.</summary>
	public static UIColorPicker current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	Color mValue = Color.white;

	public Color value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			UIColorPicker before = current;
			current = this;
			try { EventDelegate.Execute(onChange); } finally { current = before; }
		}
	}
}

public class UIButton : UIWidgetContainer { }

public class UIRoot : MonoBehaviour { }

/// <summary>Sits on the interface camera; the pointer and what it last hit on the interface layer.</summary>
public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
	public static Vector3 lastWorldPosition;
	public static Vector2 lastEventPosition { get { return Input.mousePosition; } }

	/// <summary>True when a collider on the interface layer (5, "UI") is under the screen point, as seen
	/// by an enabled camera carrying a UICamera (deepest camera first); sets lastHit.</summary>
	public static bool Raycast(Vector3 inPos)
	{
		foreach (Camera cam in FindObjectsOfType<UICamera>().Select(u => u.GetComponent<Camera>())
			.Where(c => c != null && c.enabled).OrderByDescending(c => c.depth))
		{
			if (Physics.Raycast(cam.ScreenPointToRay(inPos), out RaycastHit hit, float.PositiveInfinity, 1 << 5))
			{
				lastHit = hit;
				lastWorldPosition = hit.point;
				return true;
			}
		}
		return false;
	}
}

public class InvBaseItem
{
	public enum Slot { None }
}
