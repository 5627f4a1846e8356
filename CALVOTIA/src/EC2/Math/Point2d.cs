/*
 * Mutable 2D point of doubles that converts implicitly to and from System.Windows.Point, with
 * point arithmetic, Euclidean distance, rotation about the origin and a same-quadrant test. Every
 * constructor calls the InitializeInstance hook and then Set, which writes through the X and Y
 * properties. There are two kinds of equality: == and != allow a distance of up to
 * DefaultTolerance, while Equals(object) and GetHashCode use exact coordinates. The operators
 * return new objects; Rotate, Set and the setters change the instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace EC2.Math
{
    [Obsolete("This is OUI (Old Ukrainian Implementation). Please do not use it in new parts of code, rathen than use Point from System.Windows")]
    public partial class Point2d
    {
        /// <summary>
        /// Distance within which == treats points as equal; set to 1E-06 in the static constructor
        /// and readonly afterwards.
        /// </summary>
        internal static readonly double DefaultTolerance;
        private double x;
        private double y;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point2d()
        {
            InitializeInstance(this);
            Set(0, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point2d(double x, double y)
        {
            InitializeInstance(this);
            Set(x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point2d(Point2d pt)
        {
            InitializeInstance(this);
            // Copies pt's coordinates, so later changes to pt leave this point alone; a null pt
            // throws NullReferenceException inside Set.
            Set(pt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point2d(Point point)
        {
            InitializeInstance(this);
            Set(point.X, point.Y);
        }

        public double X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.x;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.x = value;
            }
        }

        public double Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.y;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.y = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator Point(Point2d point2d)
        {
            // A null point2d throws NullReferenceException here; each conversion builds a new
            // Point.
            return new Point(point2d.X, point2d.Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator Point2d(Point point)
        {
            return new Point2d(point);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point2d operator +(Point2d arg1, Point2d arg2)
        {
            // Copies arg1 first so neither operand is modified; (1,2)+(3,4) gives a new (4,6).
            Point2d point2d = new Point2d(arg1);
            point2d.X = point2d.X + arg2.X;
            point2d.Y = point2d.Y + arg2.Y;
            return point2d;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector2d operator -(Point2d arg1, Point2d arg2)
        {
            Vector2d result = new Vector2d();
            // The result is arg1 minus arg2: (5,7)-(2,3) yields X=3, Y=4.
            result.X = arg1.X - arg2.X;
            result.Y = arg1.Y - arg2.Y;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point2d operator *(double d, Point2d ptIn)
        {
            return new Point2d(d * ptIn.X, d * ptIn.Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point2d operator *(Point2d ptIn, double d)
        {
            return new Point2d(d * ptIn.X, d * ptIn.Y);
        }

        /// <summary>
        /// Tolerance-based, so == can hold while Equals(object) is false; null equals only null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(Point2d arg1, Point2d arg2)
        {
            // The casts to object avoid re-entering this operator; two nulls are equal, one null
            // is not.
            if ((object)arg1 == null || (object)arg2 == null)
                return (object)arg1 == (object)arg2;
            // (0,0) and (0,5E-07) are 5E-07 apart, which is within 1E-06, so == returns true.
            return arg1.Equals(arg2, DefaultTolerance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(Point2d arg1, Point2d arg2)
        {
            return !(arg1 == arg2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            Point2d point2d = obj as Point2d;
            return (object)point2d != null && this.X == point2d.X && this.Y == point2d.Y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Uses only the exact coordinates, in line with Equals(object) rather than the
            // tolerance of ==.
            return this.X.GetHashCode() ^ ~this.Y.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Passes X and Y as format arguments 0 and 1 to the string returned by the call.
            return string.Format(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(206), this.X, this.Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Point2d pt, double tolerance)
        {
            // The bound is inclusive: a distance exactly equal to tolerance counts as equal. pt
            // must not be null.
            return this.DistanceTo(pt) <= tolerance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double DistanceTo(Point2d pt)
        {
            double value = this.X - pt.X;
            double value2 = this.Y - pt.Y;
            // (0,0) to (3,4) gives sqrt(9+16)=5.
            return System.Math.Sqrt(value * value + value2 * value2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Rotate(double angleInRadians)
        {
            // Both results come from the old X and Y before Set runs; assigning X first would
            // corrupt the Y formula. With Y up, (1,0) rotated by pi/2 becomes about (0,1).
            double x = System.Math.Cos(angleInRadians) * this.X - System.Math.Sin(angleInRadians) * this.Y;
            double y = System.Math.Sin(angleInRadians) * this.X + System.Math.Cos(angleInRadians) * this.Y;
            Set(x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPointInSameQuarter(Point2d origin, Point2d p)
        {
            // On each axis the offsets of this and p from origin must not have opposite signs, and
            // a zero offset passes. For example, origin (0,0), this (2,3) and p (5,0) give 10>=0
            // and 0>=0, so the result is true.
            return (p.X - origin.X) * (this.X - origin.X) >= 0.0 && (p.Y - origin.Y) * (this.Y - origin.Y) >= 0.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Set(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Set(Point2d pt)
        {
            this.Set(pt.X, pt.Y);
        }

        /// <summary>
        /// Partial method called first by every constructor; if it has no implementing declaration,
        /// the calls do nothing.
        /// </summary>
        static partial void InitializeInstance(Point2d instance);

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Point2d()
        {
            DefaultTolerance = 1E-06;
        }
    }
}
