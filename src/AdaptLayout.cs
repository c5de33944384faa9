/*
 * Fits a full-screen UI to tall screens by shrinking a content rectangle and filling the top and
 * bottom strips with two images. AdaptNow takes the screen's long-to-short ratio along the
 * configured orientation. On iOS, or on the Windows editor or Android when their flags are set, a
 * ratio above 16:9 insets the content, either by a fraction of the parent anchors or by fixed
 * pixel offsets. Otherwise the content is restored to the full parent and both strips collapse to
 * zero height. It runs on enable, and again adaptDelay seconds after any focus or pause change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdaptLayout : MonoBehaviour
{
    [SerializeField]
    private RectTransform self;

    [SerializeField]
    private RectTransform safeArea;

    [SerializeField]
    private Image top;

    [SerializeField]
    private Image bottom;

    [SerializeField]
    private bool portrait = true;

    /// <summary>
    /// Pixel inset applied at both top and bottom, used only when adaptByRate is false.
    /// </summary>
    [SerializeField]
    private float emptyHeight;

    /// <summary>
    /// Fraction of the parent height each strip takes when adapting by rate; with parent anchors
    /// 0..1 and 0.06, the content spans 0.06 to 0.94.
    /// </summary>
    [SerializeField]
    private float emptyRate = 0.06f;

    [SerializeField]
    private float adaptDelay;

    [SerializeField]
    private bool adaptEditor;

    [SerializeField]
    private bool adaptInAndroid;

    [SerializeField]
    private bool adaptByRate = true;

    private void OnEnable() {
        AdaptNow();
    }

    private void OnApplicationFocus(bool focus)
    {
        // Each focus or pause event starts its own coroutine, so two events close together lay the
        // UI out twice; the second pass reads the same screen state.
        StartCoroutine(AdaptWithDelay(adaptDelay));
    }

    private void OnApplicationPause(bool pause)
    {
        StartCoroutine(AdaptWithDelay(adaptDelay));
    }

    IEnumerator AdaptWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        AdaptNow();
    }

    private void AdaptNow() {
        float rate;

        if (portrait)
        {
            // A 1125x2436 portrait screen gives about 2.17, above 16/9 ≈ 1.78, so it takes the
            // adapting branch on a matching platform.
            rate = (float)Screen.height / Screen.width;
        }
        else
        {
            rate = (float)Screen.width / Screen.height;
        }

        if (rate > 16.0f/9.0f && (Application.platform == RuntimePlatform.IPhonePlayer || (Application.platform == RuntimePlatform.WindowsEditor && adaptEditor) || (Application.platform == RuntimePlatform.Android && adaptInAndroid)))
        {
            if (adaptByRate)
            {
                safeArea.anchorMin = self.anchorMin.OffsetY(emptyRate);
                safeArea.anchorMax = self.anchorMax.OffsetY(-emptyRate);
                safeArea.offsetMin = Vector2.zero;
                safeArea.offsetMax = Vector2.zero;

                top.rectTransform.anchorMin = self.anchorMin.NewY(1 - emptyRate);
                top.rectTransform.anchorMax = self.anchorMax;
                top.rectTransform.offsetMin = Vector2.zero;
                top.rectTransform.offsetMax = Vector2.zero;

                bottom.rectTransform.anchorMin = self.anchorMin;
                bottom.rectTransform.anchorMax = self.anchorMax.NewY(emptyRate);
                bottom.rectTransform.offsetMin = Vector2.zero;
                bottom.rectTransform.offsetMax = Vector2.zero;
            }
            else
            {
                // This branch only moves the content; the strip images keep whatever anchors they
                // already had.
                safeArea.anchorMin = self.anchorMin;
                safeArea.anchorMax = self.anchorMax;
                safeArea.offsetMin = new Vector2(0, emptyHeight);
                safeArea.offsetMax = new Vector2(0, -emptyHeight);
            }
        }
        else if (rate > 0)
        {
            safeArea.anchorMin = self.anchorMin;
            safeArea.anchorMax = self.anchorMax;
            safeArea.offsetMin = Vector2.zero;
            safeArea.offsetMax = Vector2.zero;

            // Both strips become zero-height lines at the parent's top and bottom edges, which
            // hides them without disabling them.
            top.rectTransform.anchorMin = self.anchorMin.NewY(self.anchorMax.y);
            top.rectTransform.anchorMax = self.anchorMax;
            top.rectTransform.offsetMin = Vector2.zero;
            top.rectTransform.offsetMax = Vector2.zero;

            bottom.rectTransform.anchorMin = self.anchorMin;
            bottom.rectTransform.anchorMax = self.anchorMax.NewY(self.anchorMin.y);
            bottom.rectTransform.offsetMin = Vector2.zero;
            bottom.rectTransform.offsetMax = Vector2.zero;
        }
        else
        {
            // Reached when rate is zero or NaN, for example on a 0x0 screen, where 0/0 fails every
            // comparison.
            Debug.LogError("Resulation error: width:" + Screen.width + ", height:" + Screen.height + ", rate:" + rate);
        }
    }

    public void TopChangeSprite(Sprite newSprite)
    {
        top.sprite = newSprite;
    }

    public void BottomChangeSprite(Sprite newSprite)
    {
        bottom.sprite = newSprite;
    }
}
