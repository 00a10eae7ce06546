using UnityEngine;
using UnityEngine.UI;

public class PowerCharge : MonoBehaviour
{
    private Image bar;

    private float valeur;
    public float Valeur {
        get { return valeur; }
        set {
            // The gauge's full range is 0..1; the value is also the grenade's range multiplier.
            valeur = Mathf.Clamp(value, 0f, 1f);
            bar.fillAmount = valeur;
        }
    }
    private void Start()
    {
        bar = transform.Find("Bar").GetComponent<Image>();
    }
}
