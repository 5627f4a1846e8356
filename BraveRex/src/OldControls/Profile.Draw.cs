/*
 * Builds a structural profile as WPF shapes on a canvas and redraws it on demand. The constructor
 * sets default appearance and allocates the path, geometry, figure and transform objects that
 * every later Draw call reuses, and it hooks mouse handlers onto the single main path. Draw
 * empties those reused objects, runs the drawing routine for the current profile type, then
 * attaches geometry, brushes and the shared scale-and-rotate transform to the path and puts it on
 * the canvas. Side and top views then add gap lines and a black center line. Other views restyle
 * the center line and auxiliary shape when they exist.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Shapes;
using PlatformWPF.Controls;


namespace BraveRex.OldControls
{
    public partial class Profile : IDraw
    {

        public Profile(System.Windows.Point insertPoint, int id_type, double height, double width, double tw, double tf)
        {
            IsSensitive = false;
            horizontalOffset = 0d;
            zoom = 1d;
            strokeThickness = 1d;
            direction = Direction.Right;
            // The casts throw InvalidCastException if the default fill or stroke is not a
            // SolidColorBrush.
            fillBrush = (SolidColorBrush)GetDefaultFill();
            strokeBrush = (SolidColorBrush)GetDefaultStroke();
            markBrush = System.Windows.Media.Brushes.Red;
            profilePath = new Path();
            outlinePath = new Path();
            profileGeometry = new PathGeometry();
            secondaryGeometry = new PathGeometry();
            geometryGroup = new GeometryGroup();
            combinedGeometry = new CombinedGeometry();
            firstFigure = new PathFigure();
            secondFigure = new PathFigure();
            thirdFigure = new PathFigure();
            fourthFigure = new PathFigure();
            fifthFigure = new PathFigure();
            sixthFigure = new PathFigure();
            seventhFigure = new PathFigure();
            scaleTransform = new ScaleTransform();
            rotateTransform = new RotateTransform();
            transformGroup = new TransformGroup();
            points = new EC3Collection<Point>();
            paths = new EC3Collection<Path>();
            verticalOffset = 0d;
            angle = 0d;

            // Insertion point and transform origin start at the same point.
            InsertionPoint = insertPoint;
            TransformOrigin = insertPoint;
            IDType = id_type;
            Height = height;
            Width = width;
            this.tw = tw;
            this.tf = tf;
            // Both ra and rs default to 5, and Length is not set here, so it stays 0 until
            // assigned.
            ra = 5d;
            rs = 5d;
            viewType = ViewType.Section;
            IsEndGaped = true;
            Tag = ShapeNames.Profile;

            // The handlers are attached once here, and Draw keeps reusing the same path object, so
            // redrawing never attaches them twice.
            profilePath.MouseEnter += ProfilePath_MouseEnter;
            profilePath.MouseLeave += ProfilePath_MouseLeave;
            profilePath.MouseRightButtonDown += ProfilePath_MouseRightButtonDown;
        }

        public bool IsSensitive { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public double Length { get; set; }
        public double ra { get; set; }
        public double rs { get; set; }
        public double tf { get; set; }
        public double tw { get; set; }

        public void Draw(Canvas c)
        {
            // The canvas is kept in a field, and the path is added to it further down.
            canvas = c;

            // Every reused figure, geometry and collection is emptied first, so a repeated Draw
            // rebuilds the shape instead of appending segments to the previous drawing.
            fifthFigure.Segments.Clear();
            sixthFigure.Segments.Clear();
            seventhFigure.Segments.Clear();
            firstFigure.Segments.Clear();
            secondFigure.Segments.Clear();
            thirdFigure.Segments.Clear();
            fourthFigure.Segments.Clear();
            profileGeometry.Figures.Clear();
            combinedGeometry.Geometry1 = null;
            combinedGeometry.Geometry2 = null;
            transformGroup.Children.Clear();
            profilePath.Data = null;
            points.Clear();
            paths.Clear();

            // For a left-facing profile, Length is negated only while the shape routine runs, so
            // the shape extends toward negative x. For example, 300 becomes -300 for the routine
            // and is restored to 300 below.
            if (direction == Direction.Left)
            {
                Length *= -1d;
            }

            switch (profileType)
            {
                case ProfileType.C_Shape:
                    DrawCShape();
                    break;
                case ProfileType.L_Shape:
                    DrawLShape();
                    break;
                case ProfileType.JC_Shape:
                    DrawJCShape();
                    break;
                case ProfileType.CJ_Shape:
                    DrawCJShape();
                    break;
                case ProfileType.O_Shape:
                    DrawOShape();
                    break;
                case ProfileType.H_Shape:
                    DrawHShape();
                    break;
                case ProfileType.D_Shape:
                    DrawDShape();
                    break;
                case ProfileType.T_Shape:
                    DrawTShape();
                    break;
                case ProfileType.LL_Shape:
                    DrawLLShape();
                    break;
                case ProfileType.HH_Shape:
                    DrawHHShape();
                    break;
                // G_Shape, like any type with no case, draws nothing, so the path gets the emptied
                // profileGeometry.
                case ProfileType.G_Shape:
                    break;
            }

            if (direction == Direction.Left)
            {
                Length *= -1d;
            }

            // The group was cleared above, so it holds exactly these two transforms, and WPF
            // applies them in order: scale first, then rotation.
            transformGroup.Children.Add(scaleTransform);
            transformGroup.Children.Add(rotateTransform);

            profilePath.RenderTransformOrigin = renderOrigin;
            profilePath.Stroke = strokeBrush;
            profilePath.StrokeThickness = strokeThickness;
            profilePath.Fill = fillBrush;

            // Only O and D shapes in section view show combinedGeometry; every other type and view
            // shows profileGeometry.
            if ((profileType == ProfileType.O_Shape || profileType == ProfileType.D_Shape) && viewType == ViewType.Section)
            {
                profilePath.Data = combinedGeometry;
            }
            else
            {
                profilePath.Data = profileGeometry;
            }

            profilePath.RenderTransform = transformGroup;
            // The paths collection was cleared at the start of Draw, so profilePath is added to it
            // again on each call.
            paths.Add(profilePath);
            profilePath.Cursor = profileCursor;
            profilePath.Tag = Tag;
            // The Contains check keeps the same path element from being added to the canvas a
            // second time on redraw.
            if (!c.Children.Contains(profilePath)) c.Children.Add(profilePath);

            // Side and top views need PathPoints to hold at least four points, with 1 and 2 at the
            // start end and 0 and 3 at the far end. Both gap lines share the profile transform.
            // This branch returns early, so the auxiliary shape is never added in
            // these views.
            if (View == ViewType.Side || View == ViewType.Top)
            {
                // New gap line objects are created on each call in these views.
                startGapLine = new GapLine(PathPoints[1], PathPoints[2]);
                startGapLine.Stroke = GetDefaultStroke();
                startGapLine.RenderTransform = transformGroup;
                startGapLine.IsGaped = IsStartGaped;

                endGapLine = new GapLine(PathPoints[0], PathPoints[3]);
                // The end gap line uses the gap stroke, while the start gap line keeps the default
                // stroke.
                endGapLine.Stroke = GetGapStroke();
                endGapLine.RenderTransform = transformGroup;
                endGapLine.IsGaped = IsEndGaped;

                centerLine.Stroke = System.Windows.Media.Brushes.Black;
                centerLine.RenderTransform = transformGroup;

                c.Children.Add(startGapLine);
                c.Children.Add(endGapLine);
                if (!c.Children.Contains(centerLine)) c.Children.Add(centerLine);
                return;
            }

            // Outside side and top views, the center line is optional and uses the default stroke
            // instead of black.
            if (centerLine != null)
            {
                centerLine.Stroke = GetDefaultStroke();
                centerLine.RenderTransform = transformGroup;
                if (!c.Children.Contains(centerLine)) c.Children.Add(centerLine);
            }

            // The auxiliary shape shares the profile transform, so it scales and rotates together
            // with the profile.
            if (auxiliaryShape != null)
            {
                auxiliaryShape.Stroke = GetDefaultStroke();
                auxiliaryShape.RenderTransform = transformGroup;
                if (!c.Children.Contains(auxiliaryShape)) c.Children.Add(auxiliaryShape);
            }
        }
    }
}
