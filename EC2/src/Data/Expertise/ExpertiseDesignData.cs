using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows;
using System.Collections;
using BraveRex.Data;
using EC2.Data.Expertise.Database;
using EC2.Data.Expertise.Database.Tables;
using EC2.Data.Expertise.Database.Rows;
using EC2.Data.MultispanBeam.Database.Tables.Base;
using EC2.Math;

namespace EC2.Data.Expertise
{
	/// <summary>
	/// Expertise design part
	/// </summary>
	[Serializable]
	public class ExpertiseDesignData : BaseData
	{
		protected ExpertiseDatabase db;
		
		protected bool areVerticesValid;
		protected bool areRodsInShape;
		protected bool areRodsInCover;
		protected bool areRodsToClose;
		protected List<List<Point>> cover;
		protected double coverValue;
		
		/// <summary>Starts with an empty database: no vertices, rods or loads.
		/// </summary>
		public ExpertiseDesignData() {
			DoNotUseMe = new ExpertiseDatabase();
		}
		
		/// <summary>Expertise database
		/// </summary>
		public ExpertiseDatabase DoNotUseMe {
			get {
				return db;
			}
			set {
				// Handlers are detached from the old tables before the new ones are attached, so
				// replacing the database does not leave a stale table raising events into this
				// object.
				if (db != null) {
					db.LoadTable.ItemPropertyChanged -= HandleLoadPropertyChanged;
					db.VertexTable.ItemPropertyChanged -= HandleItemPropertyChanged;
					db.RodTable.ItemPropertyChanged -= HandleItemPropertyChangedItemCountChanged;
				}
				if (value != null) {
					value.LoadTable.ItemPropertyChanged += HandleLoadPropertyChanged;
					value.VertexTable.ItemPropertyChanged += HandleItemPropertyChanged;
					value.RodTable.ItemPropertyChanged += HandleItemPropertyChangedItemCountChanged;
				}
				db = value;
				// Points are validated before the cover is calculated, because CalculateCover only
				// runs when AreVerticesValid is true.
				ValidatePoints();
				ValidateRods();
				CalculateCover();
			}
		}
		
		void HandleItemPropertyChangedItemCountChanged(object sender, PropertyChangedEventArgs e) {
			if ((e.PropertyName == "X") || (e.PropertyName == "Y") || (e.PropertyName == "Diameter"))
				ValidateRods();
		}
		
		void HandleItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
			if ((e.PropertyName == "X") || (e.PropertyName == "Y")) {
				ValidatePoints();
				ValidateRods();
				CalculateCover();
			}
		}

		void HandleLoadPropertyChanged(object sender, PropertyChangedEventArgs e) {
		}
		
		[XmlIgnore]public View<ComplexLoadRow> Loads {
			get { return db.LoadTable.View; }
		}
		
		[XmlIgnore]public View<VertexRow> Vertices {
			get { return db.VertexTable.View; }
		}
		
		[XmlIgnore]public View<RodRow> Rods {
			get { return db.RodTable.View; }
		}
		
		/// <summary>Calculated cover of the reinforced concrete section.
		/// For each concrete polygon (first index), there is a list of points (second index) describing the polygon
		/// </summary>
		[XmlIgnore]public List<List<Point>> Cover { get { return cover; }
			set {
				cover = value;
				OnPropertyChanged("Cover");
			}
		}
		
		/// <summary>Cover value of the reinforced concrete section. Usually 30 - 40 mm. This value is subtracted from the polygon defining shape of the section.
		/// </summary>
		public double CoverValue { get { return coverValue; }
			set {
				if (coverValue != value)
					if ((value >= 0.01) && (value <= 0.5) && !double.IsNaN(value)) {
						coverValue = value;
						CalculateCover();
						ValidateRods();
					}
				OnPropertyChanged("CoverValue");
			}
		}
		
		/// <summary>Vertices of the reinforced concrete section are valid (e.g. there are no invalid intersection of edges)
		/// </summary>
		public bool AreVerticesValid { get { return areVerticesValid; }
			set {
				areVerticesValid = value;
				OnPropertyChanged("AreVerticesValid");
			}
		}
		/// <summary>Rods are located in the reinforced concrete shape
		/// </summary>
		public bool AreRodsInShape { get { return areRodsInShape; }
			set {
				if (areRodsInShape != value) {
					areRodsInShape = value;
					OnPropertyChanged("AreRodsInShape");
				}
			}
		}
		/// <summary>The cover area of the reinforced concrete section isn't occupied by rods
		/// </summary>
		public bool AreRodsInCover { get { return areRodsInCover; }
			set {
				if (areRodsInCover != value) {
					areRodsInCover = value;
					OnPropertyChanged("AreRodsInCover");
				}
			}
		}
		/// <summary>Rods are too close to each other
		/// </summary>
		public bool AreRodsToClose { get { return areRodsToClose; }
			set {
				if (areRodsToClose != value) {
					areRodsToClose = value;
					OnPropertyChanged("AreRodsToClose");
				}
			}
		}

