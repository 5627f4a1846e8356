/*
 * Orders points by squared distance from a pin point's position, read at each comparison.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace BraveRex.Controls.OldPrimitives
{
    public class PointComparer : IComparer<Point>
    {
        private readonly PinPoint pinPoint;

        public PointComparer(PinPoint pinPoint)
        {
            this.pinPoint = pinPoint;
        }

        public int Compare(Point point1, Point point2)
        {
            var centralPoint = pinPoint.Point;
            // Convert.ToInt32 rounds the difference, so 10.3 against 10.0 gives 0 and compares
            // equal.
            return Convert.ToInt32((point1 - centralPoint).LengthSquared - (point2 - centralPoint).LengthSquared);
        }
    }
}
