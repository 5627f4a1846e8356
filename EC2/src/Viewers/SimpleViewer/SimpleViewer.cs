/*
 * Pans and zooms a templated content presenter with a scale transform followed by a translate
 * transform, and feeds four ruler panels with tick lists for the part of the content currently
 * visible. Zoom, TranslateX and TranslateY are dependency properties. Their coerce callbacks clamp
 * the values, and their change callbacks push the values into the transforms, then recompute
 * clipRect, the viewport fractions and the tick lists. The wheel zooms, a middle click reapplies
 * ViewerMode, and any other button pans through a PreviewMouseMove handler that is attached on
 * press and removed on release or leave. Translate raises ReadClipRectFromController around its
 * writes, so its own changes neither switch Mode to Custom nor rescale the translation. Little
 * happens until OnApplyTemplate assigns Presenter, because the transforms are created only then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EC2.Viewers.ViewerDV.Ruler.VisualHost;

namespace EC2.Viewers.SimpleViewer
{
    using Math = System.Math;

    [TemplatePart(Name = PartPresenter, Type = typeof(SimpleContentPresenter))]
    public partial class SimpleViewer : ContentControl, INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// Default upper bound for Zoom. KPPlnyZoom and FitViewportTo also cap their computed zoom
        /// at MaxZoom.
        /// </summary>
        private const double MaxZoomDefault = 99.0;
        private const string PartPresenter = "PART_Presenter";
        /// <summary>
        /// Used by Translate only when the requested zoom is NaN.
        /// </summary>
        private const double DefaultZoom = 377.0;
        /// <summary>
        /// Captured on mouse down together with _startVector; during a drag the mouse displacement
        /// from this point is added to the starting translation.
        /// </summary>
        private Point _anchorPoint;
        private SimpleContentPresenter _presenter;
        /// <summary>
        /// Created in the Presenter setter as the first child of the group, so scaling is applied
        /// before translation and TranslateX/TranslateY act in unscaled screen units.
        /// </summary>
        private ScaleTransform _scaleTransform;
        private Vector _startVector;
        private TransformGroup _transformGroup;
        private TranslateTransform _translateTransform;
        /// <summary>
        /// True only while Translate runs. It tells OnZoomChanged not to rescale the translation by
        /// the zoom ratio, and it tells the zoom and translate callbacks not to force Mode to
        /// Custom.
        /// </summary>
        private bool ReadClipRectFromController;
        /// <summary>
        /// Built by GetMagnitudes in UpdateRulers and exposed through VerticalScale and
        /// HorizontalScale, which raise PropertyChanged on replacement.
        /// </summary>
        private List<SimpleViewerRulerTick> verticalScale;
        private List<SimpleViewerRulerTick> horizontalScale;
        /// <summary>
        /// Set by UpdateClipRect. For a 200-wide presenter at Zoom 2 the rect starts at X = (400 -
        /// 200) / 2 = 100 and stays 200 wide.
        /// </summary>
        private Rect clipRect;
        #endregion

        #region dependency properties

        /// <summary>
        /// Read by CoerceZoom and ApplyZoom. Both are registered without callbacks, so a new bound
        /// only affects Zoom the next time Zoom is written.
        /// </summary>
        public static readonly DependencyProperty MaxZoomProperty;
        public static readonly DependencyProperty MinZoomProperty;

        // Režim zoom
        public static readonly DependencyProperty ModeProperty;

        // horizontální posun
        public static readonly DependencyProperty TranslateXProperty;

        // svislý posun
        public static readonly DependencyProperty TranslateYProperty;

        /// <summary>
        /// Scale factor applied equally to both axes; 1 shows the content at the presenter's own
        /// size.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty;

        // Režim této instance viewer2D
        public static readonly DependencyProperty ViewerModeProperty;

        // stupnice je viditelná
        public static readonly DependencyProperty IsScaleVisibleProperty;

        // krok mřížky v dané dimenzi
        public static readonly DependencyProperty GridSpacingProperty;

        // Display Viewport in screen position x
        public static readonly DependencyProperty ViewportPositionOnXBeginProperty;
        /// <summary>
        /// The four viewport values are fractions of the scaled content that lie inside clipRect;
        /// UpdateRulers writes them and their callbacks raise PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty ViewportPositionOnXEndProperty;

        // Display Viewport in screen position y
        public static readonly DependencyProperty ViewportPositionOnYBeginProperty;
        public static readonly DependencyProperty ViewportPositionOnYEndProperty;

        #endregion dependency properties

        #region properties

        public double MaxZoom
        {
            get
            {
                return (double)GetValue(MaxZoomProperty);
            }
            set
            {
                SetValue(MaxZoomProperty, value);
            }
        }
        public double MinZoom
        {
            get
            {
                return (double)GetValue(MinZoomProperty);
            }
            set
            {
                SetValue(MinZoomProperty, value);
            }
        }

        public ZoomModes Mode
        {
            get
            {
                return (ZoomModes)GetValue(ModeProperty);
            }
            set
            {
                SetValue(ModeProperty, value);
            }
        }
        public double TranslateX
        {
            get
            {
                return (double)GetValue(TranslateXProperty);
            }
            set
            {
                // Clearing the animation first keeps a running animation from hiding the local
                // value set next. Zoom and TranslateY do the same.
                this.BeginAnimation(TranslateXProperty, null);
                this.SetValue(TranslateXProperty, value);
            }
        }
        public double TranslateY
        {
            get
            {
                return (double)GetValue(TranslateYProperty);
            }
            set
            {
                this.BeginAnimation(TranslateYProperty, null);
                this.SetValue(TranslateYProperty, value);
            }
        }
        public double Zoom
        {
            get
            {
                return (double)GetValue(ZoomProperty);
            }
            set
            {
                this.BeginAnimation(ZoomProperty, null);
                this.SetValue(ZoomProperty, value);
            }
        }
        public ViewerModes ViewerMode
        {
            get
            {
                return (ViewerModes)this.GetValue(ViewerModeProperty);
            }
            set
            {
                this.SetValue(ViewerModeProperty, value);
            }
        }
        public Visibility IsScaleVisible
        {
            get
            {
                return (Visibility)this.GetValue(IsScaleVisibleProperty);
            }
            set
            {
                this.SetValue(IsScaleVisibleProperty, value);
                // Before the template is applied the panels are null; OnApplyTemplate copies the
                // value onto them at that point. Values set through SetValue or bindings reach the
                // panels through OnIsScaleVisibleChanged instead.
                if (LeftPanel != null)
                {
                    LeftPanel.Visibility = value;
                    RightPanel.Visibility = value;
                    TopPanel.Visibility = value;
                    BottomPanel.Visibility = value;
                }
            }
        }
        public double GridSpacing
        {
            get
            {
                return (double)this.GetValue(GridSpacingProperty);
            }
            set
            {
                this.SetValue(GridSpacingProperty, value);
            }
        }
        public double ViewportPositionOnXBegin
        {
            get
            {
                return (double)this.GetValue(ViewportPositionOnXBeginProperty);
            }
            set
            {
                this.SetValue(ViewportPositionOnXBeginProperty, value);
            }
        }
        public double ViewportPositionOnXEnd
        {
            get
            {
                return (double)this.GetValue(ViewportPositionOnXEndProperty);
            }
            set
            {
                this.SetValue(ViewportPositionOnXEndProperty, value);
            }
        }
        public double ViewportPositionOnYBegin
        {
            get
            {
                return (double)this.GetValue(ViewportPositionOnYBeginProperty);
            }
            set
            {
                this.SetValue(ViewportPositionOnYBeginProperty, value);
            }
        }
        public double ViewportPositionOnYEnd
        {
            get
            {
                return (double)GetValue(ViewportPositionOnYEndProperty);
            }
            set
            {
                this.SetValue(ViewportPositionOnYEndProperty, value);
            }
        }
        #endregion properties

        #region constructors

        static SimpleViewer()
        {

            // Both translation properties default to 0. Coercion clamps them in SnapContentToView
            // mode and turns NaN into 0.
            TranslateXProperty = DependencyProperty.Register(nameof(TranslateX),
                                                         typeof(double),
                                                         typeof(SimpleViewer),
                                                         new UIPropertyMetadata(0.0,
                                                         new PropertyChangedCallback(OnTranslateXChanged),
                                                         new CoerceValueCallback(CoerceTranslateX)));

            TranslateYProperty = DependencyProperty.Register("TranslateY",
                                                         typeof(double),
                                                         typeof(SimpleViewer),
                                                         new UIPropertyMetadata(0.0,
                                                         new PropertyChangedCallback(OnTranslateYChanged),
                                                         new CoerceValueCallback(CoerceTranslateY)));

            // The default of Custom makes OnApplyTemplate's later assignment of Fill a real
            // change, so the fill zoom runs once the template exists.
            ModeProperty = DependencyProperty.Register("Mode",
                                                        typeof(ZoomModes),
                                                        typeof(SimpleViewer),
                                                        new UIPropertyMetadata(ZoomModes.Custom, new PropertyChangedCallback(OnModeChanged)));

            // mřížka na pozadí
            GridSpacingProperty = DependencyProperty.Register("GridSpacing",
                                                        typeof(double),
                                                        typeof(SimpleViewer),
                                                        new UIPropertyMetadata(0.1, OnGridSpacingChanged));

            // Registered with no change or coerce callback.
            MaxZoomProperty = DependencyProperty.Register("MaxZoom",
                                         typeof(double),
                                         typeof(SimpleViewer),
                                         new UIPropertyMetadata(MaxZoomDefault));

            // Meze zoomu
            MinZoomProperty = DependencyProperty.Register(nameof(MinZoom),
                                               typeof(double),
                                               typeof(SimpleViewer),
                                               new UIPropertyMetadata(4.9));

            // Rulers start collapsed unless IsScaleVisible is set.
            IsScaleVisibleProperty = DependencyProperty.Register(nameof(IsScaleVisible),
                                            typeof(Visibility),
                                            typeof(SimpleViewer),
                                            new UIPropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(OnIsScaleVisibleChanged)));

            // Points the control at its own default style, which has to supply the PART_ elements
            // that OnApplyTemplate looks up.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SimpleViewer), new FrameworkPropertyMetadata(typeof(SimpleViewer)));

            // Defaults to FitContentToView, so ViewerModeApply fits the content unless another
            // mode is chosen.
            ViewerModeProperty = DependencyProperty.Register(nameof(ViewerMode), typeof(ViewerModes), typeof(SimpleViewer),
                                                   new UIPropertyMetadata(ViewerModes.FitContentToView, new PropertyChangedCallback(OnViewerModeChanged)));

            // Default value 100. CoerceZoom clamps written values to [MinZoom, MaxZoom], and
            // OnZoomChanged applies the result to the scale transform.
            ZoomProperty = DependencyProperty.Register("Zoom",
                                                        typeof(double),
                                                        typeof(SimpleViewer),
                                                        new UIPropertyMetadata(100.0,
                                                       new PropertyChangedCallback(OnZoomChanged),
                                                       new CoerceValueCallback(CoerceZoom)));

            // Begin fractions default to 0 and end fractions to 1, meaning the whole content
            // range.
            ViewportPositionOnXBeginProperty = DependencyProperty.Register(nameof(ViewportPositionOnXBegin), typeof(double), typeof(SimpleViewer),
            new UIPropertyMetadata(0.0, new PropertyChangedCallback(OnViewportPositionOnXBeginChanged)));

            ViewportPositionOnYEndProperty = DependencyProperty.Register(nameof(ViewportPositionOnYEnd), typeof(double), typeof(SimpleViewer),
            new UIPropertyMetadata(1.0, new PropertyChangedCallback(OnViewportPositionOnYEndChanged)));

            ViewportPositionOnXEndProperty = DependencyProperty.Register(nameof(ViewportPositionOnXEnd), typeof(double), typeof(SimpleViewer),
                new UIPropertyMetadata(1.0, new PropertyChangedCallback(OnViewportPositionOnXEndChanged)));

            ViewportPositionOnYBeginProperty = DependencyProperty.Register(
                nameof(ViewportPositionOnYBegin),
                typeof(double),
                typeof(SimpleViewer),
                new UIPropertyMetadata(0.0, new PropertyChangedCallback(OnViewportPositionOnYBeginChanged)));
        }


        /// <summary>
        /// Wires the input handlers. The Loaded handler computes the rulers once, which returns
        /// early if the template has not yet supplied a presenter.
        /// </summary>
        public SimpleViewer()
        {
            BlokovaniPosunuvSm();

            this.PreviewMouseWheel += new MouseWheelEventHandler(OnWheel);
            this.MouseDown += new MouseButtonEventHandler(OnMouseDown);
            this.MouseUp += new MouseButtonEventHandler(OnControlMouseUp);
            this.MouseLeave += new MouseEventHandler(OnMouseleave);
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }
        #endregion constructors

        #region methods

        /// <summary>
        /// Uses whatever clipRect holds at load time; later updates come from the size, zoom and
        /// translate callbacks.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateRulers();
        }

        /// <summary>
        /// Gets the offset that centers the content in the presenter.
        /// </summary>
        /// <returns></returns>
        private Vector GetContentSize()
        {
            // Half the gap between the presenter's desired size and its content size on each axis.
            // A 400x300 presenter with 200x100 content gives (100, 100); content larger than the
            // presenter gives negative values.
            var width = .0; var height = .0;

            if (Presenter == null)
            {
                return new Vector(0, 0);
            }
            var vectorsize = Presenter.DesiredSize;
            width = (vectorsize.Width - Presenter.ContentSize.Width) / 2;
            height = (vectorsize.Height - Presenter.ContentSize.Height) / 2;

            return new Vector(width, height);
        }

        /// <summary>
        /// zoom is a multiplicative factor on the current Zoom. startPosition is the screen point
        /// to keep fixed and position is where it should end up, both taken relative to zoomCenter;
        /// the transform origin is the presenter centre, so scaling happens around that centre.
        /// </summary>
        private void ApplyZoom(double zoom, Point zoomCenter, Point startPosition, Point position)
        {
            double oldZoom;
            double newZoom;
            Vector translation;
            Vector zoomCenterStartMoveDiff;
            Vector zoomCenterMoveDiff;

            // Set current Zoom
            oldZoom = Zoom;
            // A factor of 1.1 on Zoom 10 gives 11 before clamping.
            newZoom = oldZoom * zoom;

            // Coerce the MinZoom and MaxZoom
            newZoom = Math.Max(MinZoom, Math.Min(MaxZoom, newZoom));

            // The new translation keeps the content point under startPosition at position.
            // Example: old Zoom 2, new Zoom 4, translation (0,0), both offsets (100,0) gives
            // zoomedOffset (200,0), shift (-100,0) and a new TranslateX of -100; the content point
            // at 50 then lands at 200 - 100 = 100.
            translation = new Vector(TranslateX, TranslateY);

            // Get custom anchor point input
            zoomCenterStartMoveDiff = startPosition - zoomCenter;
            zoomCenterMoveDiff = position - zoomCenter;

            var zoomedOffset = (zoomCenterStartMoveDiff - translation) / oldZoom * newZoom + translation;
            var shift = zoomCenterMoveDiff - zoomedOffset;

            // Calculate X and Y Translation
            var translationX = TranslateX + shift.X;
            var translationY = TranslateY + shift.Y;

            // Set calculated values to the current instance / viewer
            Translate(newZoom, translationX, translationY);
            // Set here because Translate keeps the change callbacks from switching Mode
            // themselves.
            Mode = ZoomModes.Custom;
        }
        /// <summary>
        /// Asks for zoom 1 with the centring offsets as translation. Translate floors the zoom at
        /// MinZoom, so with the default MinZoom of 4.9 the result is 4.9, not 1.
        /// </summary>
        private void NoZoom()
        {
            if (Presenter == null)
            {
                return;
            }

            var contentSize = GetContentSize();

            Translate(1, contentSize.X, contentSize.Y);
        }
        /// <summary>
        /// Takes the smaller of the two size ratios so the whole content fits. A 400x300 presenter
        /// with 200x200 content gives min(2, 1.5) = 1.5; the centring offsets are then scaled by
        /// that zoom.
        /// </summary>
        private void KPPlnyZoom()
        {
            Vector size;

            if (Presenter == null)
            {
                return;
            }

            var zoom = Math.Min(Presenter.DesiredSize.Width / Presenter.ContentSize.Width,
                                Presenter.DesiredSize.Height / Presenter.ContentSize.Height);
            zoom = Math.Min(zoom, MaxZoom);

            // Get the content size
            size = GetContentSize();

            Translate(zoom, size.X * zoom, size.Y * zoom);
        }
        /// <summary>
        /// Zoom is written before the translations, so coercion of TranslateX/TranslateY in snap
        /// mode uses the new Zoom. A NaN zoom becomes DefaultZoom, a NaN MinZoom becomes a floor of
        /// 1.0, and CoerceZoom still applies afterwards.
        /// </summary>
        private void Translate(double zoom, double translateX, double translateY)
        {
            ReadClipRectFromController = true;
            Zoom = Math.Max(double.IsNaN(zoom) ? DefaultZoom : zoom, double.IsNaN(MinZoom) ? 1.0 : MinZoom);
            TranslateX = translateX;
            TranslateY = translateY;
            ReadClipRectFromController = false;
        }

        #region viewport

        /// <summary>
        /// Called before clipRect is read by the translate coercions and after zoom or size
        /// changes. It needs the presenter's desired size, so it does nothing without a presenter.
        /// </summary>
        private void UpdateClipRect()
        {
            if (Presenter == null)
            {
                return;
            }
            var size = Presenter.DesiredSize;
            clipRect = new Rect((size.Width * Zoom - size.Width) / 2, (size.Height * Zoom - size.Height) / 2, size.Width, size.Height);
        }
        /// <summary>
        /// Each fraction is (clip edge - translation) / (content size * Zoom). With content height
        /// 100, Zoom 2, clip top 50 and TranslateY 0, YBegin is 50 / 200 = 0.25.
        /// </summary>
        private void UpdateRulers()
        {
            if (Presenter == null)
            {
                return;
            }

            var topLeft = clipRect.TopLeft;
            ViewportPositionOnYBegin = (topLeft.Y - TranslateY) / (Presenter.ContentSize.Height * Zoom);

            var bottomLeft = clipRect.BottomLeft;
            ViewportPositionOnYEnd = (bottomLeft.Y - TranslateY) / (Presenter.ContentSize.Height * Zoom);

            ViewportPositionOnXBegin = (topLeft.X - TranslateX) / (Presenter.ContentSize.Width * Zoom);

            var topRight = clipRect.TopRight;
            ViewportPositionOnXEnd = (topRight.X - TranslateX) / (Presenter.ContentSize.Width * Zoom);

            // Empty content width or height makes the fractions NaN or infinite. The rulers are then left
            // as they are rather than filled with bad ticks. Only the X and Y begin values are checked.
            if (double.IsNaN(ViewportPositionOnYBegin) || double.IsInfinity(ViewportPositionOnYBegin)
                || double.IsNaN(ViewportPositionOnXBegin) || double.IsInfinity(ViewportPositionOnXBegin))
            {
                return;
            }

            // The vertical range runs from 5 to -5, so labels fall toward the bottom; the
            // horizontal range runs from -5 to 5, so labels rise to the right. The panels' actual
            // sizes give the pixel length of each ruler.
            VerticalScale =
                GetMagnitudes(5, -5, ViewportPositionOnYBegin, ViewportPositionOnYEnd, GridSpacing, LeftPanel.ActualHeight);
            HorizontalScale =
                GetMagnitudes(-5, 5, ViewportPositionOnXBegin, ViewportPositionOnXEnd, GridSpacing, TopPanel.ActualWidth);

            // Each panel is redrawn after both lists have been replaced.
            LeftPanel.Refresh();
            RightPanel.Refresh();
            TopPanel.Refresh();
            BottomPanel.Refresh();
        }
        #endregion viewport

        /// <summary>
        /// Marking the event handled stops it from routing on. The factor is Delta / 1000 + 1, so a
        /// notch of 120 gives 1.12 and -120 gives 0.88. The same point is passed as start and
        /// target, so the content under the cursor stays put.
        /// </summary>
        private void OnWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
            var zoomCenter = new Point(Presenter.DesiredSize.Width / 2, Presenter.DesiredSize.Height / 2);
            var startPosition = e.GetPosition(this);

            ApplyZoom(((double)e.Delta / 10000) * 10 + 1, zoomCenter, startPosition, startPosition);
        }
        /// <summary>
        /// Widens the box by margin on each side. LeftBottom (0,0), RightTop (2,1) and margin 0.1
        /// give left -0.1, bottom -0.1, width 2.2 and height 1.2. When the view is relatively
        /// narrower than the box, width sets the zoom; otherwise height does. Presenter must
        /// already be set.
        /// </summary>
        public void FitViewportTo(Point LeftBottom, Point RightTop, double margin = 0.1)
        {
            double width, height, left, bottom;
            double zoom, ratioView, ratioContent;
            Vector translation;
            Size sizeView;

            left = LeftBottom.X - margin;
            bottom = LeftBottom.Y - margin;
            width = RightTop.X - left + margin;
            height = RightTop.Y - bottom + margin;

            sizeView = Presenter.DesiredSize;

            ratioView = sizeView.Width / sizeView.Height;
            ratioContent = width / height;
            if (ratioView < ratioContent)
            {
                zoom = sizeView.Width / width;
            }
            else
            {
                zoom = sizeView.Height / height;
            }
            zoom = Math.Min(zoom, MaxZoom);

            translation = GetContentSize();
            Translate(zoom,
                (translation.X - left) * zoom - Presenter.DesiredSize.Width / 2.0,
                (translation.Y + bottom) * zoom + Presenter.DesiredSize.Height / 2.0);
        }

        /// <summary>
        /// Maps the viewport fractions onto the label range, lays ticks every spacing units, and
        /// turns each tick into a pixel offset along screenSpacing with a label of (begin ±
        /// position) * 100. With begin -5, end 5, fractions 0 and 1 and spacing 0.1, the range is
        /// 10 and the count is 100 + 1 = 101, with labels from -500 to 500.
        /// </summary>
        private List<SimpleViewerRulerTick> GetMagnitudes(double begin, double end, double percentageBegin, double percentageEnd, double spacing, double screenSpacing)
        {
            var range = Math.Abs(end - begin);
            var clippedPercentageBegin = percentageBegin * range;
            var clippedPercentageEnd = percentageEnd * range;
            var clippedSpacingRemainder = clippedPercentageBegin % spacing;
            // C# % keeps the sign of the dividend, so this can be negative. Measuring from range /
            // 2 aligns ticks to multiples of spacing counted from the label value 0.
            var clippedSpacingRemainderMax = (clippedPercentageBegin - range / 2) % spacing;
            var clippedSpacingEstimatedCount = Convert.ToInt32((Math.Floor((clippedPercentageEnd - clippedPercentageBegin) / spacing) + 1));
            var clippedPercentageDisplayed = clippedPercentageBegin;
            // Example: range 10, clipped begin 2.25, spacing 1. The remainder 0.25 is positive and
            // remainderMax is (2.25 - 5) % 1 = -0.75, so the first tick is at 3.0, labelled (-5 +
            // 3) * 100 = -200. A clipped begin of 5.25 first gives 5.0, which is before the start,
            // so it moves to 6.0.
            if (clippedSpacingRemainder > 0)
            {
                clippedPercentageDisplayed -= clippedSpacingRemainderMax;
                if (clippedPercentageDisplayed < clippedPercentageBegin)
                {
                    clippedPercentageDisplayed += spacing;
                }
            }
            var result = new List<SimpleViewerRulerTick>();

            for (var i = 0; i < clippedSpacingEstimatedCount; i++)
            {
                var clippedSpacingPosition = clippedPercentageDisplayed + i * spacing;
                var value = ((clippedSpacingPosition - clippedPercentageBegin) / (clippedPercentageEnd - clippedPercentageBegin)) * screenSpacing;

                // The small tolerance drops ticks past the panel end but keeps one that lands on
                // the end with rounding error.
                if (value <= screenSpacing + 1.0E-6)
                {
                    // When begin equals end neither branch runs, so the list stays empty.
                    if (begin < end)
                    {
                        result.Add(new SimpleViewerRulerTick(value, (begin + clippedSpacingPosition) * 100));
                    }

                    if (begin > end)
                    {
                        result.Add(new SimpleViewerRulerTick(value, (begin - clippedSpacingPosition) * 100));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Each list is replaced as a whole and announced, so bindings re-read the new list.
        /// </summary>
        public List<SimpleViewerRulerTick> VerticalScale
        {
            get { return verticalScale; }
            set
            {
                verticalScale = value;
                OnPropertyChanged("VerticalScale");
            }
        }
        public List<SimpleViewerRulerTick> HorizontalScale
        {
            get { return horizontalScale; }
            set
            {
                horizontalScale = value;
                OnPropertyChanged("HorizontalScale");
            }
        }
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged
        #region controlParts

        /// <summary>
        /// Each non-null assignment builds fresh transforms and installs them on the presenter. The
        /// centre origin makes scaling pivot on the presenter's middle. Assigning null keeps the
        /// previous transform fields.
        /// </summary>
        protected SimpleContentPresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                _presenter = value;
                if (_presenter == null) return;
                _transformGroup = new TransformGroup();
                _scaleTransform = new ScaleTransform();
                _translateTransform = new TranslateTransform();
                _transformGroup.Children.Add(_scaleTransform);
                _transformGroup.Children.Add(_translateTransform);
                _presenter.RenderTransform = _transformGroup;
                _presenter.RenderTransformOrigin = new Point(0.5, 0.5);
            }
        }
        /// <summary>
        /// Filled from the template parts in OnApplyTemplate.
        /// </summary>
        public Ruler LeftPanel { get; set; }
        protected Ruler BottomPanel { get; set; }
        protected Ruler RightPanel { get; set; }
        protected Ruler TopPanel { get; set; }
        /// <summary>
        /// Presenter is assigned first so the transforms exist before anything touches Zoom.
        /// Setting Mode to Fill at the end runs KPPlnyZoom through OnModeChanged, but only when
        /// Mode was not already Fill.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Presenter = GetTemplateChild(PartPresenter) as SimpleContentPresenter;
            LeftPanel = GetTemplateChild("PART_LeftPanel") as Ruler;
            BottomPanel = GetTemplateChild("PART_BottomPanel") as Ruler;
            RightPanel = GetTemplateChild("PART_RightPanel") as Ruler;
            TopPanel = GetTemplateChild("PART_TopPanel") as Ruler;

            // The template has to supply all four ruler parts, because they are used here without
            // a null check.
            LeftPanel.Visibility = IsScaleVisible;
            BottomPanel.Visibility = IsScaleVisible;
            RightPanel.Visibility = IsScaleVisible;
            TopPanel.Visibility = IsScaleVisible;

            if (Presenter != null)
            {
                Presenter.ContentSizeChanged += OnPresenterContentSizeChanged;
                Presenter.SizeChanged += PresenterSizeChanged;
            }

            Mode = ZoomModes.Fill;
        }
        #endregion controlParts

        #region zoomEvents
        /// <summary>
        /// Only reapplies the viewer mode; any Zoom or translation that changes as a result
        /// refreshes the rulers through the property callbacks.
        /// </summary>
        private void OnPresenterContentSizeChanged(object sender, Size contentSize)
        {
            ViewerModeApply();
        }
        /// <summary>
        /// A size change alone may leave Zoom and the translation unchanged, so clipRect and the
        /// rulers are recomputed explicitly after the mode is reapplied.
        /// </summary>
        private void PresenterSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ViewerModeApply();
            UpdateClipRect();
            UpdateRulers();
        }
        /// <summary>
        /// FitContentToView fits the content with KPPlnyZoom. SnapContentToView raises MinZoom to
        /// the larger size ratio so the content covers the view, then re-translates at the current
        /// Zoom with a fixed 25-pixel offset. A 400x300 presenter with 200x200 content gets MinZoom
        /// max(2, 1.5) = 2. Any other mode does nothing.
        /// </summary>
        public void ViewerModeApply()
        {
            Vector zoomCenter;
            Size sizecontroll;

            switch (ViewerMode)
            {
                case ViewerModes.FitContentToView:
                    KPPlnyZoom();
                    break;
                case ViewerModes.SnapContentToView:
                    if (Presenter != null)
                    {
                        sizecontroll = Presenter.DesiredSize;
                        MinZoom = Math.Max(sizecontroll.Width / Presenter.ContentSize.Width, sizecontroll.Height / Presenter.ContentSize.Height);

                        zoomCenter = GetContentSize();
                        Translate(Zoom, zoomCenter.X * Zoom - sizecontroll.Width / 2 + (25), (zoomCenter.Y * Zoom) + ((sizecontroll.Height / 2) - (25)));
                    }
                    break;
            }
        }

        /// <summary>
        /// Refreshes clipRect so the bounds match the current Zoom. minY puts the content's bottom
        /// edge at the clip bottom and maxY puts its top at the clip top. NaN passes through the
        /// comparisons unchanged and only becomes 0 at the end.
        /// </summary>
        private static object CoerceTranslateY(DependencyObject d, object baseValue)
        {
            var viewer = d as SimpleViewer;
            var translateY = (double)baseValue;

            if (viewer.ViewerMode == ViewerModes.SnapContentToView)
            {
                viewer.UpdateClipRect();
                var maxY = viewer.clipRect.TopLeft.Y;
                var minY = viewer.clipRect.BottomLeft.Y - viewer.Presenter.ContentSize.Height * viewer.Zoom;
                if (translateY > maxY)
                {
                    translateY = maxY;
                }
                if (translateY < minY)
                {
                    translateY = minY;
                }
            }

            if (double.IsNaN(translateY))
            {
                return 0.0;
            }

            return translateY;
        }

        /// <summary>
        /// Same rule as CoerceTranslateY on the X axis, using the clip rect's left and right edges
        /// and the scaled content width.
        /// </summary>
        private static object CoerceTranslateX(DependencyObject d, object baseValue)
        {
            var viewer = d as SimpleViewer;
            var translateX = (double)baseValue;

            if (viewer.ViewerMode == ViewerModes.SnapContentToView)
            {
                viewer.UpdateClipRect();
                var maxX = viewer.clipRect.TopLeft.X;
                var minX = viewer.clipRect.TopRight.X - viewer.Presenter.ContentSize.Width * viewer.Zoom;
                if (translateX > maxX)
                {
                    translateX = maxX;
                }
                if (translateX < minX)
                {
                    translateX = minX;
                }
            }

            if (double.IsNaN(translateX))
            {
                return 0.0;
            }

            return translateX;
        }

        /// <summary>
        /// The MinZoom floor is applied first and the MaxZoom cap second, so the cap wins if
        /// MinZoom exceeds MaxZoom. A NaN bound is skipped, and a NaN result becomes 1.
        /// </summary>
        private static object CoerceZoom(DependencyObject d, object baseValue)
        {
            var viewer = d as SimpleViewer;
            double newZoomValue;

            newZoomValue = (double)baseValue;

            if (!double.IsNaN(viewer.MinZoom))
            {
                newZoomValue = Math.Max(newZoomValue, viewer.MinZoom);
            }
            if (!double.IsNaN(viewer.MaxZoom))
            {
                newZoomValue = Math.Min(newZoomValue, viewer.MaxZoom);
            }

            if (double.IsNaN(newZoomValue))
            {
                newZoomValue = 1.0;
            }

            return newZoomValue;
        }

        /// <summary>
        /// Original runs NoZoom and Fill runs KPPlnyZoom; Custom does nothing. Translate does not
        /// write Mode, so these calls do not re-enter this callback.
        /// </summary>
        private static void OnModeChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = source as SimpleViewer;

            if (viewer != null)
            {
                var mode = (ZoomModes)eventArgs.NewValue;

                switch (mode)
                {
                    case ZoomModes.Original:
                        viewer.NoZoom();
                        break;
                    case ZoomModes.Fill:
                        viewer.KPPlnyZoom();
                        break;
                    case ZoomModes.Custom:
                        return;
                }
            }
        }

        /// <summary>
        /// A Zoom write that does not come through Translate scales the translation by the new/old
        /// ratio, which keeps the content at the presenter centre in place. Zoom 2 to 4 with
        /// TranslateX 30 gives 60. Those writes then switch Mode to Custom through the translate
        /// callbacks.
        /// </summary>
        private static void OnZoomChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = source as SimpleViewer;

            if (viewer == null || viewer._scaleTransform == null)
            {
                return;
            }

            var value = (double)eventArgs.NewValue;
            viewer._scaleTransform.ScaleX = value;
            viewer._scaleTransform.ScaleY = value;

            if (!viewer.ReadClipRectFromController)
            {
                var ratio = (double)eventArgs.NewValue / (double)eventArgs.OldValue;
                viewer.TranslateX = viewer.TranslateX * ratio;
                viewer.TranslateY = viewer.TranslateY * ratio;
                viewer.Mode = ZoomModes.Custom;
            }

            viewer.UpdateClipRect();
            viewer.UpdateRulers();
        }
        /// <summary>
        /// Outside Translate, any direct pan switches Mode to Custom, so a later Fill or Original
        /// assignment counts as a change again.
        /// </summary>
        private static void OnTranslateXChanged(DependencyObject d, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = d as SimpleViewer;
            if (viewer == null || viewer._translateTransform == null)
            {
                return;
            }
            viewer._translateTransform.X = (double)eventArgs.NewValue;
            if (!viewer.ReadClipRectFromController)
            {
                viewer.Mode = ZoomModes.Custom;
            }
            viewer.UpdateRulers();
        }

        /// <summary>
        /// Same rule as OnTranslateXChanged, applied to the Y axis.
        /// </summary>
        private static void OnTranslateYChanged(DependencyObject d, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = d as SimpleViewer;
            if (viewer == null || viewer._translateTransform == null)
            {
                return;
            }
            viewer._translateTransform.Y = (double)eventArgs.NewValue;
            if (!viewer.ReadClipRectFromController)
            {
                viewer.Mode = ZoomModes.Custom;
            }
            viewer.UpdateRulers();
        }
        /// <summary>
        /// Reapplies the viewer mode immediately whenever ViewerMode changes.
        /// </summary>
        private static void OnViewerModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = sender as SimpleViewer;
            viewer.ViewerModeApply();
        }
        /// <summary>
        /// Mirrors the CLR setter for values that arrive through bindings or SetValue; before the
        /// template exists there is nothing to update.
        /// </summary>
        private static void OnIsScaleVisibleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = sender as SimpleViewer;
            if (viewer == null || viewer.LeftPanel == null)
            {
                return;
            }
            var value = (Visibility)eventArgs.NewValue;
            viewer.LeftPanel.Visibility = value;
            viewer.RightPanel.Visibility = value;
            viewer.TopPanel.Visibility = value;
            viewer.BottomPanel.Visibility = value;
        }
        /// <summary>
        /// Tick positions depend on GridSpacing, so the rulers are rebuilt.
        /// </summary>
        private static void OnGridSpacingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = sender as SimpleViewer;
            viewer.UpdateRulers();
        }
        /// <summary>
        /// Passes the dependency object as the sender so bindings to the viewport values refresh.
        /// The other three viewport callbacks work the same way.
        /// </summary>
        private static void OnViewportPositionOnXBeginChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = source as SimpleViewer;
            if (viewer.PropertyChanged != null)
            {
                viewer.PropertyChanged(source, new PropertyChangedEventArgs(nameof(ViewportPositionOnXBegin)));
            }
        }
        private static void OnViewportPositionOnXEndChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = source as SimpleViewer;
            if (viewer.PropertyChanged != null)
            {
                viewer.PropertyChanged(source, new PropertyChangedEventArgs(nameof(ViewportPositionOnXEnd)));
            }
        }

        private static void OnViewportPositionOnYBeginChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = source as SimpleViewer;
            if (viewer.PropertyChanged != null)
            {
                viewer.PropertyChanged(source, new PropertyChangedEventArgs(nameof(ViewportPositionOnYBegin)));
            }
        }
        private static void OnViewportPositionOnYEndChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
        {
            var viewer = source as SimpleViewer;
            if (viewer.PropertyChanged != null)
            {
                viewer.PropertyChanged(source, new PropertyChangedEventArgs(nameof(ViewportPositionOnYEnd)));
            }
        }

        /// <summary>
        /// Ends a drag. Removing a handler that is not attached does nothing, so a release without
        /// a drag is harmless.
        /// </summary>
        private void OnControlMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.PreviewMouseMove -= ViewerMouseMove;
        }
        /// <summary>
        /// Leaving the control also ends the drag, so panning does not continue after the pointer
        /// leaves.
        /// </summary>
        private void OnMouseleave(object sender, MouseEventArgs e)
        {
            this.PreviewMouseMove -= ViewerMouseMove;
        }

        /// <summary>
        /// Translation equals the start translation plus the mouse displacement. A start of (10,0),
        /// an anchor at (100,100) and the mouse at (130,90) give (40,-10).
        /// </summary>
        private void ViewerMouseMove(object sender, MouseEventArgs e)
        {
            Vector positions;
            positions = _startVector + (e.GetPosition(this) - _anchorPoint);
            TranslateX = positions.X;
            TranslateY = positions.Y;
        }
        /// <summary>
        /// A middle press reapplies the viewer mode. Any other press records the anchor and the
        /// current translation, then starts following mouse moves.
        /// </summary>
        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                this.ViewerModeApply();
            }
            else
            {
                _anchorPoint = e.GetPosition(this);
                _startVector = new Vector(TranslateX, TranslateY);
                // Indicating an active mouse move
                this.PreviewMouseMove += ViewerMouseMove;
            }
        }

        #endregion zoomEvents

        #endregion methods
    }
}
