/*
 * Orders points by their squared distance from the pin point's current position, which is read at
 * each comparison.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace BraveRex.OldControls.Primitives
{
    public class PointComparer : IComparer<Point>
    {
        private readonly PinPoint _centerPoint;
        public PointComparer(PinPoint pinPoint)
        {
            _centerPoint = pinPoint;
        }

        public int Compare(Point point1, Point point2)
        {
            var center = _centerPoint.Point;
            // With the center at (0,0), comparing (1,0) with (0,2) gives 1-4=-3, so (1,0) sorts
            // first.
            return Convert.ToInt32((point1 - center).LengthSquared - (point2 - center).LengthSquared);
        }
    }

}
