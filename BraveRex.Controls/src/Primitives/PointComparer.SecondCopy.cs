/*
 * Orders points by their squared distance from the pin point's current position, nearer first, and
 * returns 0 on equal distances.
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
			var p = pinPoint.Point;
			return Math.Sign((point1 - p).LengthSquared - (point2 - p).LengthSquared);
		}
	}
}
