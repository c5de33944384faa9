using UnityEngine;

/// <summary>
/// A path through its nodes, in order: straight lines between them, or a Catmull-Rom curve
/// through them. Points are spaced by length along the path.
/// </summary>
public class EzSpline
{
    const int samplesPerSegment = 16;

    readonly Vector3[] nodes;

    readonly bool useStraightLines;

    readonly float[] segmentLengths;

    readonly float length;

    public EzSpline(Vector3[] nodes, bool useStraightLines = false)
    {
        this.nodes = nodes;
        this.useStraightLines = useStraightLines;

        segmentLengths = new float[Mathf.Max(nodes.Length - 1, 0)];
        for (int i = 0; i < segmentLengths.Length; i++)
        {
            Vector3 previous = nodes[i];
            for (int s = 1; s <= samplesPerSegment; s++)
            {
                Vector3 point = GetSegmentPoint(i, (float)s / samplesPerSegment);
                segmentLengths[i] += Vector3.Distance(previous, point);
                previous = point;
            }
            length += segmentLengths[i];
        }
    }

    /// <summary>
    /// The point at a fraction t (0 to 1) of the path's length.
    /// </summary>
    public Vector3 GetPoint(float t)
    {
        if (segmentLengths.Length == 0) return nodes[0];

        float distance = Mathf.Clamp(t, 0f, 1f) * length;
        int i = 0;
        while (i < segmentLengths.Length - 1 && distance > segmentLengths[i])
        {
            distance -= segmentLengths[i];
            i++;
        }
        return GetSegmentPoint(i, segmentLengths[i] > 0f ? Mathf.Min(distance / segmentLengths[i], 1f) : 0f);
    }

    Vector3 GetSegmentPoint(int segment, float u)
    {
        Vector3 p1 = nodes[segment];
        Vector3 p2 = nodes[segment + 1];
        if (useStraightLines) return p1 + (p2 - p1) * u;

        // The end nodes stand in for the missing neighbours at both ends.
        Vector3 p0 = nodes[Mathf.Max(segment - 1, 0)];
        Vector3 p3 = nodes[Mathf.Min(segment + 2, nodes.Length - 1)];
        float u2 = u * u;
        float u3 = u2 * u;
        return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * u2 + (p1 * 3f - p0 - p2 * 3f + p3) * u3) * 0.5f;
    }
}
