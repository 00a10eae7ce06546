/*
 * Runs a ghost enemy that patrols, turns toward and chases the player, strikes only on body
 * contact, and loses hp to tagged hazards and player attacks. Update moves it using raycasts and
 * its distance to the Player-tagged object, while the trigger and collision callbacks apply damage
 * and knockback. AttackReady is shared: Pause sets it 0.7 s after Start, the hurt and contact
 * coroutines clear it for a while, and chasing, wandering and striking all require it. At zero hp
 * or below, the ghost spawns the explosion prefab and is removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ghost3 : MonoBehaviour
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
    /// sens is 1 when the ghost faces right and -1 when it faces left. It sets the sprite's x scale
    /// and the sign of each horizontal move.
    /// </summary>
    int sens =1;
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
        // The Player-tagged object is looked up only once, and Update uses it every frame, so it
        // must exist before this ghost starts.
        target = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = new Vector3(0.2f*sens, 0.2f, 0.2f);
        // Destroy is carried out at the end of the frame, so the code below still runs in the
        // frame of death.
        if (hp <= 0)
        {
            Instantiate(boum, transform.position, Quaternion.identity);

            DestroyGameObject();
        }
        
        // distance is last frame's value. It is 0 on the first frame, so the ghost backs off then.
        // The step uses deltaTime, like its other moves.
        if (distance<0.43f)
        {
            transform.Translate(Vector2.right * Time.deltaTime * speed * -sens);
        }
        
        
        
        Vector2 dir = Vector2.right;
        // The sight rays start 0.48 above the pivot and hit only OnlyPlayer. The wall ray starts
        // at the pivot and is 0.8 long, with its distance signed by sens.
        RaycastHit2D see = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.48f), dir, 14f, OnlyPlayer);
        RaycastHit2D see2 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.48f), dir, -14f, OnlyPlayer);
        RaycastHit2D hitMur = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), dir, 0.8f * sens, OnlyMur);
        distance = Vector2.Distance(transform.position, target.transform.position);
        distanceX = Mathf.Abs(transform.position.x - target.transform.position.x);
        

        // see converts to true when its ray hit a collider.
        if ((see || see2.collider != null))
            
        {
            if(see || see2.collider.CompareTag("Player"))
            {
                if (transform.position.x < target.transform.position.x)
                {
                    sens = 1;
                }
                else
                {
                    sens = -1;
                }
                // The chase stops at an x gap of 0.45 or less, and the back-off starts below a
                // total distance of 0.43. A player 0.44 away at the same height triggers neither,
                // so the ghost waits.
                if (AttackReady && distanceX> 0.45f )
                {
                    transform.Translate(Vector2.right * Time.deltaTime * speed * sens);
                }
            }
        }
        else
        {
            if (AttackReady)
            {
                // i ranges from 0 to 199, so the match on 42 reverses the wanderer about once per
                // 200 frames.
                int i = Random.Range(0, 200);
                transform.Translate(Vector2.right * Time.deltaTime * speed *0.8f * sens);
                if (i == 42)
                {
                    sens *= -1;
                }
                // An untagged collider on OnlyMur within reach also turns it around.
                if (hitMur.collider != null && hitMur.collider.CompareTag("Untagged"))
                {
                    sens *= -1;                 
                }
            }   
        }
    }

    private void DestroyGameObject()
    {
        // Lowers the monster counter on Albus, then removes this ghost.
        GameObject.Find("Albus").GetComponent<AlbusScript>().CompteurMonstre1--;
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Kaboum"))
        {
            hp -= 100;
        }
        if (collision.CompareTag("Acid"))
        {
            hp -= 1000;
        }
        if (collision.gameObject.CompareTag("PlayerAttack"))
        {
            PlayerOnAttackJump = GameObject.Find("Albus").GetComponent<AlbusScript>().OnAttackJump;
            // -sens * attackerSide equals minus the sign of the x offset to the attacker, so the
            // knockback always points away from him.
            float attackerSide = (collision.transform.position.x - transform.position.x) / Mathf.Abs(collision.transform.position.x - transform.position.x)*sens;
            // During an attack jump the ghost loses 6 hp. Hurt0 subtracts 3 before its first
            // yield, and the line after the force subtracts 3 more.
            if (PlayerOnAttackJump)
            {
                Anim.SetTrigger("hurt");
                Instantiate(splash, transform.position, Quaternion.identity);
                rb.velocity = new Vector2(0f, 0f);
                StartCoroutine(Hurt0());
                // The force is 10 / fixedDeltaTime on x, which is 500 at the default 0.02 s step.
                rb.AddForce(new Vector2(-sens * attackerSide * 10 / Time.fixedDeltaTime, 0));
                hp -= 3f;
            }
        }
        if (collision.gameObject.CompareTag("PlayerAttack"))
        {
            PlayerOnAttackJump = GameObject.Find("Albus").GetComponent<AlbusScript>().OnAttackJump;
            // Outside an attack jump only Hurt0's 3 hp are lost, and there is no push.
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
        // This runs on every physics step during contact. AttackReady, cleared by vlan for 0.7 s,
        // keeps the strikes apart.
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
            // A Piège collision costs 1000 hp.
            hp = hp - 1000;
        }
    }

    IEnumerator Pause()
    {
        yield return new WaitForSeconds(0.7f);
        AttackReady = true;
    }
    /// <summary>
    /// Each coroutine sets AttackReady true when its own wait ends, even while another still runs.
    /// Hurt0 also stops the knockback after 0.4 s.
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
}
