/*
 * Adds a DistanceTo extension to Point3D that returns the straight-line distance over X, Y and Z;
 * (0,0,0) to (1,2,2) gives sqrt(1+4+4)=3.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Media.Media3D;

namespace EC2.Math
{
	public static class Point3DExtensionMethods
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double DistanceTo(this Point3D begin, Point3D end)
		{
			double value = begin.X - end.X;
			double value2 = begin.Y - end.Y;
			double value3 = begin.Z - end.Z;
			return System.Math.Sqrt(value * value + value2 * value2 + value3 * value3);
		}
	}
}
