using UnityEngine;

public class Boum : MonoBehaviour
{
    private AudioSource AudioS;
    [SerializeField] private AudioClip sndBoum;
    // Start is called before the first frame update
    void Start()
    {
        // The sound plays once on spawn; the object needs an AudioSource.
        AudioS = GetComponent<AudioSource>();
        AudioS.PlayOneShot(sndBoum);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
