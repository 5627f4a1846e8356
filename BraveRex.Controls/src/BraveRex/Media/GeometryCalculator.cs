/*
 * Builds the eight-point polyline for a line-break marker. A zigzag sits midway along the segment,
 * and the two ends are extended past start and end.
 */
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;
namespace BraveRex.Media
{
    public static class GeometryCalculator
    {
        /// <summary>
        /// In WPF's y-down coordinates, a -90° rotation turns (2,0) into (0,-2).
        /// </summary>
        private static readonly RotateTransform _rightPerpendicularTransform = new RotateTransform(-90);

        #region public methods

        /// <summary>
        /// Worked example: start (0,0), end (10,0) and height 2 give (0,0), (-2,0), (3.5,0),
        /// (4.5,-2), (5.5,2), (6.5,0), (12,0), (10,0).
        /// </summary>
        public static Point[] CalculateDiscontinuityLine(Point start, Point end, double height)
        {
            var points = new Point[8];
            var line = end - start;
            var unitVector = line.Normalise();
            var lineLengthVariation = unitVector * height;
            var halfVariation = lineLengthVariation / 2;
            // Offset of one height at right angles to the line, rounded with
            // Constants.RoundFactor.
            var perpendicularVector = _rightPerpendicularTransform.Transform(lineLengthVariation).Round(Constants.RoundFactor);

            // Leaves 1.5 heights of line for the zigzag, centred by taking half of the remaining
            // middleLine from each end.
            var middleLine = line - (halfVariation * 3);

            var point2 = start + (middleLine / 2);
            var point3 = point2 + halfVariation + perpendicularVector;
            var point5 = end - (middleLine / 2);
            var point4 = point5 - halfVariation - perpendicularVector;

            points[0] = start;
            points[1] = start - lineLengthVariation;
            points[2] = point2;
            points[3] = point3;
            points[4] = point4;
            points[5] = point5;
            points[6] = end + lineLengthVariation;
            points[7] = end;
            return points;
        }

        #endregion
    }
}
