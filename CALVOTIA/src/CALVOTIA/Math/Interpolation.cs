/*
 * Evaluates curves through given sample points at an abscissa x: quadratic Lagrange, a straight
 * line, or a power law anchored at the first point. It also computes a 3×3 determinant, and all
 * methods are static and stateless.
 */
using System.Runtime.CompilerServices;

namespace EC2.Math
{
	public class Interpolation
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Lagrange2(Point2d a0, Point2d a1, Point2d a2, double x)
		{
			// These are Lagrange basis weights, and the three X values must differ; through (0,0),
			// (1,1), (2,4) at x = 3 the weights are 1, -3, 3, giving 9.
			double num4 = (x - a1.X) * (x - a2.X) / (a0.X - a1.X) / (a0.X - a2.X);
			double num3 = (x - a0.X) * (x - a2.X) / (a1.X - a0.X) / (a1.X - a2.X);
			double num2 = (x - a0.X) * (x - a1.X) / (a2.X - a0.X) / (a2.X - a1.X);
			return a0.Y * num4 + a1.Y * num3 + a2.Y * num2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Line(Point2d a0, Point2d a1, double x)
		{
			double num = (x - a1.X) / (a0.X - a1.X);
			double num2 = (x - a0.X) / (a1.X - a0.X);
			return a0.Y * num + a1.Y * num2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Curve(Point2d a0, Point2d a1, Point2d a2, double x)
		{
			// The logarithms need (a1.Y - a0.Y)/(a2.Y - a0.Y) > 0 and both X offsets from a0.X to share a sign.
			double num = System.Math.Log((a1.Y - a0.Y) / (a2.Y - a0.Y)) / System.Math.Log((a1.X - a0.X) / (a2.X - a0.X));
			// num is the exponent n and num2 the scale k of y = k(x − a0.X)^n + a0.Y; (0,0),
			// (1,1), (2,4) give n = 2, k = 1.
			double num2 = (a1.Y - a0.Y) / System.Math.Pow(a1.X - a0.X, num);
			return num2 * System.Math.Pow(x - a0.X, num) + a0.Y;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Determinant(double[,] a)
		{
			// Sarrus' rule over indices 1 to 3, so the array must be at least 4×4, with row and
			// column 0 ignored.
			return a[1, 1] * a[2, 2] * a[3, 3] + a[1, 2] * a[2, 3] * a[3, 1] + a[1, 3] * a[2, 1] * a[3, 2] - a[1, 3] * a[2, 2] * a[3, 1] - a[1, 1] * a[2, 3] * a[3, 2] - a[1, 2] * a[2, 1] * a[3, 3];
		}
	}
}
