/*
 * Turns a UI window about its Y axis according to where it sits horizontally on screen. OnDisable
 * puts the rotation back to identity.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Window Auto-Yaw")]
public class WindowAutoYaw : MonoBehaviour
{
	public float yawAmount = 20f;

	public int updateOrder;

	public Camera uiCamera;

	private Transform mTrans;

	private void OnDisable()
	{
		mTrans.localRotation = Quaternion.identity;
	}

	private void OnEnable()
	{
		if (uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
		}
		mTrans = base.transform;
	}

	private void Update()
	{
		if (uiCamera != null)
		{
			Vector3 viewPos = uiCamera.WorldToViewportPoint(mTrans.position);
			// Viewport x runs from 0 to 1 and is mapped to -1 to 1. With yawAmount 20, the window
			// turns -20° at the left edge, 0 at the centre and 20° at the right edge.
			mTrans.localRotation = Quaternion.Euler(0f, (viewPos.x * 2f - 1f) * yawAmount, 0f);
		}
	}
}
