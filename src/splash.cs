/*
 * Plays a one-shot sound when spawned and destroys its object 0.15 seconds later.
 */
using UnityEngine;

public class splash : MonoBehaviour
{

    AudioSource AudioS;
    [SerializeField]
    private AudioClip sndPok;

    // Use this for initialization
    void Start()
    {
        AudioS = GetComponent<AudioSource>();
        AudioS.PlayOneShot(sndPok);
        Destroy(gameObject, .15f);
    }
}
