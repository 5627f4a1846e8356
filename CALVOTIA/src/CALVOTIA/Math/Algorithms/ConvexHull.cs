using System;
using System.Collections.Generic;
using System.Linq;

namespace EC2.Math.Algorithms
{
    public class ConvexHull
    {
        /// <summary>
        /// Null points sort after all others; the rest sort by X, then by Y, both ascending.
        /// </summary>
        private static int CompareDistance(Point2d a, Point2d b)
        {
            if (ReferenceEquals(a, null))
            {
                if (ReferenceEquals(b, null))
                    return 0;
                else
                    return 1;
            }
            else if (ReferenceEquals(null, b))
                return -1;

            if (a.X < b.X) return -1;
            if (a.X > b.X) return 1;

            if (a.Y < b.Y) return -1;
            if (a.Y > b.Y) return 1;
            return 0;
        }

        public static Point2d[] CreateConvexHull(Point2d[] contour)
        {
            if (ReferenceEquals(contour, null))
                return contour;

            // Sorting works on a copy, so the caller's array keeps its order.
            var arr = (Point2d[])contour.Clone();
            int count = arr.Length;
            int popCont;

            //if we have 3 items or less, then that is the convex hull.
            if (count <= 3)
                return arr;

            //sort asc in x, then y.
            Array.Sort<Point2d>(arr, CompareDistance);

            var stack = new Stack<Point2d>(count);
            int minMin = 0;
            int minMax;
            int maxMin;
            int maxMax;
            int i;

            //find the last of the points sharing the smallest x.
            double xMin = arr[0].X;
            for (i = 1; i < count; i++)
            {
                if (arr[i].X != xMin)
                    break;
            }
            // minMax is the highest of the points at the smallest X; minMin (0) is the lowest.
            minMax = i - 1;

            //all points share the same x.
            if (minMax == count - 1)
            {
                // The first point is pushed again to close the outline. Equal Y values give only
                // that point, twice.
                stack.Push(arr[minMin]);
                if (arr[minMax].Y != arr[minMin].Y)
                    stack.Push(arr[minMax]);
                stack.Push(arr[minMin]);
                return stack.ToArray();
            }

            //find the first of the points sharing the largest x.
            maxMax = count - 1;
            double xMax = arr[count - 1].X;
            for (i = count - 2; i >= 0; i--)
            {
                if (arr[i].X != xMax)
                    break;
            }
            maxMin = i + 1;

            //lower hull, starting at the lowest point with the smallest x.
            stack.Push(arr[minMin]);
            i = minMax;
            while (++i <= maxMin)
            {
                //ignore points on or above the lower line.
                if (i < maxMin && IsOnLine(arr[i], arr[minMin], arr[maxMin]) >= 0)
                    continue;

                while (stack.Count >= 2)
                {
                    var top = stack.Pop();
                    // Points are popped until the new point makes a strict left turn, so collinear
                    // points drop out of the hull.
                    if (IsOnLine(arr[i], stack.Peek(), top) > 0)
                    {
                        stack.Push(top);
                        break;
                    }
                }
                stack.Push(arr[i]);
            }

            //upper hull, above the lower hull.
            if (maxMax != maxMin)
                stack.Push(arr[maxMax]);

            //get the count before we loop through remaining items as we need it for a bounds check.
            popCont = stack.Count;

            // The upper chain runs from right to left and ends at minMax.
            i = maxMin;
            while (--i >= minMax)
            {
                //ignore points on or below the upper line.
                if (i > minMax && IsOnLine(arr[i], arr[maxMax], arr[minMax]) >= 0)
                    continue;

                // Counting from popCont stops the upper chain from popping points of the lower
                // chain.
                while (stack.Count - popCont >= 1)
                {
                    var top = stack.Pop();
                    if (IsOnLine(arr[i], stack.Peek(), top) > 0)
                    {
                        stack.Push(top);
                        break;
                    }
                }
                stack.Push(arr[i]);
            }

            //don't need last item, as is an already found item.
            if (minMax == minMin)
                stack.Pop();

            // Stack.ToArray lists the last pushed point first, so the outline comes out in reverse
            // order of pushing.
            return stack.ToArray();
        }

        /// <summary>
        /// Determine if a point is on, left or right of a line.
        /// </summary>
        public static double IsOnLine(Point2d p, Point2d p1, Point2d p2)
        {
            // This is the cross product of (p2 - p1) and (p - p1): positive when p is left of
            // p1→p2, zero when on the line. For p1=(0,0), p2=(1,0), p=(0,1): 1·1 − 0·0 = 1.
            return (p2.X - p1.X) * (p.Y - p1.Y) - (p.X - p1.X) * (p2.Y - p1.Y);

        }
    }

}
