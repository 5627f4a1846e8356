/*
 * Draws a multispan beam's force diagram in a Dynamic Data Display plotter: two filled envelope
 * curves, optional extra line diagrams, support symbols, and value labels ("flags") with frame
 * markers. Dependency property changes go through PlotDataChanged, which swaps the graphs' data
 * sources and then calls RefreshIfYouNeed; Refresh redraws supports and flags and refits the view.
 * Cursor readout, flags and support-face values all come from linear interpolation over the
 * envelope point lists. The virtual XYMapping and VerticalAxisConverter hooks are applied to every
 * data source and label text, so a subclass changes units and label values in one place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using EC2.Chart.Graph;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using System.Windows;
using EC2.Chart.Elements;
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Data.MultispanBeam;
using System.Collections.ObjectModel;

using EC2.Data.MultispanBeam.Database;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using EC2.Chart.Markers;
using EC2.Utils;
using EC2.Utils.Extensions;
using BraveRex.Converters;

namespace EC2.Chart.Base
{
    public abstract class ChartPlotterForMultispanBeam : ChartPlotterBase
    {
        protected static readonly Color PositiveColor;
        protected static readonly Color NegativeColor;
        protected static readonly Color SelectedColor;

        #region Pen & Brush

        protected static readonly Pen PlotPenPositive;
        protected static readonly Pen PlotPenNegative;
        protected static readonly Pen PlotPenSelected;

        protected static readonly Brush PlotBrushPositive;
        protected static readonly Brush PlotBrushNegative;
        protected static readonly Brush PlotBrushSelected;

        #endregion Pen & Brush

        /// <summary>
        /// Composite format for the cursor readout when both envelopes cover x: x, then the
        /// positive value, then the negative value.
        /// </summary>
        protected readonly string StringFormatForMouseTrackTextMappingFuncOne;
        /// <summary>
        /// Composite format for the cursor readout when only one envelope covers x.
        /// </summary>
        protected readonly string StringFormatForMouseTrackTextMappingFuncTwo;

        #region Dependency properties

        public static readonly DependencyProperty DiagramPositiveProperty;
        public static readonly DependencyProperty DiagramNegativeProperty;
        public static readonly DependencyProperty DiagramsProperty;
        public static readonly DependencyProperty SupportsProperty;
        public static readonly DependencyProperty ShowFlagsOverSupportsProperty;

        /// <summary>
        /// Upper envelope; a new list is wrapped in a fresh data source for flgDiagramPositive, and
        /// its points are also scanned for extremum flags.
        /// </summary>
        public IList<Point> DiagramPositive
        {
            get { return (IList<Point>)GetValue(DiagramPositiveProperty); }
            set { SetValue(DiagramPositiveProperty, value); }
        }

        public IList<Point> DiagramNegative
        {
            get { return (IList<Point>)GetValue(DiagramNegativeProperty); }
            set { SetValue(DiagramNegativeProperty, value); }
        }

        /// <summary>
        /// Extra diagrams drawn as plain line graphs; each inner list's colour is picked by its
        /// index in this list.
        /// </summary>
        public List<List<Point>> Diagrams
        {
            get { return (List<List<Point>>)GetValue(DiagramsProperty); }
            set { SetValue(DiagramsProperty, value); }
        }

        /// <summary>
        /// Supports in beam order. The first support's axial X is the origin for all support
        /// symbols, and its width sets the shift for support-face flags.
        /// </summary>
        public IList<SupportRow> Supports
        {
            get { return (IList<SupportRow>)GetValue(SupportsProperty); }
            set { SetValue(SupportsProperty, value); }
        }

        /// <summary>
        /// Only takes effect when both envelopes and at least one support are set.
        /// </summary>
        public bool ShowFlagsOverSupports
        {
            get { return (bool)GetValue(ShowFlagsOverSupportsProperty); }
            set { SetValue(ShowFlagsOverSupportsProperty, value); }
        }

        #endregion Dependency properties

        protected StaticGraph sgSectors;
        protected StaticGraph sgSelected;

        protected FilledLineGraph flgDiagramPositive;
        protected FilledLineGraph flgDiagramNegative;

        protected StaticGraph sgSupports;

        protected StaticGraph sgLeters;

        protected CursorCoordinateGraph ccgMouseTrack;
        protected MarkerPointsGraph mpgMarkers;
        protected MarkerPointsGraph mpgFlagMarkersBlack;
        protected MarkerPointsGraph mpgFlagMarkersGray;

        /// <summary>
        /// Builds the cursor text for horizontal position x and, as a side effect, places highlight
        /// markers on the envelopes through ods. An envelope contributes only if it has at least
        /// two points and x lies within its first-to-last X range. The positive point is added
        /// first, so with two points the text shows positive then negative. The "#.####" format
        /// turns an exact zero into an empty string.
        /// </summary>
        protected string MouseTrackTextMappingFunc(double x)
        {
            ods.Clear();

            Point? negativePoint = null;
            Point? positivePoint = null;

            if (DiagramNegative != null && DiagramNegative.Count > 1
                && DiagramNegative.First().X <= x && DiagramNegative.Last().X >= x)
                negativePoint = new Point(x, ApproximateFunctionValue(DiagramNegative, x));

            if (DiagramPositive != null && DiagramPositive.Count > 1
                && DiagramPositive.First().X <= x && DiagramPositive.Last().X >= x)
                positivePoint = new Point(x, ApproximateFunctionValue(DiagramPositive, x));

            // Batching the adds under SuspendUpdate lets the marker graph redraw once instead of
            // once per point.
            ods.SuspendUpdate();
            if (positivePoint.HasValue)
                ods.Collection.Add(positivePoint.Value);
            if (negativePoint.HasValue)
                ods.Collection.Add(negativePoint.Value);
            ods.ResumeUpdate();

            switch (ods.Collection.Count)
            {
                case 2:
                    // The points in ods are raw, so XYMapping is applied here by hand, as the
                    // source's own mapping only affects drawing.
                    return string.Format(StringFormatForMouseTrackTextMappingFuncOne,
                                x.ToString("#.####"),
                                VerticalAxisConverter(XYMapping(ods.Collection[0]).Y).ToString("#.####"),
                                VerticalAxisConverter(XYMapping(ods.Collection[1]).Y).ToString("#.####"));
                case 1:
                    return string.Format(StringFormatForMouseTrackTextMappingFuncTwo,
                                x.ToString("#.####"), VerticalAxisConverter(XYMapping(ods.Collection[0]).Y).ToString("#.####"));
                default:
                    return $"x = {x}";
            }
        }

        /// <summary>
        /// Cursor-highlight points drawn by mpgMarkers; cleared and refilled on every mouse-track
        /// call.
        /// </summary>
        private ObservableDataSource<Point> ods;
        /// <summary>
        /// Points for black flags (curve ends and interior extrema), drawn by mpgFlagMarkersBlack.
        /// </summary>
        private ObservableDataSource<Point> ods2;
        /// <summary>
        /// Points for gray flags at support faces, drawn by mpgFlagMarkersGray.
        /// </summary>
        private ObservableDataSource<Point> ods3;


        /// <summary>
        /// Builds the layers bottom to top: zones, filled envelopes, supports, flag labels,
        /// selection, then the markers. Charts drawn for a screenshot get no mouse readout.
        /// </summary>
        protected ChartPlotterForMultispanBeam(bool forScreenshot)
        {
            StringFormatForMouseTrackTextMappingFuncOne = "x = {0}\n{1}\n{2}";
            StringFormatForMouseTrackTextMappingFuncTwo = "x = {0}\n{1}";

            ods = new ObservableDataSource<Point>();
            ods.SetXYMapping(XYMapping);
            ods2 = new ObservableDataSource<Point>();
            ods2.SetXYMapping(XYMapping);
            ods3 = new ObservableDataSource<Point>();
            ods3.SetXYMapping(XYMapping);

            // Graphs are added in drawing order, so each later layer paints over the earlier ones.
            sgSectors = plotter.AddStaticGraph(false);
            flgDiagramPositive = plotter.AddLineGraph(new ObservableDataSource<Point>(), PlotPenPositive, PlotBrushPositive, null);
            flgDiagramNegative = plotter.AddLineGraph(new ObservableDataSource<Point>(), PlotPenNegative, PlotBrushNegative, null);
            sgSupports = plotter.AddStaticGraph();
            sgLeters = plotter.AddStaticGraph();
            sgSelected = plotter.AddStaticGraph(false);

            mpgMarkers = plotter.AddMarkerPointsGraph(ods);
            mpgMarkers.Marker = new FramePointMarker { Size = 8, Pen = PlotPenSelected };
            mpgFlagMarkersBlack = plotter.AddMarkerPointsGraph(ods2);
            mpgFlagMarkersBlack.Marker = new FramePointMarker { Size = 6, Pen = new Pen(Brushes.Black, 1d) };
            mpgFlagMarkersGray = plotter.AddMarkerPointsGraph(ods3);
            mpgFlagMarkersGray.Marker = new FramePointMarker { Size = 6, Pen = new Pen(Brushes.Gray, 1d) };

            // Without ccgMouseTrack, MouseTrackTextMappingFunc is never called, so ods stays empty
            // and no cursor markers appear.
            if (!forScreenshot)
            {
                ccgMouseTrack = plotter.AddCursorCoordinateGraph();
                ccgMouseTrack.XTextMapping = MouseTrackTextMappingFunc;
            }
        }

        #region Static Constructor

        /// <summary>
        /// Builds the shared pens and brushes before the dependency properties are registered.
        /// Every property uses PlotDataChanged as its change callback.
        /// </summary>
        static ChartPlotterForMultispanBeam()
        {
            PositiveColor = (Color)ColorConverter.ConvertFromString("#FF0000FF");
            NegativeColor = (Color)ColorConverter.ConvertFromString("#FFFF0000");
            SelectedColor = (Color)ColorConverter.ConvertFromString("#FFFFA500");

            var penPositive = new Pen(new SolidColorBrush(PositiveColor), 1d);
            penPositive.DashStyle = DashStyles.Solid;
            PlotPenPositive = penPositive;

            var penNegative = new Pen(new SolidColorBrush(NegativeColor), 1d);
            penNegative.DashStyle = DashStyles.Solid;
            PlotPenNegative = penNegative;

            var penSelected = new Pen(new SolidColorBrush(SelectedColor), 1.4);
            penSelected.DashStyle = DashStyles.Dot;
            PlotPenSelected = penSelected;

            var brushPositive = new SolidColorBrush(PositiveColor);
            brushPositive.Opacity = 0.65;
            PlotBrushPositive = brushPositive;

            var brushNegative = new SolidColorBrush(NegativeColor);
            brushNegative.Opacity = 0.65;
            PlotBrushNegative = brushNegative;

            var brushSelected = new SolidColorBrush(SelectedColor);
            brushSelected.Opacity = 0.75;
            PlotBrushSelected = brushSelected;

            DiagramPositiveProperty = DependencyProperty.Register(nameof(DiagramPositive), typeof(IList<Point>), typeof(ChartPlotterForMultispanBeam),
                new PropertyMetadata(null, PlotDataChanged));
            DiagramNegativeProperty = DependencyProperty.Register(nameof(DiagramNegative), typeof(IList<Point>), typeof(ChartPlotterForMultispanBeam),
                new PropertyMetadata(null, PlotDataChanged));
            DiagramsProperty = DependencyProperty.Register(nameof(Diagrams), typeof(List<List<Point>>), typeof(ChartPlotterForMultispanBeam),
                new PropertyMetadata(null, PlotDataChanged));
            SupportsProperty = DependencyProperty.Register(nameof(Supports), typeof(IList<SupportRow>), typeof(ChartPlotterForMultispanBeam),
                new PropertyMetadata(null, PlotDataChanged));
            ShowFlagsOverSupportsProperty = DependencyProperty.Register(nameof(ShowFlagsOverSupports), typeof(bool), typeof(ChartPlotterForMultispanBeam),
                new PropertyMetadata(false, PlotDataChanged));
        }

        /// <summary>
        /// Shared change callback. It handles the two envelopes and Diagrams itself; for Supports
        /// and ShowFlagsOverSupports it only requests a refresh, because supports and flags are
        /// rebuilt in Refresh.
        /// </summary>
        protected static void PlotDataChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var plotter = element as ChartPlotterForMultispanBeam;

            if (e.Property == DiagramPositiveProperty)
            {
                if (e.NewValue != null)
                {
                    // A value that is not an IList<Point> leaves ods null, which clears the graph
                    // just as a null value would.
                    IList<Point> data = e.NewValue as IList<Point>;

                    ObservableDataSource<Point> ods = null;
                    if (data != null)
                    {
                        ods = new ObservableDataSource<Point>(data);
                        ods.SetXYMapping(plotter.XYMapping);
                    }

                    plotter.flgDiagramPositive.DataSource = ods;
                }
                else
                {
                    plotter.flgDiagramPositive.DataSource = null;
                    // Resetting ContentBounds along with the data source keeps the old curve's
                    // extent out of later view fitting.
                    plotter.flgDiagramPositive.ContentBounds = Rect.Empty;
                }
            }
            else if (e.Property == DiagramNegativeProperty)
            {
                if (e.NewValue != null)
                {
                    IList<Point> data = e.NewValue as IList<Point>;

                    ObservableDataSource<Point> ods = null;
                    if (data != null)
                    {
                        ods = new ObservableDataSource<Point>(data);

                        ods.SetXYMapping(plotter.XYMapping);
                    }

                    plotter.flgDiagramNegative.DataSource = ods;
                }
                else
                {
                    plotter.flgDiagramNegative.DataSource = null;
                    plotter.flgDiagramNegative.ContentBounds = Rect.Empty;
                }
            }
            else if (e.Property == DiagramsProperty)
            {
                // All LineGraph children are removed before the new set is added, so repeated
                // assignments do not pile up graphs.
                plotter.plotter.Children.RemoveAll(typeof(LineGraph));
                if (e.NewValue != null)
                {
                    ObservableDataSource<Point> parameterized = null;
                    for (int i = 0; i < plotter.Diagrams.Count; i++)
                    {
                        // Null entries are skipped but still use up their index. For example, with
                        // [a, null, c], c gets the colour for index 2, not index 1.
                        if (plotter.Diagrams[i] != null)
                        {
                            parameterized = new ObservableDataSource<Point>(plotter.Diagrams[i]);
                            parameterized.SetXYMapping(plotter.XYMapping);

                            plotter.plotter.AddLineGraph(parameterized, ColorGenerator.GetColor(i));
                        }
                    }
                }
            }

            plotter.RefreshIfYouNeed();
        }
        #endregion Static Constructor


        #region Refresh
        /// <summary>
        /// Supports and flags are drawn from the current property values each time. The legend is
        /// removed before FitToView fits the view to the content.
        /// </summary>
        public override void Refresh()
        {
            RenderSupports();
            RenderFlags();

            plotter.Legend.Remove(); //обновление легенды

            plotter.FitToView();
        }
        #endregion Refresh

        #region RenderSupports
        protected void RenderSupports()
        {
            sgSupports.Elements.Clear();

            if (Supports != null && Supports.Count > 0)
            {
                using (var supportsEnumerator = Supports.GetEnumerator())
                {
                    SupportElement supportElement;
                    while(supportsEnumerator.MoveNext())
                    {
                        var support = supportsEnumerator.Current;
                        supportElement = new SupportElement();

                        // Subtracting the first support's axial X puts the first support at x = 0.
                        // For example, axial X values 2, 6 and 10 become 0, 4 and 8.
                        supportElement.Position = support.AxialPoint - new Vector(Supports[0].AxialPoint.X, 0);

                        supportElement.SupportType = support.Type;
                        supportElement.HorizontalAlignmentToPosition = HorizontalAlignment.Center;

                        supportElement.VerticalAlignmentToPosition = VerticalAlignment.Bottom;

                        sgSupports.Elements.Add(supportElement);
                    }
                }
                    
            }
        }
        #endregion RenderSupports

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RenderFlags()
        {
            sgLeters.Elements.Clear();

            ods2.SuspendUpdate();
            ods2.Clear();
            ods3.SuspendUpdate();
            ods3.Clear();

            // Clearing the bounds before adding labels keeps the earlier labels' extent out of the
            // next fit.
            sgLeters.ContentBounds = Rect.Empty;

            if (DiagramNegative != null)
                RenderFlags(DiagramNegative, false);
            if (DiagramPositive != null)
                RenderFlags(DiagramPositive, true);

            if (DiagramNegative != null && DiagramPositive != null && ShowFlagsOverSupports
                && Supports != null && Supports.Count > 0)
            {
                // Every face x is moved left by half the first support's width. For example, with
                // width 0.4 and a left face at 5.0, the flags go at 4.8.
                var shift = Supports[0].Width/2;

                for (var i = 0; i < Supports.Count; i++)
                {
                    // Cantilever supports get no face flags.
                    if (Supports[i].Type == SupportType.Cantilever)
                        continue;

                    // The first support gets no left-face flags.
                    if (i != 0)
                    {
                        var x = Supports[i].LeftPoint.X - shift;

                        var y1 = ApproximateFunctionValue(DiagramPositive, x);
                        AddFlag(new Point(x, y1), true, Brushes.Gray);

                        var y2 = ApproximateFunctionValue(DiagramNegative, x);
                        AddFlag(new Point(x, y2), false, Brushes.Gray);
                    }

                    // The last support gets no right-face flags.
                    if (i == Supports.Count - 1)
                        continue;

                    var xRight = Supports[i].RightPoint.X - shift;

                    var y3 = ApproximateFunctionValue(DiagramPositive, xRight);
                    AddFlag(new Point(xRight, y3), true, Brushes.Gray);

                    var y4 = ApproximateFunctionValue(DiagramNegative, xRight);
                    AddFlag(new Point(xRight, y4), false, Brushes.Gray);
                }
            }

            ods2.ResumeUpdate();
            ods3.ResumeUpdate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RenderFlags(IList<Point> source, bool isPositive)
        {
            if (source.Count > 1)
            {
                AddFlag(source.First(), false, Brushes.Black);
                AddFlag(source.Last(), false, Brushes.Black);
                
                double firstPon = 0;
                double lastPon = 0;
                double firstEx = 0;
                double lastEx = 0;


                for (var i = 2; i < source.Count - 2; i++)
                {

                    var previous1 = source[i - 1];
                    var current = source[i];
                    Point next1 = source[i + 1];

                    var beforeValue = (previous1.Y - current.Y);
                    var nextValue = (next1.Y - current.Y);


                    // A non-zero step in from the left starts a candidate. Its x and y are
                    // recorded, along with the sign of the approach in lastEx.
                    if (nextValue * beforeValue >= 0 && beforeValue != 0)
                    {
                        firstPon = current.X;
                        firstEx = current.Y;
                        lastEx = beforeValue;


                    }

                    // A non-zero step out to the right ends the candidate. A flag goes at the
                    // midpoint of the flat run only if the value is unchanged and the exit goes
                    // the same way as the entry. For Y values 1,3,3,1, the entry difference is -2
                    // and the exit is -2, so the product is 4 and a flag is placed. For 1,3,3,5
                    // the exit is +2, so the product is -4 and no flag is placed. A single peak
                    // 1,3,1 starts and ends on the same point.
                    if (nextValue * beforeValue >= 0 && nextValue != 0)
                    {
                        lastPon = current.X;


                        if ((firstEx == (current.Y)) && (lastEx * nextValue > 0) )
                        {
                            double x = (firstPon + lastPon) / 2, y = firstEx;
                            AddFlag(new Point(x, y), isPositive, Brushes.Black);
                        }

                    }

                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void AddFlag(Point point, bool IsPositive, SolidColorBrush brush)
        {
            if (this is ChartPlotterForMultispanBeamBendingMoment)
                IsPositive = !IsPositive;

            var viewPoint = XYMapping(point);

            // Points whose mapped value is within 0.01 of zero get neither a label nor a marker.
            if (System.Math.Abs(viewPoint.Y) < 0.01)
                return;

            var verticalAlignment = VerticalAlignment.Center;
            // Labels above the axis hang from their top edge and labels below sit on their bottom
            // edge, so the text stays on the curve's side of the point.
            if (viewPoint.Y > 0)
                verticalAlignment = VerticalAlignment.Top;
            else if (viewPoint.Y != 0)
                verticalAlignment = VerticalAlignment.Bottom;
            else
                verticalAlignment = IsPositive ? VerticalAlignment.Top : VerticalAlignment.Bottom;

            sgLeters.AddTextElement(VerticalAxisConverter(viewPoint.Y).ToString("#.####"), null, viewPoint, brush, 2, HorizontalAlignment.Center, verticalAlignment);

            // The brush is compared by reference, so only the shared Brushes.Black instance routes
            // to the black marker set; any other brush goes to the gray set.
            if (brush == Brushes.Black)
                ods2.Collection.Add(point);
            else
                ods3.Collection.Add(point);
        }



        #region Help Methods

        #region Cross points for linear approximation

        /// <summary>
        /// Методом обычной линейной аппроксимации найти координату Y для точки соответствующей заданной
        /// координате X
        /// </summary>
        /// <param name="x">Координата X для точки Y которой нужно вычислить"/></param>
        /// <returns>Координату Y для точки с заданной координатой X</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected double ApproximateFunctionValue(IList<Point> points, double x)
        {
            double rcy = 0.0d;

            if (points != null && points.Count > 0)
            {
                //найти два узла усилий которые ограничивают заданную координату x
                //обычная линейная интерполяция
                int numberNode;
                for (numberNode = 0; numberNode < points.Count; numberNode++)
                {
                    if (points[numberNode].X > x)
                        break;
                }

                if (numberNode == points.Count && numberNode > 1)
                    numberNode--;

                //кэшировать данные двух близлежащих узлов
                Point A = points[numberNode - 1];

                #region Явная линейная интерполяция на основе двух точек

                //Найти координату между двух узлов
                //в промежутке A - B лежит заданное значение x, для которого
                //надо рассчитать значение y
                rcy = A.Y + (points[numberNode].Y - points[numberNode - 1].Y) / (points[numberNode].X - points[numberNode - 1].X) * (x - points[numberNode - 1].X);

                #endregion Явная линейная интерполяция на основе двух точек
            }

            return rcy;
        }

        #endregion Cross points for linear approximation

        /// <summary>
        /// Maps every data point before drawing: X is unchanged and Y goes through
        /// Units.ValueToKilo. Subclasses can override it to change the plotted values.
        /// </summary>
        protected virtual Point XYMapping(Point point)
        {
            return new Point(point.X, Units.ValueToKilo(point.Y));
        }

        /// <summary>
        /// Converts an already-mapped Y only for label and readout text. The identity here means
        /// the text shows the mapped value as is.
        /// </summary>
        protected virtual double VerticalAxisConverter(double y)
        {
            return y;
        }
        #endregion Help Methods


        #region hotfix


        private void clearOds()
        {
            ods.Clear();
        }
        #endregion hotfix
    }
}
