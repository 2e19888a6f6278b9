using UnityEngine;

/// <summary>
/// Script needed to render the camera's depth texture
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class TCP2_CameraDepth : MonoBehaviour
{
	public bool RenderDepth = true;

	void OnEnable ()
	{
		SetCameraDepth();
	}

	/// <summary>
	/// Reapplies when the inspector changes so the toggle takes effect in the editor.
	/// </summary>
	void OnValidate ()
	{
		SetCameraDepth();
	}

	void SetCameraDepth()
	{
		Camera cam = GetComponent<Camera>();

		// Changes only the Depth flag and keeps any other depth texture modes.
		if(RenderDepth)
			cam.depthTextureMode |= DepthTextureMode.Depth;
		else
			cam.depthTextureMode &= ~DepthTextureMode.Depth;
	}
}