		/// <summary>Adds reinforced concrete shape vertex at place after afterPointIndex and with defined coordinates.
		/// </summary>
		public void AddVertex(int afterPointIndex, double x, double y, bool validate = true) {
			// -2 means append at the end; any other index inserts after that position.
			if (afterPointIndex == -2) // Add point to the end
				db.VertexTable.Insert(new VertexRow() { X = x, Y = y });
			else // Add point after
				db.VertexTable.Insert(new VertexRow() { X = x, Y = y }, afterPointIndex + 1);
			if (validate) {
				ValidatePoints();
				ValidateRods();
				CalculateCover();
			}
		}
		/// <summary>Deletes reinforced concrete shape verticies defined by ListOfItems
		/// </summary>
		public void DeleteVertices(System.Collections.IList vertexList) {
			db.VertexTable.Delete(vertexList);
			ValidatePoints();
			ValidateRods();
			CalculateCover();
		}
		/// <summary>Moves vertex of the reinforced concrete section up
		/// </summary>
		public bool MoveVertexUp(int vertexIndex) {
			bool output = db.VertexTable.MoveItemUp(vertexIndex);
			if (output) {
				ValidatePoints();
				ValidateRods();
				CalculateCover();
			}
			return output;
		}
		/// <summary>Moves vertex of the reinforced concrete section down
		/// </summary>
		public bool MoveVertexDown(int vertexIndex) {
			bool output = db.VertexTable.MoveItemDown(vertexIndex);
			if (output) {
				ValidatePoints();
				ValidateRods();
				CalculateCover();
			}
			return output;
		}
		/// <summary>Adds rod as circle with defined diameter
		/// </summary>
		public void AddRod(double x, double y, double diameter, bool validate = true) {
			db.RodTable.Insert(new RodRow() { X = x, Y = y, Diameter = diameter });
			if (validate)
				ValidateRods();
		}
		/// <summary>Deletes rods defined by ListOfItems
		/// </summary>
		public void DeleteRods(System.Collections.IList rodList) {
			db.RodTable.Delete(rodList);
			ValidateRods();
		}
		/// <summary>Adds definition of load as My, Mz, N component.
		/// </summary>
		public bool AddLoad(LoadCaseType caseType, double My, double Mz, double N) {
			db.LoadTable.Insert(new ComplexLoadRow { CaseType = caseType, My = My, Mz = Mz, N = N });
			return true;
		}
		/// <summary>Deletes loads defined by ListOfItems
		/// </summary>
		public void DeleteLoads(System.Collections.IList loadList) {
			db.LoadTable.Delete(loadList);
		}
		/// <summary>Generates vertices of reinforced concrete shape as a hollowe rectangle.
		/// </summary>
		public bool GenerateRectangular(double b, double h, int n = 1, int m = 1) {
			db.VertexTable.Delete(Vertices);
			AddVertex(-2, 0, 0, false);
			// Vertices go up the left side, across the top, down the right side and back along the
			// bottom, with n and m splitting the sides into equal parts.
			for (int i = 1; i < n; i++) AddVertex(-2, 0, h * i / n, false);
			AddVertex(-2, 0, h, false);
			for (int j = 1; j < m; j++) AddVertex(-2, b * j / m, h, false);
			AddVertex(-2, b, h, false);
			for (int i = n - 1; i > 0; i--) AddVertex(-2, b, h * i / n, false);
			AddVertex(-2, b, 0, false);
			for (int j = m - 1; j > 0; j--) AddVertex(-2, b * j / m, 0, false);
			ValidatePoints();
			ValidateRods();
			CalculateCover();
			return true;
		}
		/// <summary>Generates vertices of reinforced concrete shape as an irregular hollowed rectangle defined by heights of four verticies and boolean (IsPhasing) describing whether it is a sharp corner.
		/// </summary>
		public bool GenerateRectangular(double a, double b, double v1h, double v1v, bool v1IsPhasing, double v2h, double v2v, bool v2IsPhasing, double v3h, double v3v, bool v3IsPhasing, double v4h, double v4v, bool v4IsPhasing) {
			db.VertexTable.Delete(Vertices);
			// Each corner is emitted only when its chamfer sizes ask for it; a zero vertical size
			// skips the second point, and a negative horizontal size skips the corner point.
			if (v1h >= 0) AddVertex(-2, v1h, 0, false);
			if (v1IsPhasing) AddVertex(-2, v1h, v1v, false);
			if (v1v > 0) AddVertex(-2, 0, v1v, false);
			if (v2v > 0) AddVertex(-2, 0, b - v2v, false);
			if (v2IsPhasing) AddVertex(-2, v2h, b - v2v, false);
			if (v2h >= 0) AddVertex(-2, v2h, b, false);
			if (v3h >= 0) AddVertex(-2, a - v3h, b, false);
			if (v3IsPhasing) AddVertex(-2, a - v3h, b - v3v, false);
			if (v3v > 0) AddVertex(-2, a, b - v3v, false);
			if (v4v > 0) AddVertex(-2, a, v4v, false);
			if (v4IsPhasing) AddVertex(-2, a - v4h, v4v, false);
			if (v4h >= 0) AddVertex(-2, a - v4h, 0, false);
			ValidatePoints();
			ValidateRods();
			CalculateCover();
			return true;
		}
		/// <summary>Generates vertices of reinforced concrete shape as T-profile section
		/// </summary>
		public bool GenerateTShape(double b, double bf, double bw, double h, double hf) {
			// The outline is centred on the wider of the flange and the bottom width, so all x
			// coordinates stay non-negative.
			double a = System.Math.Max(bf, b);
			db.VertexTable.Delete(Vertices);
			AddVertex(-2, (a - b) / 2, 0, false);
			if (hf > 0) {
				// The vertex at height h - hf uses bw, so the web runs as a straight line from
				// width b at the bottom to width bw under the flange.
				AddVertex(-2, (a - bw) / 2, h - hf, false);
				AddVertex(-2, (a - bf) / 2, h - hf, false);
			}
			AddVertex(-2, (a - bf) / 2, h, false);
			AddVertex(-2, (a - bf) / 2 + bf, h, false);
			if (hf > 0) {
				AddVertex(-2, (a - bf) / 2 + bf, h - hf, false);
				AddVertex(-2, (a - bw) / 2 + bw, h - hf, false);
			}
			AddVertex(-2, (a - b) / 2 + b, 0, false);
			ValidatePoints();
			ValidateRods();
			CalculateCover();
			return true;
		}
		/// <summary>Generates vertices of reinforced concrete shape as H-profile section
		/// </summary>
		public bool GenerateHShape(double b, double bf, double bfp, double h, double hf, double hfp) {
			double a = System.Math.Max(bf, bfp);
			db.VertexTable.Delete(Vertices);
			AddVertex(-2, (a - bfp) / 2, 0, false);
			AddVertex(-2, (a - bfp) / 2, hfp, false);
			AddVertex(-2, (a - b) / 2, hfp, false);
			AddVertex(-2, (a - b) / 2, h - hf, false);
			AddVertex(-2, (a - bf) / 2, h - hf, false);
			AddVertex(-2, (a - bf) / 2, h, false);
			AddVertex(-2, (a - bf) / 2 + bf, h, false);
			AddVertex(-2, (a - bf) / 2 + bf, h - hf, false);
			AddVertex(-2, (a - b) / 2 + b, h - hf, false);
			AddVertex(-2, (a - b) / 2 + b, hfp, false);
			AddVertex(-2, (a - bfp) / 2 + bfp, hfp, false);
			AddVertex(-2, (a - bfp) / 2 + bfp, 0, false);
			ValidatePoints();
			ValidateRods();
			CalculateCover();
			return true;
		}
		/// <summary>Generates vertices of reinforced concrete shape as a hollowe ellipse.
		/// </summary>
		public bool GenerateEllipse(double d1, double d2, int n, double centerX, double centerY, double start = 0, double alpha = 360) {
			db.VertexTable.Delete(Vertices);
			// For a full 360 degrees there are n points and the last segment closes back to the
			// first. A partial arc gets one extra point so that both ends are included.
			double deltaAlpha = alpha / n;
			int numberOfPoints = n;
			if (alpha < 360) ++numberOfPoints;
			double r2 = d2 / 2, r1 = d1 / 2;
			for (int i = 0; i < numberOfPoints; i++) {
				// The angle decreases with i, so the points run clockwise from the start angle. d2
				// is the horizontal diameter and d1 the vertical one.
				double x = centerX + r2 * System.Math.Cos((start - deltaAlpha * i) * System.Math.PI / 180.0);
				double y = centerY + r1 * System.Math.Sin((start - deltaAlpha * i) * System.Math.PI / 180.0);
				AddVertex(-2, x, y, false);
			}
			// A partial arc other than a half circle is closed through the centre, making a
			// sector. A half circle is already closed by its diameter.
			if ((System.Math.Abs(alpha - 180) >= 0.0001) && (System.Math.Abs(alpha - 360) >= 0.0001))
				AddVertex(-2, centerX, centerY, false);
			ValidatePoints();
			ValidateRods();
			CalculateCover();
			return true;
		}
		/// <summary>Generates reinforced concrete shape defined by three verticies
		/// </summary>
		public bool Generate3Points(Point p1, Point p2, Point p3, int n) {
			if (p1.X == p2.X && p1.Y == p2.Y) {
				return false;
			}
			if (p1.X == p3.X && p1.Y == p3.Y) {
				return false;
			}
			if (p2.X == p3.X && p2.Y == p3.Y) {
				return false;
			}

			double a = p1.Y * p3.X - p1.Y * p2.X + p2.Y * p1.X - p2.Y * p3.X + p3.Y * p2.X - p3.Y * p1.X;
			double b = p2.X * p2.X * p3.Y + p2.Y * p2.Y * p3.Y - p1.X * p1.X * p3.Y - p1.Y * p1.Y * p3.Y;
			double c = p1.X * p1.X * p2.Y + p1.Y * p1.Y * p2.Y - p3.X * p3.X * p2.Y - p3.Y * p3.Y * p2.Y;
			double d = p3.X * p3.X * p1.Y + p3.Y * p3.Y * p1.Y - p2.X * p2.X * p1.Y - p2.Y * p2.Y * p1.Y;
			// e and k are the circumcentre of the three points. When a is zero the points are
			// collinear, the division gives infinity or NaN, and the radius check below returns
			// false.
			double e = 0.5 * (b + c + d) / a;
			double f = p1.X * p1.X * p3.X + p1.Y * p1.Y * p3.X - p2.X * p2.X * p3.X - p2.Y * p2.Y * p3.X;
			double h = p3.X * p3.X * p2.X + p3.Y * p3.Y * p2.X - p1.X * p1.X * p2.X - p1.Y * p1.Y * p2.X;
			double i = p2.X * p2.X * p1.X + p2.Y * p2.Y * p1.X - p3.X * p3.X * p1.X - p3.Y * p3.Y * p1.X;
			double k = 0.5 * (f + h + i) / a;

			Point center = new Point(e, k);
			double radius = System.Math.Sqrt((e - p1.X) * (e - p1.X) + (k - p1.Y) * (k - p1.Y));
			if (double.IsNaN(radius) || (System.Math.Abs(radius) < 0.000001) || double.IsInfinity(radius)) {
				return false;
			}

			Vector2d o = new Vector2d(center, p1);
			Vector2d p = new Vector2d(center, p3);
			Vector2d q = new Vector2d(1, 0);
			double r = o * q;
			double s = o * p;
			double t = p * q;
			double u = o.X * q.Y - o.Y * q.X;
			double v = o.X * p.Y - o.Y * p.X;
			double w = p.X * q.Y - p.Y * q.X;
			double x = r / (o.Length * q.Length);
			double y = s / (o.Length * p.Length);
			double z = t / (p.Length * q.Length);
			// Acos only gives 0 to 180 degrees; the sign of the cross product u, v or w picks the
			// supplement 360 - angle so that the full direction is recovered.
			double angleOQ = System.Math.Acos(x) * 180.0 / System.Math.PI;
			double angleOP = System.Math.Acos(y) * 180.0 / System.Math.PI;
			double anglePQ = System.Math.Acos(z) * 180.0 / System.Math.PI;

			double angleStartO;
			if (u < 0) angleStartO = angleOQ;
			else angleStartO = 360.0 - angleOQ;
			double angleQOP;
			if (v < 0) angleQOP = angleOP;
			else angleQOP = 360.0 - angleOP;
			double angleStartP;
			if (w < 0) angleStartP = anglePQ;
			else angleStartP = 360.0 - anglePQ;

			List<Point> polygon = new List<Point>();
			polygon.Add(p1);
			polygon.Add(p2);
			polygon.Add(p3);

			// The winding order decides whether the arc runs from p1 or from p3, so the generated
			// arc passes through p2.
			if (EC2.Math.GeometricAlgorithms.IsCW(polygon))
				GenerateEllipse(radius + radius, radius + radius, n, e, k, angleStartO, angleQOP);
			else
				GenerateEllipse(radius + radius, radius + radius, n, e, k, angleStartP, 360.0 - angleQOP);
			return true;
		}

