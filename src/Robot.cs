using UnityEngine;

public class Robot : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A random offset stops robots sharing the same Animator from moving in step.
        GetComponent<Animator>().SetFloat("Offset", Random.Range(0, 1f));
    }
}
