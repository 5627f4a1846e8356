/*
 * Represents an infinite 2D line in the general form A*x+B*y+C=0, where (A,B) acts as the line's
 * normal and nothing rescales it. Constructors defer to the Set overloads, which build the
 * coefficients from a point and a normal, two points, an angle, or another line (copy,
 * perpendicular or parallel through a point). Intersection and parallel tests check IsValid first,
 * and NearestPointTo drops a perpendicular through the point and feeds it to LineIntersect.
 * Because the coefficients are never normalized, Function and IsPointOn scale with the normal's
 * length, while DistanceToPoint divides it out.
 */
using System;


#region usings

using System.Windows;

#endregion


namespace EC2.Math
{
	public partial class Line2d
	{
		#region fields

		/// <summary>
		/// Уравнение прямой A*x+B*y+C=0
		/// </summary>
		public double A { get; set; }

		/// <summary>
		/// Уравнение прямой A*x+B*y+C=0
		/// </summary>
		public double B { get; set; }

		/// <summary>
		/// Уравнение прямой A*x+B*y+C=0
		/// </summary>
		public double C { get; set; }

		internal static readonly double Epsilon = 1e-6;

		#endregion

		#region constructor

		public Line2d( double a, double b, double c )
		{
			Set( a, b, c );
		}

		public Line2d( Point2d p, Vector2d n )
		{
			Set( p, n );
		}

		public Line2d( Line2d l )
		{
			Set( l );
		}

		public Line2d( Point2d p, Line2d l )
		{
			Set( p, l );
		}

		public Line2d( Point2d p, Line2d l, double tol )
		{
			Set( p, l, tol );
		}

		public Line2d( Line2d l, Point2d p )
		{
			Set( l, p );
		}

		public Line2d( Point2d p1, Point2d p2 )
		{
			Set( p1, p2 );
		}

		public Line2d( double x1, double y1, double x2, double y2 )
		{
			Set( x1, y1, x2, y2 );
		}

		#endregion

		#region setters

		public void Set( double a, double b, double c )
		{
			A = a;
			B = b;
			C = c;
		}

		public void Set( Point2d p, Vector2d n )
		{
			A = n.X;
			B = n.Y;
			C = -A * p.X - B * p.Y;
		}

		public void Set( Line2d l )
		{
			A = l.A;
			B = l.B;
			C = l.C;
		}

		public void Set( Point2d p, Line2d l )
		{
			Set( p, l, 0 );
		}

		/// <summary>
		/// Builds the perpendicular to l through p. When l.A is near zero, l is horizontal, so the
		/// result is the vertical line x = p.X. When l.B is near zero, the result is horizontal.
		/// Otherwise the normal (1, -l.A/l.B) has a zero dot product with l's normal.
		/// </summary>
		public void Set( Point2d p, Line2d l, double tol )
		{
			if ( System.Math.Abs( l.A ) <= tol )
			{
				B = 0;

				A = 1;
			}
			else if ( System.Math.Abs( l.B ) <= tol )
			{
				A = 0;

				B = 1;
			}
			else
			{
				B = -l.A / l.B;

				A = 1;
			}

			C = -A * p.X - B * p.Y;
		}

		public void Set( Line2d l, Point2d p )
		{
			C = -l.A * p.X - l.B * p.Y;

			B = l.B;

			A = l.A;
		}

		public void Set( Point2d p1, Point2d p2 )
		{
			A = p1.Y - p2.Y;
			B = p2.X - p1.X;
			// For (0,0) and (1,1) this gives A=-1, B=1, C=0, the line y = x. Two equal points give
			// A=B=0, which IsValid rejects.
			C = p1.X * p2.Y - p2.X * p1.Y;
		}

		public void Set( double x1, double y1, double x2, double y2 )
		{
			B = x2 - x1;
			A = y1 - y2;

			C = x1 * y2 - x2 * y1;
		}

		public void Set( Point2d p1, double angleToX )
		{
			Point2d p2 = new Point2d( p1.X + System.Math.Cos( angleToX ), p1.Y + System.Math.Sin( angleToX ) );

			Line2d line2d = new Line2d( p1, p2 );

			A = line2d.A;
			B = line2d.B;
			C = line2d.C;
		}

		#endregion

		#region getters

		public bool IsValid()
		{
			return IsValid( 0 );
		}

		/// <summary>
		/// A line is invalid only when both |A| and |B| are within tol. With tol 0, both must be
		/// exactly zero.
		/// </summary>
		public bool IsValid( double tol )
		{
			if ( System.Math.Abs( A ) <= tol )
			{
				return System.Math.Abs( B ) > tol;
			}
			return true;
		}

		public bool IsParallelTo( Line2d l )
		{
			return IsParallelTo( l, 0 );
		}

		public bool IsParallelTo( Line2d l, double tol )
		{
			if ( !IsValid( tol ) || !l.IsValid( tol ) )
			{
				return false;
			}

			// Two lines with B near zero are both vertical, so they are parallel even though Slope
			// divides by B.
			if ( System.Math.Abs( B ) <= tol && System.Math.Abs( l.B ) <= tol )
			{
				return true;
			}

			return System.Math.Abs( Slope - l.Slope ) <= tol;
		}

