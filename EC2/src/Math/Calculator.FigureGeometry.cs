/*
 * Computes the area and the gravity center of a polygon given as an array of Point2d. There are
 * two routes. The shoelace sums in GetSignedAreaOfContour and GetCentroidOfContour work straight
 * on the contour. TriangulateArea first calls OrientContour, which can reverse the caller's array
 * in place, then ear-clips a copy in TriangulateFigure. GetGravityCenterOfFigure and
 * GetAreaOfFigure use those triangles, weighting each triangle's centroid by its area through
 * WeightedGC. The fan helpers split a polygon into triangles from its first vertex and measure
 * them with Heron's formula.
 */
namespace EC2.Math {
    
    using System;
    using System.Collections;
    using System.Windows;
    
    public static partial class Calculator {
        
        #region Methods
        
        /// <summary>
        /// Coordonnées du centre de gravité de la figure
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Point2d GetGravityCenterOfFigure(Point2d[] v) {
            #region Variables Declaration
            double[] m;
            Point2d[] barycenters;
            Triangle[] triangleList;
            int iLength;
            int i;
            #endregion

            // A null array gives a default Point2d, one point gives itself, and two points give
            // their midpoint from GetCenter.
            if (v == null) {
                return new Point2d();
            }
            if (v.Length == 1) {
                return v[0];
            }
            if (v.Length == 2) {
                return ((Point2d)(GetCenter(v[0], v[1])));
            }

            // m and barycenters are parallel arrays, so index i in both refers to triangle i;
            // WeightedGC averages the centroids weighted by area, so two equal triangles give the
            // plain mean of their centroids.
            triangleList = TriangulateArea(v);
            iLength = triangleList.Length;
            m = new double[iLength];
            barycenters = new Point2d[iLength];
            for (i = 0; i < iLength; i++) {
                m[i] = GetAreaOfTriangle(triangleList[i]);
                barycenters[i] = ((Point2d)(GetCentroidOfTriangle(triangleList[i])));
            }
            return ((Point2d)(WeightedGC(barycenters, m)));
        }

		/// <summary>
		/// Fans out from points[0], so n points give n-2 triangles. A triangle whose Heron area is
		/// zero gets a default point with weight zero. With fewer than two points the array size is
		/// negative, .NET raises OverflowException, and that is rethrown as a plain Exception.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Point2d GetCentroidByFan(Point2d[] points) {
			#region Variables Declaration
			double[] areas = null;
			Point2d[] centroids = null;
			int count;
			int i;
			#endregion

			try {
				count = points.Length;
				areas = new double[(count - 2)];
				centroids = new Point2d[(count - 2)];
				for (i = 1; i < (count - 1); i++) {
					areas[(i - 1)] = GetAreaOfTriangleByHeron(points[0], points[i], points[(i + 1)]);
					if ((areas[(i - 1)] == 0d)) {
						centroids[(i - 1)] = new Point2d();
					}
					else {
						centroids[(i - 1)] = ((Point2d)(GetCenter(points[0], points[i], points[(i + 1)])));
					}
				}
			}
			catch (System.OverflowException) {
				throw new System.Exception("IDofHashMap");
			}
			return ((Point2d)(WeightedGC(centroids, areas)));
		}

		/// <summary>
		/// Finds the vertex with the smallest X and takes the cross product of the vectors from it
		/// to its two wrapping neighbours. A negative result reverses the whole array in place. For
		/// (0,0),(1,0),(1,1),(0,1), vertex 0 wins, toPrevious is (0,1), toNext is (1,0), the cross
		/// is -1, and the array is reversed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void OrientContour(Point2d[] points) {
			#region Variables Declaration
			int count, extremeIndex, i;
			Vector2d previous, current, next, toPrevious;
			Vector2d toNext;
			#endregion

			// on cherche le point extrême 
			// on commence par le point ayant la coordonnée X la plus faible 
			count = points.Length;
			extremeIndex = 0;
			// The strict less-than keeps the earliest index when several points share the smallest
			// X.
			for (i = 0; i < (count - 1); i++) {
				if ((points[(i + 1)].X < points[extremeIndex].X)) {
					extremeIndex = (i + 1);
				}
			}