		/// <summary>Calculates cover of the reinforced concrete section. First index of the cover is for concrete polygon, second index is for list of points decribing the polygon.
		/// </summary>
		protected void CalculateCover() {
			List<Point> shapePolygon;
			// With invalid vertices the previous cover is left unchanged.
			if (areVerticesValid) {
				// The cover is the shape offset inward by the cover value and may be split into
				// several polygons.
				shapePolygon = new List<Point>(Vertices.Select<VertexRow, Point>(a => a.Coord));
				// Calculate cover polygons
				Cover = GeometricAlgorithms.PolygonOffsetting(shapePolygon, -coverValue, true);
			}
		}
		
		/// <summary>Validates if vertices don't have invalid intersections by themselves and sets AreVerticesValid.
		/// </summary>
		protected void ValidatePoints() {
			// All vertices are reset to valid first, because Validate2Edges only ever clears the
			// flag; without the reset a vertex would stay marked after its crossing was removed.
			bool areValid = true;
			foreach (VertexRow vertex in Vertices) {
				vertex.IsValid = true;
			}
			if (Vertices.Count > 2) {
				// Compares each new edge (i, i-1) with every earlier edge that does not touch it,
				// and then with the adjacent edge (i-1, i-2), passing their shared vertex so that
				// meeting at that vertex is not counted as a crossing.
				for (int i = 2; i < Vertices.Count; ++i) {
					for (int k = 1; k < i - 1; ++k) {
						areValid &= Validate2Edges(i, i - 1, k, k - 1, -1);
					}
					areValid &= Validate2Edges(i, i - 1, i - 1, i - 2, i - 1);
				}
				// The closing edge (0, last) is checked against the interior edges that do not
				// touch it, starting at k = 2 because edge (1, 0) shares vertex 0 and is handled
				// below with its anchor.
				for (int k = 2; k < Vertices.Count - 1; ++k) {
					areValid &= Validate2Edges(0, Vertices.Count - 1, k, k - 1, -1);
				}
				areValid &= Validate2Edges(0, Vertices.Count - 1, Vertices.Count - 1, Vertices.Count - 2, Vertices.Count - 1);
				areValid &= Validate2Edges(0, Vertices.Count - 1, 0, 1, 0);
			}
			AreVerticesValid = areValid;
		}
		
