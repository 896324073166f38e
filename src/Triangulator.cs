/*
 * Ear-clipping triangulation of a simple polygon given as an ordered point list. Triangulate
 * copies the points into a shared static list that Area, Snip and InsideTriangle read, so those
 * helpers only mean something during a Triangulate call, and calls must not overlap. The polygon
 * is walked counter-clockwise, cutting one ear at a time and dropping its tip vertex until only
 * three vertices remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 三角剖分
/// 
/// usage:
///  Vector2[] points = shapeDataAsset.points; 
///  int[] indices = Triangulator.Triangulate(points);
///  shapedata.indices = indices;
/// </summary>
public static class Triangulator
{
    /// <summary>
    /// 点集合
    /// </summary>
    private static readonly List<Vector2> m_points = new List<Vector2>();

    /// <summary>
    /// To triangulate Vector2 array of points using simple O(n^2) ear-cutting algorithm
    /// </summary>
    /// <param name="points">
    /// Array of <see cref="Vector2"/> containing arbitrary 2d points<br />
    /// </param>
    /// <returns>
    /// Array of indices to the original vertex array
    /// </returns>
    public static int[] Triangulate(Vector2[] points)
    {
        m_points.Clear();

        m_points.AddRange(points);

        var indices = new List<int>();

        var n = m_points.Count;
        if (n < 3)
        {
            return indices.ToArray();
        }

        // V holds the live polygon's point indices. It is reversed when the signed area is not
        // positive, so the walk is always counter-clockwise.
        var V = new int[n];

        if (Area() > 0)
        {
            for (var v = 0; v < n; v++)
                V[v] = v;
        }
        else
        {
            for (var v = 0; v < n; v++)
                V[v] = n - 1 - v;
        }

        var nv = n;
        // If 2·nv candidates in a row fail, as on self-intersecting or degenerate input, the
        // triangles found so far are returned.
        var count = 2 * nv;
        for (int m = nv - 1; nv > 2;)
        {
            if (count-- <= 0)
            {
                indices.Reverse();
                return indices.ToArray();
            }

            var u = m;
            if (nv <= u) u = 0;
            m = u + 1;
            if (nv <= m) m = 0;
            var w = m + 1;
            if (nv <= w) w = 0;

            if (Snip(u, m, w, nv, V))
            {
                int a = V[u];
                int b = V[m];
                int c = V[w];
                indices.Add(a);
                indices.Add(b);
                indices.Add(c);
                // This drops the ear tip V[m] by shifting the rest left. For the square
                // (0,0),(1,0),(1,1),(0,1), the ears cut are 3,0,1 and then 1,2,3.
                for (int s = m, t = m + 1; t < nv; s++, t++)
                    V[s] = V[t];
                nv--;
                count = 2 * nv;
            }
        }

        // Reversing turns each triple a,b,c into c,b,a, so the square above returns 3,2,1,1,0,3,
        // wound clockwise.
        indices.Reverse();
        return indices.ToArray();
    }

    /// <summary>
    /// 面积
    /// </summary>
    private static float Area()
    {
        int n = m_points.Count;

        float A = 0.0f;

        for (int p = n - 1, q = 0; q < n; p = q++)
        {
            Vector2 pval = m_points[p];
            Vector2 qval = m_points[q];
            A += pval.x * qval.y - qval.x * pval.y;
        }

        // This is the shoelace formula, positive for counter-clockwise points with y pointing up.
        return A * 0.5f;
    }

    private static bool Snip(int u, int v, int w, int n, int[] V)
    {
        int p;
        Vector2 A = m_points[V[u]];
        Vector2 B = m_points[V[v]];
        Vector2 C = m_points[V[w]];
        // Corners that are reflex or collinear, with a cross product below Epsilon, are not ears.
        if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
            return false;
        for (p = 0; p < n; p++)
        {
            if ((p == u) || (p == v) || (p == w))
                continue;
            Vector2 P = m_points[V[p]];
            if (InsideTriangle(A, B, C, P))
                return false;
        }

        return true;
    }

    /// <summary>
    /// 是否在三角形内部
    /// </summary>
    private static bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
    {
        float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
        float cCROSSap, bCROSScp, aCROSSbp;

        ax = C.x - B.x;
        ay = C.y - B.y;
        bx = A.x - C.x;
        by = A.y - C.y;
        cx = B.x - A.x;
        cy = B.y - A.y;
        apx = P.x - A.x;
        apy = P.y - A.y;
        bpx = P.x - B.x;
        bpy = P.y - B.y;
        cpx = P.x - C.x;
        cpy = P.y - C.y;

        aCROSSbp = ax * bpy - ay * bpx;
        cCROSSap = cx * apy - cy * apx;
        bCROSScp = bx * cpy - by * cpx;

        // Returns true when P is inside, or on an edge of, the counter-clockwise triangle ABC.
        return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
    }
}
