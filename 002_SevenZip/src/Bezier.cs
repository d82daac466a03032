using UnityEngine;

/// <summary>
/// Cubic Bezier curve from p0 to p3. The two handles are given relative to their end points:
/// the first control point is p0 + handle1 and the second is p3 + handle2.
/// </summary>
public class Bezier
{
    public Vector3 p0;
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 p3;

    public Bezier(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        p0 = v0;
        p1 = v1;
        p2 = v2;
        p3 = v3;
    }

    /// <summary>
    /// The point at t (0 gives p0, 1 gives p3).
    /// </summary>
    public Vector3 GetPointAtTime(float t)
    {
        Vector3 c1 = p0 + p1;
        Vector3 c2 = p3 + p2;
        float u = 1f - t;
        return u * u * u * p0 + 3f * u * u * t * c1 + 3f * u * t * t * c2 + t * t * t * p3;
    }
}
