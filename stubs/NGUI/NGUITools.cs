// Stands in for the NGUI interface kit's helpers (NGUITools, EventDelegate), written from what the
// game calls.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public static class NGUITools
{
	/// <summary>Switches an object on or off. Switching on an object none of whose children is on
	/// switches all its children on too, as NGUI does.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (!go) return;
		go.SetActive(state);
		if (state) ActivateChildren(go.transform);
	}

	static void ActivateChildren(Transform t)
	{
		foreach (Transform c in t) if (c.gameObject.activeSelf) return;
		foreach (Transform c in t) { c.gameObject.SetActive(true); ActivateChildren(c); }
	}

	public static void DestroyImmediate(Object obj) { if (obj) Object.DestroyImmediate(obj); }

	/// <summary>The enabled camera on that layer (interface cameras sit on the layer they draw), else the main camera.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera c in Object.FindObjectsOfType<Camera>())
			if (c.enabled && c.gameObject.layer == layer) return c;
		return Camera.main;
	}
}

/// <summary>A callback, or a method by name on a target behaviour, as wired in the inspector.</summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	Callback callback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public void Execute()
	{
		if (callback != null) { callback(); return; }
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		try { m?.Invoke(target, null); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list != null) foreach (EventDelegate d in list.ToArray()) d?.Execute();
	}
}
