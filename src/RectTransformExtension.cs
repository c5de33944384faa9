using UnityEngine;

/// <summary>
/// World rects of UI objects, axis-aligned (rotation is not taken into account).
/// </summary>
public static class RectTransformExtension
{
    public static Rect GetWorldRect(this RectTransform rt)
    {
        Rect rect = rt.rect;
        Vector3 scale = rt.lossyScale;
        Vector3 position = rt.position;
        return new Rect(position.x + rect.x * scale.x, position.y + rect.y * scale.y, rect.width * scale.x, rect.height * scale.y);
    }

    /// <summary>
    /// Resizes rt so that its world size is the target's, whatever its anchors.
    /// </summary>
    public static void MakeSameSizeAs(this RectTransform rt, RectTransform target)
    {
        Rect world = target.GetWorldRect();
        Vector3 scale = rt.lossyScale;
        Vector2 size = new Vector2(world.width / scale.x, world.height / scale.y);
        rt.sizeDelta += size - rt.rect.size;
    }

    /// <summary>
    /// Moves rt so that its center lies on the target's center. A camera maps its side between
    /// world and screen; null means a screen-space overlay canvas, where the two are the same.
    /// </summary>
    public static void MakeSameCenterAs(this RectTransform rt, RectTransform target, Camera fromCamera = null, Camera toCamera = null)
    {
        Vector3 center = target.GetWorldRect().center;
        center.z = target.position.z;
        if (fromCamera != null) center = fromCamera.WorldToScreenPoint(center);
        if (toCamera != null) center = toCamera.ScreenToWorldPoint(center);
        Vector2 offset = (Vector2)center - rt.GetWorldRect().center;
        rt.position += new Vector3(offset.x, offset.y, 0f);
    }

    public static void MakeSameAnchorAs(this RectTransform rt, RectTransform target)
    {
        rt.anchorMin = target.anchorMin;
        rt.anchorMax = target.anchorMax;
        rt.anchoredPosition = target.anchoredPosition;
    }

    /// <summary>
    /// The rect, in rt's local space, that covers the world bounds as seen on screen through the world camera, or
    /// the main camera when it is null.
    /// </summary>
    public static Rect WorldBoundsToLocalRectInRectangle(this RectTransform rt, Bounds bounds, Camera worldCamera, Camera uiCamera)
    {
        Camera camera = worldCamera != null ? worldCamera : Camera.main;
        Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
        Vector2 max = new Vector2(float.MinValue, float.MinValue);
        for (int i = 0; i < 8; i++)
        {
            Vector3 corner = new Vector3(
                (i & 1) == 0 ? bounds.min.x : bounds.max.x,
                (i & 2) == 0 ? bounds.min.y : bounds.max.y,
                (i & 4) == 0 ? bounds.min.z : bounds.max.z);
            Vector3 screen = camera.WorldToScreenPoint(corner);
            Vector2 local;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, screen, uiCamera, out local);
            min = new Vector2(Mathf.Min(min.x, local.x), Mathf.Min(min.y, local.y));
            max = new Vector2(Mathf.Max(max.x, local.x), Mathf.Max(max.y, local.y));
        }
        return new Rect(min, max - min);
    }
}
