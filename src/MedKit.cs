/*
 * Heals the player once from a kit. Inside the trigger, pushing the Vertical axis up opens it,
 * plays a sound, adds 20 to the linked ProgressBar's Val and spawns an announcement 0.9 units to
 * the left. soigne then blocks repeats. The info prompt shows on entry only while the kit is
 * unused, and it hides on exit.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MedKit : MonoBehaviour
{
    float OnOff;
    Animator anim;
    bool soigne;
    [SerializeField]
    ProgressBar pb;
    [SerializeField]
    GameObject annonce;
    [SerializeField]
    GameObject info;
    AudioSource AudioS;
    [SerializeField]
    AudioClip sndPick;

    // Use this for initialization
    void Start ()
    {
      
        anim = GetComponent<Animator>();
        AudioS = GetComponent<AudioSource>();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !soigne)
        {
            OnOff = CrossPlatformInputManager.GetAxisRaw("Vertical");
            if (OnOff > 0.1)
            {
                anim.SetTrigger("open");
                AudioS.PlayOneShot(sndPick);
                // soigne is set in the same step, so the 20 is added once, even though
                // OnTriggerStay2D keeps firing.
                pb.Val += 20f;
                soigne = true;
                Instantiate(annonce, new Vector3(transform.position.x-0.9f,transform.position.y,transform.position.z), Quaternion.identity);
                info.SetActive(false);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !soigne)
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
