/*
 * Static geometry helpers for the calculator work on cross-section contours given as arrays of
 * Point2d vertices. InputSectionPointsShapes builds a contour from shape settings, and
 * SectionUnderCutting clips a contour against an axis, keeping the side that holds a chosen point.
 * The remaining helpers test collinearity and duplicates, extend a segment, and turn a ratio
 * against the class field upperLimit into a piecewise-linear factor.
 */
namespace EC2.Math
{
    using System;
    using System.Collections;

    /// <summary>
    /// Класс с общими характеристиками элементов конструкции и методами подсчета.
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        /// Лежат ли точечки на линии.
        /// </summary>
        /// <param name="p1">Первая точка.</param>
        /// <param name="p2">Вторая точка.</param>
        /// <param name="p3">Третья точка.</param>
        /// <returns>Результат.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsPointsOnLine(Point2d p1, Point2d p2, Point2d p3)
        {
            // Builds one line for each pair of points and tests it against the remaining point, so
            // the result is true if any of the three checks succeeds, even when one pair is
            // degenerate, such as p1 equal to p2.
            Line2d lin = new Line2d(p1, p2);
            Line2d p3f = new Line2d(p2, p3);
            Line2d p1f = new Line2d(p3, p1);
            return lin.IsPointOn(p3) || p3f.IsPointOn(p1) || p1f.IsPointOn(p2);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool HasDuplicatePoints(Point2d[] a)
        {
            // Compares every unordered pair exactly once with Point2d's == operator. An empty or
            // one-element array skips the loop and returns false.
            int length = a.Length;

            for (int i = 0; i < length - 1; i++)
            {
                int jj = i + 1;
                for (int j = jj; j < length; j++)
                {
                    if (a[i] == a[j])
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Считает поперечное сечение с учетом подрезки
        /// </summary>
        /// <param name="section">исходное поперечное сечение </param>
        /// <param name="axis">ось обрезки</param>
        /// <param name="udercuttingPoint">точка обрезки. не учитывается, если геометрически не подходит</param>
        /// <returns>обрезанное поперечное сечение</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Point2d[] SectionUnderCutting(Point2d[] section, Line2d axis, Point2d udercuttingPoint)
        {
            // Vertices are collected in contour order. Each kept vertex is followed by any
            // crossing point on its outgoing edge, so the result is still a closed walk around the
            // clipped outline.
            ArrayList l2 = new ArrayList();
            int a = section.Length;

            for (int i = 0; i < a; i++)
            {
                // The vertex is kept when the segment from the cut point to it does not cross the
                // axis, meaning it lies on the cut point's side. Example: square
                // (0,0),(0,2),(2,2),(2,0) with axis x=1 and cut point (0,1) gives
                // (0,0),(0,2),(1,2),(1,0).
                LineSeg2d l = new LineSeg2d(udercuttingPoint, section[i]);
                // The modulo makes the last edge run from the final vertex back to the first, so
                // the closing edge is also tested against the axis.
                LineSeg2d edge = new LineSeg2d(section[i], section[(i + 1) % a]);

                if (section[i] == udercuttingPoint || !l.IsIntersect(axis))
                {
                    // ArrayList.Contains uses Equals, so a crossing that falls exactly on a kept
                    // vertex, or a repeated vertex, is stored only once.
                    if (!l2.Contains(section[i]))
                    {
                        l2.Add(section[i]);
                    }
                }

                if (edge.IsIntersect(axis))
                {
                    Point2d p = edge.LineIntersect(axis);
                    if (!l2.Contains(p))
                    {
                        l2.Add(p);
                    }
                }
            }

            // An empty input section gives an empty array. If no vertex is on the cut point's side
            // and no edge crosses, the result is also empty.
            return (Point2d[])l2.ToArray(typeof(Point2d));
        }

        /// <summary>
        /// получение фактора
        /// </summary>
        /// <param name="a">приращение - идентификатор</param>
        /// <returns>фактор</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetPositiveFactor(double a)
        {
            // Returns 1 only for strictly positive values. Zero, negatives and NaN give 0.
            return a > 0.0 ? 1 : 0;
        }

        /// <summary>
        /// получение фактора
        /// </summary>
        /// <param name="a">значение</param>
        /// <returns>фактор</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetReductionFactor(double a)
        {
            // Up to a ratio of 50 (plus the zeroAccuracy tolerance) the factor stays at 0.8. Above
            // that it falls by 1/400 per unit, with no lower bound. Example: a/upperLimit = 90
            // gives 0.8 - 40/400 = 0.7, and the factor reaches 0 at a ratio of 370.
            return a / upperLimit <= 50 + zeroAccuracy ? 0.8 : 0.8 - ((a / upperLimit) - 50) / 400;
        }

        /// <summary>
        /// получение фактора
        /// </summary>
        /// <param name="a">значение</param>
        /// <returns>фактор</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetUnitReductionFactor(double a)
        {
            // The same breakpoint as GetReductionFactor, but starting from 1.0 and falling by
            // 1/300 per unit. Example: a ratio of 90 gives 1 - 40/300 ≈ 0.867, and the factor
            // reaches 0 at a ratio of 350.
            return a / upperLimit <= 50 + zeroAccuracy ? 1.0 : 1 - ((a / upperLimit) - 50) / 300;
        }

        /// <summary>
        /// Получить ветвь линии за точкой
        /// </summary>
        /// <param name="a">исходная точка</param>
        /// <param name="b">линия направления</param>
        /// <param name="c">длина линии</param>
        /// <returns>new Point2d</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Point2d GetBranchBeyondPoint(Point2d a, Line2d b, double c)
        {
            // Builds a line from a and b, takes its intersection with b, and returns the end that
            // StretchSegmentEnd gives for length c on the segment from a to that intersection.
            Line2d l1 = new Line2d(a, b);
            Point2d l2 = l1.LineIntersect(b);
            LineSeg2d l3 = new LineSeg2d(a, l2);
            return l3.StretchSegmentEnd(c);
        }


        /// <summary>
        /// Вычисляет точки контура сечения по его параметрам.
        /// </summary>
        /// <param name="set">параметры.</param>
        /// <returns>Точки контура сечения или null для неподдерживаемого типа.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Point2d[] InputSectionPointsShapes(EC2.Data.ShapeSettings set)
        {
            double sw = set.Width;
            double h = set.Height;
            double w = set.TopFlangeWidth;
            double ttf = set.TopFlangeHeight;
            // Horizontal offset that centres the web under the top flange. Example: w = 400 and sw
            // = 200 place the web between x = 100 and x = 300.
            double left_up_dist = (w - sw) / 2;

            switch (set.SectionType)
            {
                // The only shape centred on the origin. The other fixed shapes put the bottom of
                // the section at y = 0 and the left edge of the top flange at x = 0.
                case EC2.Data.SectionType.Rectangular:
                    {
                        Point2d[] fourSectionPoints = new Point2d[4];
                        fourSectionPoints[0] = new Point2d(-sw / 2, -h / 2);
                        fourSectionPoints[1] = new Point2d(-sw / 2, h / 2);
                        fourSectionPoints[2] = new Point2d(sw / 2, h / 2);
                        fourSectionPoints[3] = new Point2d(sw / 2, -h / 2);
                        return fourSectionPoints;
                    }

                // The web runs from x = 0 to sw, and the top flange spans 0 to w over the last ttf
                // of height. Vertices run down, left, up, then right, the same turning order as
                // the rectangle.
                case EC2.Data.SectionType.LShape:
                    {
                        Point2d[] sixSectionPoints = new Point2d[6];
                        sixSectionPoints[0] = new Point2d(sw, h - ttf);
                        sixSectionPoints[1] = new Point2d(sw, 0.0);
                        sixSectionPoints[2] = new Point2d(0.0, 0.0);
                        sixSectionPoints[3] = new Point2d(0.0, h);
                        sixSectionPoints[4] = new Point2d(w, h);
                        sixSectionPoints[5] = new Point2d(w, h - ttf);
                        return sixSectionPoints;
                    }

                // Eight vertices: the web is shifted by left_up_dist, then the contour steps out
                // to the full flange width at height h - ttf.
                case EC2.Data.SectionType.TShape:
                    {
                        Point2d[] eightSectionPoints = new Point2d[8];
                        eightSectionPoints[0] = new Point2d(sw + left_up_dist, h - ttf);
                        eightSectionPoints[1] = new Point2d(sw + left_up_dist, 0.0);
                        eightSectionPoints[2] = new Point2d(left_up_dist, 0.0);
                        eightSectionPoints[3] = new Point2d(left_up_dist, h - ttf);
                        eightSectionPoints[4] = new Point2d(0.0, h - ttf);
                        eightSectionPoints[5] = new Point2d(0.0, h);
                        eightSectionPoints[6] = new Point2d(w, h);
                        eightSectionPoints[7] = new Point2d(w, h - ttf);
                        return eightSectionPoints;
                    }

                case EC2.Data.SectionType.HShape:
                    {
                        double mH = set.BottomFlangeWidth;
                        double tbf = set.BottomFlangeHeight;
                        // Centres the bottom flange of width mH under the top flange, in the same
                        // way that left_up_dist centres the web.
                        double left_down_dist = (w - mH) / 2;

                        Point2d[] cwe = new Point2d[12];
                        cwe[0] = new Point2d(sw + left_up_dist, h - ttf);
                        cwe[1] = new Point2d(sw + left_up_dist, tbf);
                        cwe[2] = new Point2d(mH + left_down_dist, tbf);
                        cwe[3] = new Point2d(mH + left_down_dist, 0.0);
                        cwe[4] = new Point2d(left_down_dist, 0.0);
                        cwe[5] = new Point2d(left_down_dist, tbf);
                        cwe[6] = new Point2d(left_up_dist, tbf);
                        cwe[7] = new Point2d(left_up_dist, h - ttf);
                        cwe[8] = new Point2d(0.0, h - ttf);
                        cwe[9] = new Point2d(0.0, h);
                        cwe[10] = new Point2d(w, h);
                        cwe[11] = new Point2d(w, h - ttf);
                        return cwe;
                    }

                case EC2.Data.SectionType.Polygonal:
                    {
                        double radius = set.Diameter / 2;
                        // A full turn divided by NumBars gives the step between vertices. With
                        // NumBars of 0 the angle becomes infinite and an empty array is returned.
                        double angle = 6.283185307179586 / NumBars;
                        Vector2d cV = new Vector2d(0d, 1d) * radius;
                        // The first vertex starts at the radius vector rotated by π minus half a
                        // step. Each later vertex rotates a further step, so NumBars vertices are
                        // spread evenly on a circle of radius Diameter/2 centred on the origin.
                        cV.Rotate(System.Math.PI - angle / 2);

                        Point2d[] polygonPoints = new Point2d[NumBars];
                        for (int i = 0; i < NumBars; i++)
                        {
                            polygonPoints[i] = new Point2d(cV.X, cV.Y);
                            cV.Rotate(-angle);
                        }

                        return polygonPoints;
                    }

                default:
                    // Any other section type yields null rather than an empty array, so callers
                    // must check for it.
                    return null;
            }
        }
    }
}
