using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a progress from 0 to 1 as the fill of an image and an optional percent text.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public Image fillImage;
    public Text percentText;

    public float progress
    {
        get { return fillImage.fillAmount; }
        set
        {
            fillImage.fillAmount = value;
            if (percentText != null)
                percentText.text = Mathf.RoundToInt(value * 100) + "%";
        }
    }
}