		/// <summary>Validates if two edges don't have invalid intersections
		/// </summary>
		/// <param name="a1">Index of first vertex of first line segment</param>
		/// <param name="a2">Index of second vertex of first line segment</param>
		/// <param name="b1">Index of first vertex of second line segment</param>
		/// <param name="b2">Index of second vertex of second line segment</param>
		/// <param name="c">Index of the vertex shared by both line segments, -1 if there is none</param>
		/// <returns>True if two edges don't have invalid insersections, False otherwise.</returns>
		protected bool Validate2Edges(int a1, int a2, int b1, int b2, int c = -1) {
			bool areValid = true;
			Point? anchorPoint = null;
			if (c != -1) {
				anchorPoint = Vertices[c].Coord;
			}
			// Any intersection other than at the anchor vertex marks all four endpoints invalid,
			// so a vertex keeps its invalid mark if any pair of edges touching it fails.
			if (EC2.Math.GeometricAlgorithms.IsLineSegmentsIntersect(Vertices[a1].Coord, Vertices[a2].Coord, Vertices[b1].Coord, Vertices[b2].Coord, anchorPoint, 0.0000001)) {
				Vertices[a1].IsValid = false;
				Vertices[a2].IsValid = false;
				Vertices[b1].IsValid = false;
				Vertices[b2].IsValid = false;
				areValid = false;
			}
			return areValid;
		}
		
