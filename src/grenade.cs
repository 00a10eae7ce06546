/*
 * Spins a thrown grenade and, on its first collision, spawns the kaboum prefab at its position,
 * then destroys itself.
 */
using UnityEngine;

public class grenade : MonoBehaviour
{
    [SerializeField]
    GameObject kaboum;
    
    // Update is called once per frame
    void Update()
    {
        // The speed and direction are drawn anew each frame. The integer Range gives 200 to 399
        // degrees per second, and Random.Range(0, 2) * 2 - 1 maps 0 to -1 and 1 to 1.
        transform.Rotate(Vector3.forward * Time.deltaTime * Random.Range(200, 400)*(Random.Range(0, 2) * 2 - 1));
    }
    private void OnCollisionEnter2D(Collision2D collision)
   {
        if (collision.gameObject != null)
        {
            Instantiate(kaboum, transform.position, Quaternion.identity);
            DestroyGameObject();
        }
   }

    private void DestroyGameObject()
    {
        Destroy(gameObject);
    }
}
