/*
 * Solves small polynomial and linear equations in closed form, using static methods that share no
 * state. The quadratic routines work from the discriminant b² − 4ac. The two cubic routines take
 * the monic form x³ + ax² + bx + c and compute the same Q and R values. Each cubic routine writes
 * its real roots into the out array and returns how many there are. A 2×2 linear system is solved
 * by Cramer's rule.
 */
using System;
using System.Runtime.CompilerServices;

namespace EC2.Math
{
	public class Equation
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] QuadraticRoots(double a, double b, double c)
		{
			// With a = 0 the equation is linear, so its one root -c/b fills both slots; if b is
			// also 0 the value is infinite or NaN, not an error.
			if (a == 0.0)
			{
				double result = (-c) / b;
				double[] result2 = new double[2] { result, result };
				return result2;
			}
			double num2 = b * b - 4.0 * a * c;
			double num3;
			double num4;
			// A negative discriminant means no real roots and is signalled by null, not an
			// exception, so callers must check before indexing.
			if (num2 < 0.0)
			{
				return null;
			}
			if (num2 == 0.0)
			{
				num4 = -b / (2.0 * a);
				num3 = num4;
			}
			else
			{
				// The minus-sign root goes first, so for a > 0 the pair is ascending: a = 1, b =
				// -3, c = 2 gives discriminant 1 and [1, 2].
				num4 = (-b - System.Math.Sqrt(num2)) / (2.0 * a);
				num3 = (-b + System.Math.Sqrt(num2)) / (2.0 * a);
			}
			double[] array = new double[2];
			array[0] = num4;
			array[1] = num3;
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double QuadraticMinRoot(double a, double b, double c)
		{
			// There is no a = 0 case here, and the minus-sign root returned is the smaller one
			// only when a > 0.
			double num = b * b - 4.0 * a * c;
			if (num < 0.0)
			{
				throw new Exception(MessageStrings.DiscriminantNegative);
			}
			return (-b - System.Math.Sqrt(num)) / (2.0 * a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double QuadraticMaxRoot(double a, double b, double c)
		{
			double num = b * b - 4.0 * a * c;
			if (num < 0.0)
			{
				throw new Exception(MessageStrings.DiscriminantNegative);
			}
			return (0.0 - b + System.Math.Sqrt(num)) / (2.0 * a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] LinearSystemOf2Eq(double[,] a)
		{
			// Each row is one equation a[i,0]x + a[i,1]y = a[i,2], and num is the determinant; for
			// x + y = 3, x − y = 1 it is -2, giving x = 2, y = 1.
			double num = a[0, 0] * a[1, 1] - a[0, 1] * a[1, 0];
			double num2 = a[0, 2] * a[1, 1] - a[0, 1] * a[1, 2];
			double[] array = new double[2]
			{
				num2 / num,
				(a[0, 0] * a[1, 2] - a[0, 2] * a[1, 0]) / num
			};
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int CubicRoots(double a, double b, double c, out double[] xx)
		{
			// num and num2 are Q and R of the trigonometric method; num5 = Q³ − R² picks three
			// distinct real roots, one real root, or the exactly-zero double-root case.
			double num = (a * a - 3.0 * b) / 9.0;
			double num2 = (a * (2.0 * a * a - 9.0 * b) + 27.0 * c) / 54.0;
			double num3 = num2 * num2;
			double num4 = num * num * num;
			double num5 = num4 - num3;
			double[] array;
			if (num5 > 0.0)
			{
				double num6 = System.Math.Acos(num2 / System.Math.Sqrt(num4));
				a /= 3.0;
				num = -2.0 * System.Math.Sqrt(num);
				array = new double[3];
				// Roots are -2√Q·cos((θ + k·2π)/3) − a/3, unsorted; x³ − 6x² + 11x − 6 gives Q =
				// 1/3, R = 0, θ = π/2 and [1, 3, 2].
				array[0] = num * System.Math.Cos(num6 / 3.0) - a;
				array[1] = num * System.Math.Cos((num6 + 6.283185307179586) / 3.0) - a;
				array[2] = num * System.Math.Cos((num6 - 6.283185307179586) / 3.0) - a;
				xx = array;
				return 3;
			}
			if (num5 < 0.0)
			{
				double num7 = System.Math.Abs(num2) / System.Math.Sqrt(System.Math.Abs(num4));
				array = new double[1];
				// For Q > 0 the logarithm is arccosh(num7) and the root uses cosh; otherwise
				// arcsinh and sinh are used with |Q|.
				if (num > 0.0)
				{
					double num8 = System.Math.Log(num7 + System.Math.Sqrt(num7 * num7 - 1.0)) / 3.0;
					array[0] = -2 * System.Math.Sign(num2) * System.Math.Sqrt(num) * System.Math.Cosh(num8) - a / 3.0;
				}
				else
				{
					double num9 = System.Math.Log(num7 + System.Math.Sqrt(num7 * num7 + 1.0)) / 3.0;
					array[0] = -2 * System.Math.Sign(num2) * System.Math.Sqrt(System.Math.Abs(num)) * System.Math.Sinh(num9) - a / 3.0;
				}
				xx = array;
				return 1;
			}
			// A double root: with s the real cube root of num2, the roots are -2s - a/3 and s - a/3.
			double num10 = System.Math.Sign(num2) * System.Math.Pow(System.Math.Abs(num2), 1.0 / 3.0);
			array = new double[2];
			array[0] = -2.0 * num10 - a / 3.0;
			array[1] = num10 - a / 3.0;
			xx = array;
			return 2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int QubicRoots(double a, double b, double c, out double[] xx)
		{
			// Same Q and R as CubicRoots, but R² = Q³ exactly falls through to the Cardano branch
			// below rather than a separate double-root case.
			double num = (a * a - 3.0 * b) / 9.0;
			double num2 = (a * (2.0 * a * a - 9.0 * b) + 27.0 * c) / 54.0;
			double num3 = num2 * num2;
			double num4 = num * num * num;
			double[] array;
			if (num3 < num4)
			{
				double num5 = System.Math.Acos(num2 / System.Math.Sqrt(num4));
				a /= 3.0;
				num = -2.0 * System.Math.Sqrt(num);
				array = new double[3];
				array[0] = num * System.Math.Cos(num5 / 3.0) - a;
				array[1] = num * System.Math.Cos((num5 + 6.283185307179586) / 3.0) - a;
				array[2] = num * System.Math.Cos((num5 - 6.283185307179586) / 3.0) - a;
				xx = array;
				return 3;
			}
			// The sign of num2 carries over to the root, so a negative num2 gives a positive num6.
			double num6 = -System.Math.Pow(System.Math.Abs(num2) + System.Math.Sqrt(num3 - num4), 0.3333333333333333);
			if (num2 < 0.0)
			{
				num6 = -num6;
			}
			// num7 is B = Q/A, set to 0 when A is 0.
			double num7 = num6 != 0.0 ? num / num6 : 0.0;
			a /= 3.0;
			double num8 = num6 + num7;
			double num9 = num6 - num7;
			// The complex pair would be -(A+B)/2 − a/3 ± i(√3/2)(A − B), so only an exactly zero A
			// − B turns it into a real double root, returned second.
			if (num9 != 0.0)
			{
				array = new double[1];
				array[0] = num8 - a;
				xx = array;
				return 1;
			}
			array = new double[2];
			array[0] = num8 - a;
			array[1] = -0.5 * num8 - a;
			xx = array;
			return 2;
		}
	}
}
