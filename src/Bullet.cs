using UnityEngine;

public class Bullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject != null)
        {
            // The bullet is removed on any collision, after the hit object's own collision
            // handlers can react to it.
            Destroy(gameObject);
        }
    }
}
