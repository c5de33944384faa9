using UnityEngine;

/// <summary>
/// Slots for a formation round a centre: count slots evenly on a circle of radius, then the next
/// count on a circle one radius further out, and so on.
/// </summary>
public class CircleFormer : MonoBehaviour
{
    public float radius = 2f;

    public int count = 8;

    public Vector3 GetPosition(Vector3 center, int index)
    {
        int ring = index / count;
        float angle = 2f * Mathf.PI * (index % count) / count;
        float ringRadius = radius * (ring + 1);
        return center + new Vector3(Mathf.Cos(angle) * ringRadius, 0f, Mathf.Sin(angle) * ringRadius);
    }
}