		/// <summary>Validates if rods (as positions, not filling cover) are in reinforced concrete shape and they don't intersect with each other.
		/// </summary>
		protected void ValidateRods() {
			bool areValid = true, areInside = true;
			if (Vertices.Count > 2) {
				List<Point> shapePolygon = new List<Point>(Vertices.Select<VertexRow, Point>(a => a.Coord));
				for (int i = 0; i < Rods.Count; ++i) {
					bool isInCover = true;
					double dist = MinDistanceToBorder(Rods[i].Coord, shapePolygon);
					// A rod counts as inside the cover when its centre is at least radius plus
					// cover from the border, with a 0.001 tolerance. For example, a 0.02 diameter
					// with 0.03 cover needs a distance of at least 0.039.
					if (dist < Rods[i].Diameter / 2 + coverValue - 0.001)
						isInCover = false;
					areValid &= isInCover;
					bool isInside = GeometricAlgorithms.IsPointInPolygonWithoutPerimeter(shapePolygon, Rods[i].Coord);
					areInside &= isInside;
					Rods[i].IsValid = isInCover & isInside;
				}
			} else {
				for (int i = 0; i < Rods.Count; ++i) {
					Rods[i].IsValid = false;
				}
				areInside = false;
				areValid = false;
			}
			// ValidateRodsMinDistance runs after the per-rod loop, so a rod that was marked valid
			// there can still be set invalid for being too close to another rod.
			AreRodsToClose = !ValidateRodsMinDistance();
			AreRodsInShape = areInside;
			// The cover flag is true only when every rod clears the cover and also lies strictly
			// inside the shape.
			AreRodsInCover = areValid & areInside;
		}
		
