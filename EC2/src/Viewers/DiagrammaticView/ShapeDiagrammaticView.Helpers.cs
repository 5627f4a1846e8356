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
        private bool BEDPEEHEDCGFNBKMKIOGFLFJIFPFBDBCOHED;

        /// <summary>
        /// Set by HideDispatchingOnceInImage for the next picture of the view.
        /// </summary>
        private bool NJKBOAFJKKFMBFDFOBNGIBOAHMPAKBOBBDAO;

        #region Default values and callbacks of the registrations (Registrations)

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
            return SystemFonts.MessageFontSize;
        }

        private static object OnCoerceDimensionStrokeCallback(DependencyObject obj, object value)
        {
            var view = obj as ShapeDiagrammaticView;
            if (view != null)
            {
                return view.OnCoerceDimensionStroke((Brush)value);
            }
            return value;
        }

        private static void OnDimensionStrokeChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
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
            this.sectionChangedAction(this.Section);
        }

        /// <summary>
        /// The view's panel rendered into a 200 by 300 picture at 96 dpi.
        /// </summary>
        public override ImageSource ToImage()
        {
            double width = 200;
            double height = 300;
            var target = new RenderTargetBitmap((int)width, (int)height, 96, 96, PixelFormats.Pbgra32);
            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                var brush = new VisualBrush(_panel);
                brush.Stretch = Stretch.Uniform;
                dc.DrawRectangle(brush, null, new Rect(0, 0, width, height));
            }
            target.Render(visual);
            return BitmapFrame.Create(target);
        }

        #region Call helpers of .7

        private static void csx(RowDefinition row, double value) { row.MinHeight = value; }

        private static void csz(ColumnDefinition column, double value) { column.MinWidth = value; }

        private static double cqx(ColumnDefinition column) { return column.ActualWidth; }

        private static double cqy(RowDefinition row) { return row.ActualHeight; }

        private void EGBMHMINDLINNJHFOLJKOCEBHNELKCGPHEMF(double scale) { _zoomViewer.Zoom = scale; }

        private static bool cpd(ShapeDiagrammaticView view, object key) { return view.ChooseDrawer(key); }

        private static object cqq(ShapeSettings section) { return section.SectionType; }

        private static void cqr(ShapeDrawer drawer) { drawer.isInitializing = true; }

        private static void cqs(ShapeDrawer drawer) { drawer.isInitializing = false; }

        private static void cqt(ShapeDrawer drawer) { drawer.InvalidateShape(); }

        private static void cqw(ShapeDrawer drawer) { drawer.EditDimensionZoom(); }

        private static void csy(ShapeDrawer drawer, double zoom) { drawer.Zoom = zoom; }

        private static void cpe(ShapeDrawer drawer, ShapeSettings section) { drawer.Section = section; }

        private static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(ShapeDrawer drawer, CalculationGroup calcGroup) { drawer.CalcGroup = calcGroup; }

        private static double AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(double a, double b) { return Math.Min(a, b); }

        private static void cot(ShapeDrawer drawer, RodsData rods) { drawer.Rods = rods; }

        private static double crd(ZoomViewer zoomViewer) { return zoomViewer.ActualWidth; }

        private static double cre(ZoomViewer zoomViewer) { return zoomViewer.ActualHeight; }

        private static double cqv(ZoomViewer zoomViewer) { return zoomViewer.Scale; }

        private static void cta(ZoomViewer zoomViewer, double value) { zoomViewer.LargeChange = value; }

        private static void ctb(ZoomViewer zoomViewer, double value) { zoomViewer.SmallChange = value; }

        private static void ctc(ZoomViewer zoomViewer, double value) { zoomViewer.Minimum = value; }

        private static double cqz(ShapeSettings section) { return section.Height; }

        private static double cra(ShapeSettings section) { return section.TopFlangeWidth; }

        private static double crb(ShapeSettings section) { return section.TopFlangeHeight; }

        private static double crc(ShapeSettings section) { return section.BottomFlangeWidth; }

        private static BindingExpression cpf(DependencyObject target, DependencyProperty property) { return BindingOperations.GetBindingExpression(target, property); }

        private static void cqu(BindingExpression expression) { expression.UpdateTarget(); }

        private static object crf(LayerChangedEventArgs e) { return e.Reason.ToString(); }

        private static bool cpg(string a, string b) { return a == b; }

        private void PLPPDAIPDCJJMDEBMIGLLMFMDDDNEEGOIJIA(ILookup<string, Geometry> geometries) { outlineLayer.Geometries = geometries; }

        private void KJKMFOFEENIMJPJNICINNMOEABHPJALGKEMG(ILookup<string, Geometry> geometries) { shearLayer.Geometries = geometries; }

        private void JLIGGGJCLLNEJAKCOIAMLKBKNKOILDAEKNFF(ILookup<string, Pen> pens) { reinforcementLayer.RodPens = pens; }

        private void OCGLNEOPDHIGMOACGOJNDGAINGJLFBPLENOK(ILookup<string, Geometry> geometries) { reinforcementLayer.Geometries = geometries; }

        private void JILPLJJDNCIIDAEMLLGEHJHOOMLAPILNCAJM(ILookup<string, LabelDescription> labels) { reinforcementLayer.Labels = labels; }

        private void OOAFPOIIKDGEBNFEMNIJCHGJFLLKMLPLLOFB(ILookup<string, Geometry> geometries) { dimensionLayer.Geometries = geometries; }

        private void GDKJHNMFLKEMPHEMDLPDKKNPEAKNAPMIHBOF(ILookup<string, LabelDescription> labels) { dimensionLayer.Labels = labels; }

        private static void coh(DependencyObject target, DependencyPropertyKey key, object value) { target.SetValue(key, value); }

        private static string crg(LayerDrawingEventArgs e) { return e.DrawingName; }

        private static void cph(ShapeDiagrammaticView view, LayerDrawingEventArgs e) { view.OnClick(e.Source, e.DrawingName); }

        private static bool coi(RoutedCommand command, object parameter, IInputElement target) { return command.CanExecute(parameter, target); }

        private static void coj(RoutedCommand command, object parameter, IInputElement target) { command.Execute(parameter, target); }

        private static bool cpi(ICommand command, object parameter) { return command.CanExecute(parameter); }

        private static void cpj(ICommand command, object parameter) { command.Execute(parameter); }

        #endregion
    }
}
