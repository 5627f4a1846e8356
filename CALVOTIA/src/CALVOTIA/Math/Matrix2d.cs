/*
 * A 2×2 matrix held as two row vectors, XAxis and YAxis, used mainly for rotations. CreateRotation
 * fills the rows from cosine and sine, and Mul applies the matrix to a point. Transpond and
 * Inverse change this matrix in place and return it, so callers who need the original should take
 * a Copy first. Constructors copy the vectors they receive, while the property setters store the
 * given vector as it is.
 */
using System.Runtime.CompilerServices;
using System;

namespace EC2.Math
{
    /// <summary>
    /// It as a result of a little laziness.
    /// The class is not complete, is only suitable for rotation matrix.
    /// </summary>
    public partial class Matrix2d
    {
        private Vector2d _XAxis, _YAxis;

        public Vector2d XAxis
        {
            get { return _XAxis; }
            set { _XAxis = value; }
        }
        public Vector2d YAxis
        {
            get { return _YAxis; }
            set { _YAxis = value; }
        }

        /// <summary>
        /// Returns a new instance on every read, so changing one in place with Transpond or Inverse
        /// cannot alter identities read later.
        /// </summary>
        public static Matrix2d Identity { get { return new Matrix2d(); } }
        public double Determinant
        {
            // Computed as ad − bc with rows XAxis = (a, b) and YAxis = (c, d); for any
            // CreateRotation result it is cos² + sin² = 1.
            get { return XAxis.X * YAxis.Y - XAxis.Y * YAxis.X; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix2d CreateRotation(double angle)
        {
            // The angle is in radians, as Math.Cos expects; for π/2, cos = 0 and sin = 1, giving
            // rows (0, 1) and (−1, 0).
            Matrix2d result = new Matrix2d();
            var cos = System.Math.Cos(angle);
            var sin = System.Math.Sin(angle);
            result.XAxis = new Vector2d(cos, sin);
            result.YAxis = new Vector2d(-sin, cos);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix2d()
        {
            XAxis = new Vector2d(1, 0);
            YAxis = new Vector2d(0, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix2d(Vector2d vX)
        {
            XAxis = new Vector2d(vX);
            YAxis = -vX.GetPerpendicularVector();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix2d(Vector2d vX, Vector2d vY)
        {
            XAxis = new Vector2d(vX);
            YAxis = new Vector2d(vY);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix2d(Matrix2d mx)
        {
            XAxis = new Vector2d(mx.XAxis);
            YAxis = new Vector2d(mx.YAxis);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix2d Transpond()
        {
            // Swaps the two off-diagonal entries in place; for a rotation matrix the transpose is
            // also its inverse.
            var x = XAxis.Y;
            XAxis.Y = YAxis.X;
            YAxis.X = x;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix2d Copy()
        {
            var mx = new Matrix2d();
            // The copy keeps the axis objects made by its own constructor and fills them with Set,
            // so it shares no axis object with this matrix.
            mx.XAxis.Set(XAxis);
            mx.YAxis.Set(YAxis);
            return mx;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Matrix2d Inverse()
        {
            //  x1  x2
            //  y1  y2
            //
            //  y2  -x2
            // -y1  x1
            // /|x1y2-x2y1|
            double x = XAxis.X;
            double y = XAxis.Y;
            double X = YAxis.X;
            double Y = YAxis.Y;

            // All four entries and the determinant are read before any write, because each
            // assignment below overwrites a value that a later one needs. A zero determinant
            // yields infinite or NaN entries, since double division does not throw.
            double det = Determinant;
            XAxis.X = Y / det;
            XAxis.Y = -y / det;
            YAxis.X = -X / det;
            YAxis.Y = x / det;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix2d operator *(Matrix2d mx, double val)
        {
            // Scales both rows into a new matrix; the operand keeps its own vectors because the
            // constructor copies the scaled ones.
            Matrix2d result = new Matrix2d(mx.XAxis * val, mx.YAxis * val);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(Matrix2d mx1, Matrix2d mx2)
        {
            if (ReferenceEquals(mx1, mx2))
                return true;
            if (ReferenceEquals(mx1, null) || ReferenceEquals(mx2, null))
                return false;
            // Two distinct non-null matrices are equal when both rows are equal under the ==
            // operator of Vector2d.
            return mx1.XAxis == mx2.XAxis && mx1.YAxis == mx2.YAxis;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(Matrix2d mx1, Matrix2d mx2)
        {
            return !(mx1 == mx2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            return this == (obj as Matrix2d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return XAxis.GetHashCode() ^ YAxis.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return String.Format("[{0:3} {1:3}]", XAxis, YAxis);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point2d Mul(Point2d ptIn, Matrix2d mx)
        {
            // Treats the point as a row vector times the matrix, that is x·XAxis + y·YAxis; with
            // rows (0, 1) and (−1, 0), the point (2, 3) becomes (−3, 2).
            var result = new Point2d(ptIn.X * mx.XAxis.X + ptIn.Y * mx.YAxis.X, ptIn.X * mx.XAxis.Y + ptIn.Y * mx.YAxis.Y);
            return result;
        }
    }
}
