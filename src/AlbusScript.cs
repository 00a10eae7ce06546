/*
 * Drives the player character. Update reads cross-platform input every frame, tests for ground,
 * and runs a walking/climbing state machine. It also turns the Attack button into a slash, a
 * charged grenade throw or an air smash, depending on hold time and whether the player is
 * grounded. FixedUpdate switches on item icons and sometimes spawns a monster five units ahead
 * when that spot is open and has something under it. Collision and trigger callbacks apply
 * knockback, subtract health from the ProgressBar value, show the game-over or win canvas, collect
 * gems and charges, and parent the player to moving platforms. Timed states run as coroutines that
 * set and clear the flags and the speed value that Update reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;

public class AlbusScript : MonoBehaviour
{
    /// <summary>
    /// Walk speed used by Translate. Coroutines set it to 0 during attacks and restore 4. Update
    /// and AttackingJump read speed == 4 as "no smash running", so a different resting value would
    /// stop both the landing smash and its sound.
    /// </summary>
    [SerializeField] private float speed = 4;
    [SerializeField] private float climbSpeed = 4;
    [SerializeField] private float jumpForce = 500f;
    CharacterController controller;
    /// <summary>
    /// Seconds the Attack button has been held. A hold of 0.25 s separates a slash from a charged
    /// attack. It is reset on release, when hurt, and when an air attack starts.
    /// </summary>
    [SerializeField] private float chargerAttack;
    bool lookRight = true;
    private Rigidbody2D rb;
    private BoxCollider2D bc;
    private Animator anim;
    public bool OnAttack = false;
    public bool OnAttack0 = false;
    public bool OnAttackJump = false;
    public bool AttackJumpable = false;
    float move;
    float moveV;
    [SerializeField] private bool hurt = false;
    [SerializeField] private float groundRadius = 0.2f;
    [SerializeField] private bool grounded;
    [SerializeField] private Transform groundCheck;
    [SerializeField] private LayerMask theGround;
    /// <summary>
    /// Becomes true once gems reach 42 with Boots and Gants owned. While true, every hazard handled
    /// here except Acid deals no damage, and the wormhole wins the game instead of hurting.
    /// </summary>
    private bool aura = false;
    /// <summary>
    /// Armed on ground or ladder and by a double jump, and used up when the fall trigger fires, so
    /// "fall" is sent once per airborne phase.
    /// </summary>
    private bool auSolDepuis;
    /// <summary>
    /// Armed on ground or ladder so the jump trigger fires once, when upward velocity first reaches
    /// 0.1.
    /// </summary>
    private bool impulsable = false;
    public bool OnLadder = false;
    /// <summary>
    /// Refilled on every grounded or ladder frame, but only when Boots is owned; a midair jump
    /// spends it.
    /// </summary>
    private bool DoubleJump = false;
    public bool Boots = false;
    public bool Gants = false;
    public bool Key = false;
    /// <summary>
    /// Filled once in Awake with the objects tagged Echelle; objects given that tag later are not
    /// included.
    /// </summary>
    private GameObject[] Echelle;
    [SerializeField] private GameObject Blast;
    [SerializeField] private LayerMask Moi;
    [SerializeField] private PowerCharge powerCharge;
    [SerializeField] private ProgressBar pb; 
    /// <summary>
    /// 1 when facing right, -1 when facing left. Set in FixedUpdate and used to place spawned
    /// monsters and the smash blast.
    /// </summary>
    int sens;
    [SerializeField] private GameObject CanvasGameOver;
    [SerializeField] private GameObject CanvasWin;
    [SerializeField] private GameObject IconKey;
    [SerializeField] private GameObject IconBoots;
    [SerializeField] private GameObject IconGants;
    /// <summary>
    /// Shared count for both monster types. Spawning needs it to be 20 or less.
    /// </summary>
    public int CompteurMonstre1 = 0;
    /// <summary>
    /// Gauge value captured at release; it scales the grenade's launch velocity.
    /// </summary>
    float portee;
    [SerializeField] private GameObject grenade;
    /// <summary>
    /// Seconds since the last spawn, counted only while the spawn spot qualifies.
    /// </summary>
    float popTime = 0;
    [SerializeField] private GameObject Monstre1;
    [SerializeField] private GameObject Monstre2;
    public float gems;
    /// <summary>
    /// Grenade count. A charged attack throws one only while this is above 0, then subtracts 1.
    /// </summary>
    public float attackJumpBoost;

    [SerializeField] private AudioClip sndAttack0;
    [SerializeField] private AudioClip sndAttack;
    [SerializeField] private AudioClip sndGem;
    [SerializeField] private AudioClip sndPotion;
    [SerializeField] private AudioClip sndJump;
    [SerializeField] private AudioClip sndHurt;
    [SerializeField] private AudioClip sndAttackJump;
    [SerializeField] private AudioClip sndSmash;
    private AudioSource AudioS;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        AudioS = GetComponent<AudioSource>();
        Echelle = GameObject.FindGameObjectsWithTag("Echelle");
    }
    private void Update()
    {
        // A jump from ground or ladder first leaves the ladder, so gravity is restored later in
        // this frame. Dividing by fixedDeltaTime means the force, applied over one physics step,
        // changes velocity by jumpForce divided by the body's mass, like an impulse.
        if ((CrossPlatformInputManager.GetButtonDown("Jump")) && (grounded || OnLadder))
        {
            AudioS.PlayOneShot(sndJump);
            OnLadder = false;
            rb.AddForce(new Vector2(0, jumpForce/Time.fixedDeltaTime));
            anim.SetTrigger("jump");
        }
        else if ((CrossPlatformInputManager.GetButtonDown("Jump")) && (!grounded || !OnLadder))
        {
            // Any other press is a midair jump and needs the charge that Boots refills. Zeroing
            // velocity first gives the same height at any fall speed. It also cancels a running
            // air attack.
            if (DoubleJump)
            {
                auSolDepuis = true;
                OnAttackJump = false;
                anim.SetBool("AttackJump", false);
                AudioS.PlayOneShot(sndJump);
                rb.velocity = new Vector2(0, 0);
                rb.AddForce(new Vector2(0, jumpForce / Time.fixedDeltaTime));
                DoubleJump = false;
                anim.SetTrigger("jump");
            }
        }

        move = CrossPlatformInputManager.GetAxisRaw("Horizontal");
        moveV = CrossPlatformInputManager.GetAxisRaw("Vertical");
        anim.SetBool("Hurt", hurt);
        // Circle of groundRadius at groundCheck tested against theGround layers. It runs before
        // the state machine below, which reads it this same frame.
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, theGround);
        anim.SetBool("Grounded", grounded);
        anim.SetBool("OnLadder", OnLadder);
        if (grounded || OnLadder)
        {
            auSolDepuis = true;
            impulsable = true;
            if (Boots)
            {DoubleJump = true;}
        }

        if (Boots)
        {
            // Layer weights are raised every frame and nothing here lowers them, so owning Boots
            // or Gants switches these animator layers on for good.
            anim.SetLayerWeight(2, 1f);
        }
        if (Gants)
        {
            anim.SetLayerWeight(1, 1f);
        }
        // Landing during an air attack runs the smash, which spawns the blast when Gants are
        // owned. The smash holds speed at 0 while it runs, so it starts once per landing.
        if (OnAttackJump && (grounded || OnLadder) && speed == 4)
        {
            StartCoroutine(AttackingJump());
        }

        //          MACHINE A ÉTATS

        if (OnLadder == false)
        {
            // Walking: z back to 0 and gravity 2.4. Horizontal motion comes from Translate rather
            // than velocity, so speed 0 from an attack coroutine stops it.
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            OnLadder = false;
            
            rb.gravityScale = 2.4f;
            transform.Translate(Vector2.right * move * speed * Time.deltaTime);
            anim.SetFloat("speed", Mathf.Abs(move));
            anim.SetFloat("Vspeed", rb.velocity.y);
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            // impulsable and auSolDepuis make these triggers fire once each. "jump" fires on the
            // first frame with vy >= 0.1 after touching ground. "fall" fires on the first later
            // frame with vy below 0.1 while not grounded.
            if (rb.velocity.y >= 0.1f && impulsable)
            {
                anim.SetTrigger("jump");
                impulsable = false;
            }
            else if (rb.velocity.y < 0.1f && auSolDepuis && !grounded)
            {
                anim.SetTrigger("fall");
                auSolDepuis = false;
            }
            foreach (GameObject x in Echelle)
            {
                // Ladder colliders stay solid while walking and become triggers while climbing, so
                // they only block the player when not on the ladder.
                x.GetComponent<BoxCollider2D>().isTrigger = false;
            }

        }
        else
        {
            // Climbing: z 0.5, gravity 0 and velocity cleared every frame, with X frozen. Only the
            // vertical axis times climbSpeed moves the player.
            transform.position = new Vector3(transform.position.x, transform.position.y, 0.5f);
            rb.velocity = new Vector2(0, 0);
            rb.gravityScale = 0;
            moveV = CrossPlatformInputManager.GetAxisRaw("Vertical");
            anim.SetFloat("climbSpeed", Mathf.Abs(moveV));
            transform.Translate(Vector2.up * moveV * climbSpeed * Time.deltaTime);
            rb.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
            foreach (GameObject x in Echelle)
            {
                x.GetComponent<BoxCollider2D>().isTrigger = true;
            }
        }

        // Facing changes only off the ladder; zero input keeps the current facing.
        if (move > 0 && !lookRight && OnLadder == false)
        {
            Flip();
        }
        else if (move < 0 && lookRight && OnLadder == false)
        {
            Flip();
        }

        if (OnLadder == true)    // ON SORT DE L'ECH
        {
            Vector2 droite = Vector2.right;
            // Ladder exit test. Both rays one unit below centre (distances 0.7 and -0.7) must hit
            // the Moi layer, and at least one of the pair 0.1 below must miss. Only then does
            // horizontal input above 0.1 with vertical input below 0.1 release the ladder.
            RaycastHit2D hitdown1 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 1f), droite, 0.7f, Moi);
            RaycastHit2D hitdown2 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 1f), droite, -0.7f, Moi);
            RaycastHit2D hitdown3 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.1f), droite, 0.7f, Moi);
            RaycastHit2D hitdown4 = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.1f), droite, -0.7f, Moi);
            if (hitdown1.collider != null && hitdown2.collider != null)
            {
                if (hitdown3.collider == null || hitdown4.collider == null)
                {
                    if (Mathf.Abs(move) > 0.1 && Mathf.Abs(moveV) < 0.1)
                    {
                        OnLadder = false;
                    }
                }
            }
        }

        // ATTACK IN THE AIR SI SOUS PLATEFORME

        Vector2 direction = Vector2.down;
        // An air attack needs more than 0.6 of clearance below, measured by a downward ray against
        // Moi. Once an attack jump is running, the flag stays true.
        RaycastHit2D hitdown = Physics2D.Raycast(transform.position, direction, 0.6f, Moi);
        if ((hitdown.collider !=null) && !OnAttackJump)
        { AttackJumpable = false;}
        else
        { AttackJumpable = true; }

        // --------------------------//

        if (CrossPlatformInputManager.GetButton("Attack"))
        { chargerAttack += Time.deltaTime; powerCharge.Valeur = chargerAttack; }


        // Release while grounded and not already attacking. A hold of 0.25 s or more is a charged
        // attack whose range is the last gauge value: a 0.5 s hold gives portee 0.5. A shorter
        // hold above zero is a slash. Any other frame without the button, including a release in
        // the air, clears the charge and the gauge.
        if (!CrossPlatformInputManager.GetButton("Attack") && grounded && !OnAttack && chargerAttack >= 0.25f)
        {
            OnAttack = true;
            anim.SetTrigger("Vlan");
            chargerAttack = 0;
            portee = powerCharge.Valeur;
            StartCoroutine(Attacking());
        }
        else if (!CrossPlatformInputManager.GetButton("Attack") && grounded && !OnAttack && chargerAttack > 0 && chargerAttack < 0.25f)
        {
            OnAttack0 = true;
            anim.SetTrigger("Slash");
            chargerAttack = 0;
            StartCoroutine(Attacking0());
        }
        else if (!CrossPlatformInputManager.GetButton("Attack"))
        { chargerAttack = 0;powerCharge.Valeur = 0; }

        // A release in the air starts the attack jump when there is clearance. Both branches act
        // the same for either facing. Velocity becomes a small upward 2, which cancels any
        // sideways push. The landing smash then follows from the check earlier in Update.
        if (AttackJumpable == true)
        {
        if (CrossPlatformInputManager.GetButtonUp("Attack") && !grounded && OnLadder == false && lookRight && !OnAttackJump)
            {
                OnAttackJump = true;
                anim.SetBool("AttackJump", true);
                AudioS.PlayOneShot(sndAttackJump);
                chargerAttack = 0;
                rb.velocity = new Vector2(0, 2);
            }
        else if (CrossPlatformInputManager.GetButtonUp("Attack") && !grounded && OnLadder == false && !lookRight && !OnAttackJump)
            {

                OnAttackJump = true;
                anim.SetBool("AttackJump", true);
                AudioS.PlayOneShot(sndAttackJump);
                chargerAttack = 0;
                rb.velocity = new Vector2(0, 2);
            }
        }
        
    }


    private void FixedUpdate()
    {
        // Icons are only switched on here; this method never hides them.
        if (Key)
        {        
            IconKey.SetActive(true);
        }
        if (Boots)
        {
            IconBoots.SetActive(true);
        }
        if (Gants)
        {
            IconGants.SetActive(true);
        }

        if(lookRight)
        {
            sens = 1;
        }
        else
        {
            sens = -1;
        }
        Vector2 droite = Vector2.right;
        // Spawn test: the 5.2 ray toward the facing side from half a unit down must hit nothing,
        // and the short ray five units ahead and half a unit up must hit nothing. The short ray
        // five units ahead and 0.8 down must hit something, meaning an open spot with something
        // beneath it.
        RaycastHit2D hitRay = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y-0.5f), droite, 5.2f * sens, Moi);
        RaycastHit2D hitRay2 = Physics2D.Raycast(new Vector2(transform.position.x + 5 * sens, transform.position.y + 0.5f), droite, 0.2f, Moi);
        RaycastHit2D hitRay3 = Physics2D.Raycast(new Vector2(transform.position.x + 5 * sens, transform.position.y - 0.8f), droite, 0.2f, Moi);
        if (hitRay.collider == null && hitRay2.collider == null && hitRay3.collider != null)
        {
            // Range with int bounds excludes 600, so the values 1 and 2 each come up about once
            // per 600 fixed steps. A spawn also needs popTime above 2 s. Because the check allows
            // a count of 20, the counter can reach 21.
            int rand = UnityEngine.Random.Range(0, 600);
             popTime += Time.deltaTime;
            if (rand == 1 && CompteurMonstre1 <= 20 && popTime > 2)
            {
                Instantiate(Monstre1, new Vector3(transform.position.x + 5 * sens, transform.position.y, transform.position.z), Quaternion.identity);
                CompteurMonstre1 += 1;
                popTime = 0;
            }
            if (rand == 2 && CompteurMonstre1 <= 20 && popTime > 2)
            {
                Instantiate(Monstre2, new Vector3(transform.position.x + 5 * sens, transform.position.y, transform.position.z), Quaternion.identity);
                CompteurMonstre1 += 1;
                popTime = 0;
            }
        }
    }


    /// <summary>
    /// Negating the x scale mirrors the sprite and its children; lookRight must change along with
    /// it to stay in step.
    /// </summary>
    private void Flip()
    {
        lookRight = !lookRight;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Character and Drone contacts hurt only when the player is not slashing, not air
        // attacking and has no aura. dir2 points toward the other body and the negative factor
        // pushes the player away. -7 over fixedDeltaTime changes velocity by 7 divided by the
        // mass.
        if (collision.gameObject.CompareTag("Character") && OnAttack0 == false && OnAttackJump == false && aura == false)
        {
            Vector2 dir2 = (collision.transform.position - transform.position);
            rb.velocity = new Vector2(0, 0);
            rb.AddForce(dir2.normalized * -7f/Time.fixedDeltaTime);
            Hurt();
            OnLadder = false;
            StartCoroutine(Hurting());
        }
        else if (collision.gameObject.CompareTag("Character") && OnAttackJump == true)
        {
            // Touching an enemy during an air attack runs the smash at once. Unlike the landing
            // path this is not gated on speed, so each hit can spawn a blast.
            anim.SetBool("Yaa", true);
            StartCoroutine(AttackingJump());
        }
        if (collision.gameObject.CompareTag("Drone") && OnAttack0 == true)
        {
            // While slashing, drone contact only stops the player.
            rb.velocity = new Vector2(0, 0);
        }
        if (collision.gameObject.CompareTag("Drone") && OnAttack0 == false && OnAttackJump == false && aura == false)
        {
            Vector2 dir2 = (collision.transform.position - transform.position);
            rb.velocity = new Vector2(0, 0);
            rb.AddForce(dir2.normalized * -7f / Time.fixedDeltaTime);
            HurtDrone();
            OnLadder = false;
            StartCoroutine(Hurting());
        }
        else if (collision.gameObject.CompareTag("Drone") && OnAttackJump == true)
        {
            anim.SetBool("Yaa", true);
            StartCoroutine(AttackingJump());
        }
        if (collision.gameObject.CompareTag("Piège") && aura == false)
        {
            // Traps hurt even during attacks; only aura prevents it. Their push is a fixed -500
            // force, not divided by fixedDeltaTime.
            rb.velocity = new Vector2(0, 0);
            Vector2 dir2 = (collision.transform.position - transform.position);
            rb.AddForce(dir2.normalized * -500f);
            HurtPiège();
            StartCoroutine(Hurting());
            OnLadder = false;
        }
        if (collision.gameObject.CompareTag("Bullet") && aura == false)
        {
            rb.velocity = new Vector2(0, 0);
            Vector2 dir2 = (collision.transform.position - transform.position);
            rb.AddForce(dir2.normalized * -4f/Time.fixedDeltaTime);
            HurtBullet();
            StartCoroutine(Hurting());
            OnLadder = false;
        }
    }
    /// <summary>
    /// Each Hurt method subtracts a fixed amount (4 here, 3 for drones and traps, 5 for bullets, 11
    /// for lava). It shows the game-over canvas once the value is 0 or below; later hits keep
    /// lowering it.
    /// </summary>
    public void Hurt()
    {
        pb.Val -= 4;
        if (pb.Val <= 0)
            CanvasGameOver.SetActive(true);
    }
    public void HurtDrone()
    {
        pb.Val -= 3;
        if (pb.Val <= 0)
            CanvasGameOver.SetActive(true);
    }
    public void HurtPiège()
    {
        pb.Val -= 3;
        if (pb.Val <= 0)
            CanvasGameOver.SetActive(true);
    }
    public void HurtBullet()
    {
        pb.Val -= 5;
        if (pb.Val <= 0)
            CanvasGameOver.SetActive(true);
    }
    public void HurtLave()
    {
        pb.Val -= 11;
        if (pb.Val <= 0)
            CanvasGameOver.SetActive(true);
    }



    private void OnTriggerStay2D(Collider2D collision)
    {
        // Vertical input beyond 0.2 inside a ladder trigger starts climbing. It snaps x to the
        // ladder's x so the frozen-X constraint keeps the player on it.
        if (collision.CompareTag("ladder") && (moveV >= 0.2 || moveV <= -0.2))
        {
            OnLadder = true;
            if (OnLadder == true)
            {
                float xladder = collision.transform.position.x;
                gameObject.transform.position = new Vector3(xladder, transform.position.y, transform.position.z);
            }
        }    
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Plateforme"))
        {
            // Parenting makes the player ride the platform. Exit resets the parent to the scene
            // root.
            gameObject.transform.parent = collision.gameObject.transform;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Plateforme"))
        {
            gameObject.transform.parent = null;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Without aura the wormhole subtracts 110; with aura it shows the win canvas instead.
        if (collision.gameObject.CompareTag("Wormhole") && aura == false)
        {
            pb.Val -= 110;
            if (pb.Val <= 0)
                CanvasGameOver.SetActive(true);
        }
        else if (collision.gameObject.CompareTag("Wormhole") && aura == true)
        {
            CanvasWin.SetActive(true);
        }
        if (collision.gameObject.CompareTag("Acid"))
        {
            // Acid is not gated by aura.
            pb.Val -= 110;
            if (pb.Val <= 0)
                CanvasGameOver.SetActive(true);
        }
        if (collision.CompareTag("Character") && OnAttack0 == true)
        {
            rb.velocity = new Vector2(0, 0);
        }
        if (collision.CompareTag("Character") && OnAttackJump == true)
        {
            anim.SetBool("Yaa", true);
            StartCoroutine(AttackingJump());
        }
        if (collision.CompareTag("Lave") && aura == false)
        {
            HurtLave();
            rb.velocity = new Vector2(0, 0);
            Vector2 dir2 = (collision.transform.position - transform.position);
            rb.AddForce(dir2.normalized * -10f/Time.fixedDeltaTime);
            StartCoroutine(Hurting());
        }
        if (collision.CompareTag("Gem"))
        {
            Destroy(collision.gameObject);
            gems++;
            AudioS.PlayOneShot(sndGem);
        }
        // This check runs on every trigger entry, not only on gem pickups, and needs gems to be
        // exactly 42. It activates the second child as the aura.
        if (gems == 42 && Boots &&Gants)
        {
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            aura = true;
        }
        if (collision.CompareTag("JumpAttackCharge"))
        {
            AudioS.PlayOneShot(sndPotion);
            attackJumpBoost++;
            Destroy(collision.gameObject);
        }
    }

    /// <summary>
    /// Update copies hurt to the animator's Hurt bool, so it is visible for about 0.1 s; the sound
    /// plays at the end of that time.
    /// </summary>
    IEnumerator Hurting()
    {
        hurt = true;
        chargerAttack = 0;
        yield return new WaitForSeconds(0.1f);
        AudioS.PlayOneShot(sndHurt);
        hurt = false;
    }

    /// <summary>
    /// speed 0 holds the player still for 0.5 s in total. With portee 0.5, a right-facing grenade
    /// starts 0.6 ahead at velocity (6, 4.5). The count drops after the 0.4 s wait. OnAttack clears
    /// last, which blocks a new charged attack until then.
    /// </summary>
    IEnumerator Attacking()
    {
        AudioS.PlayOneShot(sndAttack);
        speed = 0f;
        yield return new WaitForSeconds(0.1f);
        if (lookRight == true && attackJumpBoost > 0)
        {
            GameObject thrownGrenade = Instantiate(grenade, new Vector3(transform.position.x + 0.6f, transform.position.y, transform.position.z - 0.1f), Quaternion.identity);
            thrownGrenade.GetComponent<Rigidbody2D>().velocity = new Vector2(12, 9) * portee;
            yield return new WaitForSeconds(0.4f);
            attackJumpBoost -= 1;
        }
        else if (lookRight == false && attackJumpBoost > 0)
        {
            GameObject thrownGrenade = Instantiate(grenade, new Vector3(transform.position.x - 0.6f, transform.position.y, transform.position.z - 0.1f), Quaternion.identity);
            thrownGrenade.GetComponent<Rigidbody2D>().velocity = new Vector2(-12, 9) * portee;
            yield return new WaitForSeconds(0.4f);
            attackJumpBoost -= 1;
        }
        else
        {
            yield return new WaitForSeconds(0.4f);
        }
        speed = 4;
        OnAttack = false;
    }
    /// <summary>
    /// Keeps OnAttack0 set for 0.2 s. During that window Character and Drone contacts stop the
    /// player instead of hurting.
    /// </summary>
    IEnumerator Attacking0()
    {
        AudioS.PlayOneShot(sndAttack0);
        speed = 4;
        yield return new WaitForSeconds(0.2f);
        speed = 4;
        OnAttack0 = false;
    }
    /// <summary>
    /// With Gants and off the ladder, a blast spawns 0.8 ahead and 0.8 down. The sound plays only
    /// if no smash is already holding speed at 0. After 0.15 s, speed, the animator bools and
    /// OnAttackJump are all reset.
    /// </summary>
    IEnumerator AttackingJump()
    {

        if (Gants && OnLadder == false)
        {
            Instantiate(Blast, new Vector3(transform.position.x + 0.8f * sens, transform.position.y - 0.8f, transform.position.z), Quaternion.identity);
        }
        if(speed== 4)
        {
            AudioS.PlayOneShot(sndSmash);
        }
        speed = 0;
        yield return new WaitForSeconds(0.15f);
        speed = 4;
        anim.SetBool("AttackJump", false);
        anim.SetBool("Yaa", false);
        OnAttackJump = false;
    }
}
