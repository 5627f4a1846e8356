/*
 * Draws a ring of rectangular stiffener shapes onto a WPF Canvas as one Path, and highlights that
 * path on hover. Draw rebuilds the geometry on every call. For the PolarMap type,
 * CalculatePointsPath places Count points evenly on a circle of Radius around InsertionPoint,
 * starting at RotAngle degrees, and records each point's unit radial direction. The parameterless
 * FigureConstructor then turns each point and direction into one closed rectangle. Most setters
 * only store values, so changes show up on the next Draw, and the mouse handlers recolor the shape
 * only while IsSensitive is true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BraveRex.OldControls
{
   public class Stiffener : IDraw
   {
      /// <summary>
      /// Only PolarMap makes Draw build figures; with Simple the path is added with empty geometry.
      /// </summary>
      public enum TypeStiffener
      {
         Simple,
         PolarMap,
      }

      public enum ViewType
      {
         Front,
         Left,
         Top,
      }

      private bool splIsSensitive = false;
      private double splScaleFactor = 1;
      /// <summary>
      /// Draw applies this value; the mouse-leave handler uses a fixed thickness of 2 instead.
      /// </summary>
      private double splStrokeThickness = 1;
      private string splName;
      private Point splInsertionPoint;
      private Point splTransformOrigin;
      private Point splScaleTransOrigin;
      private ViewType splView;
      private TypeStiffener splStiffType;
      private double splHeight;
      private double splWidth;
      private double splThickness;
      private double splRadius;
      private double splRotAngle;
      private int splCount;
      /// <summary>
      /// Backing list for PathPoints: absolute canvas coordinates, cleared and refilled by Draw.
      /// </summary>
      private List<Point> splPoints = new List<Point>();
      private SolidColorBrush splFillColor = Brushes.White;
      private SolidColorBrush splStrokeColor = Brushes.Black;
      private SolidColorBrush splSelectedColor = Brushes.Red;
      /// <summary>
      /// The one shape for all figures, created once so Draw can find it among the canvas children
      /// by reference and not add it twice.
      /// </summary>
      private System.Windows.Shapes.Path splShapeStiffener = new System.Windows.Shapes.Path();
      private GeometryGroup gmgGeometryGrp = new GeometryGroup();
      private PathGeometry gmeShapeGeometry = new PathGeometry();
      private ScaleTransform splScrTransform = new ScaleTransform();
      private RotateTransform splRotTransform = new RotateTransform();
      private TransformGroup splTransfGrp = new TransformGroup();
      /// <summary>
      /// Same points as PathPoints, but relative to the centre before the InsertionPoint offset.
      /// </summary>
      private List<Point> splPathPoints = new List<Point>();
      /// <summary>
      /// Unit radial directions, index-aligned with PathPoints; each gives the outward direction of
      /// its rectangle.
      /// </summary>
      private List<Vector> splNormVect = new List<Vector>();
      private List<Vector> splPerVect = new List<Vector>();

      /// <summary>
      /// The parameters arrive in the order centre, thickness, width, height, rotation angle in
      /// degrees, radius, count, and the type is forced to PolarMap.
      /// </summary>
      public Stiffener(Point cnt, double th, double w, double h, double ra, double r, int co)
      {
         InsertionPoint = cnt;
         Radius = r;
         RotAngle = ra;
         Count = co;
         Height = h;
         Width = w;
         Thickness = th;
         StiffType = TypeStiffener.PolarMap;
         splShapeStiffener.MouseEnter += PointMouseEnter;
         splShapeStiffener.MouseLeave += PointMouseLeave;
         splShapeStiffener.MouseLeftButtonUp += StiffenerMouseLeftButtonUp;
      }

      /// <summary>
      /// StiffType stays at its default, Simple, so Draw produces no figures for an instance made
      /// this way unless the type is changed.
      /// </summary>
      public Stiffener(Point ins, double th, double w, double h)
      {
         InsertionPoint = ins;
         Height = h;
         Width = w;
         Thickness = th;
         splShapeStiffener.MouseEnter += PointMouseEnter;
         splShapeStiffener.MouseLeave += PointMouseLeave;
         splShapeStiffener.MouseLeftButtonUp += StiffenerMouseLeftButtonUp;
      }

      public void Draw(Canvas c)
      {
         // Clearing the geometry and the point list first keeps repeated Draw calls from stacking
         // old figures on new ones.
         gmeShapeGeometry.Clear();
         PathPoints.Clear();
         splShapeStiffener.Data = null;
         TypeStiffener t = StiffType;
         if (t == TypeStiffener.PolarMap)
         {
            CalculatePointsPath();
            FigureConstructor();
         }
         splShapeStiffener.Data = gmeShapeGeometry;
         splShapeStiffener.Stroke = splStrokeColor;
         splShapeStiffener.StrokeThickness = splStrokeThickness;
         splShapeStiffener.Fill = splFillColor;
         splShapeStiffener.Tag = ShapeNames.Stiffeners;
         // On later calls the shape is already a child, so only its data and brushes change.
         // Drawing also resets any hover highlight to the normal colors.
         if (!c.Children.Contains(splShapeStiffener)) c.Children.Add(splShapeStiffener);
      }

      public bool IsSensitive
      {
         get
         {
            return splIsSensitive;
         }
         set
         {
            splIsSensitive = value;
         }
      }

      public double ScaleFactor
      {
         get
         {
            return splScaleFactor;
         }
         set
         {
            splScaleFactor = value;
         }
      }

      public double StrockeThickness
      {
         get
         {
            return splStrokeThickness;
         }
         set
         {
            splStrokeThickness = value;
         }
      }

      public string Name
      {
         get
         {
            return splName;
         }
         set
         {
            splName = value;
         }
      }

      public Point InsertionPoint
      {
         get
         {
            return splInsertionPoint;
         }
         set
         {
            splInsertionPoint = value;
         }
      }

      public Point TransformOrigin
      {
         get
         {
            return splTransformOrigin;
         }
         set
         {
            splTransformOrigin = value;
         }
      }

      public Point ScaleTransOrigin
      {
         get
         {
            return splScaleTransOrigin;
         }
         set
         {
            splScaleTransOrigin = value;
            // The ScaleFactor in effect when this setter runs is the one used, so ScaleFactor must
            // be set before ScaleTransOrigin.
            splScrTransform.ScaleX = splScaleFactor;
            splScrTransform.ScaleY = splScaleFactor;
            // The transform origin moves to where the scale about the insertion point takes it; the
            // scale transform itself is not attached to the path here.
            DrawCanvasUtils.ModifyTransPoint(splInsertionPoint, ref splTransformOrigin, splScaleFactor);
         }
      }

      public ViewType View
      {
         get
         {
            return splView;
         }
         set
         {
            splView = value;
         }
      }

      public TypeStiffener StiffType
      {
         get
         {
            return splStiffType;
         }
         set
         {
            splStiffType = value;
         }
      }

      public double Height
      {
         get
         {
            return splHeight;
         }
         set
         {
            splHeight = value;
         }
      }

      public double Width
      {
         get
         {
            return splWidth;
         }
         set
         {
            splWidth = value;
         }
      }

      public double Thickness
      {
         get
         {
            return splThickness;
         }
         set
         {
            splThickness = value;
         }
      }

      public double Radius
      {
         get
         {
            return splRadius;
         }
         set
         {
            splRadius = value;
         }
      }

      public double RotAngle
      {
         get
         {
            return splRotAngle;
         }
         set
         {
            splRotAngle = value;
         }
      }

      public int Count
      {
         get
         {
            return splCount;
         }
         set
         {
            splCount = value;
         }
      }

      /// <summary>
      /// Returns the live list, not a copy; the next Draw clears it.
      /// </summary>
      public List<Point> PathPoints
      {
         get
         {
            return splPoints;
         }
      }

      public SolidColorBrush FillColor
      {
         get
         {
            return splFillColor;
         }
         set
         {
            splFillColor = value;
         }
      }

      public SolidColorBrush StrokeColor
      {
         get
         {
            return splStrokeColor;
         }
         set
         {
            splStrokeColor = value;
         }
      }

      public SolidColorBrush SelectedColor
      {
         get
         {
            return splSelectedColor;
         }
         set
         {
            splSelectedColor = value;
         }
      }

      private void CalculatePointsPath()
      {
         Point po;
         int co;
         Point pi;
         double pr, an;
         Vector vr;
         splPathPoints.Clear();
         splNormVect.Clear();
         // Points are computed around (0,0) and only shifted by InsertionPoint when stored in
         // PathPoints.
         po = new Point(0, 0);
         vr = default(Vector);
         // Angular step between stiffeners; with Count 0 it is infinite, but the loop below never
         // runs, so no points are made.
         an = 2 * Math.PI / Count;
         // Degrees to radians, e.g. RotAngle 90 gives π/2, so the first point is at (0, Radius),
         // below the centre because canvas Y grows downward.
         pr = RotAngle / 180 * Math.PI;
         pi = new Point(0, 0);
         // Example: Count 4, RotAngle 0, Radius 10, InsertionPoint (100,100) gives relative points
         // (10,0), (0,10), (-10,0), (0,-10) and PathPoints (110,100), (100,110), (90,100),
         // (100,90), with normals (1,0), (0,1), (-1,0), (0,-1).
         for (co = 0; co < Count; co++)
         {
            pi.X = po.X + (Radius * Math.Cos(pr));
            pi.Y = po.Y + (Radius * Math.Sin(pr));
            splPathPoints.Add(new Point(pi.X, pi.Y));
            PathPoints.Add(new Point(pi.X + InsertionPoint.X, pi.Y + InsertionPoint.Y));
            vr.X = pi.X;
            vr.Y = pi.Y;
            vr.Normalize();
            splNormVect.Add(new Vector(vr.X, vr.Y));
            pr = pr + an;
         }
      }

      /// <summary>
      /// Maps (x,y) to (-y,x), e.g. (1,0) becomes (0,1); this gives the direction across the
      /// stiffener's thickness.
      /// </summary>
      private Vector RotateAroundCentre90(Vector v)
      {
         return new Vector(v.Y * -1, v.X);
      }

      private Point CalculatePointFromVector(Vector v, Point cen, double d)
      {
         Point p = new Point(cen.X + (v.X * d), cen.Y + (v.Y * d));
         return p;
      }

      /// <summary>
      /// Traces a rectangle centred on the radial line: half a thickness sideways, Width outward, a
      /// full thickness back across, Width inward, and the close returns to the start. With pt
      /// (110,100), v (1,0), Thickness 2 and Width 5, the corners are (110,101), (115,101),
      /// (115,99) and (110,99).
      /// </summary>
      private PathFigure FigureConstructor(Point pt, Vector v)
      {
         Vector vr;
         PathFigure fig;
         Point p, p2, p3;
         vr = RotateAroundCentre90(v);
         fig = new PathFigure();
         fig.IsClosed = true;
         p = new Point(pt.X, pt.Y);
         fig.StartPoint = p;
         p2 = CalculatePointFromVector(vr, p, Thickness / 2);
         fig.Segments.Add(new LineSegment(p2, true));
         p3 = CalculatePointFromVector(v, p2, Width);
         fig.Segments.Add(new LineSegment(p3, true));
         p2 = CalculatePointFromVector(vr, p3, -Thickness);
         fig.Segments.Add(new LineSegment(p2, true));
         p3 = CalculatePointFromVector(v, p2, -Width);
         fig.Segments.Add(new LineSegment(p3, true));
         return fig;
      }

      private void FigureConstructor()
      {
         int z;
         // Indexes PathPoints and splNormVect up to Count, so CalculatePointsPath must already
         // have run with the same Count.
         for (z = 0; z < Count; z++)
         {
            gmeShapeGeometry.Figures.Add(FigureConstructor(PathPoints[z], splNormVect[z]));
         }
      }

      private void PointMouseEnter(Object sender, MouseEventArgs e)
      {
         if (!IsSensitive)
         {
            return;
         }
         // The highlight fills the whole shape with the selected color and thickens the outline.
         splShapeStiffener.Stroke = splSelectedColor;
         splShapeStiffener.Fill = splSelectedColor;
         splShapeStiffener.StrokeThickness = 5;
      }

      private void PointMouseLeave(Object sender, MouseEventArgs e)
      {
         if (!IsSensitive)
         {
            return;
         }
         // Colors come back from the stored brushes, but the thickness is set to 2, not
         // StrockeThickness; the next Draw sets it back.
         splShapeStiffener.Stroke = splStrokeColor;
         splShapeStiffener.Fill = splFillColor;
         splShapeStiffener.StrokeThickness = 2;
      }

      private void StiffenerMouseLeftButtonUp(Object sender, MouseEventArgs e)
      {
      }
   }
}
