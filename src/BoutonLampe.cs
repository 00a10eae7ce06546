/*
 * Turns on the parent Lampe the first time a Player-tagged collider enters; BoutonActive blocks
 * any later press.
 */
using UnityEngine;

public class BoutonLampe : MonoBehaviour
{
    public bool BoutonActive = false;
    private bool allume;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && BoutonActive == false)
        {
            gameObject.GetComponentInParent<Lampe>().AllumeLampe = true;
            BoutonActive = true;
        }
    }
}
