using UnityEngine;

public class Saw : MonoBehaviour
{
    private void FixedUpdate()
    {
        // Turns 400 degrees per second in the screen plane, independent of frame rate because
        // it runs in FixedUpdate.
        transform.Rotate(Vector3.forward * Time.fixedDeltaTime * 400);
    }
}
