/*
 * Switches a RectTransform's height between shrinkHeight and the height it had at Start, setting
 * sizeDelta.y through an iTween value tween.
 */
using DG.Tweening;
using UnityEngine;

public class VerticalExpandLayout : MonoBehaviour
{
    public float shrinkHeight;

    private RectTransform rectTransform;
    private float expandHeight;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    void Start()
    {
        // Captured in Start, so Expand restores the height the object had before its first frame.
        expandHeight = rectTransform.sizeDelta.y;
    }

    public void SetExpanded(bool expanded)
    {
        if (expanded)
        {
            Expand();
        }
        else
        {
            Shrink();
        }
    }

    public void Shrink()
    {
        ChangeHeightTo(shrinkHeight);
    }

    public void Expand()
    {
        ChangeHeightTo(expandHeight);
    }

    public void ChangeHeightTo(float height, float time = 0)
    {
        // iTween calls OnHeightUpdate by name with each tweened value, so that method name must
        // stay as is. Shrink and Expand pass no time, so they use 0.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", rectTransform.sizeDelta.y,
            "to", height,
            "time", time,
            "easetype", iTween.EaseType.easeInBack,
            "onupdate", "OnHeightUpdate"
            ));
    }

    void OnHeightUpdate(float height)
    {
        rectTransform.sizeDelta = rectTransform.sizeDelta.NewY(height);
    }
}
