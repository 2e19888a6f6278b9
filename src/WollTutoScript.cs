/*
 * Component with empty Start and Update that does nothing at runtime.
 */
using UnityEngine;

public class WollTutoScript : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
