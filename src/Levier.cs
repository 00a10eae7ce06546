/*
 * Toggles a lever while the player stands in its trigger. Pushing the Vertical axis up plays On
 * and activates the first two children, and pushing it down plays Off and deactivates them. The
 * public state records the position, and checking it keeps each direction from firing again on
 * every physics step. The info prompt shows on entry and hides on exit.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Levier : MonoBehaviour
{

    Animator Anim;
    float OnOff;
    public bool state;
    [SerializeField]
    GameObject info;    
    void Awake()
    {
        Anim = GetComponent<Animator>();
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            OnOff = CrossPlatformInputManager.GetAxisRaw("Vertical");
            // Axis values from -0.1 to 0.1 count as neutral and change nothing.
            if (OnOff > 0.1 && !state)
            {
                Anim.SetTrigger("On");
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                gameObject.transform.GetChild(1).gameObject.SetActive(true);
                state = true;
            }
            if (OnOff < -0.1 && state)
            {
                Anim.SetTrigger("Off");
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                gameObject.transform.GetChild(1).gameObject.SetActive(false);
                state = false;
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
            info.SetActive(false);
        }
    }
}