		/// <summary>Validates if rods keep the minimum distance from each other, rods that are too close are marked as invalid.
		/// </summary>
		protected bool ValidateRodsMinDistance() {
			bool output = true;
			for (int i = 0; i < Rods.Count; ++i) {
				for (int j = i + 1; j < Rods.Count; ++j) {
					LineSeg2d path = new LineSeg2d((Point2d)Rods[i].Coord, (Point2d)Rods[j].Coord);
					double pathlength = path.Length;
					double dist = System.Math.Max(Rods[i].Diameter, Rods[j].Diameter);
					// Two rods are too close when their centres are less than twice the larger
					// diameter apart. For diameters 0.016 and 0.02 the limit is 0.04.
					if (pathlength < 2 * dist - 0.000001) {
						Rods[i].IsValid = false;
						Rods[j].IsValid = false;
						output = false;
					}
				}
			}
			return output;
		}
		
		/// <summary>Validates the maximum distance of rods in the reinforced concrete section.
		/// </summary>
		protected bool ValidateRodsMaxDistance() {
			return true;
		}

		/// <summary>Calculates the smallest distance from point to the polygon (reinforced concrete shape border)
		/// </summary>
		protected double MinDistanceToBorder(Point p, List<Point> border) {
			double result = double.MaxValue;
			Point2d p1 = new Point2d(p);
			for (int i = 0; i < border.Count; ++i) {
				Point2d vertex1 = new Point2d(CyclicItem(border, i - 1));
				Point2d vertex2 = new Point2d(CyclicItem(border, i));
				Line2d line = new Line2d(vertex1, vertex2);
				Point2d np = line.NearestPointTo(p1);
				// Edges whose line yields no nearest point are skipped; if every edge is skipped,
				// the result stays at double.MaxValue.
				if (np != null) {
					double val;
					// When the foot of the perpendicular falls outside the edge, the nearest
					// endpoint distance is used instead of the distance to the infinite line.
					if (GeometricAlgorithms.IsPointOnLineSegment((Point)vertex1, (Point)vertex2, (Point)np, 0.001)) {
						val = line.DistanceToPoint(p1);
					} else {
						val = System.Math.Min(vertex1.DistanceTo(p1), vertex2.DistanceTo(p1));
					}
					result = System.Math.Min(val, result);
				}
			}
			return result;
		}

		/// <summary>Item of the closed polygon at the index, the index wraps around the list
		/// </summary>
		static T CyclicItem<T>(List<T> list, int index) {
			int count = list.Count;
			return list[((index % count) + count) % count];
		}
		
		/// <summary>Generates rods in the corners of the polygon offset by cover and half of the rod diameter.
		/// </summary>
		public bool GenerateRodsInCorners(double diameter) {
			if (areVerticesValid) {
				List<Point> shapePolygon = new List<Point>(Vertices.Select<VertexRow, Point>(a => a.Coord));
				// Rods are placed at every vertex of the shape offset inward by the cover plus the
				// bar radius.
				List<List<Point>> coverPolygon = GeometricAlgorithms.PolygonOffsetting(shapePolygon, -(coverValue + diameter / 2.0), false);
				for (int i = 0; i < coverPolygon.Count; ++i) {
					for (int j = 0; j < coverPolygon[i].Count; ++j) {
						Point point = coverPolygon[i][j];
						AddRod(point.X, point.Y, diameter, true);
					}
				}
				ValidateRods();
			}
			return true;
		}
		
