/*
 * Holds a triangle as three WPF points and derives its centroid, area, side lengths and interior
 * angles from them. Area uses Heron's formula and the angles use the law of cosines, both built on
 * the side-length getters. The containment test first excludes points lying on an edge, then tests
 * the segment from the point to each vertex against the line through the opposite side.
 */
using System;
using System.Windows;

namespace EC2.Math
{
    public class Triangle
    {
        public Point A { get; set; }
        public Point B { get; set; }
        public Point C { get; set; }


        public Triangle()
        {
        }

        public Triangle(Point a, Point b, Point c)
        {
            A = a;
            B = b;
            C = c;
        }

        public Point GetGravityCenter()
        {
            // Averages the vertex coordinates, e.g. (0,0), (3,0), (0,3) gives (1,1).
            return new Point((A.X + B.X + C.X) / 3, (A.Y + B.Y + C.Y) / 3);
        }

        public double GetArea()
        {
            var ab = A.DistanceTo(B);
            var bc = B.DistanceTo(C);
            var ca = A.DistanceTo(C);
            // p is the semi-perimeter; for sides 3, 4, 5, p = 6 and the area is sqrt(6*1*2*3) = 6.
            var p = (ab + bc + ca) / 2;
            return System.Math.Sqrt(p * (p - bc) * (p - ca) * (p - ab));
        }

        public double GetABLength()
        {
            return A.DistanceTo(B);
        }

        public double GetBCLength()
        {
            return B.DistanceTo(C);
        }

        public double GetACLength()
        {
            return A.DistanceTo(C);
        }

        /// <summary>
        /// a, b, c are the sides opposite A, B, C; Math.Acos returns the angle in radians, in the
        /// range 0 to π.
        /// </summary>
        public double GetBAngle()
        {
            var a = GetBCLength();
            var b = GetACLength();
            var c = GetABLength();
            //cos B = (a^2 + c^2 - b^2)/(2ac)
            return System.Math.Acos((a * a + c * c - b * b) / (2 * a * c));
        }

        public double GetAAngle()
        {
            var a = GetBCLength();
            var b = GetACLength();
            var c = GetABLength();
            //cos A = (b^2 + c^2 - a^2)/(2bc)
            return System.Math.Acos((-a * a + c * c + b * b) / (2 * b * c));
        }

        public double GetCAngle()
        {
            var a = GetBCLength();
            var b = GetACLength();
            var c = GetABLength();
            //cos C = (a^2 + b^2 - c^2)/(2ab)
            return System.Math.Acos((a * a - c * c + b * b) / (2 * a * b));
        }

        public bool IsPointIn(Point p)
        {
            // Points on the boundary count as outside, so only strict interior points return true.
            if (IsPointOnEdge(p))
            {
                return false;
            }

            var lineAB = new Line2d(A, B);
            var lineBC = new Line2d(B, C);
            var lineCA = new Line2d(A, C);

            var lineSegPA = new LineSeg2d((Point2d)p, (Point2d)A);
            var lineSegPB = new LineSeg2d((Point2d)p, (Point2d)B);
            var lineSegPC = new LineSeg2d((Point2d)p, (Point2d)C);

            var hasBorderPC = lineSegPC.IsInternalIntersect(lineAB);
            var hasBorderPA = lineSegPA.IsInternalIntersect(lineBC);
            var hasBorderPB = lineSegPB.IsInternalIntersect(lineCA);

            // The point is inside only when none of the three vertex segments meets the line of
            // the side opposite that vertex.
            return !hasBorderPC && !hasBorderPA && !hasBorderPB;
        }
        private bool IsPointOnEdge(Point a)
        {
            var edge1 = new LineSeg2d((Point2d)A, (Point2d)B);
            var edge2 = new LineSeg2d((Point2d)B, (Point2d)C);
            var edge3 = new LineSeg2d((Point2d)A, (Point2d)C);


            return edge1.IsPointOn((Point2d)a, true) || edge3.IsPointOn((Point2d)a, true) || edge2.IsPointOn((Point2d)a, true);
        }
    }
}
