/*
 * Tilts this object from its starting rotation toward the last UI event position, easing each
 * frame so it pans gently with the pointer.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Pan With Mouse")]
public class PanWithMouse : MonoBehaviour
{
	public Vector2 degrees = new Vector2(5f, 3f);
	public float range = 1f;

	Transform mTrans;
	Quaternion mStart;
	Vector2 mRot = Vector2.zero;

	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}

	void Update ()
	{
		float delta = RealTime.deltaTime;
		Vector3 pos = UICamera.lastEventPosition;

		float halfWidth = Screen.width * 0.5f;
		float halfHeight = Screen.height * 0.5f;

		// range is floored at 0.1 to avoid dividing by zero; with range 0.5, a pointer halfway to
		// the screen edge already clamps to 1.
		if (range < 0.1f) range = 0.1f;
		float rangeX = Mathf.Clamp((pos.x - halfWidth) / halfWidth / range, -1f, 1f);
		float rangeY = Mathf.Clamp((pos.y - halfHeight) / halfHeight / range, -1f, 1f);

		mRot = Vector2.Lerp(mRot, new Vector2(rangeX, rangeY), delta * 5f);
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
	}
}
