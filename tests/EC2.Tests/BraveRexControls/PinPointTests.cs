using System.Collections.Generic;
using System.Windows;
using BraveRex.Controls.Primitives;
using Xunit;

namespace EC2.Tests.BraveRexControls
{
    // Dimensions share an extension line when their pin points are equal; points along a line are
    // ordered by their distance from its pin.
    public class PinPointTests
    {
        [Fact]
        public void PinPointsAtOnePlaceAreEqualAndReportAMoveOnce()
        {
            var pin = new PinPoint(new Point(2, 3));
            var other = new PinPoint(new Point(2, 3));
            // Equality and hash code follow the point alone.
            Assert.True(pin.Equals(other));
            Assert.Equal(pin.GetHashCode(), other.GetHashCode());
            Assert.False(pin.Equals(new PinPoint(new Point(3, 2))));
            // A new pin reports no move, and a move is reported by the first CheckWasMoved only.
            Assert.False(pin.CheckWasMoved());

            pin.Point = new Point(5, 5);
            Assert.True(pin.CheckWasMoved());
            Assert.False(pin.CheckWasMoved());
            Assert.False(pin.Equals(other));
        }

        [Fact]
        public void PointsSortByDistanceFromTheCurrentPin()
        {
            var pin = new PinPoint(new Point(0, 0));
            var points = new List<Point> { new Point(10, 0), new Point(0, -3), new Point(4, 4) };
            points.Sort(new PointComparer(pin));
            // Distances from (0, 0) are 3, about 5.66 and 10.
            Assert.Equal(new[] { new Point(0, -3), new Point(4, 4), new Point(10, 0) }, points);

            // After the move, (10, 0) is only 1 away from the pin and sorts first.
            pin.Point = new Point(10, 1);
            points.Sort(new PointComparer(pin));
            Assert.Equal(new Point(10, 0), points[0]);
        }
    }
}
