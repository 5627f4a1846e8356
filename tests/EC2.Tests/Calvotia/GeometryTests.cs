/*
 * Checks the 2D geometry types and algorithms against small cases whose answers can be worked by
 * hand: rotation, vectors, null comparison, intervals, infinite lines, segments, a triangle and
 * the convex hull. Each fact builds its own inputs and shares no state with the others.
 */
using EC2.Math;
using EC2.Math.Algorithms;
using Xunit;

namespace EC2.Tests.Calvotia
{
    public class GeometryTests
    {
        [Fact]
        public void RotationTurnsPointsCounterClockwise()
        {
            Point2d p = Matrix2d.Mul(new Point2d(2, 0), Matrix2d.CreateRotation(System.Math.PI / 2));
            Assert.True(p == new Point2d(0, 2));
            // (5,3) minus (2,-1) is (3,4), a 3-4-5 vector, so its length is exactly 5.
            Vector2d v = new Point2d(5, 3) - new Point2d(2, -1);
            Assert.Equal(5.0, v.Length, 9);
        }

        [Fact]
        public void VectorAlongAnAxisIsColinearOnlyWithThatAxis()
        {
            Assert.True(new Vector2d(0, 3).IsColinearTo(new Vector2d(0, 1)));
            Assert.False(new Vector2d(1, 1).IsColinearTo(new Vector2d(0, 1)));
        }

        [Fact]
        public void PointComparesWithNullWithoutThrowing()
        {
            Point2d p = new Point2d(1, 2);
            Point2d none = null;
            Assert.False(p == null);
            Assert.True(p != null);
            Assert.True(none == null);
            Assert.False(none != null);
        }

        [Fact]
        public void IntervalsJoinIntersectAndMeasureDistance()
        {
            Interval1d a = new Interval1d(0, 2);
            // Built with its ends reversed; the results below only hold if it is treated as [1,3].
            Interval1d b = new Interval1d(3, 1);
            Assert.True((a * b).IsEqualTo(new Interval1d(1, 2)));
            Assert.True((a + b).IsEqualTo(new Interval1d(0, 3)));
            Assert.True((a * new Interval1d(5, 6)).IsNull);
            // [0,2] and [5,6] are 3 apart between 2 and 5, and the distance is the same in either
            // order.
            Assert.Equal(3.0, a.DistanceTo(new Interval1d(5, 6)), 9);
            Assert.Equal(3.0, new Interval1d(5, 6).DistanceTo(a), 9);
        }

        [Fact]
        public void LinesIntersectAndProjectPoints()
        {
            Line2d diagonal = new Line2d(new Point2d(0, 0), new Point2d(1, 1));
            // Taken as x − 3 = 0, the vertical line x = 3 meets y = x at (3,3).
            Assert.True(diagonal.LineIntersect(new Line2d(1, 0, -3)) == new Point2d(3, 3));
            Assert.True(diagonal.NearestPointTo(new Point2d(2, 0)) == new Point2d(1, 1));
            // This line is y = x + 1, parallel to the diagonal, so there is no intersection and
            // the result is null.
            Assert.Null(diagonal.LineIntersect(new Line2d(new Point2d(0, 1), new Point2d(1, 2))));
        }

        [Fact]
        public void SegmentsIntersectAndFollowScale()
        {
            LineSeg2d seg = new LineSeg2d(0, 0, 2, 0);
            Point2d pt;
            double t1, t2;
            Assert.True(seg.IntersectWith(new LineSeg2d(1, -1, 1, 1), out pt, out t1, out t2));
            Assert.True(pt == new Point2d(1, 0));
            // The segment ends at x = 2, so the vertical segment at x = 3 misses it.
            Assert.False(seg.IntersectWith(new LineSeg2d(3, -1, 3, 1), out pt, out t1, out t2));
            LineSeg2d slanted = new LineSeg2d(0.1, 0, 0, 0.1);
            Assert.True(slanted.IsPointOn(slanted.PointAtParam(0.2)));

            // After scaling by 2 the end point goes from (2,0) to (4,0), so x = 3 now lies on the
            // segment and the line x = 3 crosses it.
            seg.Scale(2);
            Assert.True(seg.EndPoint() == new Point2d(4, 0));
            Assert.True(seg.IsPointOn(new Point2d(3, 0)));
            Assert.True(seg.IsIntersect(new Line2d(1, 0, -3)));
        }

        [Fact]
        public void TriangleMeasuresAndContainsPoints()
        {
            Triangle t = new Triangle(new System.Windows.Point(0, 0), new System.Windows.Point(3, 0), new System.Windows.Point(0, 4));
            Assert.Equal(6.0, t.GetArea(), 9);
            Assert.Equal(System.Math.PI / 2, t.GetAAngle(), 9);
            Assert.True(t.IsPointIn(new System.Windows.Point(1, 1)));
            Assert.False(t.IsPointIn(new System.Windows.Point(3, 3)));
            // (1,0) lies on the edge from (0,0) to (3,0), and a point on an edge is not counted as
            // inside.
            Assert.False(t.IsPointIn(new System.Windows.Point(1, 0)));
        }

        [Fact]
        public void ConvexHullDropsInnerPoints()
        {
            // (9,1) lies inside the triangle (0,0), (5,10), (10,0), because the right edge is at x
            // = 9.5 when y = 1.
            Point2d[] hull = ConvexHull.CreateConvexHull(new[] { new Point2d(0, 0), new Point2d(5, 10), new Point2d(9, 1), new Point2d(10, 0) });
            Assert.Equal(3, hull.Length);
            Assert.DoesNotContain(hull, p => p == new Point2d(9, 1));

            hull = ConvexHull.CreateConvexHull(new[] { new Point2d(0, 0), new Point2d(4, 0), new Point2d(2, 1), new Point2d(4, 4), new Point2d(0, 4) });
            Assert.Equal(4, hull.Length);
            Assert.DoesNotContain(hull, p => p == new Point2d(2, 1));
        }
    }
}