		public Point2d LineIntersect( Line2d l )
		{
			return LineIntersect( l, 0 );
		}

		public Point2d LineIntersect( Line2d l, double tol )
		{
			if ( !IsValid( tol ) || !l.IsValid( tol ) )
			{
				return null;
			}

			if ( IsParallelTo( l, tol ) )
			{
				return null;
			}

			// Cramer's rule. For x-y=0 and x+y-2=0, denom=2, x=-(0-2)/2=1 and y=-(-2)/2=1, giving
			// (1,1). The parallel check above keeps denom from being zero.
			double denom = A * l.B - B * l.A;

			return new Point2d(

				 -( C * l.B - B * l.C ) / denom,

				 -( A * l.C - C * l.A ) / denom );
		}

		public Point2d NearestPointTo( Point2d p )
		{
			return NearestPointTo( p, 0 );
		}

		public Point2d NearestPointTo( Point2d p, double tol )
		{
			if ( !IsValid( tol ) )
			{
				return null;
			}

			// The nearest point is the foot of the perpendicular through p. The intersection call
			// uses zero tolerance.
			Line2d l = new Line2d( p, this, tol );

			return LineIntersect( l );
		}

		public double AngleToX()
		{
			// Atan of the slope, so the result lies in (-π/2, π/2) and the line's direction sign
			// is lost.
			return System.Math.Atan( -A / B );
		}

		public double AngleToY()
		{
			return System.Math.Atan( -B / A );
		}

		public double AngleTo( Line2d l )
		{
			return AngleToX() - l.AngleToX();
		}

		public bool IsPerpendicularTo( Line2d l, double tol = 0 )
		{
			// Compares the dot product of the two normals against tol squared, so tol 0 demands an
			// exact zero.
			double num = tol * tol;

			if ( System.Math.Abs( A * l.A + B * l.B ) <= num )
			{
				return true;
			}
			return System.Math.Abs( A * l.A ) + System.Math.Abs( B * l.B ) < num;
		}

		public double Function( Point2d p )
		{
			return A * p.X + B * p.Y + C;
		}

		public double DistanceToPoint( Point2d p )
		{
			// Dividing by the normal's length makes the result independent of how A, B and C are
			// scaled.
			return System.Math.Abs( A * p.X + B * p.Y + C ) / System.Math.Sqrt( A * A + B * B );
		}

		/// <summary>
		/// Below the line only when B&gt;0; when B&lt;0, the negative side is above.
		/// </summary>
		public bool IsPointUnderLine( Point2d p )
		{
			return Function( p ) < 0;
		}

		public bool IsPointOn( Point2d p )
		{
			// Epsilon is applied to the unscaled Function value, so the allowed gap shrinks as the
			// normal grows.
			return System.Math.Abs( Function( p ) ) <= Epsilon;
		}

		public double GetX()
		{
			return X;
		}

		public double GetY()
		{
			return Y;
		}

		public double x( double y )
		{
			return -B / A * y - C / A;
		}

		public double y( double x )
		{
			return -A / B * x - C / B;
		}

		public double Slope => -A / B;

		public double Shift => -C / B;

		public double X => -C / A;

		public double Y => -C / B;

		private bool AreCollinear( Point a, Point b, Point c )
		{
			// Twice the signed area of triangle abc; it is zero when the three points lie on one
			// line.
			return System.Math.Abs
			(
				 ( a.Y - b.Y ) * ( a.X - c.X ) -

				 ( a.Y - c.Y ) * ( a.X - b.X )

			)
			<=
			Epsilon;
		}

		#endregion

		#region utilities

		public void Rotate( Point2d p, double angle )
		{
			// The old A is held in a temporary because the new B still needs it. C is then reset
			// so the rotated line passes through p.
			double a = System.Math.Cos( angle ) * A - System.Math.Sin( angle ) * B;

			B = System.Math.Sin( angle ) * A + System.Math.Cos( angle ) * B;

			A = a;

			C = -A * p.X - B * p.Y;
		}

		public void SetAngleToX( Point2d p, double angle )
		{
			// At angle 0, the normal (0,1) gives the horizontal line through p; after rotation the
			// vector is used as the normal.
			Vector2d vector2d = new Vector2d( 0, 1 );

			vector2d.Rotate( angle );

			A = vector2d.X;

			B = vector2d.Y;

			C = -A * p.X - B * p.Y;
		}

		public void MoveTo( Point2d p )
		{
			// Keeps the direction and shifts the line so that it passes through p.
			C = -A * p.X - B * p.Y;
		}

		public override string ToString()
		{
			return string.Format( "{0:0.##}x + {1:0.##}y + {2:0.##}", A, B, C );
		}

		#endregion

		#region static members

		/// <summary>
		/// Each access builds a new instance, so changing the returned line does not affect later
		/// reads.
		/// </summary>
		public static Line2d OY => new Line2d( 1, 0, 0 );
		public static Line2d OX => new Line2d( 0, 1, 0 );

		#endregion
	}
}
