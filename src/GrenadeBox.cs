/*
 * Gives the player a one-time bonus from a box. Standing in its trigger and pushing the Vertical
 * axis up opens it, plays a sound, adds 3 to attackJumpBoost on the object named Albus and spawns
 * an announcement. GrenadesEues then blocks any repeat. The info prompt appears on entry only
 * while the box is unopened, and it hides on exit.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class GrenadeBox : MonoBehaviour
{
    float OnOff;
    Animator anim;
    bool GrenadesEues;
    [SerializeField]
    GameObject annonce;
    [SerializeField]
    GameObject info;
    AudioSource AudioS;
    [SerializeField]
    AudioClip sndPick;

    // Use this for initialization
    void Start()
    {

        anim = GetComponent<Animator>();
        AudioS = GetComponent<AudioSource>();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !GrenadesEues)
        {
            OnOff = CrossPlatformInputManager.GetAxisRaw("Vertical");
            if (OnOff > 0.1)
            {
                anim.SetTrigger("open");
                AudioS.PlayOneShot(sndPick);
                GameObject.Find("Albus").GetComponent<AlbusScript>().attackJumpBoost += 3f;
                // The announcement is spawned at the box's x and y, 2 units lower on z.
                Instantiate(annonce, new Vector3(transform.position.x, transform.position.y, transform.position.z-2f), Quaternion.identity);
                GrenadesEues = true;
                info.SetActive(false);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !GrenadesEues)
        {
            info.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            info.SetActive(false);
        }
    }
}
