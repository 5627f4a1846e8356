using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Math = EC2.Math;

using EC2.Data;
using BraveRex.Kombinator;

namespace EC2.Serialize
{
    /// <summary>
    /// Adds zero crossings, extremes and intersection points to a min/max envelope.
    /// </summary>
    public class BeamCurveUtils
    {
        /// <summary>
        /// Adds the zero points of two lines and their intersection point to a minmax curve.
        /// </summary>
        /// <param name="points">Minmax curve to add points to</param>
        /// <param name="range">Range on minmax curve</param>
        /// <param name="YA1">Initial y-value on the first line</param>
        /// <param name="YA2">Initial y-value on the second line</param>
        /// <param name="YB1">End y-value on the first line</param>
        /// <param name="YB2">End y-value on the second line</param>
        /// <returns>Number of points added, -1 for invalid input</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int AddLinesZeroesAndIntersection(MinMaxCurve points, Math.Interval1d range, double YA1, double YA2, double YB1, double YB2)
        {
            if (points == null || range == null || range.IsNull || range.IsEmpty)
            {
                return -1;
            }

            int pointsCount = points.Points.Items.Count;
            Math.Line2d curvesB = new Math.Line2d(range.Lower, YA1, range.Upper, YB1);
            Math.Line2d curvesA = new Math.Line2d(range.Lower, YA2, range.Upper, YB2);
            MinMaxPoint extremetA;
            MinMaxPoint extremetB;
            // Each line's zero crossing takes Y1 = 0 and takes Y2 from the other line at the same
            // X, so both envelope values describe one station.
            extremetB = new MinMaxPoint(curvesB.X, 0.0, curvesA.y(curvesB.X));
            if (range.Between(extremetB.X))
            {
                points.Add(extremetB);
            }
            extremetA = new MinMaxPoint(curvesA.X, 0.0, curvesB.y(curvesA.X));
            // Both lines crossing zero at the same X give one point, not two.
            if (range.Between(extremetA.X) && extremetA.CompareTo(extremetB) != 0)
            {
                points.Add(extremetA);
            }

            // A null result means the lines have no intersection point within the tolerance, so
            // only the zero crossings are kept.
            Math.Point2d intersect = curvesB.LineIntersect(curvesA, MinMaxPoint.tol);
            if (!ReferenceEquals(intersect, null))
            {
                // The intersection is skipped when it lands on an X that was already added as a
                // zero crossing, so the point count never includes it twice.
                if (range.Between(intersect.X) && extremetB.CompareTo(intersect.X) != 0 && extremetA.CompareTo(intersect.X) != 0)
                {
                    points.Add(new MinMaxPoint(intersect.X, intersect.Y));
                }
            }

            // The count comes from the curve's size before and after, so points rejected by the
            // curve itself are not counted.
            int addedPoints = points.Points.Items.Count - pointsCount;
            return addedPoints;
        }

        /// <summary>
        /// Adds zeroing and intersection points from the resulting curve of two curves
        /// </summary>
        /// <param name="points">Minmax curve to add points to</param>
        /// <param name="range">Range in which we want to calculate results</param>
        /// <param name="curve1">First curve</param>
        /// <param name="curve2">Second curve</param>
        /// <returns>Count of added points, -1 for invalid input</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int AddCurvesZeroesAndIntersection(MinMaxCurve points, Math.Interval1d range, Math.BeamCurve curve1, Math.BeamCurve curve2)
        {
            if (points != null && range != null && !range.IsNull && !range.IsEmpty && curve1 != null && curve2 != null)
            {
                if (curve1.Type != Math.BeamCurveType.Unknown || curve2.Type != Math.BeamCurveType.Unknown)
                {
                    int pointsCount = points.Points.Items.Count;
                    Collection<double> xInflection = new Collection<double>();

                    if (curve1.Type != Math.BeamCurveType.Unknown)
                    {
                        // Zero crossings of each curve are appended to the shared list; duplicates
                        // are removed by the position check in the loop below.
                        curve1.CalculateSolutions(0, range, xInflection);
                        Point extremet = curve1.CalculateExtremum(range);
                        xInflection.Add(extremet.X);
                    }

                    if (curve2.Type != Math.BeamCurveType.Unknown)
                    {
                        curve2.CalculateSolutions(0, range, xInflection);
                        Point extremet = curve2.CalculateExtremum(range);
                        xInflection.Add(extremet.X);

                        if (curve1.Type != Math.BeamCurveType.Unknown)
                        {
                            // The difference of the two curves is zero wherever curve1 and curve2
                            // meet, so its solutions add their intersection points.
                            Math.BeamCurve summedCurve = new Math.BeamCurve();
                            summedCurve.a = curve1.a - curve2.a;
                            summedCurve.b1 = curve1.b1 - curve2.b1;
                            summedCurve.c1 = curve1.c1 - curve2.c1;
                            summedCurve.CalculateSolutions(0, range, xInflection);
                        }
                    }

                    foreach (double x in xInflection)
                    {
                        if (range.Between(x) == false)
                        {
                            continue;
                        }

                        // X values already on the envelope are skipped, so calling the method
                        // again does not add points twice.
                        int pos = points.IndexOfPosition(x);
                        if (pos >= 0)
                        {
                            continue;
                        }

                        double y2 = 0, y1 = 0;
                        if (curve1.Type != Math.BeamCurveType.Unknown)
                        {
                            // The value from the left of a discontinuity is used, so a jump at X
                            // records the value just before it.
                            y1 = curve1.CalculateValue(x, Math.DiscontinuitySide.Left);
                        }

                        if (curve2.Type != Math.BeamCurveType.Unknown)
                        {
                            y2 = curve2.CalculateValue(x, Math.DiscontinuitySide.Left);
                        }

                        points.Add(new MinMaxPoint(x, y1, y2));
                    }

                    // The count of points actually added; zero is a valid result, unlike -1 for
                    // invalid input.
                    return points.Points.Items.Count - pointsCount;
                }
            }

            return -1;
        }
    }
}
