using System;
using System.Linq;
using EC2.Math;
using Xunit;

namespace EC2.Tests.Calvotia
{
    public class EquationTests
    {
        /// <summary>
        /// The roots come back in no stated order, so they are sorted and then compared to 9
        /// decimals.
        /// </summary>
        private static void AssertRoots(double[] expected, double[] roots)
        {
            Assert.Equal(expected.Length, roots.Length);
            double[] sorted = roots.OrderBy(r => r).ToArray();
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], sorted[i], 9);
        }

        [Fact]
        public void QuadraticRootsAndNegativeDiscriminant()
        {
            AssertRoots(new[] { 1.0, 2.0 }, Equation.QuadraticRoots(1, -3, 2));
            Assert.Equal(1.0, Equation.QuadraticMinRoot(1, -3, 2), 9);
            // With no real roots QuadraticRoots returns null, while QuadraticMaxRoot throws;
            // Assert.Throws needs exactly Exception.
            Assert.Null(Equation.QuadraticRoots(1, 0, 1));
            Assert.Throws<Exception>(() => Equation.QuadraticMaxRoot(1, 0, 1));
        }

        /// <summary>
        /// Each row is a, b, c of a·x + b·y = c.
        /// </summary>
        [Fact]
        public void LinearSystemOfTwoEquations()
        {
            // x + y = 3, x - y = 1
            AssertRoots(new[] { 1.0, 2.0 }, Equation.LinearSystemOf2Eq(new double[,] { { 1, 1, 3 }, { 1, -1, 1 } }));
        }

        /// <summary>
        /// Coefficients of x³ + a·x² + b·x + c; -6, 11, -6 is (x-1)(x-2)(x-3). A double root is
        /// counted once.
        /// </summary>
        [Theory]
        [InlineData(-6, 11, -6, new[] { 1.0, 2.0, 3.0 })]   // three real roots
        [InlineData(-3, -9, 27, new[] { -3.0, 3.0 })]       // (x-3)^2 (x+3): double root
        [InlineData(-3, 1, -3, new[] { 3.0 })]              // (x-3)(x^2+1): one root, negative R
        [InlineData(0, 1, -2, new[] { 1.0 })]               // (x-1)(x^2+x+2): one root, negative Q
        public void CubicRoots(double a, double b, double c, double[] expected)
        {
            double[] roots;
            Assert.Equal(expected.Length, Equation.CubicRoots(a, b, c, out roots));
            AssertRoots(expected, roots);
        }

        /// <summary>
        /// 3, 1, 3 is (x+3)(x²+1) = x³ + 3x² + x + 3, with the single root -3.
        /// </summary>
        [Theory]
        [InlineData(-6, 11, -6, new[] { 1.0, 2.0, 3.0 })]
        [InlineData(-3, 1, -3, new[] { 3.0 })]
        [InlineData(3, 1, 3, new[] { -3.0 })]
        public void QubicRoots(double a, double b, double c, double[] expected)
        {
            double[] roots;
            Assert.Equal(expected.Length, Equation.QubicRoots(a, b, c, out roots));
            AssertRoots(expected, roots);
        }

        [Fact]
        public void InterpolationThroughGivenPoints()
        {
            // The parabola through the three points is y = x², so x = 3 gives 9.
            Assert.Equal(9.0, Interpolation.Lagrange2(new Point2d(0, 0), new Point2d(1, 1), new Point2d(2, 4), 3), 9);
            // The line through (0,1) and (2,4) has slope 1.5, so x = 1 gives 2.5.
            Assert.Equal(2.5, Interpolation.Line(new Point2d(0, 1), new Point2d(2, 4), 1), 9);
        }
    }
}
