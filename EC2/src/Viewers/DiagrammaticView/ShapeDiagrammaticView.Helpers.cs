namespace EC2.Viewers.DiagrammaticView
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using BraveRex.OldControls;
    using BraveRex.OldControls.Primitives;
    using EC2.Data;
    using EC2.Data.Core;

    /// <summary>
    /// The members the other pieces call and no piece holds: the default values and DimensionStroke
    /// callbacks of the static constructor's registrations, the section change handler of .cs, the picture of the view
    /// (DiagrammaticViewBase.ToImage), the two flags of DrawingUpdates and its short call helpers, each a plain
    /// member access written from what its callers pass and expect.
    /// </summary>
    public partial class ShapeDiagrammaticView
    {
        /// <summary>
        /// Set by LayoutPropertyChanged; the next scale change is then consumed without a redraw.
        /// </summary>
        private bool ignoreNextScaleChange;

        /// <summary>
        /// Set by HideDispatchingOnceInImage for the next picture of the view.
        /// </summary>
        private bool hideDispatchingOnce;

        #region Default values and callbacks of the registrations (Registrations)

        /// <summary>
        /// A Freezable used as a dependency property default must be frozen. The SystemColors
        /// brushes are already frozen, so they can serve as defaults.
        /// </summary>
        private static Brush SectionStrokeDefaultValue()
        {
            return SystemColors.WindowTextBrush;
        }

        private static Brush ReinforcementStrokeDefaultValue()
        {
            return SystemColors.WindowTextBrush;
        }

        private static Brush DimensionStrokeDefaultValue()
        {
            return SystemColors.GrayTextBrush;
        }

        /// <summary>
        /// The spacing the label and dimension paddings derive from: the system message font size.
        /// </summary>
        private static double DefaultLabelSpacing()
        {
            // The font size is in device-independent pixels, the unit WPF layout uses.
            return SystemFonts.MessageFontSize;
        }

        private static object OnCoerceDimensionStrokeCallback(DependencyObject obj, object value)
        {
            // Owners that are not a ShapeDiagrammaticView get the value back unchanged. A null
            // brush passes the cast and reaches OnCoerceDimensionStroke.
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                return view.OnCoerceDimensionStroke((Brush)value);
            }
            return value;
        }

        private static void OnDimensionStrokeChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The old and new values are passed in that order, and null on either side passes the
            // cast.
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                view.OnDimensionStrokeChanged((Brush)e.OldValue, (Brush)e.NewValue);
            }
        }

        #endregion

        /// <summary>
        /// A property of the shown section changed: the view is laid out again for it.
        /// </summary>
        private void OnSectionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every property change reruns the action with the current Section, whatever the
            // property's name. sectionChangedAction must be assigned before this handler is
            // subscribed.
            this.sectionChangedAction(this.Section);
        }

        /// <summary>
        /// The view's panel rendered into a 200 by 300 picture at 96 dpi.
        /// </summary>
        public override ImageSource ToImage()
        {
            // At 96 dpi one device-independent unit is one pixel, so the picture is exactly 200 by
            // 300 pixels.
            double width = 200;
            double height = 300;
            var target = new RenderTargetBitmap((int)width, (int)height, 96, 96, PixelFormats.Pbgra32);
            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                var brush = new VisualBrush(_panel);
                // Uniform keeps the panel's aspect ratio. A panel of another shape is centred
                // between transparent bands, because a Pbgra32 target starts fully transparent.
                brush.Stretch = Stretch.Uniform;
                dc.DrawRectangle(brush, null, new Rect(0, 0, width, height));
            }
            target.Render(visual);
            return BitmapFrame.Create(target);
        }

        #region Call helpers of .7

        private static void SetMinHeight(RowDefinition row, double value) { row.MinHeight = value; }

        private static void SetMinWidth(ColumnDefinition column, double value) { column.MinWidth = value; }

        private static double GetActualWidth(ColumnDefinition column) { return column.ActualWidth; }

        private static double GetActualHeight(RowDefinition row) { return row.ActualHeight; }

        private void SetZoom(double scale) { _zoomViewer.Zoom = scale; }

        private static bool ChooseDrawerFor(ShapeDiagrammaticView view, object key) { return view.ChooseDrawer(key); }

        private static object GetSectionType(ShapeSettings section) { return section.SectionType; }

        /// <summary>
        /// isInitializing stays true from here until EndDrawerSetUp.
        /// </summary>
        private static void BeginDrawerSetUp(ShapeDrawer drawer) { drawer.isInitializing = true; }

        private static void EndDrawerSetUp(ShapeDrawer drawer) { drawer.isInitializing = false; }

        private static void InvalidateDrawerShape(ShapeDrawer drawer) { drawer.InvalidateShape(); }

        private static void EditDrawerDimensionZoom(ShapeDrawer drawer) { drawer.EditDimensionZoom(); }

        private static void SetDrawerZoom(ShapeDrawer drawer, double zoom) { drawer.Zoom = zoom; }

        private static void SetDrawerSection(ShapeDrawer drawer, ShapeSettings section) { drawer.Section = section; }

        private static void SetDrawerCalcGroup(ShapeDrawer drawer, CalculationGroup calcGroup) { drawer.CalcGroup = calcGroup; }

        /// <summary>
        /// Math.Min returns NaN when either argument is NaN, which is what 0 / 0 gives for an empty
        /// content size in an empty viewer.
        /// </summary>
        private static double Min(double a, double b) { return Math.Min(a, b); }

        private static void SetDrawerRods(ShapeDrawer drawer, RodsData rods) { drawer.Rods = rods; }

        private static double GetViewerWidth(ZoomViewer zoomViewer) { return zoomViewer.ActualWidth; }

        private static double GetViewerHeight(ZoomViewer zoomViewer) { return zoomViewer.ActualHeight; }

        private static double GetViewerScale(ZoomViewer zoomViewer) { return zoomViewer.Scale; }

        private static void SetLargeChange(ZoomViewer zoomViewer, double value) { zoomViewer.LargeChange = value; }

        private static void SetSmallChange(ZoomViewer zoomViewer, double value) { zoomViewer.SmallChange = value; }

        private static void SetMinimumZoom(ZoomViewer zoomViewer, double value) { zoomViewer.Minimum = value; }

        private static double GetHeight(ShapeSettings section) { return section.Height; }

        private static double GetTopFlangeWidth(ShapeSettings section) { return section.TopFlangeWidth; }

        private static double GetTopFlangeHeight(ShapeSettings section) { return section.TopFlangeHeight; }

        private static double GetBottomFlangeWidth(ShapeSettings section) { return section.BottomFlangeWidth; }

        /// <summary>
        /// Returns null when the property has no binding on that target. UpdateTarget needs a
        /// non-null expression.
        /// </summary>
        private static BindingExpression GetBindingExpressionOf(DependencyObject target, DependencyProperty property) { return BindingOperations.GetBindingExpression(target, property); }

        private static void UpdateTarget(BindingExpression expression) { expression.UpdateTarget(); }

        private static object GetReasonText(LayerChangedEventArgs e) { return e.Reason.ToString(); }

        /// <summary>
        /// String == is ordinal and case-sensitive, and two nulls compare equal. The == in
        /// LayerInvalidated compares the same way.
        /// </summary>
        private static bool AreEqual(string a, string b) { return a == b; }

        private void SetOutlineGeometries(ILookup<string, Geometry> geometries) { outlineLayer.Geometries = geometries; }

        private void SetShearGeometries(ILookup<string, Geometry> geometries) { shearLayer.Geometries = geometries; }

        private void SetRodPens(ILookup<string, Pen> pens) { reinforcementLayer.RodPens = pens; }

        private void SetReinforcementGeometries(ILookup<string, Geometry> geometries) { reinforcementLayer.Geometries = geometries; }

        private void SetReinforcementLabels(ILookup<string, LabelDescription> labels) { reinforcementLayer.Labels = labels; }

        private void SetDimensionGeometries(ILookup<string, Geometry> geometries) { dimensionLayer.Geometries = geometries; }

        private void SetDimensionLabels(ILookup<string, LabelDescription> labels) { dimensionLayer.Labels = labels; }

        /// <summary>
        /// A read-only dependency property is set through its key. Setting it through the public
        /// property throws.
        /// </summary>
        private static void SetReadOnlyValue(DependencyObject target, DependencyPropertyKey key, object value) { target.SetValue(key, value); }

        private static string GetDrawingName(LayerDrawingEventArgs e) { return e.DrawingName; }

        private static void RaiseClick(ShapeDiagrammaticView view, LayerDrawingEventArgs e) { view.OnClick(e.Source, e.DrawingName); }

        private static bool CanExecuteCommand(RoutedCommand command, object parameter, IInputElement target) { return command.CanExecute(parameter, target); }

        private static void ExecuteCommand(RoutedCommand command, object parameter, IInputElement target) { command.Execute(parameter, target); }

        private static bool CanExecuteCommand(ICommand command, object parameter) { return command.CanExecute(parameter); }

        private static void ExecuteCommand(ICommand command, object parameter) { command.Execute(parameter); }

        #endregion
    }
}