			previous = new Vector2d((Point)(points[((extremeIndex == 0) 
							? (count - 1) 
							: (extremeIndex - 1))]));
			current = new Vector2d((Point)(points[extremeIndex]));
			next = new Vector2d((Point)(points[((extremeIndex + 1) 
							% count)]));
			toPrevious = ((Vector2d)(previous - current));
			toNext = ((Vector2d)(next - current));
			if ((((toPrevious.X * toNext.Y) 
						- (toPrevious.Y * toNext.X)) 
						< 0d)) {
				System.Array.Reverse(points);
			}
		}

		/// <summary>
		/// Air d'un contour
		/// </summary>
		/// <returns>L'aire</returns>
		/// <remarks>Test où on calcule l'air d'un contour à partir du de la moitié de la somme des produits vectoriels</remarks> 
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static double GetAreaOfContour(Point2d[] v) {
			// Taking the absolute value makes the result the same whichever way the contour is
			// listed.
			double AreaSigned = GetSignedAreaOfContour(v);
			return System.Math.Abs(AreaSigned);
		}
		
		/// <summary>
		/// Air de la figure
		/// </summary>
		/// <returns> L'aire</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static double GetSignedAreaOfContour(Point2d[] v) {
			#region Variables Declaration
			int c;
			Point2d prevPoint;
			double area;
			int i;
			Point2d p, n;
			#endregion

			c = v.Length;
			prevPoint = v[(c - 1)];
			area = 0;
			for (i = 0; (i < c); i++) {
				if ((i == 0)) {
					p = prevPoint;
				}
				else {
					p = v[(i - 1)];
				}
				
				n = v[i];
				area = (area 
							+ ((p.X * n.Y) 
							- (n.X 
							* p.Y)));
			}
			area = (area / 2);
			return area;
		}
		
		/// <summary>
		/// Coordonnées du centroid du contour pris en ... (code ... faux !)
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Point2d GetCentroidOfContour(Point2d[] v) {
			#region Variables Declaration
			double Aire;
			int c;
			Point2d p;
			double x, y;
			int i;
			Point2d pp, pi;
			double tmp;
			#endregion

			if ((v == null)) {
				return new Point2d();
			}
			if ((v.Length == 0)) {
				return new Point2d();
			}
			if ((v.Length == 1)) {
				return v[0];
			}
			if ((v.Length == 2)) {
				return ((Point2d)(GetCenter(v[0], v[1])));
			}

			// The divisor uses the signed area, so it carries the same sign as the sums; for the
			// unit square listed clockwise, x sums to -3, the divisor is -6, and the result is
			// 0.5.
			Aire = GetSignedAreaOfContour(v);
			c = v.Length;
			p = v[(c - 1)];
			x = 0;
			y = 0;
			for (i = 0; (i < c); i++) {
				if ((i == 0)) {
					pp = p;
				}
				else {
					pp = v[(i - 1)];
				}
				
				pi = v[i];
				// tmp is the same cross term that GetSignedAreaOfContour sums, so x and y are its
				// terms weighted by the sums of the coordinates of each edge.
				tmp = ((pp.X 
								* pi.Y) 
								- (pi.X * pp.Y));
				x = (x 
							+ ((pp.X + pi.X) * tmp));
				y = (y 
							+ ((pp.Y + pi.Y) * tmp));
			}
			// The centroid is the weighted sum divided by six times the signed area. If all points
			// lie on one line, that area is zero and the double divisions give NaN or infinity.
			Aire = (Aire * 6);
			x = (x / Aire);
			y = (y / Aire);
			return new Point2d(x, y);
		}
		
		/// <summary>
		/// Air d'une figure
		/// </summary>
		/// <returns> valeur signé</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static double GetAreaOfFigure(Point2d[] v) {
			#region Variables Declaration
			double s;
			Triangle[] triangleList;
			int nbPoint;
			int i;
			#endregion

			s = 0;
			nbPoint = v.Length;
			// Fewer than three points enclose nothing, so 0 is returned before the triangulation,
			// which needs at least three points.
			if ((nbPoint == 0) || (nbPoint == 1) || (nbPoint == 2)) {
				return 0d;
			}

			// TriangulateArea may reverse v in place through OrientContour before the triangle
			// areas are summed.
			triangleList = TriangulateArea(v);
			nbPoint = triangleList.Length;
			for (i = 0; (i < nbPoint); i++) {
				s = (s 
							+ GetAreaOfTriangle(triangleList[i]));
			}
			return s;
		}
		
		/// <summary>
		/// Air d'un triangle
		/// </summary>
		/// <returns> valeur non signée</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double GetAreaOfTriangleByHeron(Point2d a, Point2d b, Point2d c) {
			#region Variables Declaration
			double AB;
			double BC;
			double CA;
			double P;
			#endregion

			if ((Calculator.PointsOnLineDifference(a, b, c) 
						== 0)) {
				return 0d;
			}

			AB = a.DistanceTo(b);
			BC = b.DistanceTo(c);
			CA = c.DistanceTo(a);
			P = ((AB 
						+ (BC + CA)) 
						/ 2);
			return System.Math.Sqrt((P 
						* ((P - AB) 
						* ((P - BC) 
						* (P - CA)))));
		}
		
		#region Tools
		
		/// <summary>
		/// Adds the unsigned Heron areas of the fan triangles from v[0], so the result equals the
		/// polygon's area only when every fan triangle lies inside it, as in a convex polygon.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double GetAreaByFan(Point2d[] v) {
			#region Variables Declaration
			int c;
			double b;
			int i;
			#endregion

			c = v.Length;
			b = 0;
			for (i = 1; (i < (c - 1)); i++) {
				b = (b 
							+ GetAreaOfTriangleByHeron(v[0], v[i], v[(i + 1)]));
			}
			return b;
		}
		
		/// <summary>
		/// triangularisation de l'aire du polygone
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void TriangulateFigure(ArrayList tableFiguresPoints, ArrayList triangules) {
			#region Variables Declaration
			System.Boolean isAngle;
			System.Boolean diag;
			System.Boolean inside;
			System.Int32 countPoints;
			System.Int32 j;
			System.Int32 i;
			double angle;
			Triangle triangle;
			LineSeg2d droiteLine;
			LineSeg2d segment;
			Vector2d vector2;
			Vector2d vector1;
			Point2d p3;
			Point2d p2;
			Point2d p1;
			Point2d voisinRight;
			Point2d p;
			#endregion

			j = 0;
			while (true) {
				p1 = ((Point2d)(tableFiguresPoints[0]));
				p2 = ((Point2d)(tableFiguresPoints[1]));
				p3 = ((Point2d)(tableFiguresPoints[2]));
				triangle = new Triangle((Point)(p1), (Point)(p2), (Point)(p3));
				countPoints = tableFiguresPoints.Count;
				if ((countPoints == 3)) {
					triangules.Add(triangle);
					return;
				}

				isAngle = false;
				// A triangle at or below zeroAccuracy keeps isAngle false, so its middle point is
				// dropped and the near-zero triangle is still recorded.
				if ((GetAreaOfTriangle(triangle) > zeroAccuracy)) {
					vector1 = new Vector2d((Point)(p2), (Point)(p1));
					vector2 = new Vector2d((Point)(p2), (Point)(p3));
					angle = GetAngle(vector2, vector1);
					if ((System.Math.Abs(angle) <= System.Math.PI)) {
						droiteLine = new LineSeg2d(p1, p3);
						for (i = 3; (i < countPoints); i++) {
							p = ((Point2d)(tableFiguresPoints[i]));
							voisinRight = ((Point2d)(tableFiguresPoints[((i + 1) % countPoints)]));
							segment = new LineSeg2d(p, voisinRight);
							inside = IsPointInTriangle(triangle, (Point)(p));
							// The last edge runs back to p1, which is an end of the diagonal, so
							// it is not tested for crossing.
							diag = ((i + 1) == countPoints) ? false : SegmentsIntersectInternally(droiteLine, segment);
							if (inside || diag) {
								isAngle = true;
								break;
							}
						}
					}
					else {
						isAngle = true;
					}
				}

				// j counts rotations since the last ear and is reset on each clip. More than twice
				// the point count of rotations without finding an ear aborts the loop.
				if ((j > (countPoints * 2))) {
					throw new System.Exception("Triangulation impossible");
				}
				j++;

				if (isAngle) {
					// Moving p1 to the end makes the next pass test the next three points.
					tableFiguresPoints.RemoveAt(0);
					tableFiguresPoints.Add(p1);
				}
				else {
					tableFiguresPoints.RemoveAt(1);
					triangules.Add(triangle);
					j = 0;
				}
			}
		}

		/// <summary>
		/// triangularisation de l'aire du polygone
		/// </summary>
		/// <returns>retourne un list de triangple unique</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Triangle[] TriangulateArea(Point2d[] pointArray) {
			Triangle[] trianglesArray;
			ArrayList triangulesDone;
			ArrayList tablePoint;

			triangulesDone = new ArrayList();
			// This runs on the caller's array before it is copied, so the caller's points pass
			// through OrientContour first; TriangulateFigure then reads entries 0 to 2 and
			// needs at least three points.
			OrientContour(pointArray);
			// TriangulateFigure removes entries as it clips, so it works on this ArrayList copy
			// and not on the array itself.
			tablePoint = new ArrayList(pointArray);
			TriangulateFigure(tablePoint, triangulesDone);
			trianglesArray = ((Triangle[])(triangulesDone.ToArray(typeof(Triangle))));
			return trianglesArray;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double GetDistanceBetweenPoints(Point2d a, Point2d b) {
			#region Variables Declaration
			double TX;
			double TY;
			#endregion

			TX = a.X - b.X;
			TY = a.Y - b.Y;
			// Euclidean distance: (0,0) and (3,4) give sqrt(9+16)=5.
			return System.Math.Sqrt((TX * TX) + (TY * TY));
		}
		
		/// <summary>
		/// Calcule l'écart des points colineaires
		/// </summary>
		/// <param name="p1"> 1er point</param>
		/// <param name="p2"> 2nd point</param>
		/// <param name="p3">3eme point sur la droite</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static double PointsOnLineDifference(Point2d p1, Point2d p2, Point2d p3) {
			Line2d LigneP1P2 = new Line2d(p1, p2);
			return LigneP1P2.Function(p3);
		}

		#endregion

		#endregion
	}
}
