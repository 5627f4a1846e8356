/*
 * Measures straight-line distance between WPF Point4D values over all four coordinates, W
 * included; from (0,0,0,0) to (1,2,2,4) it is 5.
 */
using System;
using System.Windows.Media.Media3D;

namespace EC2.Math
{
    public static class Point4DExtensionMethods
    {
        public static double DistanceTo(this Point4D begin, Point4D end)
        {
            double x = begin.X - end.X, y = begin.Y - end.Y, z = begin.Z - end.Z, w = begin.W - end.W;
            return System.Math.Sqrt(x * x + y * y + z * z + w * w);
        }
    }
}
