// Stand-in for DynamicDataDisplay's point filters: they thin a graph's screen points before drawing.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.Filters
{
    public interface IPointsFilter
    {
        List<Point> Filter(List<Point> points);
    }

    /// <summary>Drops inner points where the line keeps its direction (under one degree of turn).</summary>
    public class InclinationFilter : IPointsFilter
    {
        public List<Point> Filter(List<Point> points)
        {
            if (points.Count < 3)
                return points;
            var result = new List<Point> { points[0] };
            for (int i = 1; i < points.Count - 1; i++)
            {
                double angle = Vector.AngleBetween(points[i] - result[result.Count - 1], points[i + 1] - points[i]);
                if (double.IsNaN(angle) || Math.Abs(angle) >= 1.0)
                    result.Add(points[i]);
            }
            result.Add(points[points.Count - 1]);
            return result;
        }
    }

    /// <summary>Drops inner points that lie within one pixel of the point kept before them.</summary>
    public class FrequencyFilter : IPointsFilter
    {
        public List<Point> Filter(List<Point> points)
        {
            if (points.Count < 3)
                return points;
            var result = new List<Point> { points[0] };
            for (int i = 1; i < points.Count - 1; i++)
                if ((points[i] - result[result.Count - 1]).Length >= 1.0)
                    result.Add(points[i]);
            result.Add(points[points.Count - 1]);
            return result;
        }
    }
}
