using UnityEngine;

public static class TransformExtension
{
    public static void DestroyAllChildren(this Transform t)
    {
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(t.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Whether the mouse is over this object: inside its rect for UI, otherwise inside its
    /// renderer's bounds seen through the main camera (x and y only).
    /// </summary>
    public static bool HitTest(this Transform t)
    {
        RectTransform rectTransform = t as RectTransform;
        if (rectTransform != null)
        {
            return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, Input.mousePosition, null);
        }
        Renderer renderer = t.GetComponent<Renderer>();
        if (renderer == null) return false;
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Bounds bounds = renderer.bounds;
        return point.x >= bounds.min.x && point.x <= bounds.max.x && point.y >= bounds.min.y && point.y <= bounds.max.y;
    }
}
