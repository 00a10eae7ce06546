/*
 * Gloves chest, working like the boots chest. While the player stays inside, an up input above 0.1
 * opens it, sets Gants on the object named Albus, and spawns the announcement slightly up and to
 * the right. The gants flag makes this happen only once and keeps the entry prompt hidden from
 * then on; leaving always hides the prompt.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BoxGants : MonoBehaviour
{
    float OnOff;
    Animator anim;
    [SerializeField] private GameObject annonce;
    bool gants;
    [SerializeField] private GameObject info;
    private AudioSource AudioS;
    [SerializeField] private AudioClip sndPick;
    void Start()
    {
        anim = GetComponent<Animator>();
        AudioS = GetComponent<AudioSource>();
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            OnOff = CrossPlatformInputManager.GetAxisRaw("Vertical");
            if (OnOff > 0.1 && gants == false)
            {
                anim.SetTrigger("open");
                AudioS.PlayOneShot(sndPick);
                GameObject.Find("Albus").GetComponent<AlbusScript>().Gants = true;
                Instantiate(annonce, new Vector3(transform.position.x + 0.4f, transform.position.y + 0.7f, transform.position.z - 2), Quaternion.identity);
                gants = true;
                info.SetActive(false);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && gants == false)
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
