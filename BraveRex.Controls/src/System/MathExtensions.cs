/*
 * Extension methods for the numeric primitives and the WPF Point, Vector, Size and Rect structs.
 * They bound values (AtLeast, AtMost, Clamp), round to whole numbers or to multiples of a factor,
 * test ranges, handle NaN, compare with a tolerance and produce lazy half-open number sequences.
 * Most methods forward to System.Math or the type's own static helpers; Clamp, IsBetween, the
 * factor rounding and the sequences carry their own logic. The tolerant comparisons all build on
 * the double and float IsCloseTo, applied per component for the WPF structs. No state is shared,
 * and every method is marked NoInlining, which keeps the JIT from inlining any of these calls.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;

namespace System
{
	public static class MathExtensions
	{
		/// <summary>
		/// Ceiling rounds toward positive infinity: 1.2 gives 2 and -1.8 gives -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal Ceiling(this decimal value) { return Math.Ceiling(value); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Ceiling(this double value) { return Math.Ceiling(value); }

		/// <summary>
		/// Floor rounds toward negative infinity: 1.8 gives 1 and -1.2 gives -2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal Floor(this decimal value) { return Math.Floor(value); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Floor(this double value) { return Math.Floor(value); }

		/// <summary>
		/// AtLeast returns the larger of the two, so the argument acts as a lower bound:
		/// 3.AtLeast(5) is 5 and 7.AtLeast(5) stays 7.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte AtLeast(this byte a, byte b) { return Math.Max(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal AtLeast(this decimal a, decimal b) { return Math.Max(a, b); }

		/// <summary>
		/// For double and float, a NaN on either side makes Math.Max return NaN.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double AtLeast(this double a, double b) { return Math.Max(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float AtLeast(this float a, float b) { return Math.Max(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static short AtLeast(this short a, short b) { return Math.Max(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int AtLeast(this int a, int b) { return Math.Max(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long AtLeast(this long a, long b) { return Math.Max(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static sbyte AtLeast(this sbyte a, sbyte b) { return Math.Max(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ushort AtLeast(this ushort a, ushort b) { return Math.Max(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static uint AtLeast(this uint a, uint b) { return Math.Max(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ulong AtLeast(this ulong a, ulong b) { return Math.Max(a, b); }

		/// <summary>
		/// X and Y are bounded independently, so (1, 9).AtLeast((4, 2)) gives (4, 9), a vector that
		/// may equal neither input.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector AtLeast(this Vector a, Vector b) { return new Vector(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)); }

		/// <summary>
		/// Same per-component lower bound, with the limits given as separate numbers instead of a
		/// Vector.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector AtLeast(this Vector a, double x, double y) { return new Vector(Math.Max(a.X, x), Math.Max(a.Y, y)); }

		/// <summary>
		/// AtMost returns the smaller of the two, making the argument an upper bound: 9.AtMost(5)
		/// is 5.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte AtMost(this byte a, byte b) { return Math.Min(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal AtMost(this decimal a, decimal b) { return Math.Min(a, b); }

		/// <summary>
		/// As with AtLeast, a NaN operand gives NaN.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double AtMost(this double a, double b) { return Math.Min(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float AtMost(this float a, float b) { return Math.Min(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static short AtMost(this short a, short b) { return Math.Min(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int AtMost(this int a, int b) { return Math.Min(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long AtMost(this long a, long b) { return Math.Min(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static sbyte AtMost(this sbyte a, sbyte b) { return Math.Min(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ushort AtMost(this ushort a, ushort b) { return Math.Min(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static uint AtMost(this uint a, uint b) { return Math.Min(a, b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ulong AtMost(this ulong a, ulong b) { return Math.Min(a, b); }

		/// <summary>
		/// Per-component upper bound: (1, 9).AtMost((4, 2)) gives (1, 2).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector AtMost(this Vector a, Vector b) { return new Vector(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y)); }

		/// <summary>
		/// Per-component upper bound with the limits as separate numbers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Vector AtMost(this Vector a, double x, double y) { return new Vector(Math.Min(a.X, x), Math.Min(a.Y, y)); }

		/// <summary>
		/// Bounds may come in either order. When a &gt;= b, a is the ceiling and b the floor:
		/// Clamp(15, 10, 0) takes Min(15, 10) = 10, then Max(10, 0) = 10, and Clamp(-3, 10, 0)
		/// gives 0. Otherwise a is the floor and b the ceiling, with Min applied last. Equal bounds
		/// return that bound whatever the value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte Clamp(this byte value, byte a, byte b)
		{
			if (a >= b) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal Clamp(this decimal value, decimal a, decimal b)
		{
			// Decimal has no NaN, so this test behaves exactly like a >= b.
			if (!(a < b)) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Clamp(this double value, double a, double b)
		{
			// Testing !(a < b) sends a NaN bound into this branch, where Math.Min and Math.Max
			// carry the NaN through to the result.
			if (!(a < b)) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float Clamp(this float value, float a, float b)
		{
			if (!(a < b)) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static short Clamp(this short value, short a, short b)
		{
			if (a >= b) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Clamp(this int value, int a, int b)
		{
			if (a >= b) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long Clamp(this long value, long a, long b)
		{
			if (a >= b) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static sbyte Clamp(this sbyte value, sbyte a, sbyte b)
		{
			if (a >= b) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ushort Clamp(this ushort value, ushort a, ushort b)
		{
			if (a >= b) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static uint Clamp(this uint value, uint a, uint b)
		{
			if (a >= b) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ulong Clamp(this ulong value, ulong a, ulong b)
		{
			if (a >= b) return Math.Max(Math.Min(value, a), b);
			else return Math.Min(Math.Max(value, a), b);
		}

		/// <summary>
		/// Without a mode, Math.Round rounds midpoints to even: 2.5 gives 2 and 3.5 gives 4.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal Round(this decimal value) { return Math.Round(value); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Round(this double value) { return Math.Round(value); }

		/// <summary>
		/// The decimals argument counts digits after the point and still rounds midpoints to even:
		/// 1.25m.Round(1) gives 1.2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal Round(this decimal value, int decimals) { return Math.Round(value, decimals); }

		/// <summary>
		/// An explicit mode such as MidpointRounding.AwayFromZero makes 2.5m give 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal Round(this decimal value, MidpointRounding mode) { return Math.Round(value, mode); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Round(this double value, int digits) { return Math.Round(value, digits); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Round(this double value, MidpointRounding mode) { return Math.Round(value, mode); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal Round(this decimal value, int decimals, MidpointRounding mode) { return Math.Round(value, decimals, mode); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Round(this double value, int digits, MidpointRounding mode) { return Math.Round(value, digits, mode); }

		/// <summary>
		/// Moves the value up to the next multiple of factor, leaving exact multiples alone.
		/// Because % keeps the sign of the dividend, the signs take separate steps. With factor 3,
		/// 7 has remainder 1 and becomes 7 + (3 - 1) = 9, while -7 has remainder -1 and becomes -7
		/// - (-1) = -6. These traces assume a positive factor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal RoundUp(this decimal value, decimal factor)
		{
			// A zero decimal factor throws DivideByZeroException here.
			var remainder = value % factor;
			if (remainder == 0) return value;
			// A negative value leaves a negative remainder, so subtracting it moves toward zero,
			// which is upward.
			if (value < 0) return value - remainder;
			return value + (factor - remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double RoundUp(this double value, double factor)
		{
			// A zero double factor gives a NaN remainder; it fails the zero test and turns the
			// result into NaN.
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value < 0) return value - remainder;
			return value + (factor - remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float RoundUp(this float value, float factor)
		{
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value < 0) return value - remainder;
			return value + (factor - remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long RoundUp(this long value, long factor)
		{
			// For integer types a zero factor throws DivideByZeroException before any branch runs.
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value < 0) return value - remainder;
			return value + (factor - remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int RoundUp(this int value, int factor)
		{
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value < 0) return value - remainder;
			return value + (factor - remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static short RoundUp(this short value, short factor)
		{
			// short % short is computed as int, so both results are narrowed back with casts.
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value < 0) return (short)(value - remainder);
			return (short)(value + (factor - remainder));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte RoundUp(this byte value, byte factor)
		{
			// Bytes are never negative, so only the upward step is needed; the sum is formed as
			// int and then cast to byte.
			var remainder = value % factor;
			return (byte)(remainder == 0 ? value : value + (factor - remainder));
		}

		/// <summary>
		/// Rounding to a multiple of 1 is the ceiling for fractional types: 2.1m gives 3 and -2.1m
		/// gives -2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal RoundUp(this decimal value) { return RoundUp(value, 1m); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double RoundUp(this double value) { return RoundUp(value, 1d); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float RoundUp(this float value) { return RoundUp(value, 1f); }

		/// <summary>
		/// For integer types a factor of 1 always leaves a remainder of 0, so the value comes back
		/// unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long RoundUp(this long value) { return RoundUp(value, 1L); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int RoundUp(this int value) { return RoundUp(value, 1); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static short RoundUp(this short value) { return RoundUp(value, (short)1); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte RoundUp(this byte value) { return RoundUp(value, (byte)1); }

		/// <summary>
		/// Moves the value down to the previous multiple of factor. For a positive value, dropping
		/// the remainder is enough: 7 with factor 3 gives 7 - 1 = 6. For a negative value the
		/// remainder is negative, so one more whole factor is taken off: -7 has remainder -1 and
		/// becomes -7 - (3 + -1) = -9.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal RoundDown(this decimal value, decimal factor)
		{
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value > 0) return value - remainder;
			return value - (factor + remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double RoundDown(this double value, double factor)
		{
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value > 0) return value - remainder;
			return value - (factor + remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float RoundDown(this float value, float factor)
		{
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value > 0) return value - remainder;
			return value - (factor + remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long RoundDown(this long value, long factor)
		{
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value > 0) return value - remainder;
			return value - (factor + remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int RoundDown(this int value, int factor)
		{
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value > 0) return value - remainder;
			return value - (factor + remainder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static short RoundDown(this short value, short factor)
		{
			var remainder = value % factor;
			if (remainder == 0) return value;
			if (value > 0) return (short)(value - remainder);
			return (short)(value - (factor + remainder));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte RoundDown(this byte value, byte factor)
		{
			// With no negative bytes, dropping the remainder is always the floor: 250 with factor
			// 16 gives 250 - 10 = 240.
			var remainder = value % factor;
			return (byte)(value - remainder);
		}

		/// <summary>
		/// With factor 1 the fractional forms act like Floor: 2.9m gives 2 and -2.1m gives -3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal RoundDown(this decimal value) { return RoundDown(value, 1m); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double RoundDown(this double value) { return RoundDown(value, 1d); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float RoundDown(this float value) { return RoundDown(value, 1f); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long RoundDown(this long value) { return RoundDown(value, 1L); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int RoundDown(this int value) { return RoundDown(value, 1); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static short RoundDown(this short value) { return RoundDown(value, (short)1); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte RoundDown(this byte value) { return RoundDown(value, (byte)1); }

		/// <summary>
		/// Truncate drops the fraction toward zero, so -2.7 gives -2, where RoundDown gives -3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal Truncate(this decimal value) { return Math.Truncate(value); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Truncate(this double value) { return Math.Truncate(value); }

		/// <summary>
		/// Inclusive test with the bounds in either order: 5.IsBetween(0, 10) and 5.IsBetween(10,
		/// 0) are both true, and a value equal to either bound also passes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsBetween(this decimal value, decimal a, decimal b)
		{
			if (a < b) return a <= value && value <= b;
			return b <= value && value <= a;
		}

		/// <summary>
		/// A NaN value or bound makes every comparison false, so the result is false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsBetween(this double value, double a, double b)
		{
			if (a < b) return a <= value && value <= b;
			return b <= value && value <= a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsBetween(this float value, float a, float b)
		{
			if (a < b) return a <= value && value <= b;
			return b <= value && value <= a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsBetween(this long value, long a, long b)
		{
			if (a < b) return a <= value && value <= b;
			return b <= value && value <= a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsBetween(this int value, int a, int b)
		{
			if (a < b) return a <= value && value <= b;
			return b <= value && value <= a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsBetween(this short value, short a, short b)
		{
			if (a < b) return a <= value && value <= b;
			return b <= value && value <= a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsBetween(this byte value, byte a, byte b)
		{
			if (a < b) return a <= value && value <= b;
			return b <= value && value <= a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsNaN(this double value) { return double.IsNaN(value); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsNaN(this float value) { return float.IsNaN(value); }

		/// <summary>
		/// double.Epsilon is the smallest positive subnormal double, so this holds only for 0 and
		/// -0 and not for values that are merely tiny; IsCloseTo is the tolerant test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsZero(this double value) { return Math.Abs(value) < double.Epsilon; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsZero(this float value) { return Math.Abs(value) < float.Epsilon; }

		/// <summary>
		/// The difference between 1 and any other double is far above double.Epsilon, so this is
		/// true only when the value is exactly 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsOne(this double value) { return Math.Abs(value - 1) < double.Epsilon; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsOne(this float value) { return Math.Abs(value - 1) < float.Epsilon; }

		/// <summary>
		/// Rect.Empty stores infinities rather than NaN, so an empty rectangle yields false here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool HasNaN(this Rect value)
		{
			return IsNaN(value.X) || IsNaN(value.Y) || IsNaN(value.Width) || IsNaN(value.Height);
		}

		/// <summary>
		/// The equality shortcut covers matching infinities, whose difference would be NaN and fail
		/// the range test. The tolerance grows with the operands: comparing 2 and 3 allows a
		/// difference below (2 + 3 + 10) times the machine epsilon of double.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCloseTo(this double value, double otherValue)
		{
			if (value == otherValue) return true;
			var epsilon = (Math.Abs(value) + Math.Abs(otherValue) + 10) * 2.2204460492503131e-16;
			var difference = value - otherValue;
			// NaN fails the equality shortcut, and its NaN difference fails both comparisons, so
			// NaN is never close to anything, itself included.
			return -epsilon < difference && epsilon > difference;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCloseTo(this float value, float otherValue)
		{
			if (value == otherValue) return true;
			// Same scheme with the machine epsilon of float. For 10 against 10.000001f the
			// tolerance is (10 + 10 + 10) times about 1.19e-7, roughly 3.6e-6, so the two are
			// close.
			var epsilon = (Math.Abs(value) + Math.Abs(otherValue) + 10) * 1.1920929e-7f;
			var difference = value - otherValue;
			return -epsilon < difference && epsilon > difference;
		}

		/// <summary>
		/// Points, vectors and sizes are close only when both components are close, each with a
		/// tolerance scaled to its own magnitude.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCloseTo(this Point value, Point otherValue) { return value.X.IsCloseTo(otherValue.X) && value.Y.IsCloseTo(otherValue.Y); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCloseTo(this Vector value, Vector otherValue) { return value.X.IsCloseTo(otherValue.X) && value.Y.IsCloseTo(otherValue.Y); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCloseTo(this Size value, Size otherValue) { return value.Width.IsCloseTo(otherValue.Width) && value.Height.IsCloseTo(otherValue.Height); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCloseTo(this Rect value, Rect otherValue)
		{
			// Two empty rectangles are close without their components being compared. An empty and
			// a non-empty rectangle compare infinities with finite values and come out not close.
			if (value.IsEmpty && otherValue.IsEmpty) return true;
			return value.X.IsCloseTo(otherValue.X)
				&& value.Y.IsCloseTo(otherValue.Y)
				&& value.Width.IsCloseTo(otherValue.Width)
				&& value.Height.IsCloseTo(otherValue.Height);
		}

		/// <summary>
		/// Strict comparisons that treat near-equal values as equal. For 1 + 1e-15 against 1 the
		/// tolerance is about 2.7e-15, so GreaterThan is false even though &gt; alone would be
		/// true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GreaterThan(this double value, double otherValue) { return value > otherValue && !value.IsCloseTo(otherValue); }

		/// <summary>
		/// The OrClose forms accept either the true ordering or closeness, so
		/// 1.GreaterThanOrClose(1 + 1e-15) is true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GreaterThanOrClose(this double value, double otherValue) { return value > otherValue || value.IsCloseTo(otherValue); }

		/// <summary>
		/// LessThan and LessThanOrClose mirror the two above with the ordering reversed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool LessThan(this double value, double otherValue) { return value < otherValue && !value.IsCloseTo(otherValue); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool LessThanOrClose(this double value, double otherValue) { return value < otherValue || value.IsCloseTo(otherValue); }

		/// <summary>
		/// Only NaN is replaced, here by 0; infinities pass through unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetValueOrDefault(this double value)
		{
			if (!double.IsNaN(value))
				return value;
			else
				return default(double);
		}

		/// <summary>
		/// Same, but the caller chooses what replaces NaN.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetValueOrDefault(this double value, double defaultValue)
		{
			if (!double.IsNaN(value))
				return value;
			else
				return defaultValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float GetValueOrDefault(this float value)
		{
			if (!float.IsNaN(value))
				return value;
			else
				return default(float);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float GetValueOrDefault(this float value, float defaultValue)
		{
			if (!float.IsNaN(value))
				return value;
			else
				return defaultValue;
		}

		/// <summary>
		/// Lazy half-open sequence from start up to, but not including, bound in steps of 1:
		/// 1.5m.To(4m) yields 1.5, 2.5 and 3.5, and it yields nothing when start is not below
		/// bound. The body runs only when the result is enumerated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<decimal> To(this decimal start, decimal bound) { for (var i = start; i < bound;) yield return i++; }

		/// <summary>
		/// The stepped forms need a positive step to end. With start below bound, a zero or
		/// negative step never reaches bound and enumeration never stops.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<decimal> To(this decimal start, decimal bound, decimal step) { for (var i = start; i < bound; i += step) yield return i; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<double> To(this double start, double bound) { var s = start <= bound ? 1d : -1d; for (var i = start; i < bound; i += s) yield return i; }

		/// <summary>
		/// Floating steps accumulate rounding: 0.0.To(1.0, 0.1) reaches 0.9999999999999999 after
		/// ten additions, which is still below 1, so eleven values come out.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<double> To(this double start, double bound, double step) { for (var i = start; i < bound; i += step) yield return i; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<float> To(this float start, float bound) { var s = start <= bound ? 1f : -1f; for (var i = start; i < bound; i += s) yield return i; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<float> To(this float start, float bound, float step) { for (var i = start; i < bound; i += step) yield return i; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<long> To(this long start, long bound) { var s = start <= bound ? 1L : -1L; for (var i = start; i < bound; i += s) yield return i; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<long> To(this long start, long bound, long step) { for (var i = start; i < bound; i += step) yield return i; }

		/// <summary>
		/// Each value is yielded before the increment, so 2.To(5) yields 2, 3 and 4; a start at or
		/// above bound yields nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<int> To(this int start, int bound) { var s = start <= bound ? 1 : -1; for (var i = start; i < bound; i += s) yield return i; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<int> To(this int start, int bound, int step) { for (var i = start; i < bound; i += step) yield return i; }

		/// <summary>
		/// The short forms use compound addition, which narrows the int sum back to short on each
		/// step.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<short> To(this short start, short bound) { var s = start <= bound ? (short)1 : (short)(-1); for (var i = start; i < bound; i += s) yield return i; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<short> To(this short start, short bound, short step) { for (var i = start; i < bound; i += step) yield return i; }
	}
}
