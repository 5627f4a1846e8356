/*
 * Draws a structural column in a HelixToolkit 3D viewport, as a box or a capped tube, together
 * with arrows for axial and point loads, translucent strips for distributed shear, curved arrows
 * for end moments, and dashed dimension lines with text labels. The constructor creates every
 * visual once. After that, any dependency-property change runs one callback: it rescales the real
 * dimensions and loads into viewport units held in private fields, then repositions the visuals
 * and shows or hides them. The field rescale must run before drawing, because drawing reads only
 * those fields. Camera changes rebuild the dimension lines so they stay beside the column as seen
 * from the camera, and they re-add the labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HelixToolkit.Wpf;
using System.Windows.Media.Media3D;
using System.Windows.Input;
using System.Windows.Media;
using BraveRex.Converters;
using BraveRex.Data;
using EC2.Math;
using System.Windows;

namespace EC2.Viewers.Column3DViewer
{
    public partial class Column3DViwer
    {
        /// <summary>
        /// The largest of column length and section size is mapped to this many viewport units.
        /// Offsets are scaled by it as well, relative to ColumnLength.
        /// </summary>
        private const double WIDTH_HEIGHT_MAX = 2.0;
        /// <summary>
        /// Used as the initial normalised length before any force has been set. It is also the
        /// value NormalizeForce returns when every force magnitude is equal.
        /// </summary>
        private const double DEFAULT_NORMALIZED_FORCE = 1.0;
        /// <summary>
        /// Shortest normalised arrow or strip length. NormalizeForce maps magnitudes onto 0.77 * t
        /// + 0.23, so lengths lie between 0.23 and 1.0.
        /// </summary>
        private const double MIN_NORMALIZED_FORCE = 0.23;
        /// <summary>
        /// Extra viewport distance beyond the tail of a point-load arrow at which its label is
        /// placed.
        /// </summary>
        private const double FORCE_LABEL_OFFSET = 0.5;
        private const double SHEAR_LABEL_OFFSET = 0.5;
        /// <summary>
        /// Shared diameter of load arrows, moment arc tubes and moment arrowheads.
        /// </summary>
        private const double ARROW_DIAMETER = 0.05;
        /// <summary>
        /// Degrees by which a moment arrowhead runs on past the end of its arc, toward lower angles
        /// (back) or higher angles (forward).
        /// </summary>
        private const int ARROWHEAD_ANGLE_BACK = 20;
        private const int ARROWHEAD_ANGLE_FORWARD = 20;
        /// <summary>
        /// Default real offset in metres of the P and P_z loads above the column bottom; the
        /// dimension labels print it with an " m" suffix.
        /// </summary>
        private const double DEFAULT_OFFSET = 2.0;
        /// <summary>
        /// Any load or moment whose magnitude is at or below this value counts as zero, and its
        /// visuals and labels are removed or hidden.
        /// </summary>
        private const double epsilon = 0.000001;

        /// <summary>
        /// Every dependency property below routes to OnColumnPropertyChanged. The callback is not
        /// raised for the registered defaults, so the viewport keeps the constructor's field-based
        /// geometry until a property is actually set.
        /// </summary>
        public static readonly DependencyProperty ColumnLengthProperty = DependencyProperty.Register("ColumnLength", typeof(double), typeof(Column3DViwer), new PropertyMetadata(6.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty SectionHeightProperty = DependencyProperty.Register("SectionHeight", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.6, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty SectionWidthProperty = DependencyProperty.Register("SectionWidth", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.3, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty SectionDiameterProperty = DependencyProperty.Register("SectionDiameter", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.5, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty SectionIsCircularProperty = DependencyProperty.Register("SectionIsCircular", typeof(bool), typeof(Column3DViwer), new PropertyMetadata(false, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty SectionTypeProperty = DependencyProperty.Register("SectionType", typeof(EC2.Data.SectionType), typeof(Column3DViwer), new PropertyMetadata(EC2.Data.SectionType.Rectangular, new PropertyChangedCallback(OnColumnPropertyChanged)));
        /// <summary>
        /// Loads and moments default to 0, so nothing but the column is drawn until a caller sets a
        /// nonzero value.
        /// </summary>
        public static readonly DependencyProperty NProperty = DependencyProperty.Register("N", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty QProperty = DependencyProperty.Register("Q", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty PProperty = DependencyProperty.Register("P", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty McProperty = DependencyProperty.Register("Mc", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty MaProperty = DependencyProperty.Register("Ma", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register("Offset", typeof(double), typeof(Column3DViwer), new PropertyMetadata(DEFAULT_OFFSET, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty Q_zProperty = DependencyProperty.Register("Q_z", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty P_zProperty = DependencyProperty.Register("P_z", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty Mc_zProperty = DependencyProperty.Register("Mc_z", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty Ma_zProperty = DependencyProperty.Register("Ma_z", typeof(double), typeof(Column3DViwer), new PropertyMetadata(0.0, new PropertyChangedCallback(OnColumnPropertyChanged)));
        public static readonly DependencyProperty Offset_zProperty = DependencyProperty.Register("Offset_z", typeof(double), typeof(Column3DViwer), new PropertyMetadata(DEFAULT_OFFSET, new PropertyChangedCallback(OnColumnPropertyChanged)));


        /// <summary>
        /// Viewport-unit sizes of the column. The constructor uses these initial values;
        /// TranslateColumCordToViewportCord overwrites them from the real dimensions.
        /// </summary>
        private double columnLength = 2.0;
        private double sectionWidth = 0.1;
        private double sectionHeight = 0.1;
        /// <summary>
        /// Viewport-unit lengths of each load arrow or shear strip, written by
        /// TranslateForceCordToViewportCord and read by DrawForces.
        /// </summary>
        private double normalN = DEFAULT_NORMALIZED_FORCE;
        private double normalP = DEFAULT_NORMALIZED_FORCE;
        private double normalP_z = DEFAULT_NORMALIZED_FORCE;
        /// <summary>
        /// Viewport-unit heights of the P and P_z loads above the column bottom. They stay 0 until
        /// the first property change.
        /// </summary>
        private double normalOffset;
        private double normalOffset_z;
        private double normalQ = DEFAULT_NORMALIZED_FORCE;
        private double normalQ_z = DEFAULT_NORMALIZED_FORCE;

        /// <summary>
        /// Both column shapes are always children of the viewport; DrawColumn toggles their Visible
        /// flags to show one of them.
        /// </summary>
        private BoxVisual3D rectangularColumn;
        private TubeVisual3D circularColumn;
        /// <summary>
        /// End caps for the tube shape. They stay null until DrawColumn first draws a
        /// non-rectangular section, and each such call replaces them.
        /// </summary>
        private PieSliceVisual3D circularPlate1;
        private PieSliceVisual3D circularPlate2;

        /// <summary>
        /// Edge outline of the column. DrawColumn removes it and rebuilds it on every geometry
        /// change.
        /// </summary>
        protected LinesVisual3D columnWire;
        protected ArrowVisual3D arrowN;
        protected ArrowVisual3D arrowP;
        protected ArrowVisual3D arrowP_z;
        protected QuadVisual3D quadQ;
        protected QuadVisual3D quadQ_z;
        protected TubeVisual3D tubeMc;
        protected TubeVisual3D tubeMa;
        protected TubeVisual3D tubeMc_z;
        protected TubeVisual3D tubeMa_z;
        /// <summary>
        /// Each moment arc has two arrowheads, one past each end of the arc. DrawForces shows
        /// exactly one of them, chosen by the moment's sign, so the arc reads as turning one way or
        /// the other.
        /// </summary>
        protected ArrowVisual3D arrowMc;
        protected ArrowVisual3D arrowMa;
        protected ArrowVisual3D arrowMc_z;
        protected ArrowVisual3D arrowMa_z;
        protected ArrowVisual3D arrowMcR;
        protected ArrowVisual3D arrowMaR;
        protected ArrowVisual3D arrowMc_zR;
        protected ArrowVisual3D arrowMa_zR;
        protected BillboardTextVisual3D arrowNLabel;
        protected BillboardTextVisual3D arrowPLabel;
        protected BillboardTextVisual3D arrowP_zLabel;
        protected BillboardTextVisual3D quadQLabel;
        protected BillboardTextVisual3D quadQ_zLabel;
        protected BillboardTextVisual3D arrowMc_zLabel;
        protected BillboardTextVisual3D arrowMcLabel;
        protected BillboardTextVisual3D arrowMa_zLabel;
        protected BillboardTextVisual3D arrowMaLabel;
        /// <summary>
        /// Dimension labels are not added to the viewport in the constructor. DrawForces and
        /// VP3D_CameraChanged add them only when they are needed.
        /// </summary>
        protected BillboardTextVisual3D dimensionColumnLabel;
        protected BillboardTextVisual3D dimensionAzLabel;
        protected BillboardTextVisual3D dimensionAyLabel;

        /// <summary>
        /// Dashed dimension-line visuals. They are replaced, not updated, each time the camera
        /// changes or a property changes.
        /// </summary>
        protected LinesVisual3D DimensionColumnLine;
        protected LinesVisual3D DimensionAzLine;
        protected LinesVisual3D DimensionAyLine;

        /// <summary>
        /// Formats the numeric part of every force and moment label in ForceToString.
        /// </summary>
        private UnitsConverter forceArrowValueConverter = new UnitsConverter();

        /// <summary>
        /// The CLR wrappers below only read and write the dependency properties, so setting any of
        /// them goes through OnColumnPropertyChanged.
        /// </summary>
        public double ColumnLength
        {
            get { return (double)GetValue(ColumnLengthProperty); }
            set { SetValue(ColumnLengthProperty, value); }
        }
        public double SectionHeight
        {
            get { return (double)GetValue(SectionHeightProperty); }
            set { SetValue(SectionHeightProperty, value); }
        }
        public double SectionWidth
        {
            get { return (double)GetValue(SectionWidthProperty); }
            set { SetValue(SectionWidthProperty, value); }
        }
        public double SectionDiameter
        {
            get { return (double)GetValue(SectionDiameterProperty); }
            set { SetValue(SectionDiameterProperty, value); }
        }
        public bool SectionIsCircular
        {
            get { return (bool)GetValue(SectionIsCircularProperty); }
            set { SetValue(SectionIsCircularProperty, value); }
        }
        public EC2.Data.SectionType SectionType
        {
            get { return (EC2.Data.SectionType)GetValue(SectionTypeProperty); }
            set { SetValue(SectionTypeProperty, value); }
        }
        public double N
        {
            get { return (double)GetValue(NProperty); }
            set { SetValue(NProperty, value); }
        }
        public double Q
        {
            get { return (double)GetValue(QProperty); }
            set { SetValue(QProperty, value); }
        }
        public double P
        {
            get { return (double)GetValue(PProperty); }
            set { SetValue(PProperty, value); }
        }
        public double Mc
        {
            get { return (double)GetValue(McProperty); }
            set { SetValue(McProperty, value); }
        }
        public double Ma
        {
            get { return (double)GetValue(MaProperty); }
            set { SetValue(MaProperty, value); }
        }
        public double Offset
        {
            get { return (double)GetValue(OffsetProperty); }
            set { SetValue(OffsetProperty, value); }
        }
        public double Q_z
        {
            get { return (double)GetValue(Q_zProperty); }
            set { SetValue(Q_zProperty, value); }
        }
        public double P_z
        {
            get { return (double)GetValue(P_zProperty); }
            set { SetValue(P_zProperty, value); }
        }
        public double Mc_z
        {
            get { return (double)GetValue(Mc_zProperty); }
            set { SetValue(Mc_zProperty, value); }
        }
        public double Ma_z
        {
            get { return (double)GetValue(Ma_zProperty); }
            set { SetValue(Ma_zProperty, value); }
        }
        public double Offset_z
        {
            get { return (double)GetValue(Offset_zProperty); }
            set { SetValue(Offset_zProperty, value); }
        }

        /// <summary>
        /// Axial and point-load arrows and their labels use solid blue. Shear strips and their
        /// labels use a partly transparent blue (alpha 155), so the column stays visible behind
        /// them.
        /// </summary>
        private static readonly Brush nForceBrush = System.Windows.Media.Brushes.Blue;
        private static readonly Brush forceBrush = new SolidColorBrush(Color.FromArgb(155, 46, 117, 183));
        private static readonly Color gridColor = Colors.Black;
        /// <summary>
        /// Fill for the moment arcs and arrowheads and colour of their labels.
        /// </summary>
        private static readonly Brush DimentionMomentBrush = new SolidColorBrush(Color.FromArgb(255, 20, 139, 231));
        /// <summary>
        /// Despite its name, this grey brush fills the column body and its end caps, not the
        /// moments.
        /// </summary>
        private static readonly Brush momentBrush = System.Windows.Media.Brushes.Silver;

        /// <summary>
        /// Single change handler for all properties. Only a geometry property rescales and redraws
        /// the column body. Every change, geometry included, recomputes and redraws the loads and
        /// offset dimension lines, because their positions depend on the rescaled column fields and
        /// on ColumnLength. The column dimension line itself is refreshed only by
        /// VP3D_CameraChanged.
        /// </summary>
        private static void OnColumnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Column3DViwer viewer = d as Column3DViwer;
            if (e.Property == ColumnLengthProperty
                || e.Property == SectionDiameterProperty
                || e.Property == SectionHeightProperty
                || e.Property == SectionWidthProperty
                || e.Property == SectionIsCircularProperty
                || e.Property == SectionTypeProperty)
            {
                // Must precede DrawColumn, which receives the freshly rescaled fields rather than
                // the real property values.
                viewer.TranslateColumCordToViewportCord();
                viewer.DrawColumn(viewer.sectionWidth, viewer.sectionHeight, viewer.columnLength);
                // The label shows the real length in metres, not the viewport length.
                viewer.dimensionColumnLabel.Text = viewer.ColumnLength.ToString() + " m";
            }
            // Must run before DrawForces and DrawOffsetDimensionLines, which read the normalised
            // lengths and offsets it writes.
            viewer.TranslateForceCordToViewportCord();
            viewer.dimensionAyLabel.Text = viewer.Offset.ToString() + " m";
            viewer.dimensionAzLabel.Text = viewer.Offset_z.ToString() + " m";
            viewer.DrawForces();
            viewer.DrawOffsetDimensionLines();
        }

        /// <summary>
        /// Builds every visual once from the initial field values and adds it to the viewport.
        /// Later updates only move, resize, show, hide, add or remove these same objects, apart
        /// from the column wire, end caps and dimension lines, which are recreated.
        /// </summary>
        public Column3DViwer()
        {
            InitializeComponent();
            // Disables the secondary pan gesture, makes the middle button rotate (also with
            // Shift), and makes a right click reset the camera.
            VP3D.PanGesture2 = new MouseGesture(MouseAction.None);
            VP3D.RotateGesture = new MouseGesture(MouseAction.MiddleClick);
            VP3D.RotateGesture2 = new MouseGesture(MouseAction.MiddleClick, ModifierKeys.Shift);
            VP3D.ResetCameraGesture = new MouseGesture(MouseAction.RightClick);

            rectangularColumn = CreateRectangularColumn(sectionWidth, sectionHeight, columnLength);
            VP3D.Children.Add(rectangularColumn);
            columnWire = CreateColumnWire(sectionWidth, sectionHeight, columnLength);
            VP3D.Children.Add(columnWire);
            circularColumn = CreateCircularColumn(sectionWidth, columnLength);
            VP3D.Children.Add(circularColumn);

            //Normal=====================================
            arrowN = CreateArrow(ARROW_DIAMETER);
            VP3D.Children.Add(arrowN);
            // Point-load arrows start with no endpoints; DrawForces sets their ends when a load is
            // present.
            arrowP = CreateArrow(ARROW_DIAMETER);
            VP3D.Children.Add(arrowP);
            arrowP_z = CreateArrow(ARROW_DIAMETER);
            VP3D.Children.Add(arrowP_z);
            // Shear strips get their four corners only in DrawForces.
            quadQ = CreateQuad();
            VP3D.Children.Add(quadQ);
            quadQ_z = CreateQuad();
            VP3D.Children.Add(quadQ_z);

            // The lower arcs for Ma and Ma_z have radius 0.3 and are centred 1.3 units below the
            // origin. They sweep the bottom of the circle, with arrowheads at 220 degrees (quarter
            // 3) and 320 degrees (quarter 4). The false/true flag selects the YZ or XZ plane.
            tubeMa = CreateMomentTube(0.3, -1.3, false, false);
            VP3D.Children.Add(tubeMa);
            arrowMa = CreateMomentArrowhead(0.3, -1.3, false, 3);
            VP3D.Children.Add(arrowMa);
            arrowMaR = CreateMomentArrowhead(0.3, -1.3, false, 4);
            VP3D.Children.Add(arrowMaR);
            tubeMa_z = CreateMomentTube(0.3, -1.3, true, false);
            VP3D.Children.Add(tubeMa_z);
            arrowMa_z = CreateMomentArrowhead(0.3, -1.3, true, 3);
            VP3D.Children.Add(arrowMa_z);
            arrowMa_zR = CreateMomentArrowhead(0.3, -1.3, true, 4);
            VP3D.Children.Add(arrowMa_zR);

            // The upper arcs for Mc and Mc_z are centred 1.1 units above the origin. They sweep
            // the top of the circle, with arrowheads at 140 degrees (quarter 2) and 40 degrees
            // (quarter 1).
            tubeMc = CreateMomentTube(0.3, 1.1, false, true);
            VP3D.Children.Add(tubeMc);
            arrowMc = CreateMomentArrowhead(0.3, 1.1, false, 2);
            VP3D.Children.Add(arrowMc);
            arrowMcR = CreateMomentArrowhead(0.3, 1.1, false, 1);
            VP3D.Children.Add(arrowMcR);
            tubeMc_z = CreateMomentTube(0.3, 1.1, true, true);
            VP3D.Children.Add(tubeMc_z);
            arrowMc_z = CreateMomentArrowhead(0.3, 1.1, true, 2);
            VP3D.Children.Add(arrowMc_z);
            arrowMc_zR = CreateMomentArrowhead(0.3, 1.1, true, 1);
            VP3D.Children.Add(arrowMc_zR);

            //Dimention
            dimensionColumnLabel = CreateLabel(System.Windows.Media.Brushes.Black);
            // The three dimension labels are created but deliberately left out of the viewport
            // here.
            dimensionAzLabel = CreateLabel(System.Windows.Media.Brushes.Black);
            dimensionAyLabel = CreateLabel(System.Windows.Media.Brushes.Black);

            arrowNLabel = CreateLabel(nForceBrush);
            VP3D.Children.Add(arrowNLabel);
            arrowPLabel = CreateLabel(nForceBrush);
            VP3D.Children.Add(arrowPLabel);
            arrowP_zLabel = CreateLabel(nForceBrush);
            VP3D.Children.Add(arrowP_zLabel);

            quadQLabel = CreateLabel(forceBrush);
            VP3D.Children.Add(quadQLabel);
            quadQ_zLabel = CreateLabel(forceBrush);
            VP3D.Children.Add(quadQ_zLabel);

            arrowMcLabel = CreateLabel(DimentionMomentBrush);
            VP3D.Children.Add(arrowMcLabel);
            arrowMc_zLabel = CreateLabel(DimentionMomentBrush);
            VP3D.Children.Add(arrowMc_zLabel);
            arrowMa_zLabel = CreateLabel(DimentionMomentBrush);
            VP3D.Children.Add(arrowMa_zLabel);
            arrowMaLabel = CreateLabel(DimentionMomentBrush);
            VP3D.Children.Add(arrowMaLabel);

            // The control may not have a size yet, so ResetCamera may skip setting the width. The
            // SizeChanged hook repeats it once a size is known.
            ResetCamera();
            this.SizeChanged += OnSizeChanged;
        }
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResetCamera();
        }
 
        #region Calculation methods
        /// <summary>
        /// Scales real dimensions so the largest of ColumnLength and the section size becomes
        /// WIDTH_HEIGHT_MAX, keeping proportions. With the defaults (length 6, width 0.3, height
        /// 0.6): sectionSize is 6, so sectionWidth is 0.1, sectionHeight 0.2 and columnLength 2.0.
        /// A circular section of diameter 0.5 on the same column gives about 0.167 for both section
        /// fields.
        /// </summary>
        protected void TranslateColumCordToViewportCord()
        {
            double sectionSize = ColumnLength;
            switch (SectionType)
            {
                // Circular and polygonal sections take their width and height from the diameter,
                // so the later drawing sees equal sizes.
                case EC2.Data.SectionType.Circular:
                case EC2.Data.SectionType.Polygonal:
                    sectionSize = System.Math.Max(sectionSize, SectionDiameter);
                    sectionWidth = SectionDiameter / sectionSize * WIDTH_HEIGHT_MAX;
                    sectionHeight = SectionDiameter / sectionSize * WIDTH_HEIGHT_MAX;
                    break;
                // Every other section type is scaled from SectionWidth and SectionHeight.
                default:
                    sectionSize = System.Math.Max(sectionSize, SectionWidth);
                    sectionSize = System.Math.Max(sectionSize, SectionHeight);
                    sectionWidth = SectionWidth / sectionSize * WIDTH_HEIGHT_MAX;
                    sectionHeight = SectionHeight / sectionSize * WIDTH_HEIGHT_MAX;
                    break;
            }
            columnLength = ColumnLength / sectionSize * WIDTH_HEIGHT_MAX;
        }

        /// <summary>
        /// Normalises the five force magnitudes (N, P, P_z, Q and Q_z; the moments are left out)
        /// against their own minimum and maximum, so the largest is drawn at length 1.0 and the
        /// smallest at 0.23. Example: N=100, P=50 and the rest 0 give max 100 and min 0. normalN is
        /// then 1.0, normalP is 0.615, and each zero force gets 0.23 but stays hidden. The offsets
        /// are scaled by the real ColumnLength. Offset 2 on a 6 m column gives about 0.667 above
        /// the bottom.
        /// </summary>
        protected void TranslateForceCordToViewportCord()
        {
            double maxForce = System.Math.Abs(N);
            maxForce = System.Math.Max(maxForce, System.Math.Abs(P));
            maxForce = System.Math.Max(maxForce, System.Math.Abs(P_z));
            maxForce = System.Math.Max(maxForce, System.Math.Abs(Q));
            maxForce = System.Math.Max(maxForce, System.Math.Abs(Q_z));
            double minForce = System.Math.Abs(N);
            minForce = System.Math.Min(minForce, System.Math.Abs(P));
            minForce = System.Math.Min(minForce, System.Math.Abs(P_z));
            minForce = System.Math.Min(minForce, System.Math.Abs(Q));
            minForce = System.Math.Min(minForce, System.Math.Abs(Q_z));
            normalN = NormalizeForce(N, maxForce, minForce);
            normalP = NormalizeForce(P, maxForce, minForce);
            normalP_z = NormalizeForce(P_z, maxForce, minForce);
            normalQ = NormalizeForce(Q, maxForce, minForce);
            normalQ_z = NormalizeForce(Q_z, maxForce, minForce);
            normalOffset = Offset / ColumnLength * WIDTH_HEIGHT_MAX;
            normalOffset_z = Offset_z / ColumnLength * WIDTH_HEIGHT_MAX;
        }

        /// <summary>
        /// Maps |force| linearly onto 0.23 to 1.0 using the given extremes. When the extremes are
        /// equal, for example all forces the same or all zero, it avoids a division by zero and
        /// returns 1.0. The sign of the force is ignored; DrawForces handles direction separately.
        /// </summary>
        protected double NormalizeForce(double force, double maxForceValue, double minForceValue)
        {
            double offset = DEFAULT_NORMALIZED_FORCE;
            double normalizedForce = 0.0;
            force = System.Math.Abs(force);
            if (maxForceValue == minForceValue)
            {
                normalizedForce = 0.77 * offset + MIN_NORMALIZED_FORCE;
            }
            else
            {
                offset = (force - minForceValue) / (maxForceValue - minForceValue);
                normalizedForce = 0.77 * offset + MIN_NORMALIZED_FORCE;
            }
            return normalizedForce;
        }

        /// <summary>
        /// Receives sectionWidth (X), sectionHeight (Y) and columnLength (Z), with the column
        /// centred on the origin. It first removes the old wire and caps, then updates whichever
        /// body shape matches SectionType, and finally adds a new wire sized to the same values.
        /// </summary>
        protected void DrawColumn(double sizeX, double sizeY, double sizeZ)
        {
            if (this.columnWire != null) VP3D.Children.Remove(this.columnWire);
            if (circularPlate1 != null)
            {
                VP3D.Children.Remove(circularPlate1);
            }
            if (circularPlate2 != null)
            {
                VP3D.Children.Remove(circularPlate2);
            }
            // Only Rectangular gets the box. Every other type, including Polygonal, is drawn as
            // the tube.
            if (SectionType == EC2.Data.SectionType.Rectangular)
            {
                // HelixToolkit's box sizes are Length along X, Width along Y and Height along Z,
                // matching the argument order in CreateRectangularColumn.
                rectangularColumn.Width = sizeY;
                rectangularColumn.Height = sizeZ;
                rectangularColumn.Length = sizeX;
                rectangularColumn.Visible = true;
                circularColumn.Visible = false;
            }
            else
            {
                rectangularColumn.Visible = false;
                circularColumn.Visible = true;
                // The tube uses sizeY as its diameter. For circular and polygonal sections this
                // equals sizeX, because both come from SectionDiameter.
                circularColumn.Diameter = sizeY;
                Point3DCollection poly = new Point3DCollection();
                poly.Add(new Point3D(0, 0, sizeZ / 2));
                poly.Add(new Point3D(0, 0, -sizeZ / 2));
                circularColumn.Path = poly;

                // New caps are made on every redraw. The previous ones were removed from the
                // viewport at the top of this method.
                this.circularPlate2 = CreateCircularPlate(sizeY, sizeZ / 2);
                VP3D.Children.Add(this.circularPlate2);
                this.circularPlate1 = CreateCircularPlate(sizeY, -sizeZ / 2);
                VP3D.Children.Add(this.circularPlate1);
            }

            this.columnWire = CreateColumnWire(sizeX, sizeY, sizeZ);
            VP3D.Children.Add(this.columnWire);
        }

        /// <summary>
        /// Places each load and moment visual, or hides it when its value is within epsilon of
        /// zero. The column spans z from -columnLength/2 to +columnLength/2. Labels are shown or
        /// hidden by adding them to or removing them from the viewport, while arrows, tubes and
        /// strips toggle Visible. Point-load arrows also bring in their offset dimension label.
        /// </summary>
        protected void DrawForces()
        {
            double halfHeight = sectionHeight / 2;
            double halfWidth = sectionWidth / 2;
            double halfLength = columnLength / 2;

            if (System.Math.Abs(N) > epsilon)
            {
                EnsureBillboardIsVisible(arrowNLabel);
                arrowN.Visible = true;
                // The N arrow starts normalN above the top face and points straight down to the
                // centre of that face. Its label sits 0.125 beyond the tail and shows -N.
                arrowN.Point1 = new Point3D(0, 0, columnLength / 2 + normalN);
                arrowN.Point2 = new Point3D(0, 0, columnLength / 2);
                arrowNLabel.Text = ForceToString(-N, "N");
                arrowNLabel.Position = new Point3D(0, 0, columnLength / 2 + normalN + 0.125);
            }
            else
            {
                arrowN.Visible = false;
                RemoveBillboardFromVisual(arrowNLabel);
            }

            if (System.Math.Abs(P) > epsilon)
            {
                EnsureBillboardIsVisible(arrowPLabel);
                EnsureBillboardIsVisible(dimensionAyLabel);
                this.arrowP.Visible = true;
                // P is applied at the scaled offset above the column bottom.
                double z = -(columnLength / 2) + normalOffset;
                // The side is chosen from the sign of -P, so the arrow always points from outside
                // toward the face along X. Example: P=10 gives Sign(-10) = -1, so the tail is at x
                // = -(w/2 + normalP), the tip at -w/2, and the arrow points in +X.
                this.arrowP.Point1 = new Point3D(System.Math.Sign(-P) * (sectionWidth / 2 + normalP), 0, z);
                this.arrowP.Point2 = new Point3D(System.Math.Sign(-P) * (sectionWidth / 2), 0, z);
                arrowPLabel.Text = ForceToString(P, "P");
                arrowPLabel.Position = new Point3D(System.Math.Sign(-P) * (sectionWidth / 2 + normalP + FORCE_LABEL_OFFSET), 0, z);
            }
            else
            {
                this.arrowP.Visible = false;
                RemoveBillboardFromVisual(dimensionAyLabel);
                RemoveBillboardFromVisual(arrowPLabel);
            }

            if (System.Math.Abs(P_z) > epsilon)
            {
                EnsureBillboardIsVisible(arrowP_zLabel);
                EnsureBillboardIsVisible(dimensionAzLabel);
                this.arrowP_z.Visible = true;
                double z = -(columnLength / 2) + normalOffset_z;
                // Same construction as P but along Y, using the section height as the face
                // distance.
                arrowP_z.Point1 = new Point3D(0, System.Math.Sign(-P_z) * (sectionHeight / 2 + normalP_z), z);
                arrowP_z.Point2 = new Point3D(0, System.Math.Sign(-P_z) * (sectionHeight / 2), z);
                arrowP_zLabel.Text = ForceToString(P_z, "P_z");
                arrowP_zLabel.Position = new Point3D(0, System.Math.Sign(-P_z) * (sectionHeight / 2 + normalP_z + FORCE_LABEL_OFFSET), z);
            }
            else
            {
                this.arrowP_z.Visible = false;
                RemoveBillboardFromVisual(dimensionAzLabel);
                RemoveBillboardFromVisual(arrowP_zLabel);
            }

            if (System.Math.Abs(this.Q) > epsilon)
            {
                EnsureBillboardIsVisible(quadQLabel);
                EnsureBillboardIsVisible(quadQ);
                quadQ.Visible = true;
                // The shear strip runs the full column length on the -X side and is normalQ wide.
                // Its side does not depend on the sign of Q; only the label shows the sign.
                quadQ.Point1 = new Point3D(-(halfWidth + normalQ), 0, -halfLength);
                quadQ.Point2 = new Point3D(-halfWidth, 0, -halfLength);
                quadQ.Point3 = new Point3D(-halfWidth, 0, halfLength);
                quadQ.Point4 = new Point3D(-(halfWidth + normalQ), 0, halfLength);
                quadQLabel.Text = ForceToString(Q, "Q");
                quadQLabel.Position = new Point3D(-(sectionWidth / 2 + normalQ + SHEAR_LABEL_OFFSET), 0, 0);
            }
            else
            {
                this.quadQ.Visible = false;
                RemoveBillboardFromVisual(quadQLabel);
            }

            if (System.Math.Abs(this.Q_z) > epsilon)
            {
                EnsureBillboardIsVisible(quadQ_zLabel);
                EnsureBillboardIsVisible(quadQ_z);
                this.quadQ_z.Visible = true;
                // The Q_z strip lies on the -Y side, offset from the face by half the section
                // height.
                quadQ_z.Point1 = new Point3D(0, -halfHeight, -halfLength);
                quadQ_z.Point2 = new Point3D(0, -(halfHeight + normalQ_z), -halfLength);
                quadQ_z.Point3 = new Point3D(0, -(halfHeight + normalQ_z), halfLength);
                quadQ_z.Point4 = new Point3D(0, -halfHeight, halfLength);
                quadQ_zLabel.Text = ForceToString(Q_z, "Q_z");
                this.quadQ_zLabel.Position = new Point3D(0, -(sectionWidth / 2 + normalQ_z + SHEAR_LABEL_OFFSET), 0);
            }
            else
            {
                this.quadQ_z.Visible = false;
                RemoveBillboardFromVisual(quadQ_zLabel);
            }

            // Each moment shows its arc plus one arrowhead. For Mc, a positive value shows
            // arrowMcR (head past 40 degrees) and a negative value shows arrowMc (head past 140
            // degrees). Labels show the negated value at fixed viewport positions near the arc
            // centres, not scaled with the column.
            if (System.Math.Abs(Mc) > epsilon)
            {
                EnsureBillboardIsVisible(arrowMcLabel);
                this.tubeMc.Visible = true;
                if (this.Mc > 0.0)
                {
                    this.arrowMc.Visible = false;
                    this.arrowMcR.Visible = true;
                }
                else
                {
                    this.arrowMcR.Visible = false;
                    this.arrowMc.Visible = true;
                }
                arrowMcLabel.Text = ForceToString(-Mc, "Mc");
                arrowMcLabel.Position = new Point3D(0.2, -0.8, 1.5);
            }
            else
            {
                this.tubeMc.Visible = false;
                this.arrowMc.Visible = false;
                this.arrowMcR.Visible = false;
                RemoveBillboardFromVisual(arrowMcLabel);
            }

            if (System.Math.Abs(Mc_z) > epsilon)
            {
                EnsureBillboardIsVisible(arrowMc_zLabel);
                this.tubeMc_z.Visible = true;
                // The sign mapping here is the reverse of Mc: a positive Mc_z shows the quarter-2
                // head and a negative one the quarter-1 head.
                if (Mc_z > 0.0)
                {
                    this.arrowMc_z.Visible = true;
                    this.arrowMc_zR.Visible = false;
                }
                else
                {
                    this.arrowMc_zR.Visible = true;
                    this.arrowMc_z.Visible = false;
                }
                arrowMc_zLabel.Text = ForceToString(-Mc_z, "Mc_z");
                arrowMc_zLabel.Position = new Point3D(-0.8, 0.2, 1.5);
            }
            else
            {
                this.tubeMc_z.Visible = false;
                this.arrowMc_z.Visible = false;
                this.arrowMc_zR.Visible = false;
                RemoveBillboardFromVisual(arrowMc_zLabel);
            }

            if (System.Math.Abs(Ma) > epsilon)
            {
                EnsureBillboardIsVisible(arrowMaLabel);
                this.tubeMa.Visible = true;
                // A positive Ma shows the quarter-4 head (320 to 340 degrees); a negative one
                // shows the quarter-3 head (220 to 200 degrees).
                if (this.Ma > 0.0)
                {
                    this.arrowMa.Visible = false;
                    this.arrowMaR.Visible = true;
                }
                else
                {
                    this.arrowMaR.Visible = false;
                    this.arrowMa.Visible = true;
                }
                arrowMaLabel.Text = ForceToString(-Ma, "Ma");
                arrowMaLabel.Position = new Point3D(0, -0.8, -1.5);
            }
            else
            {
                this.tubeMa.Visible = false;
                this.arrowMa.Visible = false;
                this.arrowMaR.Visible = false;
                RemoveBillboardFromVisual(arrowMaLabel);
            }

            if (System.Math.Abs(Ma_z) > epsilon)
            {
                EnsureBillboardIsVisible(arrowMa_zLabel);
                this.tubeMa_z.Visible = true;
                // As with Mc_z, the sign mapping is the reverse of its counterpart: a positive
                // Ma_z shows the quarter-3 head.
                if (this.Ma_z > 0.0)
                {
                    this.arrowMa_z.Visible = true;
                    this.arrowMa_zR.Visible = false;
                }
                else
                {
                    this.arrowMa_zR.Visible = true;
                    this.arrowMa_z.Visible = false;
                }
                arrowMa_zLabel.Text = ForceToString(-Ma_z, "Ma_z");
                arrowMa_zLabel.Position = new Point3D(-0.8, 0, -1.5);
            }
            else
            {
                this.tubeMa_z.Visible = false;
                this.arrowMa_z.Visible = false;
                this.arrowMa_zR.Visible = false;
                RemoveBillboardFromVisual(arrowMa_zLabel);
            }
        }

        /// <summary>
        /// Builds the dashed dimension lines that measure the height of P and P_z above the column
        /// bottom. They are placed along a horizontal direction perpendicular to the camera's XY
        /// position, so they stand beside the column as seen from the camera: P_z on one side and P
        /// on the opposite side. Each call removes the previous line before rebuilding it only if
        /// the load is nonzero.
        /// </summary>
        private void DrawOffsetDimensionLines()
        {
            Point3D cameraPosition = VP3D.Camera.Position;
            // Rotating the camera's (X, Y) by 90 degrees gives the sideways direction; x and y are
            // that direction after Normalize, times 2.
            Vector2d direction = new Vector2d(-cameraPosition.Y, VP3D.Camera.Position.X);
            direction.Normalize();
            double x = direction.X * 2;
            double y = direction.Y * 2;

            if (DimensionAzLine != null)
            {
                VP3D.Children.Remove(DimensionAzLine);
            }
            if (System.Math.Abs(P_z) > epsilon)
            {
                // LinesVisual3D draws each consecutive pair of points as a separate segment. The
                // first pair is the vertical dimension line at 0.8 of (x, y), from the load height
                // down to the bottom.
                DimensionAzLine = new LinesVisual3D();
                DimensionAzLine.Color = gridColor;
                double forceLevel = -(columnLength / 2) + normalOffset_z;
                double bottom = -columnLength / 2;
                DimensionAzLine.Points.Add(new Point3D(x * 0.8, y * 0.8, forceLevel));
                DimensionAzLine.Points.Add(new Point3D(x * 0.8, y * 0.8, bottom));
                if (dimensionAzLabel != null)
                {
                    dimensionAzLabel.Position = new Point3D(x * 0.9, y * 0.9, -(columnLength / 2) + normalOffset_z / 2);
                }
                // The loop adds dash pairs for i = 0, 2 … 10. That is 6 dashes at both the bottom
                // and the load height, running from the axis out to 11/15 of (x, y).
                double stepX = x / 15;
                double stepY = y / 15;
                for (int i = 0; i < 11; i += 2)
                {
                    DimensionAzLine.Points.Add(new Point3D(i * stepX, i * stepY, bottom));
                    DimensionAzLine.Points.Add(new Point3D((i + 1) * stepX, (i + 1) * stepY, bottom));
                    DimensionAzLine.Points.Add(new Point3D(i * stepX, i * stepY, forceLevel));
                    DimensionAzLine.Points.Add(new Point3D((i + 1) * stepX, (i + 1) * stepY, forceLevel));
                }
                VP3D.Children.Add(DimensionAzLine);
            }

            if (DimensionAyLine != null)
            {
                VP3D.Children.Remove(DimensionAyLine);
            }
            if (System.Math.Abs(P) > epsilon)
            {
                DimensionAyLine = new LinesVisual3D();
                DimensionAyLine.Color = gridColor;
                double forceLevel = -(columnLength / 2) + normalOffset;
                double bottom = -columnLength / 2;
                // The P dimension line stands at the full (-x, -y), opposite the P_z line. Its
                // label is 1.1 times further out, halfway up the offset.
                DimensionAyLine.Points.Add(new Point3D(-x, -y, forceLevel));
                DimensionAyLine.Points.Add(new Point3D(-x, -y, bottom));
                if (dimensionAyLabel != null)
                {
                    dimensionAyLabel.Position = new Point3D(-x * 1.1, -y * 1.1, -(columnLength / 2) + normalOffset / 2);
                }
                double stepX = x / 15;
                double stepY = y / 15;
                // With i = 0, 2 … 14 there are 8 dashes per level, reaching exactly (-x, -y) and
                // so meeting the vertical line.
                for (int i = 0; i < 15; i += 2)
                {
                    DimensionAyLine.Points.Add(new Point3D(-i * stepX, -i * stepY, bottom));
                    DimensionAyLine.Points.Add(new Point3D(-(i + 1) * stepX, -(i + 1) * stepY, bottom));
                    DimensionAyLine.Points.Add(new Point3D(-i * stepX, -i * stepY, forceLevel));
                    DimensionAyLine.Points.Add(new Point3D(-(i + 1) * stepX, -(i + 1) * stepY, forceLevel));
                }
                VP3D.Children.Add(DimensionAyLine);
            }
        }

        /// <summary>
        /// Builds the column-length dimension line from camera-relative dashes at the top and
        /// bottom plus a vertical line at (x, y), with the label at mid-height 1.1 times further
        /// out. It does not add the line to the viewport; VP3D_CameraChanged does that after
        /// calling it.
        /// </summary>
        private void DrawColumnDimensionLine()
        {
            if (DimensionColumnLine != null)
            {
                VP3D.Children.Remove(DimensionColumnLine);
            }
            DimensionColumnLine = new LinesVisual3D();
            DimensionColumnLine.Color = gridColor;
            Point3D cameraPosition = VP3D.Camera.Position;
            Vector2d direction = new Vector2d(-cameraPosition.Y, VP3D.Camera.Position.X);
            direction.Normalize();
            double x = direction.X * 2;
            double y = direction.Y * 2;
            double stepX = x / 15;
            double stepY = y / 15;
            // For i = 0, 2 … 14, the 8 dashes reach 15/15 of (x, y), ending where the vertical
            // line stands.
            for (int i = 0; i < 15; i += 2)
            {
                DimensionColumnLine.Points.Add(new Point3D(i * stepX, i * stepY, columnLength / 2));
                DimensionColumnLine.Points.Add(new Point3D((i + 1) * stepX, (i + 1) * stepY, columnLength / 2));
            }
            DimensionColumnLine.Points.Add(new Point3D(x, y, columnLength / 2));
            DimensionColumnLine.Points.Add(new Point3D(x, y, -columnLength / 2));
            for (int i = 0; i < 15; i += 2)
            {
                DimensionColumnLine.Points.Add(new Point3D(i * stepX, i * stepY, -columnLength / 2));
                DimensionColumnLine.Points.Add(new Point3D((i + 1) * stepX, (i + 1) * stepY, -columnLength / 2));
            }
            if (dimensionColumnLabel != null)
            {
                dimensionColumnLabel.Position = new Point3D(x * 1.1, y * 1.1, 0);
            }
        }

        /// <summary>
        /// On every camera move, rebuilds all dimension lines for the new view direction. It then
        /// removes every label and both shear strips and re-adds only those whose value is nonzero.
        /// Re-adding moves them to the end of the viewport's children, after the lines just added.
        /// The column-length label is always re-added.
        /// </summary>
        private void VP3D_CameraChanged(object sender, RoutedEventArgs e)
        {
            DrawColumnDimensionLine();
            DrawOffsetDimensionLines();
            VP3D.Children.Add(DimensionColumnLine);

            RemoveBillboardFromVisual(dimensionColumnLabel);
            RemoveBillboardFromVisual(dimensionAzLabel);
            RemoveBillboardFromVisual(dimensionAyLabel);
            RemoveBillboardFromVisual(arrowNLabel);
            RemoveBillboardFromVisual(arrowPLabel);
            RemoveBillboardFromVisual(arrowP_zLabel);
            RemoveBillboardFromVisual(quadQLabel);
            RemoveBillboardFromVisual(quadQ_zLabel);
            RemoveBillboardFromVisual(arrowMc_zLabel);
            RemoveBillboardFromVisual(arrowMcLabel);
            RemoveBillboardFromVisual(arrowMa_zLabel);
            RemoveBillboardFromVisual(arrowMaLabel);
            RemoveBillboardFromVisual(quadQ);
            RemoveBillboardFromVisual(quadQ_z);

            EnsureBillboardIsVisible(dimensionColumnLabel);
            if (System.Math.Abs(Q) > epsilon)
            {
                EnsureBillboardIsVisible(quadQ);
            }
            if (System.Math.Abs(Q_z) > epsilon)
            {
                EnsureBillboardIsVisible(quadQ_z);
            }
            if (System.Math.Abs(P_z) > epsilon)
            {
                EnsureBillboardIsVisible(dimensionAzLabel);
            }
            if (System.Math.Abs(P) > epsilon)
            {
                EnsureBillboardIsVisible(dimensionAyLabel);
            }
            if (System.Math.Abs(N) > epsilon)
            {
                EnsureBillboardIsVisible(arrowNLabel);
            }
            if (System.Math.Abs(P) > epsilon)
            {
                EnsureBillboardIsVisible(arrowPLabel);
            }
            if (System.Math.Abs(P_z) > epsilon)
            {
                EnsureBillboardIsVisible(arrowP_zLabel);
            }
            if (System.Math.Abs(Q) > epsilon)
            {
                EnsureBillboardIsVisible(quadQLabel);
            }
            if (System.Math.Abs(Q_z) > epsilon)
            {
                EnsureBillboardIsVisible(quadQ_zLabel);
            }
            if (System.Math.Abs(Mc_z) > epsilon)
            {
                EnsureBillboardIsVisible(arrowMc_zLabel);
            }
            if (System.Math.Abs(Mc) > epsilon)
            {
                EnsureBillboardIsVisible(arrowMcLabel);
            }
            if (System.Math.Abs(Ma_z) > epsilon)
            {
                EnsureBillboardIsVisible(arrowMa_zLabel);
            }
            if (System.Math.Abs(Ma) > epsilon)
            {
                EnsureBillboardIsVisible(arrowMaLabel);
            }
        }

        /// <summary>
        /// Adds the visual only if it is not already a child. Adding a visual that already has a
        /// parent would throw in WPF.
        /// </summary>
        private void EnsureBillboardIsVisible(ModelVisual3D visual)
        {
            if ((visual != null))
            {
                if ((!VP3D.Children.Contains(visual)))
                {
                    VP3D.Children.Add(visual);
                }
            }
        }

        /// <summary>
        /// Removing a visual that is not currently a child leaves the collection unchanged, so
        /// callers can hide labels repeatedly.
        /// </summary>
        private void RemoveBillboardFromVisual(ModelVisual3D visual)
        {

            VP3D.Children.Remove(visual);

        }

        /// <summary>
        /// Places the orthographic camera on the diagonal at (-3.5, -3.5, 3.2), looking back
        /// through the origin. It then sizes the view width from the control's size, using the same
        /// formula on every call.
        /// </summary>
        public void ResetCamera()
        {
            double s = 3.5;
            double zoomFactor = s - 0.3;
            OrthographicCamera camera = VP3D.Camera as OrthographicCamera;
            CameraHelper.Reset(camera);
            camera.Position = new System.Windows.Media.Media3D.Point3D(-s, -s, zoomFactor);
            camera.LookDirection = new System.Windows.Media.Media3D.Vector3D(s, s, -zoomFactor);
            camera.NearPlaneDistance = 0.001;
            camera.FarPlaneDistance = 1000.0;
            double width = ActualWidth;
            double height = ActualHeight;
            // Before layout, ActualWidth is 0. The camera position is still reset, but the width
            // is left until SizeChanged calls this again.
            if (double.IsNaN(width) || double.IsInfinity(width) || width == 0.0)
            {
                return;
            }
            // The view width grows with control width and shrinks as height rises above 427.
            // Example: 800 by 427 gives about 7.27; 800 by 567 gives about 5.27, a closer view.
            camera.Width = width / 110.0 - (height - 427.0) / 70.0;
        }

        /// <summary>
        /// Builds label text as "&lt;name&gt; = &lt;converted value&gt; &lt;force unit&gt;". It
        /// relies on the converter returning a string.
        /// </summary>
        protected string ForceToString(double value, string name)
        {
            return string.Format("{2} = {0} {1}", (string)forceArrowValueConverter.Convert(value), UnitsHelper.Instance.ForceUnit, name);
        }

        /// <summary>
        /// Degrees to radians; for example, 180 gives π.
        /// </summary>
        protected double ConvertToRadians(double angle)
        {
            return (System.Math.PI / 180) * angle;
        }

        /// <summary>
        /// Arrows are created without endpoints; callers set Point1 (tail) and Point2 (head).
        /// </summary>
        protected ArrowVisual3D CreateArrow(double diameter = 0.05)
        {
            ArrowVisual3D arrow = new ArrowVisual3D();
            arrow.Diameter = diameter;
            arrow.Fill = nForceBrush;
            return arrow;
        }

        protected BoxVisual3D CreateRectangularColumn(double sizeX, double sizeY, double sizeZ)
        {
            BoxVisual3D b = new BoxVisual3D();
            b.Width = sizeY;
            b.Height = sizeZ;
            b.Length = sizeX;
            b.Fill = momentBrush;
            return b;
        }

        /// <summary>
        /// An open tube along Z, centred on the origin, from +sizeZ/2 to -sizeZ/2. Its ends are
        /// capped separately with CreateCircularPlate.
        /// </summary>
        protected TubeVisual3D CreateCircularColumn(double diameter, double sizeZ)
        {
            TubeVisual3D t = new TubeVisual3D();
            t.IsPathClosed = false;
            t.Diameter = diameter;
            t.Fill = momentBrush;
            Point3DCollection poly = new Point3DCollection();
            poly.Add(new Point3D(0, 0, sizeZ / 2));
            poly.Add(new Point3D(0, 0, -sizeZ / 2));
            t.Path = poly;
            return t;
        }

        /// <summary>
        /// A full 0 to 360 degree slice with inner radius 0, forming a solid disc at height z that
        /// caps one end of the tube.
        /// </summary>
        protected PieSliceVisual3D CreateCircularPlate(double diameter, double z)
        {
            PieSliceVisual3D p = new PieSliceVisual3D();
            p.StartAngle = 0.0;
            p.EndAngle = 360.0;
            p.InnerRadius = 0.0;
            p.OuterRadius = diameter / 2;
            p.Fill = momentBrush;
            p.Center = new Point3D(0, 0, z);
            return p;
        }

        /// <summary>
        /// Returns the column outline as point pairs, each pair one segment. A rectangular section
        /// gives 12 edges (24 points): the top rectangle, the bottom rectangle and 4 verticals,
        /// which is why corners repeat. Any other type gives an ellipse with semi-axes sizeX/2 and
        /// sizeY/2 at both ends, made of 360 one-degree segments each (1440 points).
        /// </summary>
        protected LinesVisual3D CreateColumnWire(double sizeX, double sizeY, double sizeZ)
        {
            double x_i = 0.0;
            double y_i = 0.0;
            double x_j = 0.0;
            double y_j = 0.0;
            double z = sizeZ / 2;
            double x = sizeX / 2;
            double y = sizeY / 2;
            LinesVisual3D linesVisual1 = new LinesVisual3D();
            linesVisual1.Color = gridColor;
            // Reads SectionType, not the sizes, to choose the outline. In the constructor this is
            // the default Rectangular.
            if (SectionType == EC2.Data.SectionType.Rectangular)
            {
                linesVisual1.Points.Add(new Point3D(-x, -y, z));
                linesVisual1.Points.Add(new Point3D(x, -y, z));
                linesVisual1.Points.Add(new Point3D(x, -y, z));
                linesVisual1.Points.Add(new Point3D(x, y, z));
                linesVisual1.Points.Add(new Point3D(x, y, z));
                linesVisual1.Points.Add(new Point3D(-x, y, z));
                linesVisual1.Points.Add(new Point3D(-x, y, z));
                linesVisual1.Points.Add(new Point3D(-x, -y, z));

                linesVisual1.Points.Add(new Point3D(-x, -y, -z));
                linesVisual1.Points.Add(new Point3D(x, -y, -z));
                linesVisual1.Points.Add(new Point3D(x, -y, -z));
                linesVisual1.Points.Add(new Point3D(x, y, -z));
                linesVisual1.Points.Add(new Point3D(x, y, -z));
                linesVisual1.Points.Add(new Point3D(-x, y, -z));
                linesVisual1.Points.Add(new Point3D(-x, y, -z));
                linesVisual1.Points.Add(new Point3D(-x, -y, -z));

                linesVisual1.Points.Add(new Point3D(-x, -y, z));
                linesVisual1.Points.Add(new Point3D(-x, -y, -z));
                linesVisual1.Points.Add(new Point3D(x, -y, z));
                linesVisual1.Points.Add(new Point3D(x, -y, -z));
                linesVisual1.Points.Add(new Point3D(-x, y, z));
                linesVisual1.Points.Add(new Point3D(-x, y, -z));
                linesVisual1.Points.Add(new Point3D(x, y, z));
                linesVisual1.Points.Add(new Point3D(x, y, -z));
            }
            else
            {
                for (int i = 0; i < 360; i++)
                {
                    x_i = x * System.Math.Cos(ConvertToRadians(i));
                    y_i = y * System.Math.Sin(ConvertToRadians(i));
                    x_j = x * System.Math.Cos(ConvertToRadians(i + 1));
                    y_j = y * System.Math.Sin(ConvertToRadians(i + 1));
                    linesVisual1.Points.Add(new Point3D(x_i, y_i, z));
                    linesVisual1.Points.Add(new Point3D(x_j, y_j, z));
                    linesVisual1.Points.Add(new Point3D(x_i, y_i, -z));
                    linesVisual1.Points.Add(new Point3D(x_j, y_j, -z));
                }
            }
            return linesVisual1;
        }

        protected QuadVisual3D CreateQuad()
        {
            QuadVisual3D quad = new QuadVisual3D();
            quad.Fill = forceBrush;
            return quad;
        }

        protected BillboardTextVisual3D CreateLabel(Brush textColor)
        {
            BillboardTextVisual3D label = new BillboardTextVisual3D();
            label.Foreground = textColor;
            return label;
        }
        /// <summary>
        /// Builds an open arc of radius r centred at height z, sampled every 5 degrees. The top arc
        /// covers 40 to 135 degrees and the bottom arc 220 to 315 degrees, 20 points each. The
        /// cosine goes to X when onXaxis is true, giving an arc in the XZ plane, and to Y otherwise
        /// (YZ plane); the sine always adds to the height.
        /// </summary>
        protected TubeVisual3D CreateMomentTube(double r, double z, bool onXaxis, bool aboveAxis)
        {
            TubeVisual3D tube = new TubeVisual3D();
            int start;
            int end;
            double x = 0.0;
            double y = 0.0;
            tube.IsPathClosed = false;
            tube.Diameter = ARROW_DIAMETER;
            tube.Fill = DimentionMomentBrush;
            Point3DCollection poly = new Point3DCollection();
            if (aboveAxis)
            {
                start = 40;
                end = 140;
            }
            else
            {
                start = 220;
                end = 320;
            }
            for (int i = start; i < end; i = i + 5)
            {
                x = 0 + r * System.Math.Cos(ConvertToRadians(i));
                y = z + r * System.Math.Sin(ConvertToRadians(i));
                if (onXaxis)
                {
                    poly.Add(new Point3D(x, 0, y));
                }
                else
                {
                    poly.Add(new Point3D(0, x, y));
                }
            }
            tube.Path = poly;
            return tube;
        }

        /// <summary>
        /// Builds a short arrow along the arc circle of CreateMomentTube. Its tail is at the base
        /// angle and its head 20 degrees further, continuing past the end of the arc. Example:
        /// quarter 1 with r=0.3 and z=1.1 has its tail at 40 degrees (about 0.230, 1.293) and its
        /// head at 20 degrees (about 0.282, 1.203).
        /// </summary>
        protected ArrowVisual3D CreateMomentArrowhead(double r, double z, bool onXaxis, int quarter)
        {
            ArrowVisual3D arrow = new ArrowVisual3D
            {
                Fill = DimentionMomentBrush
            };
            arrow.Diameter = ARROW_DIAMETER;
            int angle;
            int headAngle;
            switch (quarter)
            {
                // An unknown quarter gives angle and headAngle 0, so both ends coincide at (r, z)
                // and the arrow has zero length.
                default:
                    angle = 0;
                    headAngle = 0;
                    break;
                case 1:
                    angle = 40;
                    headAngle = angle - ARROWHEAD_ANGLE_BACK;
                    break;
                case 2:
                    angle = 140;
                    headAngle = angle + ARROWHEAD_ANGLE_FORWARD;
                    break;
                case 3:
                    angle = 220;
                    headAngle = angle - ARROWHEAD_ANGLE_BACK;
                    break;
                case 4:
                    angle = 320;
                    headAngle = angle + ARROWHEAD_ANGLE_FORWARD;
                    break;
            }
            double x = 0.0;
            double y = 0.0;
            x = 0.0 + r * System.Math.Cos(ConvertToRadians(angle));
            y = z + r * System.Math.Sin(ConvertToRadians(angle));
            double x_i = 0.0;
            double y_i = 0.0;
            x_i = 0.0 + r * System.Math.Cos(ConvertToRadians(headAngle));
            y_i = z + r * System.Math.Sin(ConvertToRadians(headAngle));
            // Uses the same plane mapping as CreateMomentTube, so the head lines up with its arc.
            if (onXaxis)
            {
                arrow.Point1 = new Point3D(x, 0, y);
                arrow.Point2 = new Point3D(x_i, 0, y_i);
            }
            else
            {
                arrow.Point1 = new Point3D(0, x, y);
                arrow.Point2 = new Point3D(0, x_i, y_i);
            }
            return arrow;
        }
#endregion
    }
}
