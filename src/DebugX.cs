using UnityEngine;

/// <summary>
/// Debug shapes drawn from Debug.DrawLine.
/// </summary>
public static class DebugX
{
    private const float arrowHeadLength = 0.25f;
    private const int circleSegments = 16;

    /// <summary>
    /// A line from position to position + direction, with a head at its end.
    /// </summary>
    public static void DrawArrow(Vector3 position, Vector3 direction, Color color)
    {
        Vector3 end = position + direction;
        Debug.DrawLine(position, end, color);

        if (direction == Vector3.zero)
        {
            return;
        }

        Vector3 back = -direction.normalized * arrowHeadLength;
        Vector3 side = Perpendicular(direction) * (arrowHeadLength * 0.5f);
        Debug.DrawLine(end, end + back + side, color);
        Debug.DrawLine(end, end + back - side, color);
    }
    /// <summary>
    /// A capsule whose sphere centres are start and end.
    /// </summary>
    public static void DrawCapsule(Vector3 start, Vector3 end, Color color, float radius)
    {
        Vector3 axis = end - start;
        if (axis == Vector3.zero)
        {
            axis = Vector3.up;
        }

        Vector3 up = axis.normalized;
        Vector3 right = Perpendicular(up);
        Vector3 forward = Vector3.Cross(up, right);

        // Rings around both ends
        DrawArc(start, right, forward, color, radius, 2.0f * Mathf.PI);
        DrawArc(end, right, forward, color, radius, 2.0f * Mathf.PI);

        // Sides
        Debug.DrawLine(start + right * radius, end + right * radius, color);
        Debug.DrawLine(start - right * radius, end - right * radius, color);
        Debug.DrawLine(start + forward * radius, end + forward * radius, color);
        Debug.DrawLine(start - forward * radius, end - forward * radius, color);

        // Half circles over both caps
        DrawArc(end, right, up, color, radius, Mathf.PI);
        DrawArc(end, forward, up, color, radius, Mathf.PI);
        DrawArc(start, right, -up, color, radius, Mathf.PI);
        DrawArc(start, forward, -up, color, radius, Mathf.PI);
    }

    private static Vector3 Perpendicular(Vector3 direction)
    {
        Vector3 side = Vector3.Cross(direction, Vector3.up);
        if (side.sqrMagnitude < 0.0001f)
        {
            side = Vector3.Cross(direction, Vector3.right);
        }
        return side.normalized;
    }

    // Arc of the given angle from a toward b
    private static void DrawArc(Vector3 center, Vector3 a, Vector3 b, Color color, float radius, float angle)
    {
        Vector3 previous = center + a * radius;
        for (int i = 1; i <= circleSegments; i++)
        {
            float t = angle * i / circleSegments;
            Vector3 next = center + (a * Mathf.Cos(t) + b * Mathf.Sin(t)) * radius;
            Debug.DrawLine(previous, next, color);
            previous = next;
        }
    }
}
