/*
 * Hosts content in a zoomable, pannable view made of a content presenter inside a viewbox inside a
 * custom scroll viewer, each taken from the template or built in code when missing. Zoom is
 * clamped to Minimum and Maximum, and it sizes the viewbox to the content's natural size times
 * Zoom, then shifts the scroll offsets so the point under the mouse stays in place. Scale is the
 * factor that fits the content to the viewport; it is recomputed when the content presenter
 * changes size, which then either reapplies ZoomMode or calls OnUpdateZoom. Class-level routed
 * commands, key and mouse gestures, the mouse wheel and left-button dragging drive zooming and
 * panning.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using BraveRex.Controls;

namespace BraveRex.OldControls {
    /// <summary>
    /// These part names match the constants read in OnApplyTemplate. Every part is optional: the
    /// scroll viewer, viewbox and content presenter are built in code when absent, while the slider
    /// and button are simply left null.
    /// </summary>
    [TemplatePart(Name = "PART_Button", Type = typeof(Button))]
    [DefaultProperty("Zoom")]
    [TemplatePart(Name = "PART_ContentPresenter", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_Slider", Type = typeof(Slider))]
    [TemplatePart(Name = "PART_CustomKeyScrollViewer", Type = typeof(CustomKeyScrollViewer))]
    [TemplatePart(Name = "PART_ViewBox", Type = typeof(Viewbox))]
    [DefaultEvent("ZoomChanged")]
    public class ZoomViewer : ContentControl {
        /// <summary>
        /// Zoom defaults to 1.0 and is coerced into the range from Minimum to Maximum before
        /// OnZoomChanged receives it.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register("Zoom", typeof(double), typeof(ZoomViewer), new UIPropertyMetadata(1.0, OnZoomChanged, CoerceZoom));
        /// <summary>
        /// When true, a content size change reapplies ZoomMode through OnResetZoom; when false,
        /// OnUpdateZoom runs instead.
        /// </summary>
        public static readonly DependencyProperty AutoResetZoomProperty = DependencyProperty.Register("AutoResetZoom", typeof(bool), typeof(ZoomViewer), new UIPropertyMetadata(true));
        /// <summary>
        /// A new ZoomMode takes effect at once through UpdateZoomByMode.
        /// </summary>
        public static readonly DependencyProperty ZoomModeProperty = DependencyProperty.Register("ZoomMode", typeof(ZoomMode), typeof(ZoomViewer), new UIPropertyMetadata(ZoomMode.ActualSize, OnZoomModeChanged));
        /// <summary>
        /// Minimum and Maximum bound Zoom only while Zoom is being coerced, so their values matter
        /// each time Zoom is set.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(ZoomViewer), new UIPropertyMetadata(0.001, OnMinimumChanged, OnCoerceMinimum));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(ZoomViewer), new UIPropertyMetadata(1000.0, OnMaximumChanged, OnCoerceMaximum));
        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register("SmallChange", typeof(double), typeof(ZoomViewer), new UIPropertyMetadata(0.01, OnSmallChangeChanged, OnCoerceSmallChange));
        /// <summary>
        /// LargeChange is the additive step used by zoom in and zoom out. With the default 0.1,
        /// three zoom-ins from 1.0 give 1.3.
        /// </summary>
        public static readonly DependencyProperty LargeChangeProperty = DependencyProperty.Register("LargeChange", typeof(double), typeof(ZoomViewer), new UIPropertyMetadata(0.1, OnLargeChangeChanged, OnCoerceLargeChange));
        /// <summary>
        /// Raised from OnZoomChanged after the viewbox has been resized, and only once a content
        /// presenter exists.
        /// </summary>
        public event DependencyPropertyChangedEventHandler ZoomChanged;
        /// <summary>
        /// The key is protected, so only this class and its subclasses can write Scale. In this
        /// class UpdateScale() is the only writer.
        /// </summary>
        protected static readonly DependencyPropertyKey ScalePropertyKey = DependencyProperty.RegisterReadOnly("Scale", typeof(double), typeof(ZoomViewer), new UIPropertyMetadata(1.0, OnScaleChanged));
        public static readonly DependencyProperty ScaleProperty = ScalePropertyKey.DependencyProperty;
        /// <summary>
        /// These reuse the ScrollViewer panning properties. OnApplyTemplate binds them only to a
        /// scroll viewer it creates itself; a scroll viewer taken from the template gets no
        /// bindings from this code.
        /// </summary>
        public static readonly DependencyProperty PanningModeProperty = ScrollViewer.PanningModeProperty.AddOwner(typeof(ZoomViewer));
        public static readonly DependencyProperty PanningRatioProperty = ScrollViewer.PanningRatioProperty.AddOwner(typeof(ZoomViewer));
        public static readonly DependencyProperty PanningDecelerationProperty = ScrollViewer.PanningDecelerationProperty.AddOwner(typeof(ZoomViewer));
        /// <summary>
        /// The wheel zooms only while the held modifiers equal this value exactly. The default is
        /// Control.
        /// </summary>
        public static readonly DependencyProperty WheelZoomKeyProperty = DependencyProperty.Register("WheelZoomKey", typeof(WheelZoomModifierKeys), typeof(ZoomViewer), new UIPropertyMetadata(WheelZoomModifierKeys.Control, OnWheelZoomKeyChanged));
        /// <summary>
        /// Shared by all instances and created once by RegisterCommands from the static
        /// constructor.
        /// </summary>
        private static RoutedCommand zoomInCommand;
        private static RoutedCommand zoomOutCommand;
        private static RoutedCommand zoomToFillCommand;
        private static RoutedCommand zoomToActualCommand;
        private const string ZoomInCommandPartName = "ZoomInCommand";
        private const string ZoomOutCommandPartName = "ZoomOutCommand";
        private const string ZoomToActualCommandPartName = "ZoomToActualCommand";
        private const string ZoomToFillCommandPartName = "ZoomToFillCommand";
        private const string MouseWheelUpCommandPartName = "MouseWheelUpCommand";
        private const string MouseWheelDownCommandPartName = "MouseWheelDownCommand";
        private const string ContentPresenterPartName = "PART_ContentPresenter";
        private const string ScrollViewerPartName = "PART_CustomKeyScrollViewer";
        private const string ViewBoxPartName = "PART_ViewBox";
        private const string SliderPartName = "PART_Slider";
        private const string ButtonPartName = "PART_Button";
        /// <summary>
        /// All three fields are null until OnApplyTemplate runs, which is why the static change
        /// callbacks return early when they are null.
        /// </summary>
        private CustomKeyScrollViewer scrollViewer;
        private Viewbox viewBox;
        private Slider slider;
        private Button button;
        private ContentPresenter contentPresenter;
        /// <summary>
        /// A left-button press sets this flag. It is cleared on release, or when another element
        /// holds mouse capture.
        /// </summary>
        private bool isPanning;
        /// <summary>
        /// Last pointer position in scroll viewer coordinates. It is advanced to the current
        /// position after each move, so every move scrolls by the delta since the previous one.
        /// </summary>
        private Point panStart;
        private Point panEnd;
        /// <summary>
        /// The cursor in effect when a drag first captured the mouse; mouse-up puts it back.
        /// </summary>
        private Cursor panCursor;
        static ZoomViewer() {
            // Points the default style key at this type so the theme style and its template apply.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomViewer), new FrameworkPropertyMetadata(typeof(ZoomViewer)));
            RegisterCommands();
        }
        /// <summary>
        /// Panning starts out off; only a left-button press turns it on.
        /// </summary>
        public ZoomViewer() {
            isPanning = false;
            // The handlers are registered with handledEventsToo = true so that panning still
            // sees mouse events already handled by children such as the scroll viewer. They are
            // added to this instance only, so each viewer pans on its own.
            AddHandler(UIElement.MouseDownEvent, new RoutedEventHandler(OnMouseDown), true);
            AddHandler(UIElement.MouseUpEvent, new RoutedEventHandler(OnMouseUp), true);
            AddHandler(UIElement.MouseMoveEvent, new RoutedEventHandler(OnMouseMove), true);
        }
        /// <summary>
        /// Resolves the parts in nesting order, building fallbacks where they are missing, then
        /// applies the zoom mode.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The scroll viewer has to be resolved first, because the wheel setup writes to it and
            // a fallback viewbox is placed inside it.
            scrollViewer = GetTemplateChild(ScrollViewerPartName) as CustomKeyScrollViewer;
            if (scrollViewer == null) {
                scrollViewer = new CustomKeyScrollViewer();
                scrollViewer.SetBinding(ScrollViewer.PanningModeProperty, new Binding("PanningMode") {Source = this});
                scrollViewer.SetBinding(ScrollViewer.PanningDecelerationProperty, new Binding("PanningDeceleration") {Source = this});
                scrollViewer.SetBinding(ScrollViewer.PanningRatioProperty, new Binding("PanningRatio") { Source = this });
                // A scroll viewer built here is not part of any template, so it is added as this
                // control's visual child.
                AddVisualChild(scrollViewer);
            }
            // OnWheelZoomKeyChanged does nothing while scrollViewer is null, so the current
            // WheelZoomKey is applied here.
            MouseWheowZoomSetupCommandHandler(WheelZoomKey);
            viewBox = GetTemplateChild(ViewBoxPartName) as Viewbox;
            if (viewBox == null) {
                viewBox = new Viewbox();
                scrollViewer.Content = viewBox;
            }
            contentPresenter = GetTemplateChild(ContentPresenterPartName) as ContentPresenter;
            if (contentPresenter == null) {
                contentPresenter = new ContentPresenter();
                viewBox.Child = contentPresenter;
            }
            // Each size change of the content presenter recomputes Scale through UpdateScale().
            // This is the only path that refreshes Scale.
            contentPresenter.SizeChanged += ContentPresenterSizeChanged;
            slider = GetTemplateChild(SliderPartName) as Slider;
            button = GetTemplateChild(ButtonPartName) as Button;
            // When a button part is present, it runs zoom to fill.
            if (button != null) {
                button.Command = ZoomToFillCommand;
            }
            // Runs last so every part exists. If Zoom already equals the mode's value, no change
            // callback fires, and the viewbox is sized later by the content presenter's
            // SizeChanged handler.
            ResetZoom();
        }
        public double Zoom { get { return (double)GetValue(ZoomProperty); } set { SetValue(ZoomProperty, value); } }
        public bool AutoResetZoom { get { return (bool)GetValue(AutoResetZoomProperty); } set { SetValue(AutoResetZoomProperty, value); } }
        private static void OnZoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            // Before the template is applied there is nothing to resize. The coerced value is
            // stored, but neither UpdateScale nor ZoomChanged runs.
            if (zoomViewer == null || zoomViewer.contentPresenter == null)
                return;
            zoomViewer.OnZoomChanged((double)e.OldValue, (double)e.NewValue);
        }
        private static object CoerceZoom(DependencyObject d, object baseValue) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                return zoomViewer.OnCoerceZoom((double)baseValue);
            }
            return baseValue;
        }
        protected virtual double OnCoerceZoom(double value) {
            // Example with the default bounds of 0.001 and 1000: 1500 becomes 1000, and 0 becomes
            // 0.001. If Minimum is greater than Maximum, Minimum wins, because Math.Max is applied
            // last.
            return Math.Max(Math.Min(value, Maximum), Minimum);
        }
        protected virtual void OnZoomChanged(double oldValue, double newValue) {
            // The resize happens before ZoomChanged is raised, so handlers see the new viewbox
            // size.
            UpdateScale(oldValue, newValue);
            if (ZoomChanged != null) {
                DependencyPropertyChangedEventArgs args = new DependencyPropertyChangedEventArgs(ZoomProperty, oldValue, newValue);
                ZoomChanged(this, args);
            }
        }
        public ZoomMode ZoomMode { get { return (ZoomMode)GetValue(ZoomModeProperty); } set { SetValue(ZoomModeProperty, value); } }
        private static void OnZoomModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                zoomViewer.OnZoomModeChanged((ZoomMode)e.OldValue, (ZoomMode)e.NewValue);
            }
        }
        protected virtual void OnZoomModeChanged(ZoomMode oldValue, ZoomMode newValue) {
            UpdateZoomByMode(newValue);
        }
        private static object OnCoerceMinimum(DependencyObject d, object baseValue) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                return zoomViewer.OnCoerceMinimum((double)baseValue);
            }
            return baseValue;
        }
        protected virtual double OnCoerceMinimum(double value) {
            return value;
        }
        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                zoomViewer.OnMinimumChanged((double)e.OldValue, (double)e.NewValue);
            }
        }
        /// <summary>
        /// Hook for subclasses; the base does nothing, so the current Zoom keeps its value until it
        /// is next set.
        /// </summary>
        protected virtual void OnMinimumChanged(double oldValue, double newValue) {

        }
        public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
        private static object OnCoerceMaximum(DependencyObject d, object baseValue) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                return zoomViewer.OnCoerceMaximum((double)baseValue);
            }
            return baseValue;
        }
        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                zoomViewer.OnMaximumChanged((double)e.OldValue, (double)e.NewValue);
            }
        }
        protected virtual double OnCoerceMaximum(double value) {
            return value;
        }
        protected virtual void OnMaximumChanged(double oldValue, double newValue) {

        }
        public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }
        private static object OnCoerceSmallChange(DependencyObject d, object baseValue) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                return zoomViewer.OnCoerceSmallChange((double)baseValue);
            }
            return baseValue;
        }
        private static void OnSmallChangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                zoomViewer.OnSmallChangeChanged((double)e.OldValue, (double)e.NewValue);
            }
        }
        protected virtual double OnCoerceSmallChange(double value) {
            return value;
        }
        protected virtual void OnSmallChangeChanged(double oldValue, double newValue) {

        }
        public double SmallChange { get { return (double)GetValue(SmallChangeProperty); } set { SetValue(SmallChangeProperty, value); } }
        private static object OnCoerceLargeChange(DependencyObject d, object baseValue) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                return zoomViewer.OnCoerceLargeChange((double)baseValue);
            }
            return baseValue;
        }
        private static void OnLargeChangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer != null) {
                zoomViewer.OnLargeChangeChanged((double)e.OldValue, (double)e.NewValue);
            }
        }
        protected virtual double OnCoerceLargeChange(double value) {
            return value;
        }
        protected virtual void OnLargeChangeChanged(double oldValue, double newValue) {

        }
        public double LargeChange { get { return (double)GetValue(LargeChangeProperty); } set { SetValue(LargeChangeProperty, value); } }
        public event DependencyPropertyChangedEventHandler ScaleChanged;
        private static void OnScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer == null)
                return;
            // Scale is written only by UpdateScale(), which needs the content presenter, so this
            // check guards against a subclass writing Scale through the key before the template is
            // applied.
            if (zoomViewer.contentPresenter == null)
                return;
            zoomViewer.OnScaleChanged((double)e.OldValue, (double)e.NewValue);
        }
        public double Scale { get { return (double)GetValue(ScaleProperty); } }
        protected virtual void OnScaleChanged(double oldValue, double newValue) {
            DependencyPropertyChangedEventArgs args = new DependencyPropertyChangedEventArgs(ScaleProperty, oldValue, newValue);
            if (ScaleChanged != null) {
                ScaleChanged(this, args);
            }
        }
        public PanningMode PanningMode { get { return (PanningMode)GetValue(PanningModeProperty); } set { SetValue(PanningModeProperty, value); } }
        public double PanningRatio { get { return (double)GetValue(PanningRatioProperty); } set { SetValue(PanningRatioProperty, value); } }
        public double PanningDeceleration { get { return (double)GetValue(PanningDecelerationProperty); } set { SetValue(PanningDecelerationProperty, value); } }
        private static void OnWheelZoomKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ZoomViewer zoomViewer = d as ZoomViewer;
            if (zoomViewer == null)
                return;
            // Before the template is applied the value is only stored. OnApplyTemplate applies it
            // later.
            if (zoomViewer.scrollViewer == null)
                return;
            zoomViewer.OnWheelZoomKeyChanged((WheelZoomModifierKeys)e.OldValue, (WheelZoomModifierKeys)e.NewValue);
        }
        protected virtual void OnWheelZoomKeyChanged(WheelZoomModifierKeys oldValue, WheelZoomModifierKeys newValue) {
            MouseWheowZoomSetupCommandHandler(newValue);
        }
        public WheelZoomModifierKeys WheelZoomKey { get { return (WheelZoomModifierKeys)GetValue(WheelZoomKeyProperty); } set { SetValue(WheelZoomKeyProperty, value); } }
        public static RoutedCommand ZoomInCommand { get { return zoomInCommand; } }
        public static RoutedCommand ZoomOutCommand { get { return zoomOutCommand; } }
        public static RoutedCommand ZoomToFillCommand { get { return zoomToFillCommand; } }
        public static RoutedCommand ZoomToActualCommand { get { return zoomToActualCommand; } }
        protected virtual void OnZoomIn() {
            // The step is additive and then clamped by coercion. At Zoom 999.95 with the default
            // bounds, one zoom-in gives 1000, not 1000.05.
            Zoom += LargeChange;
        }
        protected virtual void OnZoomOut() {
            Zoom -= LargeChange;
        }
        protected virtual void OnZoomToActual() {
            // Coercion still applies, so a Minimum above 1 yields Minimum instead of 1.0.
            Zoom = 1.0;
        }
        protected virtual void OnZoomToFill() {
            // Uses the Scale last computed by UpdateScale(). Scale stays at its default of 1.0
            // until the content presenter first changes size.
            Zoom = Scale;
        }
        private static void OnZoomInCommand(object sender, ExecutedRoutedEventArgs e) {
            // Class command bindings deliver the ZoomViewer as sender; the as-cast ignores any
            // other sender.
            ZoomViewer zoomViewer = sender as ZoomViewer;
            if (zoomViewer != null) {
                zoomViewer.ZoomIn();
            }
        }
        private static void OnZoomOutCommand(object sender, ExecutedRoutedEventArgs e) {
            ZoomViewer zoomViewer = sender as ZoomViewer;
            if (zoomViewer != null) {
                zoomViewer.ZoomOut();
            }
        }
        private static void OnZoomToFillCommand(object sender, ExecutedRoutedEventArgs e) {
            ZoomViewer zoomViewer = sender as ZoomViewer;
            if (zoomViewer != null) {
                // Calls OnZoomToFill directly, so unlike the public ZoomToFill it forces no layout
                // pass first.
                zoomViewer.OnZoomToFill();
            }
        }
        private static void OnZoomToActualCommand(object sender, ExecutedRoutedEventArgs e) {
            ZoomViewer zoomViewer = sender as ZoomViewer;
            if (zoomViewer != null) {
                zoomViewer.ZoomToActual();
            }
        }
        public void ZoomIn() {
            OnZoomIn();
        }
        public void ZoomOut() {
            OnZoomOut();
        }
        public void ZoomToActual() {
            OnZoomToActual();
        }
        public void ZoomToFill() {
            // Forces a layout pass first, so pending size changes can reach
            // ContentPresenterSizeChanged and refresh Scale before it is read.
            UpdateLayout();
            OnZoomToFill();
        }
        public void ResetZoom() {
            OnResetZoom();
        }
        private static void RegisterCommands() {
            zoomInCommand = new RoutedCommand(ZoomInCommandPartName, typeof(ZoomViewer));
            // Numeric keypad plus zooms in and minus zooms out.
            CommandManager.RegisterClassCommandBinding(typeof(ZoomViewer), new CommandBinding(zoomInCommand, OnZoomInCommand));
            CommandManager.RegisterClassInputBinding(typeof(ZoomViewer), new InputBinding(zoomInCommand, new KeyGesture(Key.Add)));
            zoomOutCommand = new RoutedCommand(ZoomOutCommandPartName, typeof(ZoomViewer));
            CommandManager.RegisterClassCommandBinding(typeof(ZoomViewer), new CommandBinding(zoomOutCommand, OnZoomOutCommand));
            CommandManager.RegisterClassInputBinding(typeof(ZoomViewer), new InputBinding(zoomOutCommand, new KeyGesture(Key.Subtract)));
            zoomToActualCommand = new RoutedCommand(ZoomToActualCommandPartName, typeof(ZoomViewer));
            CommandManager.RegisterClassCommandBinding(typeof(ZoomViewer), new CommandBinding(zoomToActualCommand, OnZoomToActualCommand));
            // The zoom key and a middle click go to actual size when Control is held, and to fill
            // when it is not.
            CommandManager.RegisterClassInputBinding(typeof(ZoomViewer), new InputBinding(zoomToActualCommand, new KeyGesture(Key.Zoom, ModifierKeys.Control)));
            CommandManager.RegisterClassInputBinding(typeof(ZoomViewer), new InputBinding(zoomToActualCommand, new MouseGesture(MouseAction.MiddleClick, ModifierKeys.Control)));
            zoomToFillCommand = new RoutedCommand(ZoomToFillCommandPartName, typeof(ZoomViewer));
            CommandManager.RegisterClassCommandBinding(typeof(ZoomViewer), new CommandBinding(zoomToFillCommand, OnZoomToFillCommand));
            CommandManager.RegisterClassInputBinding(typeof(ZoomViewer), new InputBinding(zoomToFillCommand, new KeyGesture(Key.Zoom)));
            CommandManager.RegisterClassInputBinding(typeof(ZoomViewer), new InputBinding(zoomToFillCommand, new MouseGesture(MouseAction.MiddleClick)));
        }
        protected void OnMouseDown(object sender, RoutedEventArgs e) {
            // Reads the live button state rather than the event's button, so a press of any button
            // while the left button is down starts a pan.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
                return;
            panStart = Mouse.GetPosition(scrollViewer);
            isPanning = true;
        }
        protected void OnMouseUp(object sender, RoutedEventArgs e) {
            // Any mouse-up that finds the left button released ends the pan and releases capture,
            // even if no drag took place.
            if (Mouse.LeftButton != MouseButtonState.Released)
                return;
            isPanning = false;
            Mouse.Capture(null);
            Cursor = panCursor;
        }
        protected void OnMouseMove(object sender, RoutedEventArgs e) {
            if (!isPanning)
                return;
            // When another element holds capture, such as a slider thumb being dragged, panning is
            // abandoned so that drag does not also scroll the content.
            if (Mouse.Captured != null && Mouse.Captured != scrollViewer) {
                isPanning = false;
                return;
            }
            panEnd = Mouse.GetPosition(scrollViewer);
            // Capture and the cursor change happen only on the first real movement, so a plain
            // click leaves both alone. Capture keeps move events coming when the pointer leaves
            // the control.
            if (!panStart.Equals(panEnd) && Mouse.Captured == null) {
                panCursor = Cursor;
                Cursor = Cursors.ScrollAll;
                Mouse.Capture(scrollViewer);
            }
            // Example: a start of (100,100), an end of (90,95) and offsets of (200,50) give new
            // offsets of (210,55). Dragging left or up scrolls right or down, so the content
            // follows the pointer.
            double horizontalOffset = panStart.X - panEnd.X + scrollViewer.HorizontalOffset;
            double verticalOffset = panStart.Y - panEnd.Y + scrollViewer.VerticalOffset;
            scrollViewer.ScrollToHorizontalOffset(horizontalOffset);
            scrollViewer.ScrollToVerticalOffset(verticalOffset);
            // This equals panEnd, so the next move measures from the current point.
            panStart = panStart + (panEnd - panStart);
        }
        
        protected override void OnMouseWheel(MouseWheelEventArgs e) {
            if (e.Handled)
                return;
            // A delta of zero counts as wheel up and zooms in.
            if (e.Delta >= 0) {
                // The comparison is an exact integer match, so holding Control+Shift does not
                // match Control.
                if ((int)Keyboard.Modifiers != (int)WheelZoomKey)
                    return;
                OnZoomIn();
            } else {
                if ((int)Keyboard.Modifiers != (int)WheelZoomKey)
                    return;
                OnZoomOut();
            }
            // The wheel event is marked handled only when a zoom happened; otherwise it is left
            // for other handlers.
            e.Handled = true;
        }
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e) {
            bool isHome = e.Key == Key.Home;
            // Home zooms to fill and is consumed before the base handler runs.
            if (isHome) {
                OnZoomToFill();
                e.Handled = true;
                return;
            }
            bool isEnd = e.Key == Key.End;
            // End is marked handled with no other action, so neither the base handler nor the
            // bubbling KeyDown sees it.
            if (isEnd) {
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }
        private void UpdateScale(double oldZoom, double newZoom) {
            // Measuring with unlimited space yields the content's natural size, and the viewbox is
            // sized as a multiple of it.
            contentPresenter.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Size contentSize = contentPresenter.DesiredSize;
            scrollViewer.BeginInit();
            ResizeTo(contentSize, newZoom);
            Point mousePosition = Mouse.GetPosition(scrollViewer);
            // An axis is adjusted only when the viewbox is larger than the viewport, that is, when
            // it can scroll.
            if (scrollViewer.ActualHeight < viewBox.ActualHeight) {
                // Keeps the content point under the mouse fixed. For an offset of 100, a mouse Y
                // of 50 and zoom going from 1 to 2, (100+50)*2/1-50 = 250, so content point 150 is
                // now at 300 and still sits under Y 50.
                double verticalOffset = (scrollViewer.VerticalOffset + mousePosition.Y) * newZoom / oldZoom;
                verticalOffset -= mousePosition.Y;
                scrollViewer.ScrollToVerticalOffset(verticalOffset);
            }
            if (scrollViewer.ActualWidth < viewBox.ActualWidth) {
                double horizontalOffset = (scrollViewer.HorizontalOffset + mousePosition.X) * newZoom / oldZoom;
                horizontalOffset -= mousePosition.X;
                scrollViewer.ScrollToHorizontalOffset(horizontalOffset);
            }
            scrollViewer.EndInit();
        }
        private void ResizeTo(Size contentSize, double newScale) {
            viewBox.BeginInit();
            viewBox.Width = contentSize.Width * newScale;
            viewBox.Height = contentSize.Height * newScale;
            viewBox.EndInit();
            // Updating the layout here makes the viewbox's ActualWidth and ActualHeight current
            // before UpdateScale(double, double) compares them with the viewport.
            viewBox.UpdateLayout();
        }
        protected void UpdateZoomByMode(ZoomMode newValue) {
            ZoomMode mode = newValue;
            // ZoomMode values other than ActualSize and FillSize leave Zoom unchanged.
            if (mode == ZoomMode.ActualSize) {
                OnZoomToActual();
            } else if (mode == ZoomMode.FillSize) {
                OnZoomToFill();
            }
        }
        private void MouseWheowZoomSetupCommandHandler(WheelZoomModifierKeys key) {
            WheelZoomModifierKeys zoomKey = key;
            // None sets the scroll viewer's VerticalScrollModifier to Control, Alt and Control set
            // it to None, and any other value leaves it as it was.
            switch (zoomKey) {
                case WheelZoomModifierKeys.None :
                    scrollViewer.VerticalScrollModifier = ModifierKeys.Control;
                    break;
                case WheelZoomModifierKeys.Alt :
                case WheelZoomModifierKeys.Control :
                    scrollViewer.VerticalScrollModifier = ModifierKeys.None;
                    break;
                default :
                    break;
            }
        }
        protected virtual void OnResetZoom() {
            // Reapplies the current ZoomMode. It runs after the template is applied, and after a
            // content size change when AutoResetZoom is true.
            UpdateZoomByMode(ZoomMode);
        }
        protected virtual void OnUpdateZoom(double newScale) {
            // Reads Scale at call time. UpdateScale() stores newScale in Scale before calling
            // this, so on that path the ratio is 1 and Zoom is set to its current value.
            Zoom = Zoom * newScale / Scale;
        }
        private void ContentPresenterSizeChanged(object sender, SizeChangedEventArgs e) {
            // Recomputes Scale for the new content size; the old and new sizes in the event are
            // not used.
            UpdateScale();
        }
        private void UpdateScale() {
            Size contentSize = contentPresenter.DesiredSize;
            // Fit factor: a viewport of 800x600 with content of 1600x900 gives min(0.5, 0.667) =
            // 0.5. A zero content width or height with a positive viewport gives an infinite
            // ratio, so the other axis decides.
            double newScale = Math.Min(scrollViewer.ActualWidth / contentSize.Width, scrollViewer.ActualHeight / contentSize.Height);
            SetValue(ScalePropertyKey, newScale);
            // The branch depends on AutoResetZoom: reset to ZoomMode, or rescale Zoom through
            // OnUpdateZoom.
            if (AutoResetZoom) {
                OnResetZoom();
            } else {
                OnUpdateZoom(newScale);
            }
            if (newScale != Scale)
                return;
            // Sizes the viewbox from the latest desired content size and the current Zoom. This
            // covers the case where the branch above left Zoom unchanged, which raises no change
            // callback.
            ResizeTo(contentSize, Zoom);
        }
    }
}
