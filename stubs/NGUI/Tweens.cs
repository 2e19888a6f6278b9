// Stands in for the NGUI interface kit's tweens (UITweener, TweenScale, TweenPosition, TweenRotation,
// TweenAlpha, TweenColor, TweenTransform), written from what the game calls: an enabled tween moves
// its factor from 0 to 1 (or back) over duration on Update, applies the value, then disables itself
// and fires onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor, direction = 1f;

	void Update()
	{
		float dt = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		factor = Mathf.Clamp01(duration > 0f ? factor + direction * dt / duration : (direction > 0f ? 1f : 0f));
		Sample(factor);
		if (direction > 0f ? factor >= 1f : factor <= 0f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void PlayForward() { direction = 1f; enabled = true; }
	public void PlayReverse() { direction = -1f; enabled = true; }
	/// <summary>Plays back toward the start when under way or done, else forward.</summary>
	public void Toggle() { direction = factor > 0f ? -1f : 1f; enabled = true; }
	/// <summary>Puts the factor at the start of the current direction and applies it.</summary>
	public void ResetToBeginning() { factor = direction < 0f ? 1f : 0f; Sample(factor); }

	protected abstract void Sample(float f);
	/// <summary>Exactly a at 0 and b at 1.</summary>
	protected static T At<T>(T a, T b, float f, Func<T, T, float, T> lerp) { return f <= 0f ? a : f >= 1f ? b : lerp(a, b, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = At(from, to, f, Vector3.Lerp); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = At(from, to, f, Vector3.Lerp); }
}

/// <summary>Euler angles from/to, lerped per axis.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(At(from, to, f, Vector3.Lerp)); }
}

/// <summary>The alpha of the widget on the object (its own value when there is none, as on a panel).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	float mAlpha = 1f;

	public float value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : mAlpha; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; mAlpha = value; }
	}
	protected override void Sample(float f) { value = At(from, to, f, Mathf.LerpUnclamped); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void Sample(float f)
	{
		Color c = At(from, to, f, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = c;
	}
}

/// <summary>World position and rotation, and local scale, from one transform to another; with no
/// `from`, from where the object stood when first sampled.</summary>
public class TweenTransform : UITweener
{
	public Transform from, to;
	bool cached;
	Vector3 startPos, startScale;
	Quaternion startRot;

	protected override void Sample(float f)
	{
		if (to == null) return;
		if (from == null && !cached) { cached = true; startPos = transform.position; startRot = transform.rotation; startScale = transform.localScale; }
		Vector3 p = from != null ? from.position : startPos, s = from != null ? from.localScale : startScale;
		Quaternion r = from != null ? from.rotation : startRot;
		transform.position = At(p, to.position, f, Vector3.Lerp);
		transform.rotation = At(r, to.rotation, f, Quaternion.Slerp);
		transform.localScale = At(s, to.localScale, f, Vector3.Lerp);
	}
}
