/*
 * Orders points by squared distance from the pin's location, which is read again at every
 * comparison.
 */
using System;
using System.Windows;
using System.Collections.Generic;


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
            var zeroPoint = pinPoint.Point;
            // The rounded difference makes points whose squared distances differ by under 0.5
            // compare equal.
            return Convert.ToInt32((point1 - zeroPoint).LengthSquared - (point2 - zeroPoint).LengthSquared);
        }
    }
}
