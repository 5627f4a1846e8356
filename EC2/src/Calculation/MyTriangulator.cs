using System;
using System.Collections.Generic;
using System.Windows;

namespace EC2.Calculation
{
    /// <summary>
    /// A triangle of a triangulated section outline.
    /// </summary>
    public class MyTriangle
    {
        public MyTriangle(Point vertex1, Point vertex2, Point vertex3)
        {
            Vertex1 = vertex1;
            Vertex2 = vertex2;
            Vertex3 = vertex3;
        }

        public Point Vertex1 { get; set; }
        public Point Vertex2 { get; set; }
        public Point Vertex3 { get; set; }
    }

    /// <summary>
    /// Splits a simple polygon (convex or not, either orientation) into triangles by ear clipping.
    /// </summary>
    public class MyTriangulator
    {
        public List<MyTriangle> Triangulate(List<Point> polygon)
        {
            List<MyTriangle> triangles = new List<MyTriangle>();
            List<Point> points = new List<Point>(polygon);
            // A closing point that repeats the first one is dropped.
            if (points.Count > 1 && points[0] == points[points.Count - 1])
            {
                points.RemoveAt(points.Count - 1);
            }
            // The sign lets the tests below work for either winding. A zero-area outline gives 0,
            // so no ear is found and the outline is cut as a fan.
            double orientation = System.Math.Sign(SignedArea(points));
            while (points.Count > 3)
            {
                int ear = -1;
                for (int i = 0; i < points.Count && ear < 0; i++)
                {
                    Point a = points[(i + points.Count - 1) % points.Count], b = points[i], c = points[(i + 1) % points.Count];
                    // Reflex vertices are never taken as ears, and neither are collinear ones,
                    // because the test includes zero.
                    if (Cross(a, b, c) * orientation <= 0)
                    {
                        continue;
                    }
                    bool empty = true;
                    for (int j = 0; j < points.Count && empty; j++)
                    {
                        Point p = points[j];
                        // Points on the candidate's edges count as inside, so a vertex touching an
                        // edge blocks the ear. Copies of a, b or c are skipped because Point
                        // compares by value.
                        if (p != a && p != b && p != c && Cross(a, b, p) * orientation >= 0 && Cross(b, c, p) * orientation >= 0 && Cross(c, a, p) * orientation >= 0)
                        {
                            empty = false;
                        }
                    }
                    if (empty)
                    {
                        ear = i;
                    }
                }
                // Only collinear or degenerate vertices are left: the rest is cut as a fan.
                if (ear < 0)
                {
                    ear = 0;
                }
                // Each pass adds one triangle and removes one vertex, so n vertices give n - 2
                // triangles.
                triangles.Add(new MyTriangle(points[(ear + points.Count - 1) % points.Count], points[ear], points[(ear + 1) % points.Count]));
                points.RemoveAt(ear);
            }
            if (points.Count == 3)
            {
                triangles.Add(new MyTriangle(points[0], points[1], points[2]));
            }
            return triangles;
        }

        /// <summary>
        /// Positive for a counterclockwise turn with Y up: (0,0), (1,0), (0,1) gives 1.
        /// </summary>
        private static double Cross(Point a, Point b, Point c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        /// <summary>
        /// This is the shoelace formula. The unit square listed counterclockwise gives +1, and
        /// listed clockwise gives -1.
        /// </summary>
        internal static double SignedArea(List<Point> points)
        {
            double area = 0d;
            for (int i = 0; i < points.Count; i++)
            {
                Point p = points[i], q = points[(i + 1) % points.Count];
                area += p.X * q.Y - q.X * p.Y;
            }
            return area / 2d;
        }
    }
}