		/// <summary>Generates rods in the reinforced concrete shape.
		/// The rods are positioned on grid with spacing between rods sh x sv (horizontal x vertical) and with horizontal and vertical offset dx and dy.
		/// </summary>
		public bool GenerateRodsOnGrid(double diameter, double sv, double sh, double dx, double dy) {
			List<Point> shapePolygon;
			double minX, maxX, minY, maxY;
			double dist;
			if (Vertices.Count > 2) {
				// For every rod on grid test if it's close to cover of the shape (define as a polygon)
				shapePolygon = new List<Point>(Vertices.Select<VertexRow, Point>(a => a.Coord));
				// The grid is anchored at the offset modulo the spacing and padded by one spacing
				// on each side, so the whole bounding box is covered whatever dx and dy are. For
				// example, minX 0, dx 0.25 and sh 0.1 give a start of 0.05 - 0.1 = -0.05.
				minX = Vertices.Min(a => a.Coord.X) + dx % sh - sh;
				minY = Vertices.Min(a => a.Coord.Y) + dy % sv - sv;
				maxX = Vertices.Max(a => a.Coord.X) + dx % sh + sh;
				maxY = Vertices.Max(a => a.Coord.Y) + dy % sv + sv;
				for (double i_X = minX; i_X <= maxX; i_X += sh) {
					for (double i_Y = minY; i_Y <= maxY; i_Y += sv) {
						if (!GeometricAlgorithms.IsPointInPolygonWithPerimeter(shapePolygon, new Point(i_X, i_Y))) continue;
						dist = MinDistanceToBorder(new Point(i_X, i_Y), shapePolygon);
						// The grid uses the same clearance rule as ValidateRods, with a looser
						// 0.0001 tolerance so that points exactly on the limit are kept.
						if (dist >= diameter / 2 + coverValue - 0.0001) {
							AddRod(i_X, i_Y, diameter, false);
						}
					}
				}
			}
			ValidateRods();
			return true;
		}
		/// <summary>Generates rods in the reinforced concrete shape defined by rodsSpacing and distanceFromBorder values.
		/// The rods are positioned on cover wit.
		/// The rods are positioned with distance from border of d.
		/// </summary>
		public bool GenerateRodsOnCover(double diameter, double rodsSpacing, double d) {
			// Generate offset polygon
			double spacing;
			List<Point> shapePolygon;
			List<List<Point>> coverPolygon;
			Point point1, point2;
			LineSeg2d segment;
			Vector2d vector;
			double currentLength;
			Vector2d rodPointVector;
			// The spacing carried along the perimeter starts at d modulo rodsSpacing and is passed
			// from edge to edge, so rod spacing continues across corners instead of restarting at
			// each vertex.
			spacing = d % rodsSpacing;
			shapePolygon = new List<Point>(Vertices.Select<VertexRow, Point>(a => a.Coord));
			coverPolygon = GeometricAlgorithms.PolygonOffsetting(shapePolygon, -(coverValue + diameter / 2), false);
			// Rods are generated only when the offset produces exactly one polygon; a split or
			// empty offset adds nothing.
			if ((coverPolygon != null) && (coverPolygon.Count == 1)) {
				for (int j = 0; j < coverPolygon[0].Count; ++j) {
					point1 = CyclicItem(coverPolygon[0], j);
					point2 = CyclicItem(coverPolygon[0], j + 1);
					segment = new LineSeg2d((Point2d)point1, (Point2d)point2);
					vector = new Vector2d(point1, point2);
					// An edge shorter than the remaining distance places no rod and only uses up
					// part of that distance.
					if (segment.Length < spacing) {
						spacing -= segment.Length;
					} else {
						currentLength = spacing;
						while (currentLength <= segment.Length) {
							rodPointVector = vector.Normalize() * currentLength;
							AddRod(point1.X + rodPointVector.X, point1.Y + rodPointVector.Y, diameter, false);
							currentLength += rodsSpacing;
						}
						spacing = currentLength - segment.Length;
					}
				}
			}
			ValidateRods();
			return true;
		}

