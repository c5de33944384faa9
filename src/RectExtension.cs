using UnityEngine;

public static class RectExtension
{
    /// <summary>
    /// The rect grown by zoom on every side (shrunk when negative), keeping its center.
    /// </summary>
    public static Rect GetZoomed(this Rect r, Vector2 zoom)
    {
        return new Rect(r.x - zoom.x, r.y - zoom.y, r.width + zoom.x * 2f, r.height + zoom.y * 2f);
    }

    public static Vector2 RandomPosition(this Rect r)
    {
        return new Vector2(Mathf.Lerp(r.xMin, r.xMax, Random.value), Mathf.Lerp(r.yMin, r.yMax, Random.value));
    }

    /// <summary>
    /// A flat box at z 0 over the rect.
    /// </summary>
    public static Bounds ToBounds(this Rect r)
    {
        return new Bounds(new Vector3(r.center.x, r.center.y, 0f), new Vector3(r.width, r.height, 0f));
    }
}
