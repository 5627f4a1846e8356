namespace BraveRex.OldControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Documents;

    public class Plate : IDraw
    {
        public enum PlateType { Rectangle, Circle, FreeShape };
        public enum ViewType { Front, Left, Top }; //Front-정면도, Left-좌측면도, Top-평면도

        private bool isSensitive;								// Sensitivity when the mouse cursor is on it
        private double height, thick;							// Height, Thickness
        private double width;									// Width
        private double rotationAngle;							// Rotation angle
        private double scaleFacktor;							// Scale factor
        private double strokeThickness;							// Stroke Thickness
        private string name;									// Name
        private Point insertionPoint;							// Insertion Point
        private Point transformOrigin;							// Transform Origin
        private Point scaleTransOrigin;							// Scale Transform Origin
        private EC3Collection<Point> freeShapePoints;		    // Free shape points
		private EC3Collection<Point> pathPoints;				// Path points
        private ViewType viewType;                              // View Type
		private PlateType plateType;							// Plate Type
		private SolidColorBrush fillColor;						// Fill color
		private SolidColorBrush strokeColor;					// Stroke color
		private SolidColorBrush selectedColor;					// Selected color	

		private Path modelPath;									// Path
		private GeometryGroup figureGemometry;					// GeometryGroup
		private PathGeometry figurePath;						// Path geometry
		private PathFigure pathfigure;							// Start Figure
        private RectangleGeometry rectGeom;						// Rect geometry
		private EllipseGeometry ellipseGeom;					// Ellipse geometry
		private ScaleTransform scaleTransform;					// Scale transform
		private RotateTransform rotTransform;					// Rotate transform
		private TransformGroup transformGroup;					// Transform group
        private EC3Collection<Path> figures;                   // Figures

		#region Contructor
		public Plate(Point insertPoint, double height, double width, double thick, PlateType type)
		{
            // The transforms are created before InsertionPoint is assigned, because its setter
            // writes their centres; reversing this order throws a NullReferenceException.
            rotTransform = new RotateTransform();                               // Rotation transform
            scaleTransform = new ScaleTransform();                              // Scale transform
            transformGroup = new TransformGroup();                              // Transform group
            this.InsertionPoint = insertPoint;                                  // Insertion point
            // Dimensions are stored as magnitudes, so a height of -40 becomes 40. The property
            // setters apply Math.Abs again, so later assignments keep the same rule.
            this.Height = Math.Abs(height);                                     // Height
			this.Width = Math.Abs(width);										// Width
			this.Thick = Math.Abs(thick);										// Thick
            IsSensitive = false;                                                // Sensitivity
			modelPath = new System.Windows.Shapes.Path();				        // Path            
            modelPath.MouseEnter += new MouseEventHandler(modelPath_MouseEnter);// Mouse Enter
            modelPath.MouseLeave += new MouseEventHandler(modelPath_MouseLeave);// Mouse Leave
            modelPath.MouseLeftButtonUp += new MouseButtonEventHandler(modelPath_MouseLeftButtonUp);// Mouse Left Button Up
			StrockeThickness = 1.0;												// Strock Thickness
			StrokeColor = Brushes.Black;										// stroke color
			FillColor = Brushes.White;											// fill color
			SelectedColor = Brushes.Red;										// Selected color
			scaleFacktor = 1.0;													// ScaleFacktor
			RotationAngle = 0.0;												// Rotation Angle 0

			plateType = type;													// Type
			freeShapePoints = new EC3Collection<Point>();						// Free shape points
			pathPoints = new EC3Collection<Point>();							// Path points
			figureGemometry = new GeometryGroup();							    // Path Hatched geometry
			figurePath = new PathGeometry();									// Path geometry
			pathfigure = new PathFigure();										// Pahtfigure
            figures = new EC3Collection<Path>();

            rectGeom = new RectangleGeometry();								    // Rect Geometry
			ellipseGeom = new EllipseGeometry();								// Ellipse Geometry
			Name = "Unknown";													// Name
		}
        #endregion

        #region Properties
        /// <summary>
        /// IsSensitive 마우스커서가 길이치수와 접할 때 민감 여부, True-민감, False-민감하지 않음
        /// </summary>
        public bool IsSensitive
		{
			get { return isSensitive; }
			set { isSensitive = value; }
		}

        /// <summary>
        /// Height 입력받은 예비 길이치수 높이
        /// </summary>
		public double Height
		{
			get { return height; }
			set { height = Math.Abs(value); }
		}

        /// <summary>
        /// Thick 입력받은 예비 길이치수 두께
        /// </summary>
		public double Thick
		{
			get { return thick; }
			set { thick = Math.Abs(value); }
		}

        /// <summary>
        /// Width 입력받은 예비 길이치수 폭
        /// </summary>
		public double Width
		{
			get { return width; }
			set { width = Math.Abs(value); }
		}

        /// <summary>
        /// RotationAngle 예비 길이치수 회전각도
        /// </summary>
		public double RotationAngle
		{
			get { return rotationAngle; }
			set 
			{
				rotationAngle = value; rotTransform.Angle = rotationAngle; 
			}
		}

        /// <summary>
        /// ScaleFactor 예비 길이치수의 스크린베율
        /// </summary>
		public double ScaleFactor
		{
            set
            {
                scaleFacktor = value;
                // Scaling is uniform: X and Y always share one factor, around the centre last set
                // through InsertionPoint or ScaleTransOrigin.
                DrawCanvasUtils.ModifyTransPoint(insertionPoint, ref transformOrigin, scaleFacktor);
                scaleTransform.ScaleX = scaleFacktor;
                scaleTransform.ScaleY = scaleFacktor;
            }
            get 
			{
				return scaleFacktor;
			}
		}

        /// <summary>
        /// StrockeThickness Path 선의 두께
        /// </summary>
		public double StrockeThickness
		{
			set { strokeThickness = value; }
			get { return strokeThickness; }		
		}

        /// <summary>
        /// Name 예비 길이치수의 이름
        /// </summary>
		public string Name
		{
			set { name = value;}
			get { return name; }	
		}

        /// <summary>
        /// InsertionPoint 입력점
        /// </summary>
        public Point InsertionPoint
        {
            // This moves both the rotation and the scale centre to the insertion point. Setting
            // TransformOrigin or ScaleTransOrigin afterwards overrides the matching centre, and
            // setting this again resets both, so the order of assignment matters.
            set
            {
                insertionPoint = value;
                rotTransform.CenterX = insertionPoint.X;
                rotTransform.CenterY = insertionPoint.Y;
                scaleTransform.CenterX = value.X;
                scaleTransform.CenterY = value.Y;
            }
            get
            {
                return insertionPoint;
            }
        }

        /// <summary>
        /// TransformOrigin 변환입력점
        /// </summary>
        public Point TransformOrigin
		{
            // Only the rotation centre moves here; the scale centre keeps whatever InsertionPoint
            // or ScaleTransOrigin last gave it.
            set 
            { 
                transformOrigin = value;
                rotTransform.CenterX = value.X;
                rotTransform.CenterY = value.Y;
            }
			get { return transformOrigin; }
		}

        /// <summary>
        /// Scale환입력점
        /// </summary>
		public Point ScaleTransOrigin
		{
            set
            {
                scaleTransOrigin = value;
                scaleTransform.CenterX = value.X;
                scaleTransform.CenterY = value.Y;
            }
			get { return scaleTransOrigin; }		
		}
		
		/// <summary>
		/// FreeShapePoints freeshapeh의 점렬
		/// </summary>
		public EC3Collection<Point> FreeShapePoints
		{
			set { freeShapePoints = value; }
			get { return freeShapePoints; }		
		}

        /// <summary>
        /// View view Type
        /// </summary>
        public ViewType View
        {
            set { viewType = value; }
            get { return viewType; }
        }

        /// <summary>
        /// Type 길이치수의 종류
        /// </summary>
        public PlateType Type
		{
			get { return plateType; }
			set { plateType = value; }
		}
		
		/// <summary>
		/// FillColor 예비 길이치수의 충진 색
		/// </summary>
		public SolidColorBrush FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}

        /// <summary>
        /// StrokeColor Path 선의 색
        /// </summary>
        public SolidColorBrush StrokeColor
		{
			get { return strokeColor; }
			set { strokeColor = value; }
		}

        /// <summary>
        /// SelectedColor 예비 길이치수가 지정된 때 선의 색 
        /// </summary>
        public SolidColorBrush SelectedColor
		{
			get { return selectedColor; }
			set { selectedColor = value; }		
		}

        /// <summary>
        /// PathPoints 길이치수의 패스점렬
        /// </summary>
        public EC3Collection<Point> PathPoints
		{
			get { return pathPoints;}		
		}

        public EC3Collection<Path> Figures
        {
            get { return figures; }
        }

        #endregion

        /// <summary>
        /// Draw 그리기
        /// </summary>
        /// <param name="c"></param>
        public void Draw(Canvas c)
        {
            // The geometry and the transform list are emptied first, so a redraw rebuilds the
            // shape from the current type, view and dimensions.
            figurePath.Figures.Clear();
            figureGemometry.Children.Clear();
            pathPoints.Clear();
            figures.Clear();
            modelPath.Data = null;
            transformGroup.Children.Clear();

            switch (plateType)
            {
                case PlateType.Rectangle:
                    DrawingRect();
                    break;
                case PlateType.Circle:
                    DrawingEllipse();
                    break;
                case PlateType.FreeShape:
                    DrawingFreeShape();
                    break;
            }

            // Rotation is added before scale, so the outline is rotated first and then scaled
            // around the scale centre.
            transformGroup.Children.Add(rotTransform);
            transformGroup.Children.Add(scaleTransform);

            modelPath.Name = name;
            modelPath.Stroke = strokeColor;
            modelPath.StrokeThickness = strokeThickness;
            modelPath.Fill = fillColor;
            modelPath.Data = figureGemometry;
            modelPath.RenderTransform = transformGroup;
            // A WPF element can have only one parent, so modelPath must not already be a child of
            // another panel when this runs.
            figures.Add(modelPath);
            // The tag lets canvas code recognise this path as a plate.
            modelPath.Tag = ShapeNames.Plate;
            if (!c.Children.Contains(modelPath)) c.Children.Add(modelPath);
        }

        /// <summary>
        /// Dawing Rectangle 그리기
        /// </summary>
        private void DrawingRect()
        {
            ViewType type = this.View;
            switch (type)
            {
                case ViewType.Front:
                    BuildRect(insertionPoint);
                    break;

                // Side views show the plate on edge: thickness across and height up the canvas for
                // the left view, thickness across and width up the canvas for the top view.
                case ViewType.Left:
                    BuildSideRect(insertionPoint, this.Height);
                    break;

                case ViewType.Top:
                    BuildSideRect(insertionPoint, this.Width);
                    break;
            }
        }

        /// <summary>
        /// Dawing Ellipse 그리기
        /// </summary>
        private void DrawingEllipse()
        {
            ViewType type = this.View;
            switch (type)
            {
                case ViewType.Front:
                    BuildEllipse(insertionPoint);
                    break;

                // A circular plate seen from the side or from above is an edge-on strip, so it is
                // drawn as the same thin rectangle as the other plate types.
                case ViewType.Left:
                    BuildSideRect(insertionPoint, this.Height);
                    break;

                case ViewType.Top:
                    BuildSideRect(insertionPoint, this.Width);
                    break;
            }
        }

        /// <summary>
        /// Dawing Free Shape 그리기
        /// </summary>
        private void DrawingFreeShape()
        {
            ViewType type = this.View;
            switch (type)
            {
                case ViewType.Front:
                    BuildFreeShapePath(insertionPoint);
                    break;

                // Only the front view uses the free outline; the side views reduce it to a
                // thickness-by-height or thickness-by-width strip.
                case ViewType.Left:
                    BuildSideRect(insertionPoint, this.Height);
                    break;

                case ViewType.Top:
                    BuildSideRect(insertionPoint, this.Width);
                    break;
            }
        }

        /// <summary>
        /// Draw Free Shape
        /// </summary>
        /// <param name="b"></param>
        private void BuildFreeShapePath(Point b)
        {
            LineSegment segLine = null;
            int i;

            // The figure starts at the insertion point, not at freeShapePoints[0]. The loop starts
            // at index 1, so the first stored point is replaced by b. With fewer than two points,
            // the figure holds only its start point and draws no edge.
            pathfigure.Segments.Clear();
            pathfigure.StartPoint = b;
            pathPoints.Add(b);

            for (i = 1; i < freeShapePoints.Count; i++)
            {
                segLine = new LineSegment(freeShapePoints[i], true);
                pathfigure.Segments.Add(segLine);
                pathPoints.Add(freeShapePoints[i]);
            }

            // Closing the figure adds the edge from the last point back to b, so the list need not
            // repeat its first point.
            pathfigure.IsClosed = true;
            figurePath.Figures.Add(pathfigure);
            figureGemometry.Children.Add(figurePath);
        }

        /// <summary>
        /// Build Rect Geomtry (Front)
        /// </summary>
        /// <param name="b"></param>
        private void BuildRect(Point b)
        {
            // The rectangle is centred on b. For example, width 100 and height 40 at (200,100)
            // give a top-left corner of (150,80) and a size of 100 by 40.
            Rect buildRect = new Rect(b.X - width / 2, b.Y - height / 2,
                                                        width, height);
            rectGeom = new RectangleGeometry(buildRect, 0, 0);
            figureGemometry.Children.Add(rectGeom);

            // The recorded order is the centre first, then the corners top-left, top-right,
            // bottom-right, bottom-left, in screen coordinates where Y grows downward.
            pathPoints.Add(b);
            pathPoints.Add(new Point(b.X - width / 2, b.Y - height / 2));
            pathPoints.Add(new Point(b.X + width / 2, b.Y - height / 2));
            pathPoints.Add(new Point(b.X + width / 2, b.Y + height / 2));
            pathPoints.Add(new Point(b.X - width / 2, b.Y + height / 2));
        }

        /// <summary>
        /// Build Rect Geomtry (Left, Top)
        /// </summary>
        /// <param name="b"></param>
        /// <param name="height"></param>
        private void BuildSideRect(Point b, double height)
        {
            // The parameter height hides the field of the same name, so the caller's value sets
            // the vertical extent. For example, thick 10 and height 40 at (50,50) give (45,30)
            // with a size of 10 by 40.
            Rect buildRect = new Rect(b.X - thick / 2, b.Y - height / 2,
                                                        thick, height);
            rectGeom = new RectangleGeometry(buildRect, 0, 0);
            figureGemometry.Children.Add(rectGeom);

            // The points follow the same order as the front rectangle: the centre, then the four
            // corners clockwise from top-left.
            pathPoints.Add(b);
            pathPoints.Add(new Point(b.X - thick / 2, b.Y - height / 2));
            pathPoints.Add(new Point(b.X + thick / 2, b.Y - height / 2));
            pathPoints.Add(new Point(b.X + thick / 2, b.Y + height / 2));
            pathPoints.Add(new Point(b.X - thick / 2, b.Y + height / 2));
        }

        /// <summary>
        /// Draw EllipseGeomtery
        /// </summary>
        /// <param name="b"></param>
        private void BuildEllipse(Point b)
        {
            // The radii are half the dimensions, so a width of 100 and a height of 100 give a
            // circle of radius 50 centred on b. Only the centre is recorded as a key point.
            ellipseGeom = new EllipseGeometry(b, width / 2, height / 2);
            figureGemometry.Children.Add(ellipseGeom);
            pathPoints.Add(b);
        }

        /// <summary>
        /// Cut By Other Object
        /// </summary>
        /// <param name="cutObject"></param>
        public void CutByObject(Geometry cutObject)
        {
            // A clip is applied in the path's own coordinates, before its RenderTransform.
            modelPath.Clip = cutObject;

            TransformGroup localTransformGroups = new TransformGroup();

            // Rotating the cut shape by the negative angle cancels the plate's rotation, so the
            // cut keeps its orientation on the canvas. It turns around transformOrigin, which
            // matches the plate's rotation centre only when TransformOrigin was set after
            // InsertionPoint.
            RotateTransform localRotTransForm = new RotateTransform(rotationAngle * -1,
                                                                        transformOrigin.X, transformOrigin.Y);
            localTransformGroups.Children.Add(localRotTransForm);
            // Any transform the cut geometry already had is replaced by this one.
            cutObject.Transform = localTransformGroups;
        }

        #region Event

        /// <summary>
        /// MouseEnter to highlight
        /// </summary>
        private void modelPath_MouseEnter(Object sender, MouseEventArgs e)
        {
            // Highlighting happens only for sensitive plates; otherwise the path keeps its drawn
            // colours.
            if (IsSensitive == false)
            {
                return;
            }
            // Stroke and fill share the selected colour and the stroke widens to 5, so the hovered
            // plate stands out as a solid shape.
            modelPath.Stroke = selectedColor;
            modelPath.Fill = selectedColor;
            modelPath.StrokeThickness = 5;
        }

        /// <summary>
        /// MouseLeave to restore
        /// </summary>
        private void modelPath_MouseLeave(Object sender, MouseEventArgs e)
        {
            // The leave handler runs under the same IsSensitive check as the enter handler. It
            // restores the stored stroke and fill colours.
            if (IsSensitive == false)
            {
                return;
            }
            modelPath.Stroke = strokeColor;
            modelPath.Fill = fillColor;
            modelPath.StrokeThickness = 2;
        }

        /// <summary>
        /// MouseLeftButtonUp
        /// </summary>
        private void modelPath_MouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
        {
        }
        #endregion
    }
}
