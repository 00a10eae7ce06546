using UnityEngine;
using UnityEngine.UI;

// Shows the number of gems collected against the number of gems in the level


public class GemsUI : MonoBehaviour
{
    Text txt;
    /// <summary>
    /// Fixed level total; it must match the gems placed in the level.
    /// </summary>
    float Obj = 42;
    float NbGem;



    // Start is called before the first frame update
    void Start()
    {
        txt = transform.Find("Text").GetComponent<Text>();

    }

    // Update is called once per frame
    void Update()
    {     
        // Looks up "Albus" by name every frame; this fails if that object is inactive or renamed.
        NbGem = GameObject.Find("Albus").GetComponent<AlbusScript>().gems;
        txt.text = NbGem+ "/" + Obj;
    }
}
