using UnityEngine;

public class turret : MonoBehaviour
{
    public Transform target;
    float distance;
    float chargerAttack;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Aims only while the target is less than one unit above the turret.
        if (target.position.y - 1f < transform.position.y)
        {
            // Casting to Vector2 drops z before the look rotation is built.
            Quaternion LookVect = Quaternion.LookRotation((Vector2)(target.position - transform.position));
            // Lerp with 5 * deltaTime eases toward the target instead of snapping to it.
            transform.rotation = Quaternion.Lerp(transform.rotation, LookVect, 5f * Time.deltaTime);

            distance = Vector2.Distance(transform.position, target.transform.position);
        }
    }
}
