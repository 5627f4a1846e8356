/*
 * Represents a closed range on a number line as a lower and upper double, with one static
 * tolerance that loosens or tightens every comparison. A default instance is the null interval,
 * with lower at +infinity and upper at -infinity. Because of that, + (the hull of both operands)
 * returns the other operand's bounds when one side is null. * intersects by taking the larger
 * lower and smaller upper, and the result is null when the inputs are disjoint. All predicates and
 * Compare methods read the shared tolerance, so setting Tolerance changes how every instance
 * compares.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EC2.Math
{
    /// <summary>
    /// Defines a range on a 1d axis.
    /// </summary>
    public class Interval1d : IComparable<Interval1d>
    {
        /// <summary>
        /// Static, so it is shared by every instance; assigning Tolerance changes the behaviour of
        /// all existing intervals at once.
        /// </summary>
        private static double tolerance = 1e-07;
        /// <summary>
        /// The reversed infinities make a fresh instance null, so the Min/Max in + leave the other
        /// operand's bounds unchanged.
        /// </summary>
        private double lower = double.PositiveInfinity;
        private double upper = double.NegativeInfinity;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d() 
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d(double val) 
        {
            // Makes a degenerate range: Length is 0 and IsEmpty is true.
            upper = lower = val;
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d(Interval1d val) 
        {
            lower = val.lower;
            upper = val.upper;
        }

        /// <summary>
        /// constructor with 2 double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d(double a, double b, bool fixUpperBound = true)
        {
            // With fixUpperBound false the bounds are stored as given, so (5, 2, false) gives
            // lower 5, upper 2, and IsNull is true.
            Set(a, b, fixUpperBound);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Set(double a)
        {
            lower = upper = a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Set(double a, double b, bool sortValues = true) 
        {
            // When a equals b the else branch runs, which stores the same values either way.
            if (!sortValues || a < b)
            {
                lower = a;
                upper = b;
            }
            else
            {
                lower = b;
                upper = a;
            }
        }

        public double Lower
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lower;
            }
        }

        public double Upper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return upper;
            }
        }

        public static double Tolerance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tolerance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tolerance = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Interval1d operator +(Interval1d interval, double val) 
        {
            // Min/Max already order the bounds, so no sorting is needed. For a null interval plus
            // 3, Min(3, +inf) and Max(3, -inf) give [3; 3].
            return new Interval1d(System.Math.Min(val, interval.lower), System.Math.Max(val, interval.upper), false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Interval1d operator +(Interval1d val1, Interval1d val2) 
        {
            // Yields the hull, which also covers any gap between disjoint inputs: [0,1] + [3,4]
            // gives [0; 4].
            return new Interval1d(System.Math.Min(val1.lower, val2.lower), System.Math.Max(val1.upper, val2.upper), false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Interval1d operator *(Interval1d val1, Interval1d val2) 
        {
            // Sorting is off so that a disjoint result stays reversed: [0,2] * [3,5] gives lower
            // 3, upper 2, which IsNull reports as null.
            return new Interval1d(System.Math.Max(val1.lower, val2.lower), System.Math.Min(val1.upper, val2.upper), false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsOverlap(Interval1d interval) 
        {
            // Tolerance widens both sides, so touching ranges such as [0,1] and [1,2] overlap, as
            // do ranges separated by a gap smaller than tolerance.
            return lower <= interval.upper + tolerance && upper >= interval.lower - tolerance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsIntersect(Interval1d interval) 
        {
            // Tolerance narrows both sides, so the shared part must be longer than tolerance;
            // [0,1] and [1,2] do not intersect.
            return lower < interval.upper - tolerance && upper > interval.lower + tolerance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInsideOf(Interval1d interval)
        {
            // A null interval counts as inside any interval.
            if (IsNull)
                return true;
            return lower >= interval.lower - tolerance && upper <= interval.upper + tolerance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(double val) 
        {
            // Inclusive at both ends, with tolerance as slack: on [0,1], a value of 1.00000005 is
            // contained.
            return lower <= val + tolerance && val <= upper + tolerance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Between(double val) 
        {
            // Strict interior test: val must lie more than tolerance above lower and more than
            // tolerance below upper.
            return lower < val - tolerance && val < upper - tolerance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Enlarge(double howMuch) 
        {
            // A negative amount shrinks the range. Shrinking by more than half the length reverses
            // the bounds and can make the interval null.
            upper += howMuch;
            lower -= howMuch;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNull()
        {
            lower = double.PositiveInfinity;
            upper = double.NegativeInfinity;
        }

        public double Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Negative for reversed bounds; -infinity for a default null interval.
                return upper - lower;
            }
        }

        public double Mid 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // For null or infinite intervals this adds +infinity and -infinity, giving NaN.
                return (upper + lower) * 0.5;
            }
        }

        public bool IsNull 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Bounds reversed by no more than tolerance are not treated as null.
                return lower > upper + tolerance;
            }
        }

        public bool IsEmpty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True only for near-zero length; a null interval gives an infinite difference and
                // is not empty.
                return System.Math.Abs(lower - upper) < tolerance;
            }
        }

        public bool IsPositiveRay 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return double.IsPositiveInfinity(upper);
            }
        }

        public bool IsNegativeRay 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return double.IsNegativeInfinity(lower);
            }
        }

        public bool IsInfinite 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return IsPositiveRay && IsNegativeRay;
            }
        }

        /// <summary>
        /// delivers true, if the value equal to the upper value (limit).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsUpper(double value) 
        {
            return System.Math.Abs(value - upper) < tolerance;
        }

        /// <summary>
        /// delivers true, if the value equal to the lower value (limit).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsLower(double value)
        {
            return System.Math.Abs(value - lower) < tolerance;
        }

        /// <summary>
        /// debug on label
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Bounds are rounded to 3 decimals, and the numbers use the current culture's format.
            return string.Format("[{0}; {1}]", System.Math.Round(lower, 3), System.Math.Round(upper, 3));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEqualTo(Interval1d other)
        {
            // Both bounds must agree within tolerance.
            return (CompareLowers(other) == 0 && CompareUppers(other) == 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareLowers(Interval1d other) 
        {
            // Returns 0 whenever the lowers differ by no more than tolerance.
            if (lower < other.lower - tolerance) 
            {
                return -1;
            }
            if (lower > other.lower + tolerance)
            {
                return 1;
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareUppers(Interval1d other) 
        {
            if (upper < other.upper - tolerance) 
            {
                return -1;
            }
            if (upper > other.upper + tolerance)
            {
                return 1;
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(Interval1d other) 
        {
            // Intersecting intervals sort as equal. Otherwise order is by position: [0,1] vs [2,3]
            // gives -1, and [2,3] vs [0,1] gives 1 through the upper test.
            if (IsIntersect(other))
            {
                return 0;
            }
            if (lower < other.lower - tolerance)
            {
                return -1;
            }
            if (upper > other.upper + tolerance)
            {
                return 1;
            }
            // Reached when this neither starts lower nor ends higher without intersecting, for
            // example two equal point intervals.
            return 0;
        }

        /// <summary>
        /// delivers the distance between the intervals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double DistanceTo(Interval1d other) 
        {
            // Uses the tolerant overlap, so gaps of up to tolerance report a distance of 0.
            if (IsOverlap(other))
            {
                return 0;
            }
            if (upper < other.lower)
            {
                // This lies wholly below other: [0,1] to [3,4] gives 2.
                return other.lower - upper;
            }
            // Otherwise other lies wholly below this.
            return lower - other.upper;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ToRange(double value) 
        {
            // A null interval has no range to clamp into, so the value passes through.
            if (IsNull)
            {
                return value;
            }
            // Values outside the range by no more than tolerance are returned unchanged rather
            // than snapped to the bound.
            if (value < lower - tolerance)
            {
                return lower;
            }
            if (value > upper + tolerance)
            {
                return upper;
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Interval1d MakeInfinite()
        {
            // Both Negative and Positive rays are set, so IsInfinite is true; Length is +infinity
            // and Mid is NaN.
            return new Interval1d(double.NegativeInfinity, double.PositiveInfinity, false);
        }
    }
}
