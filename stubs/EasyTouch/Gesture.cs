// Stand-in for EasyTouch's Gesture: what a gesture event hands its handlers, here the object under
// the pointer.
using UnityEngine;

public class Gesture
{
	public GameObject pickObject;
}
