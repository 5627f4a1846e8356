/*
 * Adds a DistanceTo extension to System.Windows.Point that returns the Euclidean distance; (0,0)
 * to (3,4) gives 5.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace EC2.Math
{
	public static class Point2dExtensionMethods
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double DistanceTo(this Point begin, Point end)
		{
			double value = begin.X - end.X;
			double value2 = begin.Y - end.Y;
			return System.Math.Sqrt(value * value + value2 * value2);
		}
	}
}
