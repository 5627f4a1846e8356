using System;
using System.Windows;
using BraveRex.ViewerDV2.Extensions;
using BraveRex.ViewerDV2.Interfaces;
using BraveRex.ViewerDV2.Utils;
using Xunit;

namespace EC2.Tests.ViewerDV2
{
    /// <summary>
    /// The vertex numbers of the section outline: ShapeDV takes each vertex with its neighbours,
    /// wrapping round the ends of the outline, and places the label on the corner's bisector.
    /// </summary>
    public class VertexLabelTests
    {
        private class Vertex : ISpatial
        {
            public double X { get; set; }
            public double Y { get; set; }
        }

        private static Point LabelOffset(ISpatial[] outline, int vertexNumber)
        {
            return LabelPositionUtil.LabelPositionForMiddlePoint(outline.GetByCircularIndex(vertexNumber - 1).GetCoord(),
                                                                 outline.GetByCircularIndex(vertexNumber).GetCoord(),
                                                                 outline.GetByCircularIndex(vertexNumber + 1).GetCoord(),
                                                                 12.0);
        }

        [Fact]
        public void LabelsOfASquareSitOutsideEachCorner()
        {
            var square = new ISpatial[] { new Vertex { X = 0, Y = 0 }, new Vertex { X = 1, Y = 0 }, new Vertex { X = 1, Y = 1 }, new Vertex { X = 0, Y = 1 } };
            double d = 12.0 / System.Math.Sqrt(2);
            // Offsets are in screen units, whose Y grows downward.
            var expected = new[] { new Point(-d, d), new Point(d, d), new Point(d, -d), new Point(-d, -d) };

            for (int i = 0; i < square.Length; i++)
            {
                Point offset = LabelOffset(square, i);
                Assert.Equal(expected[i].X, offset.X, 9);
                Assert.Equal(expected[i].Y, offset.Y, 9);
            }
        }

        [Fact]
        public void StraightAndDegenerateCorners()
        {
            // A vertex in the middle of a straight edge: the label stands off the edge, above it.
            var straight = new ISpatial[] { new Vertex { X = -1, Y = 0 }, new Vertex { X = 0, Y = 0 }, new Vertex { X = 1, Y = 0 } };
            Point offset = LabelOffset(straight, 1);
            Assert.Equal(0.0, offset.X, 9);
            Assert.Equal(-12.0, offset.Y, 9);
            // Here rounding puts the corner's cosine just below -1; the label still stands off the edge.
            var sloped = new ISpatial[] { new Vertex { X = 0, Y = 0 }, new Vertex { X = 0.1, Y = 0.7 }, new Vertex { X = 0.2, Y = 1.4 } };
            offset = LabelOffset(sloped, 1);
            Assert.Equal(-8.4 / System.Math.Sqrt(0.5), offset.X, 9);
            Assert.Equal(-1.2 / System.Math.Sqrt(0.5), offset.Y, 9);
            Assert.Equal(offset, VectorGeometry.HalfAngleDirection(new Point(0, 0), new Point(0.1, 0.7), new Point(0.2, 1.4)));

            // Two vertices at the same place give no direction, so the label stays on the vertex.
            var repeated = new ISpatial[] { new Vertex { X = 0, Y = 0 }, new Vertex { X = 0, Y = 0 }, new Vertex { X = 1, Y = 0 } };
            Assert.Equal(new Point(0, 0), LabelOffset(repeated, 1));
        }
    }
}
