/*
 * On the first Update, adds a TriangleExplosion and runs its SplitMesh coroutine on this object.
 */
using UnityEngine;

public class fracture : MonoBehaviour
{
    bool explose = true;

    private void Update()
    {
        if (explose)
        {
            gameObject.AddComponent<TriangleExplosion>();
            StartCoroutine(gameObject.GetComponent<TriangleExplosion>().SplitMesh(true));

            // Cleared so later frames add no second component and do not restart the split.
            explose = false;
        }
    }
}
