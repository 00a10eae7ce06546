/*
 * Keeps one pump's latched state while the Player stands in its trigger. Axis input between -0.1
 * and 0.1 leaves the last state, and each setting clears the other flag, so both are never true.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Pompe : MonoBehaviour
{
    float OnOff;
    public bool POSITIVE = false;
    public bool NEGATIVE = false;
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Up sets the pump positive and down negative; the Wormhole reads both.
            OnOff = CrossPlatformInputManager.GetAxisRaw("Vertical");
            if (OnOff > 0.1)
            {
                POSITIVE = true;
                NEGATIVE = false;
            }
            if (OnOff < -0.1)
            {
                NEGATIVE = true;
                POSITIVE = false;
            }
        }
    }
}
