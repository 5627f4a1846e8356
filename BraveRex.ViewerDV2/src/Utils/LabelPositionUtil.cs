/*
 * Computes a label offset for a polyline corner. It rotates the arm from the middle to the
 * previous point by half the signed corner angle, which yields the corner's bisector. It then
 * scales that direction to the margin length and negates its X. If either arm has zero length, it
 * returns (0,0).
 */
using System;
using System.Windows;
using EC2.Math;

namespace BraveRex.ViewerDV2.Utils
{
    static class LabelPositionUtil
    {
        public static Point LabelPositionForMiddlePoint(Point previousPoint, Point middlePoint, Point nextPoint, double margin = 12)
        {
            Vector2d pmVec = new Vector2d(new Point2d(middlePoint), new Point2d(previousPoint));
            Vector2d mnVec = new Vector2d(new Point2d(middlePoint), new Point2d(nextPoint));

            if ( pmVec.Length != 0 && mnVec.Length != 0 )
            {
                var tital = pmVec * mnVec;
                var cross = pmVec.X * mnVec.Y - pmVec.Y * mnVec.X;

                // Rounding can put the cosine of a straight corner just past -1 or 1, where Acos
                // gives NaN, so it is kept within that range.
                var tAcos = Math.Acos( Math.Max( -1d, Math.Min( 1d, tital / ( pmVec.Length * mnVec.Length ) ) ) );
                var tital2 = tAcos * 180 / Math.PI;

                // Points (0,0), (10,0), (20,0) give a zero cross product and a 180° angle, so the
                // sign is forced to 1. The arm (-10,0) then turns 90° to (0,-10) and ends as
                // (0,-12) with a margin of 12.
                var tSign = Math.Sign(cross);
                if ( Math.Abs(cross) < 1E-016 && Math.Abs(tital2 - 180) < 1E-016)
                {
                    tSign = 1;
                }

                if ( tSign == 0 )
                {
                    tSign = 1;
                }

                var cos = Math.Cos( (tSign * tAcos) / 2 );
                var sin = Math.Sin( (tSign * tAcos) / 2 );

                var tempitai = new Vector2d( pmVec.X * cos - pmVec.Y * sin, pmVec.X * sin + pmVec.Y * cos);

                tempitai.Normalize();
                tempitai *= margin;
                return new Point( -tempitai.X, tempitai.Y );
            }
            return new Point( 0, 0 );
        }
    }
}
