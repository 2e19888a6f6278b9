/*
 * Holds joystick data, and Axis2Angle returns the axis angle from +y toward +x, in degrees by
 * default.
 */
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
	public Vector2 joystickValue;
	public EasyJoystick joystick;
    public float Axis2Angle(bool inDegree=true)
    {
        float _agl = Mathf.Atan2(joystickAxis.x, joystickAxis.y);
        return (inDegree) ? _agl * Mathf.Rad2Deg : _agl;
    }
}
