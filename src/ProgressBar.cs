/*
 * Drives a UI fill bar and its percentage label from a value clamped to 0–100, switching the bar
 * to the alert color at or below the threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public Color AlerteColor = Color.red;
    public float alerte = 25f;
    private Image bar;
    private Text txt;
    private Color startColor;
	
    private float val;
    public float Val {
        get { return val; }
        set {
            val = value;
            // Clamping turns input like 130 or -5 into 100 or 0, so fillAmount stays within 0 to
            // 1.
            val = Mathf.Clamp(val, 0f, 100f);
            UpdateValue();
        }
    }
    private void Start()
    {
        bar = transform.Find("Bar").GetComponent<Image>();
        txt = bar.transform.Find("Text").GetComponent<Text>();
        startColor = bar.color;
        Val = 100f;
    }

    void UpdateValue()
    {
        txt.text = val.ToString("F0") + "%";
        bar.fillAmount = val/100f;
        if (val <= alerte)
            bar.color = AlerteColor;
        else bar.color = startColor;
    }
}
