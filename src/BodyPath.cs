using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The track a snake's head has left, newest point first; the body parts are laid along it.
/// </summary>
public class BodyPath
{
    private readonly List<Vector3> points = new List<Vector3>();

    public void addPointToHead(Vector3 point)
    {
        points.Insert(0, point);
    }

    /// <summary>
    /// The places of count parts behind the head, each spacing further along the track than the one
    /// before; parts past the track's end wait at its end. The track beyond the last part is dropped.
    /// </summary>
    public Vector3[] PlacesBehindHead(int count, float spacing)
    {
        Vector3[] places = new Vector3[count];
        int segment = 0;
        Vector3 at = points[0];
        for (int i = 0; i < count; i++)
        {
            float left = spacing;
            while (segment + 1 < points.Count)
            {
                float length = (points[segment + 1] - at).magnitude;
                if (length >= left)
                {
                    at += (points[segment + 1] - at) * (left / length);
                    break;
                }
                left -= length;
                at = points[++segment];
            }
            places[i] = at;
        }
        if (segment + 2 < points.Count)
            points.RemoveRange(segment + 2, points.Count - segment - 2);
        return places;
    }
}
