/*
 * Provides 2D geometry over WPF Point lists: point-on-segment and segment-intersection tests built
 * on a doubled signed triangle area, even-odd point-in-polygon tests with or without the boundary,
 * axis-aligned ray casting against polygon edges, orientation detection, and polygon offsetting
 * through Clipper. The ray routines turn a direction into a finite segment that ends just past the
 * polygon's extent. They then find the edges that segment touches and intersect each of those
 * edges with it. Polygons are treated as closed, and each edge walk pairs the last vertex with the
 * first through GetByCircularIndex. The point-in-polygon helper removes a repeated closing vertex
 * from the caller's list for the duration of the test and puts it back before returning.
 */
using ClipperLib;
using EC2.Math.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EC2.Math
{
    public static class GeometricAlgorithms
    {
        /// <summary>
        /// Axis-aligned ray directions: Up means increasing Y and Right means increasing X, as
        /// GetMaxPerimeterPoint extends the ray.
        /// </summary>
        public enum Direction
        {
            Up,
            Down,
            Left,
            Right,
        }


        // \brief Three short algorithms from Computer graphcs field. 
        // \detail 1) Check whether point is on line segment 
        // \         2) Check whether it is line segments intersect
        // \         3) Check whether point is inside polygon

        private static double TriangleArea2(Point a, Point b, Point c)
        {
            // Twice the signed area of triangle abc; it is zero when the three points are
            // collinear, and its sign tells which side of line ab point c lies on.
            return ((a.X * b.Y) + (b.X * c.Y) + (c.X * a.Y) - (c.X * b.Y) - (a.X * c.Y) - (b.X * a.Y));
        }

        //ПРОВЕРЯЕТ ПРИНАДЛЕЖИТ ЛИ ТОЧКА ОТРЕЗКУ [EndPoint1, EndPoint2] 
        public static bool IsPointOnLineSegment(Point lineSegmentEndPoint1, Point lineSegmentEndPoint2, Point point, double precision = 1E-3)
        {
            bool isPointOnLineSegment = false;

            // The doubled area equals segment length times the point's distance from the line, so
            // the allowed distance shrinks as the segment grows: for segment (0,0)-(10,0) and
            // point (5,0.0002) the value is 0.002, which already fails the default 1E-3.
            if (System.Math.Abs(TriangleArea2(lineSegmentEndPoint1, lineSegmentEndPoint2, point)) < precision)
            {
                // Collinearity alone would accept points beyond the ends, so the point must also
                // fall inside the endpoints' bounding box, widened by precision on every side.
                if (System.Math.Min(lineSegmentEndPoint1.X - precision, lineSegmentEndPoint2.X - precision) <= point.X)
                {
                    if (point.X <= System.Math.Max(lineSegmentEndPoint1.X + precision, lineSegmentEndPoint2.X + precision))
                    {
                        if (System.Math.Min(lineSegmentEndPoint1.Y - precision, lineSegmentEndPoint2.Y - precision) <= point.Y)
                        {
                            if (point.Y <= System.Math.Max(lineSegmentEndPoint1.Y + precision, lineSegmentEndPoint2.Y + precision))
                            {
                                isPointOnLineSegment = true;
                            }
                        }
                    }
                }
            }

            return isPointOnLineSegment;
        }


        // ПРОВЕРЯЕТ ПЕРЕСЕКАЮТCЯ ЛИ ДВА ОТРЕЗКА p1p2 И q1q2
        // ПО ОПРЕДЕЛЕНИЮ ОТРЕЗКИ НЕ ПЕРЕСКАЮТСЯ, ЕСЛИ ПЕРЕСЕЧЕНИЯ НЕ СУЩЕСТВУЕТ
        public static bool IsLineSegmentsIntersect(Point p1, Point p2, Point q1, Point q2, Point? jointPoint = null, double precision = 1E-12)
        {
            bool isLineSegmentsIntersect = false;

            // Find the four orientations needed for general and special cases
            double fir = TriangleArea2(q1, q2, p1), sec = TriangleArea2(q1, q2, p2);
            // fir and sec give the sides of line q1q2 on which p1 and p2 lie; thi and fou give the
            // sides of line p1p2 on which q1 and q2 lie.
            double thi = TriangleArea2(p1, p2, q1), fou = TriangleArea2(p1, p2, q2);

            // fix double bug
            fir = (System.Math.Abs(fir) < precision) ? 0 : fir;
            sec = (System.Math.Abs(sec) < precision) ? 0 : sec;
            thi = (System.Math.Abs(thi) < precision) ? 0 : thi;
            fou = (System.Math.Abs(fou) < precision) ? 0 : fou;

            // A proper crossing requires each segment's endpoints to lie strictly on opposite
            // sides of the other segment.
            if (fir * sec < 0 && thi * fou < 0)
                isLineSegmentsIntersect = true;

            // p1 and q1(or p2 and q2) are the same points and this point belongs to both lines
            if ((jointPoint == null || jointPoint != p1) && IsPointOnLineSegment(q1, q2, p1))
                isLineSegmentsIntersect = true;


            // Together with the p1 check above, these endpoint checks catch touching and collinear
            // overlapping segments. They use IsPointOnLineSegment's own 1E-3 tolerance rather than
            // precision. An endpoint equal to jointPoint is skipped, so two edges that only share
            // that vertex are not reported.
            if ((jointPoint == null || jointPoint != p2) && IsPointOnLineSegment(q1, q2, p2))
                isLineSegmentsIntersect = true;


            if ((jointPoint == null || jointPoint != q1) && IsPointOnLineSegment(p1, p2, q1))
                isLineSegmentsIntersect = true;

            if ((jointPoint == null || jointPoint != q2) && IsPointOnLineSegment(p1, p2, q2))
                isLineSegmentsIntersect = true;

            return isLineSegmentsIntersect;
        }
        /// <summary>
        /// Проверка попадает точка на периметр или не попадает.
        /// Знаю не очень эффективно, но решение вопроса пришло не сразу
        /// </summary>
        /// <param name="polygon"> проверяемый полигон</param>
        /// <param name="point"> точка</param>
        /// <returns>bool</returns>
        public static bool IsPointOnPolygonPerimeter(List<Point> polygon, Point point)
        {
            bool isPointOnPolygonPerimeter = false;

            // Requires a non-empty polygon. firstPoint trails one vertex behind, so each pass
            // tests the edge from i to i+1, and the last pass wraps to the first vertex to test
            // the closing edge; the loop keeps going after a hit.
            var firstPoint = polygon[0];

            for (int i = 0; i < polygon.Count; i++)
            {
                var secondPoint = polygon.GetByCircularIndex(i + 1);

                if (IsPointOnLineSegment(firstPoint, secondPoint, point))
                {
                    isPointOnPolygonPerimeter = true;
                }
                firstPoint = secondPoint;
            }
            return isPointOnPolygonPerimeter;
        }

        public static bool ArePointsInPolygonsWithoutPerimeter(List<Point>[] polygons, List<Point> points)
        {
            // Stays true only while every point lies strictly inside every polygon; the breaks
            // leave both loops at the first failure, and empty inputs yield true.
            bool isPointsBelongsToPolygons = true;
            foreach (var polygon in polygons)
            {
                foreach (var point in points)
                {
                    if (!IsPointInPolygonWithoutPerimeter(polygon, point))
                        isPointsBelongsToPolygons = false;
                    if (!isPointsBelongsToPolygons)
                        break;
                }
                if (!isPointsBelongsToPolygons)
                    break;
            }
            return isPointsBelongsToPolygons;
        }

        /// <summary>
        /// Проверка попадает ли точка в полигон без периметра
        /// </summary>
        /// <param name="polygon"> проверяемый полигон</param>
        /// <param name="point"> точка</param>
        /// <returns>bool</returns>
        public static bool IsPointInPolygonWithoutPerimeter(List<Point> polygon, Point point)
        {
            // Points on the boundary are excluded by the perimeter check rather than by relying on
            // the crossing test.
            bool isPointInPolygon = IsPointInPolygon(polygon, point);
            if (isPointInPolygon)
                isPointInPolygon = !IsPointOnPolygonPerimeter(polygon, point);

            return isPointInPolygon;
        }

        /// <summary>
        /// Проверка попадает ли точка в полигон cо периметром
        /// </summary>
        /// <param name="polygon"> проверяемый полигон</param>
        /// <param name="point"> точка</param>
        /// <returns>bool</returns>
        public static bool IsPointInPolygonWithPerimeter(List<Point> polygon, Point point)
        {
            // Boundary points that the crossing test classed as outside are added back by the
            // perimeter check.
            bool isPointInPolygon = IsPointInPolygon(polygon, point);
            if (!isPointInPolygon)
                isPointInPolygon = IsPointOnPolygonPerimeter(polygon, point);

            return isPointInPolygon;
        }

        /// <summary>
        /// по сути fork, кода
        /// http://www.codeproject.com/Tips/508317/Check-Whether-Point-is-Inside-Complex-Polygon
        /// </summary>
        /// <param name="polygon"> проверяемый полигон</param>
        /// <param name="point"> точка</param>
        /// <returns>bool</returns>
        private static bool IsPointInPolygon(List<Point> polygon, Point point)
        {
            bool isPointInPolygon = false;
            bool last = false;

            // Fewer than three vertices cannot enclose an area, so such input returns false.
            if (polygon.Count > 2)
            {
                // A repeated closing vertex would add a zero-length edge. It is removed for the
                // test and re-added at the end, so the caller's list is changed only while the
                // call runs.
                last = polygon.First() == polygon.Last();
                if (last)
                    polygon.RemoveAt(polygon.Count - 1);


                bool check = false;
                var p1 = 0;
                // p2 starts at the last vertex, so the first edge tested is the closing edge from
                // the last vertex to the first; p2 = p1++ then moves both ends forward one step.
                var p2 = polygon.Count() - 1;
                while (p1 < polygon.Count())
                {
                    var p1Point = polygon[p1];
                    // An edge counts only if its ends lie on different sides of the horizontal
                    // line through the point, with one end strictly above and the other not. This
                    // also guarantees that the division below never divides by zero.
                    if ((p1Point.Y > point.Y) != polygon[p2].Y > point.Y)
                    {
                        // Computes the X at which the edge meets that horizontal line, and toggles
                        // when the point lies left of it (even-odd rule). For square
                        // (0,0),(4,0),(4,4),(0,4) and point (2,2), the left edge meets at X=0 and
                        // the right edge at X=4; only 2<4 toggles, so the result is true.
                        if (point.X < (polygon[p2].X - polygon[p1].X) * (point.Y - polygon[p1].Y) / (polygon[p2].Y - polygon[p1].Y) + polygon[p1].X)
                        {
                            check = !check;
                        }
                    }
                    p2 = p1++;
                }
                isPointInPolygon = check;

                if (last)
                    polygon.Add(polygon.First());
            }

            return isPointInPolygon;
        }

        private static Point GetMaxPerimeterPoint(List<Point> polygon, Point rayStartPoint, Direction rayDirection)
        {
            Point maxPerimeterPoint = new Point(0, 0);
            // The far end lies one unit past the polygon's extreme coordinate in the ray direction
            // and keeps the start's other coordinate. This turns the ray into a finite segment
            // that reaches every edge ahead of a start inside the polygon's extent.
            switch (rayDirection)
            {
                case Direction.Up:
                    maxPerimeterPoint = new Point(rayStartPoint.X, polygon.Max(a => a.Y) + 1);
                    break;
                case Direction.Right:
                    maxPerimeterPoint = new Point(polygon.Max(a => a.X) + 1, rayStartPoint.Y);
                    break;
                case Direction.Down:
                    maxPerimeterPoint = new Point(rayStartPoint.X, polygon.Min(a => a.Y) - 1);
                    break;
                case Direction.Left:
                    maxPerimeterPoint = new Point(polygon.Min(a => a.X) - 1, rayStartPoint.Y);
                    break;
            }

            return maxPerimeterPoint;
        }

        //Создаем лучь
        public static List<Tuple<Point, Point>> GetPolygonEdgesThatIntersectRay(List<Point> polygon, Point rayStartPoint, Direction rayDirection)
        {
            Point rayEndPoint = GetMaxPerimeterPoint(polygon, rayStartPoint, rayDirection);

            Point earlierPoint = polygon[0];
            Point laterPoint;

            var pointPairs = new List<Tuple<Point, Point>>();
            for (int i = 0; i < polygon.Count; i++)
            {
                laterPoint = polygon.GetByCircularIndex(i + 1);

                // No joint point is passed, so a ray running through a vertex reports both edges
                // that meet there, and edges that only come within the 1E-3 tolerance of the ray
                // also count.
                if (IsLineSegmentsIntersect(earlierPoint, laterPoint, rayStartPoint, rayEndPoint))
                {
                    pointPairs.Add(new Tuple<Point, Point>(earlierPoint, laterPoint));
                }
                earlierPoint = laterPoint;
            }

            return pointPairs;
        }

        public static Point GetPolygonPointThatIntersectRay(List<Point> polygon, Point rayStartPoint, Direction rayDirection)
        {
            Point rayEndPoint = GetMaxPerimeterPoint(polygon, rayStartPoint, rayDirection);
            List<Tuple<Point, Point>> pointPairs = GetPolygonEdgesThatIntersectRay(polygon, rayStartPoint, rayDirection);

            // Starts at the ray start, so when no intersection is found the start point itself is
            // returned.
            Point closestIntersectionPoint = new Point(rayStartPoint.X, rayStartPoint.Y);
            foreach (Tuple<Point, Point> pointPair in pointPairs)
            {
                Line2d edge = new Line2d(pointPair.Item1.X, pointPair.Item1.Y, pointPair.Item2.X, pointPair.Item2.Y);
                Line2d ray = new Line2d(rayStartPoint.X, rayStartPoint.Y, rayEndPoint.X, rayEndPoint.Y);
                Point2d intersectionPoint = edge.LineIntersect(ray);
                // Edges for which LineIntersect yields null are skipped. Only the coordinate along
                // the ray is updated, and Max or Min keeps the intersection farthest in the ray
                // direction, which is the outermost crossing.
                if (intersectionPoint != null)
                {
                    switch (rayDirection)
                    {
                        case Direction.Up:
                            closestIntersectionPoint.Y = System.Math.Max(intersectionPoint.Y, closestIntersectionPoint.Y);
                            break;
                        case Direction.Right:
                            closestIntersectionPoint.X = System.Math.Max(intersectionPoint.X, closestIntersectionPoint.X);
                            break;
                        case Direction.Down:
                            closestIntersectionPoint.Y = System.Math.Min(intersectionPoint.Y, closestIntersectionPoint.Y);
                            break;
                        case Direction.Left:
                            closestIntersectionPoint.X = System.Math.Min(intersectionPoint.X, closestIntersectionPoint.X);
                            break;
                    }
                }
            }

            return new Point(closestIntersectionPoint.X, closestIntersectionPoint.Y);
        }

        //анализируем по часовой стрелки или против
        public static bool IsCW(List<Point> figure)
        {
            double result = 0;
            for (int i = 0; i < figure.Count; i++)
            {
                // At i=0, index i-1 wraps to the last vertex, so every edge, including the closing
                // one, is summed. The total is minus twice the signed area in a Y-up frame: square
                // (0,0),(0,1),(1,1),(1,0) sums to 2 and is reported as clockwise.
                var p = figure.GetByCircularIndex(i - 1);
                var c = figure.GetByCircularIndex(i);
                result += (c.X - p.X) * (c.Y + p.Y);
            }
            // если положительное выходит то значит по часовой стрелке
            return result > 0;
        }

        public static bool IsCCW(List<Point> figure)
        {
            // A zero sum, from a degenerate or collinear figure, makes IsCW false, so such figures
            // count as counterclockwise.
            return !IsCW(figure);
        }

        //аккумуляция полигонов
        public static List<List<Point>> PolygonOffsetting(List<Point> polygon, double offset, bool isRound)
        {
            List<List<Point>> correctedPolygons = new List<List<Point>>();
            // Inputs with fewer than three points return an empty list.
            if (polygon.Count > 2)
            {
                //used for translation of double points values(before transitions) to integer(after transition) avoiding "precision loss" 
                double scaleCoefficient = 10000;
                // The miter limit of 3 caps how far sharp miter corners may reach, measured
                // relative to the offset. The arc tolerance of 15 is in scaled units, so rounded
                // corners may stray from a true arc by up to 0.0015 in the caller's units.
                var clipperOffset = new ClipperOffset(3, 15);

                List<List<IntPoint>> offsetPolygons = new List<List<IntPoint>>();

                //перевод точек из double to int 
                List<IntPoint> integerPolygon = new List<IntPoint>();
                // Coordinates are multiplied by 10000 so that about four decimal places survive
                // Clipper's integer arithmetic; for example, 1.23456 becomes 12345.6 before
                // conversion to IntPoint.
                foreach (Point point in polygon)
                    integerPolygon.Add(new IntPoint(point.X * scaleCoefficient, point.Y * scaleCoefficient));

                //подаем полигон на аккумуляцию
                if (isRound)
                    clipperOffset.AddPath(integerPolygon, JoinType.jtRound, EndType.etClosedPolygon);
                else
                    clipperOffset.AddPath(integerPolygon, JoinType.jtMiter, EndType.etClosedPolygon);

                // The offset is scaled by the same factor. In Clipper a positive offset grows the
                // polygon and a negative one shrinks it, and the result may hold several polygons
                // or none.
                clipperOffset.Execute(ref offsetPolygons, offset * scaleCoefficient);

                foreach (List<IntPoint> polyPoints in offsetPolygons)
                {
                    List<Point> correctPolygon = new List<Point>();
                    foreach (IntPoint polyPoint in polyPoints)
                    {
                        // Dividing by the same factor returns each vertex to the caller's units.
                        correctPolygon.Add(new Point(polyPoint.X / scaleCoefficient, polyPoint.Y / scaleCoefficient));
                    }
                    correctedPolygons.Add(correctPolygon);
                }
            }
            return correctedPolygons;
        }
    }
}
