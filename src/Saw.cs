using UnityEngine;

public class Saw : MonoBehaviour
{
    private void FixedUpdate()
    {
        // Turns 400 degrees per second about the local x axis, independent of frame rate because
        // it runs in FixedUpdate.
        transform.Rotate(Vector2.right * Time.fixedDeltaTime * 400);
    }
}
