/*
 * Holds the state of a drawable profile shape for a WPF canvas. Two constructors record an
 * insertion point, which also becomes the transform origin, and a profile type. They then build
 * empty path figures, geometries and transforms, and set defaults for selection, view, direction,
 * colour, scale, angle and opacity. Mouse enter, move and left-button release on the profile path
 * go to OnMouseEnter, OnMouseMove and OnMouseLeftButtonUp. The first constructor supplies a 100 by
 * 50 size, while the second takes height, width, tw and tf from the caller.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Documents;
using BraveRex.Common;

namespace BraveRex.OldControls
{
    public partial class Profile : IDraw
    {
        /// <summary>
        /// Builds a profile with the default size only; _tw and _tf are not assigned here, so they
        /// keep the double default of zero.
        /// </summary>
        public Profile(Point insertPoint, ProfileType type) 
		{
            this.InsertionPoint = insertPoint;
			// The insertion point and the transform origin start as the same point.
			this.TransformOrigin = insertPoint;
            this.profileType = type;
            profilePath = new Path();
            figure = new PathFigure();
            shapeName = ShapeNames.Profile;
            #region "press and release events"
            // The handlers are attached to profilePath right after it is created, once per
            // instance, so each profile reacts only to events on its own path.
            profilePath.MouseEnter += new MouseEventHandler(OnMouseEnter);
            profilePath.MouseMove += new MouseEventHandler(OnMouseMove);
            profilePath.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
            #endregion

            #region "初期化"
            basePoints = new EC3Collection<Point>();
            viewType = ViewType.Section;
            _isSelected = false;
            this.IsEndGaped = true;
            this.direction = Direction.Right;
            positionFigure = new PathFigure();
            pointsGO = new EC3Collection<Path>();
            cornerPath = new Path();
            profilePathGeometry = new PathGeometry();
            cornerPathGeometry = new PathGeometry();
            combinedGeometry = new CombinedGeometry();
            endPointFigure = new PathFigure();
            anchorFigure = new PathFigure();
            centerFigure = new PathFigure();
            profileFigure = new PathFigure();
            cornerFigure = new PathFigure();
            transformGroup = new TransformGroup();

            // The minimum sizes are fixed at 5 in both constructors and are not derived from the
            // height or width.
            minHeight = 5;
            minWidth = 5;

            // Default size, for example a shape 100 high and 50 wide when no dimensions are given.
            height = 100;
            width = 50;

            // Only the material colour is set; the back material and corner mark brushes are left
            // null.
            _materialPropertyColor = Brushes.Red;

            scaleTransform = new ScaleTransform();
            _angle = 0;
            // A scale of 1 and angle of 0 describe an untransformed shape, matching the new
            // ScaleTransform and RotateTransform, which start as identity transforms.
            _scale = 1;
            _opacity = 1;
            geometryGroup = new GeometryGroup();

            deltaO = 0;
            theta = 0;
            rotateTransform = new RotateTransform();
            #endregion
        }
		
        /// <summary>
        /// Copies height and width as given, with no check against minHeight and minWidth, which
        /// are only assigned further down.
        /// </summary>
        public Profile(Point insertPoint, ProfileType type, double height, double width, double tw, double tf)
        {
            this.InsertionPoint = insertPoint;
			this.TransformOrigin = insertPoint;
            this.profileType = type;
            this.height = height;
            this.width = width;
			// tw and tf are stored without validation, so zero or negative values pass through
			// unchanged.
			this._tw = tw;
            this._tf = tf;
            profilePath = new Path();
            figure = new PathFigure();
            shapeName = ShapeNames.Profile;
            #region "press and release events"
            profilePath.MouseEnter += new MouseEventHandler(OnMouseEnter);
            profilePath.MouseMove += new MouseEventHandler(OnMouseMove);
            profilePath.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
            #endregion
       
            #region "初期化"
            basePoints = new EC3Collection<Point>();
            viewType = ViewType.Section;
            _isSelected = false;
            this.IsEndGaped = true;
            this.direction = Direction.Right;
            positionFigure = new PathFigure();
            pointsGO = new EC3Collection<Path>();
            cornerPath = new Path();
            profilePathGeometry = new PathGeometry();
            cornerPathGeometry = new PathGeometry();
            combinedGeometry = new CombinedGeometry();
            endPointFigure = new PathFigure();
            anchorFigure = new PathFigure();
            centerFigure = new PathFigure();
            profileFigure = new PathFigure();
            cornerFigure = new PathFigure();
            transformGroup = new TransformGroup();

            minHeight = 5;
            minWidth = 5;

            _materialPropertyColor = Brushes.Red;

            scaleTransform = new ScaleTransform();
            _angle = 0;
            _scale = 1;
            _opacity = 1;
            geometryGroup = new GeometryGroup();

            deltaO = 0;
            theta = 0;
            rotateTransform = new RotateTransform();
            #endregion
        }

        #region "メンバ変数"
        /// <summary>
        /// False after either constructor runs.
        /// </summary>
        private bool _isSelected;
        
        private double theta;//回転角
        private double deltaO;//法線からのずれ角

        private DashedLine centerLineX;
        /// <summary>
        /// AxisX and AxisY expose the centre dashed lines through a plain getter and setter;
        /// neither constructor creates them, so they are null until assigned.
        /// </summary>
        public DashedLine AxisX
        {
            get { return centerLineX; }
            set { centerLineX = value; }
        }

        private DashedLine centerLineY;
        public DashedLine AxisY
        {
            get { return centerLineY; }
            set { centerLineY = value; }
        }

        private string criticalCode;

        private bool _existGO;
        private bool _isEdited;

        private object shapeName;

        private ProfileType profileType;
        private ViewType viewType;
        private Direction direction;

        private Point position;
        private Point anchor;
        private Point endPoint;

        private Geometry group;

        private SolidColorBrush _materialPropertyColor;
        private SolidColorBrush _backMaterialPropertyColor;
        private SolidColorBrush _markCornerColor;

        private Path profilePath;
        private Path cornerPath;

        private EC3Collection<Path> pointsGO;
        
        private PathGeometry profilePathGeometry;
        private PathGeometry cornerPathGeometry;

       private GeometryGroup geometryGroup;
        private CombinedGeometry combinedGeometry;

        private PathFigure figure;
        private PathFigure positionFigure;
        private PathFigure anchorFigure;
        private PathFigure endPointFigure;
        private PathFigure centerFigure;
        private PathFigure profileFigure;
        private PathFigure cornerFigure;

        private ScaleTransform scaleTransform;
        private RotateTransform rotateTransform;
        private TransformGroup transformGroup;

        private EC3Collection<Point> basePoints;

        private Geometry CenterG;

        /// <summary>
        /// The canvas and both gap lines are not created by either constructor and stay null until
        /// assigned.
        /// </summary>
        private Canvas canvas;
        private GapLine startGapLine;
        private GapLine endGapLine;

        private double height;
        private double width;
        /// <summary>
        /// Only the second constructor sets _tf and _tw; the _ms2 variants are set by neither
        /// constructor.
        /// </summary>
        private double _tf;
        private double _tw;
        private double _tf_ms2;
        private double _tw_ms2;

        /// <summary>
        /// Both constructors assign these after any caller-supplied size, so the size is never
        /// clamped during construction.
        /// </summary>
        private double minHeight;
        private double minWidth;

        private double _angle;
        private double _scale;
        /// <summary>
        /// Not set by either constructor, so a new profile starts at depth zero.
        /// </summary>
        private int _depth;
        private double _opacity;

        #endregion
    }
}
