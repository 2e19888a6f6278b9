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

	/// <summary>Picks the colour at that point of the picker (0..1 each way), as a touch on it does.</summary>
	public void Select(Vector2 v) { value = Sample(Mathf.Clamp01(v.x), Mathf.Clamp01(v.y)); }

	/// <summary>NGUI's palette: hue along x (its red, green and blue curves, linear here), dark below y = 0.5, toward white above.</summary>
	public static Color Sample(float x, float y)
	{
		Vector3 c = new Vector3(Curve(x, 0f, 1f, 1f / 7f, 1f, 2f / 7f, 0f, 4f / 7f, 0f, 5f / 7f, 1f, 1f, 0.5f), Curve(x, 0f, 0f, 1f / 7f, 1f, 3f / 7f, 1f, 4f / 7f, 0f, 1f, 0f), Curve(x, 0f, 0f, 3f / 7f, 0f, 4f / 7f, 1f, 6f / 7f, 1f, 1f, 0.5f));
		c = y < 0.5f ? c * (y * 2f) : Vector3.Lerp(c, Vector3.one, y * 2f - 1f);
		return new Color(c.x, c.y, c.z, 1f);
	}

	static float Curve(float x, params float[] k)
	{
		for (int i = 2; i < k.Length; i += 2)
			if (x <= k[i]) return Mathf.Lerp(k[i - 1], k[i + 1], (x - k[i - 2]) / (k[i] - k[i - 2]));
		return k[k.Length - 1];
	}
}

public class UIButton : UIWidgetContainer
{
	/// <summary>What the button does when clicked, as wired in the inspector; a disabled button does nothing.</summary>
	public List<EventDelegate> onClick = new List<EventDelegate>();
	void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIRoot : MonoBehaviour { }

/// <summary>Sits on the interface camera; the pointer and what it last hit on the interface layer.</summary>
public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
	public static Vector3 lastWorldPosition;
	public static Vector2 lastEventPosition { get { return Input.mousePosition; } }
	static GameObject pressed;
	static int handled = -1;

	/// <summary>A touch (Fire1) pressed and released on the same interface collider sends it OnClick,
	/// once a frame however many cameras carry a UICamera.</summary>
	void Update()
	{
		if (handled == Time.frameCount) return;
		handled = Time.frameCount;
		if (Input.GetButtonDown("Fire1")) pressed = Raycast(Input.mousePosition) ? lastHit.collider.gameObject : null;
		if (Input.GetButtonUp("Fire1") && pressed != null && Raycast(Input.mousePosition) && lastHit.collider.gameObject == pressed)
			pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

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
