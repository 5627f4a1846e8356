/*
 * Draws a circular reinforced section as a WPF shape: one circle for the section outline, or a
 * ring of equally spaced rods, plus an optional text label chosen by the load type. A
 * CircularGeometry instance holds the unscaled diameter and produces each piece of geometry. The
 * pieces are collected into the group that the shape renders. Any change to rods, scale, load
 * style or edge distances runs Redraw, which rescales the diameter, rebuilds the geometry group
 * and then rebuilds the labels. The stroke thickness is kept in proportion to Scale.
 */
namespace EC2.Viewers.SectionDrawViewer.Reinforcement {
    using BraveRex.Controls.Primitives;
    using EC2.Viewers.SectionDrawViewer.Geometries;
    using EC2.Data;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using BraveRex.Controls;

    public class CircularReinforcement : ScalableShapePartProvider, IReinforcementShape {

        const double LabelDistanceToEdge = 20;
		const double NotScaledCenterShapeStrokeThickness = 0.5;

        internal struct Data {
            private double m_d;

            public double D
            {
                get { return m_d; }
                set { m_d = value; }
            }

            private double m_d1;
            public double d1 { 
                get { return m_d1; }
                set { m_d1 = value; }
            }
        }

        /// <summary>
        /// Holds D, the scaled diameter, which Redraw refreshes before rods and labels read it.
        /// </summary>
        private Data m_data;
        /// <summary>
        /// Returned as DefiningGeometry, so whatever it holds is what the shape measures and
        /// renders.
        /// </summary>
        GeometryGroup m_geomGroup;
        /// <summary>
        /// Reused as a generator: each DrawRod or DrawDispatchedRod call is followed by GetGeometry
        /// to take the result before the next draw.
        /// </summary>
        public CircularGeometry cg;

        #region Public properties

        LoadsType m_loadStyle;
        public LoadsType LoadStyle { 
            get { return m_loadStyle; }
            set {
                // Redraws only when the value really changes.
                if(m_loadStyle != value){
                    m_loadStyle = value;
                    OnLoadStyleChanged();
                }
            } 
        }
        protected RodsData rods;
        public RodsData Rods
        {
            get { return rods; }
            set { 
                // Unlike LoadStyle, assigning the same rods object still triggers a redraw.
                rods = value;
                OnRodsChanged();
            }
        }

        protected double notScaledStrokeThickness;
        public double NotScaledStrokeThickness
        {
            get { return notScaledStrokeThickness; }
            set { notScaledStrokeThickness = value; }
        }

        double m_sectionDistanceToEdge;
        public double SectionDistanceToEdge
        {
            get { return m_sectionDistanceToEdge; }
            set { m_sectionDistanceToEdge = value; }
        }

        #endregion

        public CircularReinforcement()
            : base() {
            m_geomGroup = new GeometryGroup();
            m_data = new Data();

			// LoadStyle still has its default value at this point; later changes reach cg through
			// OnLoadStyleChanged.
			cg = new CircularGeometry( NotScaledCenterShapeStrokeThickness, LoadStyle);
            Redraw();

            // The base StrokeThickness becomes the unscaled reference, and
            // OnStrokeThicknessChanged then replaces StrokeThickness with the scaled value.
            NotScaledStrokeThickness = StrokeThickness;
            OnStrokeThicknessChanged();

            StrokeDashCap = PenLineCap.Round;
            StrokeStartLineCap = PenLineCap.Round;
            StrokeEndLineCap = PenLineCap.Round;
            m_geomGroup.Children.Add(cg);
        }

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize) {
            return base.ArrangeOverride(finalSize);
        }

        protected override Size MeasureOverride(Size availableSize) {
            // Pads the geometry bounds by one stroke thickness in each direction; for example,
            // 300x300 bounds with thickness 2 give 302x302.
            Rect rc = m_geomGroup.Bounds;
            Size s = rc.Size;
            double v = StrokeThickness;
            s.Height += v;
            s.Width += v;
            return s;
        }

        protected override Geometry DefiningGeometry {
            get { return m_geomGroup; }
        }

        protected override void OnScaleChanged(double oldValue, double newValue) {
            base.OnScaleChanged(oldValue, newValue);
            // Thickness is rescaled before the redraw because the label positions use
            // StrokeThickness.
            OnStrokeThicknessChanged();
            Redraw();
        }

        private void Redraw() {
            // Order matters: rods and labels both read m_data.D, so it is refreshed first.
            OnDelimeterThicknessChanged();
            InitializeRods(cg.Center, m_data.D, SectionDistanceToEdge);
            InitializeLabels();
        }

        private void OnRodsChanged() {
            Redraw();
        }

