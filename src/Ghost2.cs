/*
 * Drives a ghost enemy that patrols, turns toward and chases the player, strikes at range and on
 * contact, and loses hp to tagged hazards and player attacks. Update moves it each frame using
 * raycasts and its distance to the object tagged Player, while the trigger and collision callbacks
 * apply damage and knockback. AttackReady is shared state: Start's Pause coroutine sets it after
 * 0.7 s, the hurt and strike coroutines clear it for a while, and chasing, wandering and striking
 * all require it. Once hp is zero or below, Update spawns the explosion prefab and removes the
 * ghost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ghost2 : MonoBehaviour
{
    [SerializeField]
    GameObject target;
    public float hp;
    Rigidbody2D rb;
    float distance;
    float distanceX;
    [SerializeField]
    float speed;
    /// <summary>
    /// sens is the facing direction, 1 for right and -1 for left. It flips the sprite through the x
    /// scale and signs every horizontal move and the strike ray.
    /// </summary>
    int sens = 1;
    Animator Anim;
    [SerializeField]
    bool PlayerOnAttackJump;
    bool AttackReady;
    [SerializeField]
    AudioClip sndApparition;
    AudioSource AudioS;
    [SerializeField]
    GameObject boum;
    [SerializeField]
    GameObject splash;
    [SerializeField]
    float HitDistance;
    [SerializeField]
    LayerMask OnlyPlayer;
    [SerializeField]
    LayerMask OnlyMur;

    void Awake()
    {
        Anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        AudioS = GetComponent<AudioSource>();
    }
    void Start()
    {
        AudioS.PlayOneShot(sndApparition);
        StartCoroutine(Pause());
        // target is looked up only once, here, and Update reads its position every frame, so an
        // object tagged Player must exist when the ghost starts.
        target = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = new Vector3(0.2f*sens, 0.2f, 0.2f);
        // Destroy takes effect at the end of the frame, so the rest of Update still runs in the
        // frame where DestroyGameObject is called.
        if (hp <= 0)
        {
            Instantiate(boum, transform.position, Quaternion.identity);

            DestroyGameObject();
        }

        // distance is last frame's value because it is only computed further down. It starts at 0,
        // so the ghost always backs off on its first frame. The step is speed * deltaTime, like
        // its other moves.
        if (distance<0.63f)
        {
            transform.Translate(Vector2.right * Time.deltaTime * speed * -sens);
        }


        Vector2 dir = Vector2.right;
        // Both sight rays start 0.48 above the pivot and hit only the OnlyPlayer layers. hitMur
        // starts at the pivot, is 0.8 long with its distance signed by sens, and hits only
        // OnlyMur.
        RaycastHit2D see = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.48f), dir, 14f, OnlyPlayer);
        RaycastHit2D see2 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.48f), dir, -14f, OnlyPlayer);
        RaycastHit2D hitMur = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), dir, 0.8f * sens, OnlyMur);
        distance = Vector2.Distance(transform.position, target.transform.position);
        distanceX = Mathf.Abs(transform.position.x - target.transform.position.x);


        // A RaycastHit2D converts to true when it hit a collider, so see alone means the
        // right-hand ray found something.
        if ((see || see2.collider != null))
            
        {
            if(see || see2.collider.CompareTag("Player"))
            {
                // The ghost faces the player's side. For example, a player at x 5 and a ghost at x
                // 3 give sens 1.
                if (transform.position.x < target.transform.position.x)
                {
                    sens = 1;
                }
                else
                {
                    sens = -1;
                }
                // Chasing stops once the x gap is 0.65 or less, and the back-off starts below a
                // total distance of 0.63. A player 0.64 away at the same height gets neither, so
                // the ghost holds still.
                if (AttackReady && distanceX> 0.65f)
                {
                    transform.Translate(Vector2.right * Time.deltaTime * speed * sens);
                }
            }
        }
        else
        {
            if (AttackReady)
            {
                // Random.Range with ints excludes its upper bound, so i runs from 0 to 199. The
                // check against 42 turns the wandering ghost about once every 200 frames, and it
                // moves at 0.8 of speed meanwhile.
                int i = Random.Range(0, 200);
                transform.Translate(Vector2.right * Time.deltaTime * speed *0.8f * sens);
                if (i == 42)
                {
                    sens *= -1;
                }
                // An untagged collider hit by the wall ray also turns it back, so walls on the
                // OnlyMur layers bound the patrol.
                if (hitMur.collider != null && hitMur.collider.CompareTag("Untagged"))
                {
                    sens *= -1;                 
                }
            }   
        }

        
        Vector2 dir2 = Vector2.right;
        // The strike ray starts 0.6 above the pivot and reaches HitDistance in the facing
        // direction.
        RaycastHit2D hit2 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.6f), dir2*sens, HitDistance, OnlyPlayer);
        if (hit2.collider != null)
        {
            PlayerOnAttackJump = GameObject.Find("Albus").GetComponent<AlbusScript>().OnAttackJump;
            if (hit2.collider.CompareTag("Player") && !PlayerOnAttackJump && AttackReady)
            {
                Anim.SetTrigger("Vlan2");
                // Vlan2 clears AttackReady and restores it 0.7 s later. Until then the ghost does
                // no other strike, chase or wander.
                StartCoroutine(Vlan2());
            }
        }
    }

    private void DestroyGameObject()
    {
        // Lowers the monster counter on the object named Albus before removing the ghost.
        GameObject.Find("Albus").GetComponent<AlbusScript>().CompteurMonstre1--;
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Kaboum"))
        {
            // Explosion triggers cost 100 hp and acid costs 1000. The hp check in Update handles
            // the death.
            hp -= 100;
        }
        if (collision.CompareTag("Acid"))
        {
            hp -= 1000;
        }
        if (collision.gameObject.CompareTag("PlayerAttack"))
        {
            PlayerOnAttackJump = GameObject.Find("Albus").GetComponent<AlbusScript>().OnAttackJump;
            // attackerSide is ±1 times sens, and sens is ±1, so -sens * attackerSide reduces to minus
            // the sign of (attacker x - ghost x). The push therefore always points away from the
            // attacker.
            float attackerSide = (collision.transform.position.x - transform.position.x) / Mathf.Abs(collision.transform.position.x - transform.position.x)*sens;
            // On a hit during an attack jump, Hurt0 takes 3 hp at once, because a coroutine runs
            // up to its first yield inside StartCoroutine. The line after the force takes 3 more,
            // so the ghost loses 6 in all.
            if (PlayerOnAttackJump)
            {
                Anim.SetTrigger("hurt");
                Instantiate(splash, transform.position, Quaternion.identity);
                rb.velocity = new Vector2(0f, 0f);
                StartCoroutine(Hurt0());
                // The force is 10 / fixedDeltaTime along x and is applied once. At the default
                // 0.02 s step that comes to 500. The velocity is zeroed first, so the push starts
                // from rest.
                rb.AddForce(new Vector2(-sens * attackerSide * 10 / Time.fixedDeltaTime, 0));
                hp -= 3f;
            }
        }
        if (collision.gameObject.CompareTag("PlayerAttack"))
        {
            PlayerOnAttackJump = GameObject.Find("Albus").GetComponent<AlbusScript>().OnAttackJump;
            // A plain hit, outside an attack jump, costs only Hurt0's 3 hp and gives no knockback.
            if (!PlayerOnAttackJump)
            {
                Anim.SetTrigger("hurt");
                AttackReady = false;
                rb.velocity = new Vector2(0f, 0f);
                StartCoroutine(Hurt0());
                Instantiate(splash, transform.position, Quaternion.identity);
            }
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // OnTriggerStay2D fires on every physics step while the ghost and the player touch. The
        // AttackReady gate and vlan's 0.7 s wait keep this from striking every step.
        if (collision.gameObject.CompareTag("Player") && AttackReady)
        {
            PlayerOnAttackJump = GameObject.Find("Albus").GetComponent<AlbusScript>().OnAttackJump;
            if (!PlayerOnAttackJump)
            {
                Anim.SetTrigger("Vlan");
                StartCoroutine(vlan());
            }
            
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Piège"))
        {
            // Touching a Piège object costs 1000 hp.
            hp = hp - 1000;
        }
    }

    IEnumerator Pause()
    {
        yield return new WaitForSeconds(0.7f);
        AttackReady = true;
    }
    /// <summary>
    /// Hurt0 and the strike coroutines all write AttackReady, and each sets it true when its own
    /// wait ends, even if another is still running. After 0.4 s Hurt0 also zeroes the velocity,
    /// which ends the knockback.
    /// </summary>
    IEnumerator Hurt0()
    {
        hp -= 3f;
        AttackReady = false;
        yield return new WaitForSeconds(0.4f);
        rb.velocity = new Vector2(0f, 0f);
        AttackReady = true;
    }
    IEnumerator vlan()
    {
        AttackReady = false;
        yield return new WaitForSeconds(0.7f);
        AttackReady = true;
    }
    IEnumerator Vlan2()
    {
        AttackReady = false;
        yield return new WaitForSeconds(0.7f);
        AttackReady = true;
    }
}
