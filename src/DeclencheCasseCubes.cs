/*
 * Breaks a cracked block when a Kaboum-tagged trigger enters. It enables every fracture component
 * found among its children in Start and hides the cracks child. It also disables its own box
 * collider so it cannot trigger again, then destroys itself after two seconds.
 */
using UnityEngine;

public class DeclencheCasseCubes : MonoBehaviour
{
    public fracture[] ObjetsDansEnfants;
    BoxCollider2D bc;
    void Start()
    {
        ObjetsDansEnfants = GetComponentsInChildren<fracture>();
        bc = gameObject.GetComponent<BoxCollider2D>();
    }
    void activeObjets()
    {
        foreach(fracture i in ObjetsDansEnfants)
            {
            i.enabled = true;
            }
    }
    void AutoDestroy()
    {
        Destroy(gameObject, 2);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Kaboum"))
        {
            activeObjets();
            AutoDestroy();
            transform.Find("cracks").gameObject.SetActive(false);
            bc.enabled = false;
        }
    }
}