        public void InitializeRods(Point center, double D, double d1 = 0) {
            Point p;
            // Clearing first keeps repeated redraws from stacking old rods.
            m_geomGroup.Children.Clear();
            // Starts at the leftmost point of the circle, at the same height as the center.
            p = new Point(center.X - D / 2, center.Y);
            if(this.Rods != null && this.Rods.IsRodsDispatched && !this.Rods.IsRodsTooDense && this.Rods.RodsNumbers.Length > 0) {
                var count = Rods.RodsNumbers[0];
                // Spaces the rods evenly around the center; with 8 rods each step is 360/8 = 45
                // degrees.
                RotateTransform rotateTransform1 = new RotateTransform(360.0 / count, center.X, center.Y);
                for(int i = 0; i < count; i++) {
			        // Рисуем cлои продоьных стержней по заданному количеству 
                    cg.DrawDispatchedRod(p);
                    p = rotateTransform1.Transform(p);
                    m_geomGroup.Children.Add(cg.GetGeometry());
                }
            } else {
                // Рисуем cлои продоьных стержней по заданному размеру
                cg.DrawRod(center, D);
                m_geomGroup.Children.Add(cg.GetGeometry());
            }
        }

        private void OnStrokeThicknessChanged() {
            // Line styles
            StrokeThickness = NotScaledStrokeThickness * Scale / 100;
			cg.StrokeThickness = StrokeThickness;
        }

        private void OnDelimeterThicknessChanged() {
            m_data.D = this.ScaleValue( cg.D );
        }

        #region Implementation of interface IReinforcement
        public void OnTopDistanceToEdgeChanged(double newBf, double newHf, double newd1, double newd2) {
        }
        public void OnBottomDistanceToEdgeChanged(double newb, double newh, double newd1, double newd2) {
        }
        public void OnDistanceToEdgeChanged(double newb1, double newh1, double newb2, double newh2, double newd1) {
            // newb1 is treated as a radius, so 150 gives a diameter of 300.
            cg.D = newb1 * 2;
            SectionDistanceToEdge = this.ScaleValue(newd1);
            Redraw();
        }
        #endregion

		/// <summary>
		/// Рисует элементы выноски параметров слоя продольных стержней (если надо)
		/// </summary>
		private void InitializeLabels() {
            // Labels are rebuilt from scratch on each redraw, so only the current load style's
            // label remains.
            labels.Clear();
            LabelShapePart current;

			switch(LoadStyle) {
				case LoadsType.AxialForce:
				case LoadsType.AxialForceWithBiaxialBending:
                    current = new LabelShapePart(HKJHOAMEAPOBIHICOILALLENCCFPFENFENEG.HKJHOAMEAPOBIHICOILALLENCCFPFENFENEG.PNCJLLJAOINHLNAPLOFEEIEKPDLIPLMNDBHG(':'));
                    // The label spans the full diameter, just inside the top edge: with center
                    // (0,0), D 300 and thickness 1, y = -150 + 20 + 1 = -129, from x -150 to 150.
                    current.StartPoint = new Point(cg.Center.X - m_data.D / 2, cg.Center.Y - m_data.D / 2 + LabelDistanceToEdge + StrokeThickness);
                    current.EndPoint = new Point(cg.Center.X + m_data.D / 2, cg.Center.Y - m_data.D / 2 + LabelDistanceToEdge + StrokeThickness);
                    current.AreaHeight = LabelDistanceToEdge;
                    current.HorizontalAlignment = HorizontalAlignment.Center;
                    current.VerticalAlignment = VerticalAlignment.Center;
                    current.TextAlignment = TextAlignment.Center;
                    labels.Add(current);
                    break;
				case LoadsType.ShearAndTorsion:
                    current = new LabelShapePart(HKJHOAMEAPOBIHICOILALLENCCFPFENFENEG.HKJHOAMEAPOBIHICOILALLENCCFPFENFENEG.PNCJLLJAOINHLNAPLOFEEIEKPDLIPLMNDBHG('-'));
                    // The span is placed 10 units below the center and shortened by one stroke
                    // thickness at each end so it stays inside the outline.
                    current.StartPoint = new Point(cg.Center.X - m_data.D / 2 + StrokeThickness, cg.Center.Y + 10);
                    current.EndPoint = new Point(cg.Center.X + m_data.D / 2 - StrokeThickness, cg.Center.Y + 10);
                    current.AreaHeight = LabelDistanceToEdge;
                    current.HorizontalAlignment = HorizontalAlignment.Left;
                    current.VerticalAlignment = VerticalAlignment.Center;
                    current.TextAlignment = TextAlignment.Center;
                    labels.Add(current);
                    break;
			}
		}

		private void OnLoadStyleChanged() {
            cg.LoadStyle = LoadStyle;
            Redraw();
		}
	}
}
