using UnityEngine;
using UnityEngine.UI;

public class AttackJump : MonoBehaviour
{
    Text txt;
    float NbBoostAttackJump;

    // Start is called before the first frame update
    void Start()
    {
        txt = transform.Find("Text").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the count every frame from the object named "Albus"; it must exist with an
        // AlbusScript.
        NbBoostAttackJump = GameObject.Find("Albus").GetComponent<AlbusScript>().attackJumpBoost;
        txt.text = "x" + NbBoostAttackJump;
    }
}
