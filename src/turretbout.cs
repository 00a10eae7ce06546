/*
 * Shoots at the target when it is under 11 units away and less than 1 unit above the turret. A
 * charge timer grows while in range, and a shot fires once it passes 1.6 seconds and a raycast
 * first hits a Player-tagged collider.
 */
using UnityEngine;

public class turretbout : MonoBehaviour
{
    public Transform target;
    float distance;
    float chargerAttack;

    [SerializeField]
    private GameObject bullet;
    [SerializeField]
    private LayerMask Turret;

    AudioSource AudioS;
    [SerializeField]
    private AudioClip sndTir;

    // Start is called before the first frame update
    void Start()
    {
        AudioS = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector2.Distance(transform.position, target.transform.position);

        if (target.position.y - 1f < transform.position.y && distance < 11)
        {
            chargerAttack += Time.deltaTime;
            Vector2 Direction = target.transform.position - transform.position;
            // The ray tests only layers in the Turret mask and reaches 10 units, so a target 10 to
            // 11 units away is not hit by it.
            RaycastHit2D Ligne = Physics2D.Raycast(transform.position, Direction, 10, Turret);

            if (Ligne.collider != null)
            {
                if (Ligne.collider.CompareTag("Player") && chargerAttack > 1.6f)
                {
                    // Dividing by distance gives a unit vector, so bullets start at 4.6 units per
                    // second at any range; an offset of (6, 8) at distance 10 becomes (0.6, 0.8).
                    Direction = (target.transform.position - transform.position) / distance;
                    GameObject boulette = Instantiate(bullet, transform.position, Quaternion.identity);
                    AudioS.PlayOneShot(sndTir);
                    boulette.GetComponent<Rigidbody2D>().velocity = Direction * 4.6f;
                    chargerAttack = 0f;
                }
            }
        }
    }
}
