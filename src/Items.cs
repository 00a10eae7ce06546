/*
 * Freezes an item in place. When its trigger touches an object tagged Untagged or Echelle, its
 * rigidbody becomes Static and physics no longer moves it.
 */
using UnityEngine;

public class Items : MonoBehaviour
{
    Rigidbody2D rb;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    { 
        if (collision.gameObject.CompareTag("Untagged"))
            {
            rb.bodyType = RigidbodyType2D.Static;
            }
        if (collision.gameObject.CompareTag("Echelle"))
        {
            rb.bodyType = RigidbodyType2D.Static;
        }
    }
}
