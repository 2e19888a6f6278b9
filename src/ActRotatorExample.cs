using UnityEngine;

/* ActRotatorExample - attach this object to anything. The object will continuously rotate around its Y axis. */
public class ActRotatorExample : MonoBehaviour
{
    // How quickly to rotate (degree per second)
    [Range(1.0f, 100.0f)]
    public float speed = 5.0f;

    /// <summary>
    /// Scaling by deltaTime keeps speed in degrees per second. At 5 and 60 fps, each frame turns
    /// about 0.083 degrees.
    /// </summary>
    void Update()
    {
        // rotate around Y axis
        this.transform.Rotate(0.0f, ((this.speed)*(Time.deltaTime)), 0.0f); // rotation is frame independent
    }
}
