/*
 * Orders points by their distance from a pin's current position, nearest first.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace BraveRex.Controls.Primitives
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
            // The pivot is read on each call, so moving the pin changes the order; with pivot
            // (0,0), (1,1) gives 2 and (3,4) gives 25, so (1,1) sorts first.
            Point pivot = this.pinPoint.Point;
            return Math.Sign((point1 - pivot).LengthSquared - (point2 - pivot).LengthSquared);
        }
    }
}
