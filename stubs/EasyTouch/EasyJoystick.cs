// Stand-in for EasyTouch's EasyJoystick: the on-screen joystick component, only referenced as the type
// of MovingJoystick.joystick.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
}
