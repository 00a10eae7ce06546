/*
 * Removes the object 0.65 s after it starts, so each spawned explosion lasts only that long.
 */
using UnityEngine;

public class Kaboum : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 0.65f);
    }
}
