using UnityEngine;

public static class Vector2Extension
{
    public static Vector2 NewX(this Vector2 v, float x)
    {
        return new Vector2(x, v.y);
    }

    public static Vector2 NewY(this Vector2 v, float y)
    {
        return new Vector2(v.x, y);
    }

    public static Vector2 OffsetX(this Vector2 v, float dx)
    {
        return new Vector2(v.x + dx, v.y);
    }

    public static Vector2 OffsetY(this Vector2 v, float dy)
    {
        return new Vector2(v.x, v.y + dy);
    }

    /// <summary>
    /// The direction in degrees, counter-clockwise from +x: (0, 1) gives 90.
    /// </summary>
    public static float Angle(this Vector2 v)
    {
        return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
    }

    public static Vector3 ToV3(this Vector2 v)
    {
        return new Vector3(v.x, v.y, 0f);
    }

    /// <summary>
    /// Lays the vector on the ground plane: (x, y) becomes (x, 0, y).
    /// </summary>
    public static Vector3 XZV3(this Vector2 v)
    {
        return new Vector3(v.x, 0f, v.y);
    }
}
