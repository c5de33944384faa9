/*
 * These helpers return new vectors with one component replaced or shifted, clamped into bounds, or
 * combined axis by axis. Vector3 is a struct passed by value, so the receiver is left unchanged.
 */
using UnityEngine;

public static class Vector3Extension
{
    public static Vector3 NewX(this Vector3 v, float x)
    {
        return new Vector3(x, v.y, v.z);
    }

    public static Vector3 NewY(this Vector3 v, float y)
    {
        return new Vector3(v.x, y, v.z);
    }

    public static Vector3 NewZ(this Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector3 OffsetX(this Vector3 v, float dx)
    {
        return new Vector3(v.x + dx, v.y, v.z);
    }

    public static Vector3 OffsetY(this Vector3 v, float dy)
    {
        return new Vector3(v.x, v.y + dy, v.z);
    }

    /// <summary>
    /// The nearest point inside the bounds.
    /// </summary>
    public static Vector3 Clamp(this Vector3 v, Bounds bounds)
    {
        Vector3 min = bounds.min;
        Vector3 max = bounds.max;
        // Each axis is clamped on its own, so a point outside the box lands on its nearest face,
        // edge or corner. For example, (5, -2, 0) in bounds from (0, 0, 0) to (1, 1, 1) gives (1,
        // 0, 0).
        return new Vector3(Mathf.Clamp(v.x, min.x, max.x), Mathf.Clamp(v.y, min.y, max.y), Mathf.Clamp(v.z, min.z, max.z));
    }

    /// <summary>
    /// Component-wise product.
    /// </summary>
    public static Vector3 Multiple(this Vector3 a, Vector3 b)
    {
        return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    /// <summary>
    /// Component-wise quotient.
    /// </summary>
    public static Vector3 Divide(this Vector3 a, Vector3 b)
    {
        // A zero component in b gives infinity or NaN on that axis, since float division does not
        // throw.
        return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }
}
