// Stand-in for iTween: PointOnPath (a Catmull-Rom curve through every point of a path) and the iTweenPath
// component that holds a path's nodes.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
    // percent 0 gives the first point and 1 the last; the sections between points get equal shares of percent.
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path == null || path.Length == 0)
            throw new ArgumentException("A path needs at least one point.", "path");
        if (path.Length == 1)
            return path[0];

        int sections = path.Length - 1;
        float t = Mathf.Clamp01(percent) * sections;
        int i = Math.Min((int)t, sections - 1);
        float u = t - i;

        Vector3 p1 = path[i];
        Vector3 p2 = path[i + 1];
        // Past either end, a control point is mirrored so that the curve leaves the end towards its neighbour.
        Vector3 p0 = i > 0 ? path[i - 1] : p1 * 2f - p2;
        Vector3 p3 = i + 2 < path.Length ? path[i + 2] : p2 * 2f - p1;

        return 0.5f * (p1 * 2f
            + (p2 - p0) * u
            + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u)
            + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u));
    }
}

public class iTweenPath : MonoBehaviour
{
    public List<Vector3> nodes = new List<Vector3>();
}
