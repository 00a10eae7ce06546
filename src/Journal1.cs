/*
 * Shows a journal panel when the player, inside the trigger, pushes the Vertical axis up. The
 * panel hides on Cancel or Submit, or when the player leaves. reading keeps the open step, with
 * its sound, from repeating on every physics step while the axis stays up.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Journal1 : MonoBehaviour
{
    float OnOff;
    [SerializeField]
    GameObject journal;
    bool reading;
    [SerializeField]
    GameObject info;
    AudioSource AudioS;
    [SerializeField]
    AudioClip sndRead;

    // Use this for initialization
    void Start()
    {
        AudioS = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame, whether or not the player is near, so either button closes the
        // panel from anywhere. The info prompt then stays hidden until the player enters the
        // trigger again.
        if (CrossPlatformInputManager.GetButtonDown("Cancel") || CrossPlatformInputManager.GetButtonDown("Submit"))
        {
            journal.SetActive(false);
            reading = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            OnOff = CrossPlatformInputManager.GetAxisRaw("Vertical");
            if (OnOff > 0.1 && !reading)
            {
                reading = true;
                AudioS.PlayOneShot(sndRead);
                info.SetActive(false);
                journal.SetActive(true);   
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            info.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            journal.SetActive(false);
            reading = false;
            info.SetActive(false);
        }
    }

    



}
