using UnityEngine;

public class FollowWTF : MonoBehaviour
{
    public GameObject followTarget;
    bool follow;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(follow)
        {
            
            // Snaps to the target's position every frame, with no offset or smoothing, and needs
            // followTarget assigned.
            transform.position = followTarget.transform.position;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            // Never reset, so following lasts for the rest of this object's life.
            follow = true;
        }
    }
}