		/// <summary>Generates rods in the reinforced concrete shape defined by rodsSpacing and distanceFromBorder values.
		/// The rods are positioned on cover wit.
		/// The rods are positioned with distance from border of d.
		/// </summary>
		public bool GenerateRodsOnCover(double diameter, int numberOfRods, double d) {
			// Generate offset polygon
			List<Point> shapePolygon;
			List<List<Point>> coverPolygon;
			double localRodsSpacing;
			Point point1, point2;
			LineSeg2d segment;
			if ((Cover != null) && (Cover.Count == 1)) {
				shapePolygon = new List<Point>(Vertices.Select<VertexRow, Point>(a => a.Coord));
				coverPolygon = GeometricAlgorithms.PolygonOffsetting(shapePolygon, -(coverValue + diameter / 2), false);
				if ((coverPolygon == null) || (coverPolygon.Count == 0)) return true;
				localRodsSpacing = 0;
				for (int j = 0; j < coverPolygon[0].Count; ++j) {
					point1 = CyclicItem(coverPolygon[0], j - 1);
					point2 = CyclicItem(coverPolygon[0], j);
					segment = new LineSeg2d((Point2d)point1, (Point2d)point2);
					localRodsSpacing += segment.Length;
				}
				// The spacing is the perimeter divided by the rod count, plus a small amount so
				// that rounding cannot fit one extra rod at the closing point. For example, a
				// perimeter of 1.2 with 6 rods gives about 0.20001.
				GenerateRodsOnCover(diameter, localRodsSpacing / numberOfRods + 0.00001, d);
			}
			return true;
		}
		
		/// <summary>Generates rods in the reinforced concrete shape defined by a line segment, rodsSpacing values.
		/// The rods are positioned on the line segment with spacing.
		/// </summary>
		public bool GenerateRodsOnLineSegment(double diameter, Point p1, Point p2, double rodsSpacing) {
			LineSeg2d segment = new LineSeg2d((Point2d)p1, (Point2d)p2);
			Vector2d vector;
			double currentLength;
			Vector2d rodPointVector;
			vector = new Vector2d(p1, p2);

			currentLength = 0;
			// The 0.001 tolerance lets a rod land on p2 when the length is an exact multiple of
			// the spacing.
			while (currentLength <= segment.Length + 0.001) {
				rodPointVector = vector.Normalize() * currentLength;
				AddRod(p1.X + rodPointVector.X, p1.Y + rodPointVector.Y, diameter, false);
				currentLength += rodsSpacing;
			}
			ValidateRods();
			return true;
		}
		/// <summary>Generates rods in the reinforced concrete shape defined by a line segment and number of rods.
		/// The rods are positioned on the line segment with equal spacing.
		/// </summary>
		public bool GenerateRodsOnLineSegment(double diameter, Point p1, Point p2, int numberOfRods) {
			LineSeg2d segment = new LineSeg2d((Point2d)p1, (Point2d)p2);
			Vector2d vector;
			double length;
			Vector2d rodPointVector;
			vector = new Vector2d(p1, p2);
			// numberOfRods must be at least 2; with 1 the division by zero gives an infinite or
			// NaN spacing.
			length = segment.Length / (numberOfRods - 1);

			int k = 0;
			while (k < numberOfRods) {
				rodPointVector = vector.Normalize() * length * k;
				AddRod(p1.X + rodPointVector.X, p1.Y + rodPointVector.Y, diameter, false);
				k++;
			}
			ValidateRods();
			return true;
		}
		
		/// <summary>Diagonal of the reinforced concrete section defined by vertices. [Left bottom point, Right top point]
		/// </summary>
		public void VerticesDiagonal(out Point leftBottom, out Point rightTop) {
			if (Vertices.Count > 0) {
				leftBottom = new Point(Vertices[0].X, Vertices[0].Y);
				rightTop = new Point(Vertices[0].X, Vertices[0].Y);
				foreach (VertexRow v in Vertices) {
					leftBottom.X = System.Math.Min(leftBottom.X, v.X);
					leftBottom.Y = System.Math.Min(leftBottom.Y, v.Y);
					rightTop.X = System.Math.Max(rightTop.X, v.X);
					rightTop.Y = System.Math.Max(rightTop.Y, v.Y);
				}
			} else {
				leftBottom = new Point(0, 0);
				// With no vertices a default 100 by 100 box is returned.
				rightTop = new Point(100, 100);
			}
		}
	}
}
