/*
 * Two-dimensional vector arithmetic built on Point2d's X and Y: length, dot and cross products,
 * perpendiculars, angles, parallel and colinear tests, and transforms by Matrix2d or a WPF matrix.
 * Negate, Normalize, SetLength and TransformBy change this vector and return it for chaining. The
 * operators build new vectors and leave their operands unchanged.
 */
using System;
using System.Windows;


namespace EC2.Math
{
    public partial class Vector2d: Point2d
    {
        public double Length { get { return System.Math.Sqrt(X * X + Y * Y); } }

        public double DotProduct(Vector2d v)
        {
            return X * v.X + Y * v.Y;
        }
        public double CrossProductValue(Vector2d v)
        {
            // Z component of the 3D cross product; it is positive when v lies counterclockwise
            // from this vector, e.g. (1, 0) with (0, 1) gives 1.
            return X * v.Y - Y * v.X;
        }
        public Vector2d Negate()
        {
            // Changes this vector in place, unlike the unary minus operator, which returns a new
            // one.
            X = -X;
            Y = -Y;
            return this;
        }
        public Vector2d Normalize()
        {
            // A zero-length vector divides 0 by 0 here and gets NaN components.
            double l = Length;
            X /= l;
            Y /= l;
            return this;
        }
        public Vector2d GetPerpendicularVector()
        {
            // Rotates a quarter turn clockwise: (1, 0) becomes (0, -1).
            return new Vector2d(Y, -X);
        }

        public Vector2d() { }
        public Vector2d(double x, double y) : base(x, y) { }
        public Vector2d(Point2d pt) : base(pt) { }
        /// <summary>
        /// Points from the first point to the second, e.g. (1, 1) to (4, 5) gives (3, 4).
        /// </summary>
        public Vector2d(Point2d from, Point2d to) : base(to.X - from.X, to.Y - from.Y) { }

        // Overloaded Operators
        public static Vector2d operator +(Vector2d arg1, Vector2d arg2)
        {
            Vector2d result = new Vector2d();
            result.X = arg1.X + arg2.X;
            result.Y = arg1.Y + arg2.Y;
            return result;
        }
        public static Vector2d operator -(Vector2d arg1, Vector2d arg2)
        {
            Vector2d result = new Vector2d();
            result.X = arg1.X - arg2.X;
            result.Y = arg1.Y - arg2.Y;
            return result;

        }
        public static Vector2d operator -(Vector2d arg)
        {
            Vector2d result = new Vector2d(-arg.X, -arg.Y);
            return result;
        }
        public static Vector2d operator *(Vector2d vector, double mul)
        {
            Vector2d result = new Vector2d(vector);
            result.X *= mul;
            result.Y *= mul;
            return result;
        }
        public static Vector2d operator *(double mul, Vector2d vector)
        {
            Vector2d result = new Vector2d(vector);
            result.X *= mul;
            result.Y *= mul;
            return result;
        }
        public static Vector2d operator /(Vector2d v, double div)
        {
            Vector2d result = new Vector2d(v.X / div, v.Y / div);
            return result;
        }
        public static double operator *(Vector2d arg1, Vector2d arg2)
        {
            return arg1.X * arg2.X + arg1.Y * arg2.Y;
        }

        public static Vector2d operator *(Vector2d vIn, Matrix2d mxIn)
        {
            Matrix2d mx;
            Vector2d result;

            // Transposes a copy so mxIn is not altered; each result component is vIn dotted with
            // one axis of the transposed copy.
            mx = new Matrix2d(mxIn);
            mx.Transpond();

            result = new Vector2d
            (
                vIn * mx.XAxis,
                vIn * mx.YAxis
            );
            return result;
        }
        public Vector2d TransformBy(System.Windows.Media.Matrix mx)
        {
            System.Windows.Point[] p;

            p = new System.Windows.Point[1];
            // Relies on a conversion to System.Windows.Point; transforming a point rather than a
            // vector also applies the matrix offset.
            p[0] = this;

            mx.Transform(p);
            X = p[0].X;
            Y = p[0].Y;
            return this;
        }

        public bool IsParallelTo(Vector2d v)
        {
            // Exact comparison with no tolerance, unlike IsColinearTo.
            return CrossProductValue(v) == 0.0;
        }
        /// <summary>
        /// A zero component in v needs a zero component here and skips the ratio test. E.g.
        /// (-1, 2) against (1, 2) fails on sign, (1, 1) against (0, 1) fails, and (2, 4) against
        /// (1, 2) passes.
        /// </summary>
        public bool IsColinearTo(Vector2d v)
        {
            bool p = v.X == 0.0;
            bool q = v.Y == 0.0;
            bool r;

            if (p) r = X == 0.0;
            else r = System.Math.Sign(v.X) == System.Math.Sign(X);
            if (!r) return false;

            if (q) r = Y == 0.0;
            else r = System.Math.Sign(v.Y) == System.Math.Sign(Y);
            if (!r) return false;

            if (p || q) return true;
            // Absolute tolerance on the difference of the two component ratios.
            return System.Math.Abs(System.Math.Abs(X / v.X) - System.Math.Abs(Y / v.Y)) < 1e-06;
        }
        public void SetLength(double l)
        {
            double k = Length;
            // Scales both components by l over the current length: (3, 4) with l = 10 becomes (6,
            // 8).
            Set(X * l / k, Y * l / k);
        }

        private double GetAngle()
        {
            return System.Math.Atan2(Y, X);
        }

        public double AngleTo(Vector2d v)
        {
            // The difference is not wrapped, so it lies between -2π and 2π; from (1, 0) to (0, 1)
            // it gives π/2.
            return v.GetAngle() - GetAngle();
        }
    }
}
