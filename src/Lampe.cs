/*
 * Lights a lamp once. When the public AllumeLampe becomes true, Update activates the first two
 * children, and allumee stops repeats. Nothing here turns them off.
 */
using UnityEngine;

public class Lampe : MonoBehaviour
{
    public bool AllumeLampe;
    bool allumee;
    void Update()
    {
        if (AllumeLampe && !allumee)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            allumee = true;
        }
    }
}
