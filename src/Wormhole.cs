/*
 * Runs a 2D trigger that the player activates by pushing up while inside it. Each attempt reads
 * the Pompe components on objects P1 to P12 and requires a fixed POSITIVE or NEGATIVE flag on
 * each. On success it spawns the success notice, enables the second child and leaves ON set for
 * good. On failure it spawns the failure notice and blocks retries for half a second. ON is shared
 * by the trigger callbacks and gates both attempts and the hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Wormhole : MonoBehaviour
{
    private float OnOff;
    [SerializeField]
    private GameObject annonce;
    [SerializeField]
    private GameObject annonceNon;
    [SerializeField]
    private GameObject info;

    AudioSource AudioS;
    [SerializeField]
    private AudioClip sndError;
    [SerializeField]
    private AudioClip sndActivated;

    bool P1, P2, P3, P4, P5, P6, P7, P8, P9, P10, P11, P12;

    bool ON;
    // Start is called before the first frame update
    void Start()
    {
        AudioS = GetComponent<AudioSource>();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Raw axis input has no smoothing, so an upward press registers as soon as it happens.
            OnOff = CrossPlatformInputManager.GetAxisRaw("Vertical");

            // Both branches below set ON, so holding the key gives at most one attempt until Pause
            // clears it.
            if (OnOff > 0.1 && !ON)
            {
                P1 = GameObject.Find("P1").GetComponent<Pompe>().NEGATIVE;
                P2 = GameObject.Find("P2").GetComponent<Pompe>().POSITIVE;
                P3 = GameObject.Find("P3").GetComponent<Pompe>().POSITIVE; 
                P4 = GameObject.Find("P4").GetComponent<Pompe>().POSITIVE;
                P5 = GameObject.Find("P5").GetComponent<Pompe>().NEGATIVE;
                P6 = GameObject.Find("P6").GetComponent<Pompe>().POSITIVE;
                P7 = GameObject.Find("P7").GetComponent<Pompe>().NEGATIVE;
                P8 = GameObject.Find("P8").GetComponent<Pompe>().NEGATIVE;
                P9 = GameObject.Find("P9").GetComponent<Pompe>().POSITIVE;
                P10 =GameObject.Find("P10").GetComponent<Pompe>().POSITIVE;
                P11 = GameObject.Find("P11").GetComponent<Pompe>().POSITIVE;
                P12 = GameObject.Find("P12").GetComponent<Pompe>().NEGATIVE;

                if(P1 && P2 && P3 && P4 && P5 && P6 && P7 && P8 && P9 && P10 && P11 && P12)
                {
                    Instantiate(annonce, new Vector3(transform.position.x - 2.3f, transform.position.y - 5, transform.position.z), Quaternion.identity);
                    // The second child is what gets shown on success, so the object needs at least
                    // two children.
                    gameObject.transform.GetChild(1).gameObject.SetActive(true);
                    ON = true;
                    info.SetActive(false);
                    AudioS.PlayOneShot(sndActivated);
                }
                else if (!ON)
                {
                    Instantiate(annonceNon, new Vector3(transform.position.x - 1.3f, transform.position.y - 5, transform.position.z), Quaternion.identity);
                    ON = true;
                    AudioS.PlayOneShot(sndError);
                    StartCoroutine(Pause());
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !ON)
        {
            // The hint appears only while the wormhole is neither active nor in its failure
            // cooldown.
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

    IEnumerator Pause()
    {
        yield return new WaitForSeconds(.5f);
        // Clears the failure lockout so the player can try again.
        ON = false;
    }
}
