/*
 * Plots bending-moment charts on a DynamicDataDisplay plotter, with position on the vertical axis
 * and moment on the horizontal axis. Three dependency properties hold point sources for a positive
 * envelope, a negative envelope and the moment diagram, and a fourth holds section data. The
 * constructor creates one line graph per source and a static graph for labels. The shared
 * PlotDataChanged callback rebinds a graph when its source property is replaced, or redraws the
 * section marks through Refresh when the section list changes. Every plotted point passes through
 * ChangeAxis, and the direction field picks which moment pair each section draws.
 */
using System.Windows;
using System.Windows.Media;
using EC2.Chart.Graph;
using EC2.Utils.Extensions;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using EC2.Data;

namespace EC2.Chart.Base
{
    /// <summary>
    /// 曲げモーメントを表示します.
    /// </summary>
    public abstract class ChartPlotterForBendingMoment : ChartPlotterBase
    {
        #region フィールド
        /// <summary>
        /// 包絡曲線(正)です.
        /// </summary>
        private LineGraph _EnvelopeDiagramPositive;

        /// <summary>
        /// 包絡曲線(負)です.
        /// </summary>
        private LineGraph _EnvelopeDiagramNegative;

        /// <summary>
        /// 曲げモーメント図です.
        /// </summary>
        private LineGraph _BendingMomentDiagram;

        /// <summary>
        /// Holds the section name labels; RefreshSection clears and refills it on each redraw, so
        /// labels never accumulate.
        /// </summary>
        private StaticGraph _StaticGraph;

        /// <summary>
        /// Chooses which moment pair RefreshSection draws: Y uses M1 and M2, Z uses M1_z and M2_z.
        /// Left unset it is Y, the enum's zero value.
        /// </summary>
        protected Direction direction;

        /// <summary>
        /// Blue, the same colour as the M1 section segments drawn in RefreshSection.
        /// </summary>
        protected Pen PlotPenPositive;

        /// <summary>
        /// Orange, the same colour as the M2 section segments drawn in RefreshSection.
        /// </summary>
        protected Pen PlotPenNegative;

        /// <summary>
        /// The dotted dark green line keeps the moment diagram distinct from the two solid envelope
        /// lines.
        /// </summary>
        protected Pen PlotPenBendingMoment;

        /// <summary>
        /// All four properties are registered in the static constructor with PlotDataChanged as
        /// their change callback.
        /// </summary>
        public static readonly DependencyProperty EnvelopeDiagramPositiveProperty;

        public static readonly DependencyProperty EnvelopeDiagramNegativeProperty;

        public static readonly DependencyProperty BendingMomentDiagramProperty;

        public static readonly DependencyProperty SectionListProperty;

        #endregion フィールド

        #region プロパティ
        /// <summary>
        /// 包絡曲線(正)を取得または設定します.
        /// </summary>
        public ObservableDataSource<Point> EnvelopeDiagramPositive
        {
            get { return (ObservableDataSource<Point>)GetValue(EnvelopeDiagramPositiveProperty); }
            set { SetValue(EnvelopeDiagramPositiveProperty, value); }
        }

        /// <summary>
        /// 包絡曲線(負)を取得または設定します.
        /// </summary>
        public ObservableDataSource<Point> EnvelopeDiagramNegative
        {
            get { return (ObservableDataSource<Point>)GetValue(EnvelopeDiagramNegativeProperty); }
            set { SetValue(EnvelopeDiagramNegativeProperty, value); }
        }

        /// <summary>
        /// 曲げモーメント図を取得または設定します.
        /// </summary>
        public ObservableDataSource<Point> BendingMomentDiagram
        {
            get { return (ObservableDataSource<Point>)GetValue(BendingMomentDiagramProperty); }
            set { SetValue(BendingMomentDiagramProperty, value); }
        }

        /// <summary>
        /// 断面情報を取得または設定します.
        /// </summary>
        public ColumnReinforcementSectionList SectionList
        {
            get { return (ColumnReinforcementSectionList)GetValue(SectionListProperty); }
            set { SetValue(SectionListProperty, value); }
        }

        #endregion プロパティ

        #region コールバック
        /// <summary>
        /// Shared change callback for all four dependency properties. A replaced point source gets
        /// the ChangeAxis mapping and is then attached to the line graph created in the
        /// constructor, so graphs are reused rather than added again. The new source is used
        /// without a null check, so these properties are expected to be set to non-null sources.
        /// </summary>
        protected static void PlotDataChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            // Callbacks from any element that is not this type are ignored.
            var target = element as ChartPlotterForBendingMoment;

            if (target == null)
            {
                return;
            }

            if (e.Property == EnvelopeDiagramPositiveProperty)
            {
                target.EnvelopeDiagramPositive.SetXYMapping(ChangeAxis);
                target._EnvelopeDiagramPositive.DataSource = target.EnvelopeDiagramPositive;
            }
            if (e.Property == EnvelopeDiagramNegativeProperty)
            {
                target.EnvelopeDiagramNegative.SetXYMapping(ChangeAxis);
                target._EnvelopeDiagramNegative.DataSource = target.EnvelopeDiagramNegative;
            }
            if (e.Property == BendingMomentDiagramProperty)
            {
                target.BendingMomentDiagram.SetXYMapping(ChangeAxis);
                target._BendingMomentDiagram.DataSource = target.BendingMomentDiagram;
            }
            // A new section list only redraws the section marks, and Refresh does nothing while
            // DoRefresh is false.
            if (e.Property == SectionListProperty)
            {
                target.Refresh();
            }

            // This runs after every property change, so the legend stays hidden and the view is
            // refit to the new data each time.
            target.plotter.Legend.Remove();
            target.plotter.FitToView();
        }
        #endregion コールバック

        #region メソッド
        /// <summary>
        /// 柱を更新します.
        /// </summary>
        protected void RefreshSection()
        {
            int i = 0;

            // Existing section segments and labels are cleared before any check on SectionList,
            // so a null list leaves the chart without section marks instead of showing stale ones.
            plotter.Children.RemoveItems(typeof(Segment));
            _StaticGraph.Elements.Clear();

            if (SectionList != null)
            {
                for (; i < SectionList.Items.Count; i++)
                {
                    var section = SectionList.Items[i];

                    // Position and moments are cast to double before mapping, and the position
                    // becomes the vertical coordinate.
                    var pos = (double)section.Position;

                    // For each section, two labels and two segments are added. The labels sit at
                    // the end of each moment, aligned right at M1 and left at M2 so the two names
                    // fall on opposite sides. Each segment runs from zero moment at the section
                    // position out to the moment value. For example, a section at position 3 with
                    // M1_z of 1500 gets a blue segment from ChangeAxis(3, 0) to ChangeAxis(3,
                    // 1500).
                    if (direction == Direction.Z)
                    {
                        _StaticGraph.AddTextElement(
                        section.Name,
                        ChangeAxis(pos, (double)section.M1_z), 10,
                        HorizontalAlignment.Right, VerticalAlignment.Center);

                        _StaticGraph.AddTextElement(
                        section.Name,
                        ChangeAxis(pos, (double)section.M2_z), 10,
                        HorizontalAlignment.Left, VerticalAlignment.Center);

                        plotter.AddSegment(
                        ChangeAxis(pos, 0),
                        ChangeAxis(pos, (double)section.M1_z),
                        System.Windows.Media.Brushes.Blue, 2);

                        plotter.AddSegment(
                        ChangeAxis(pos, 0),
                        ChangeAxis(pos, (double)section.M2_z),
                        System.Windows.Media.Brushes.Orange, 2);
                    }
                    else if (direction == Direction.Y)
                    {
                        _StaticGraph.AddTextElement(
                        section.Name,
                        ChangeAxis(pos, (double)section.M1), 10,
                        HorizontalAlignment.Right, VerticalAlignment.Center);

                        _StaticGraph.AddTextElement(
                        section.Name,
                        ChangeAxis(pos, (double)section.M2), 10,
                        HorizontalAlignment.Left, VerticalAlignment.Center);

                        plotter.AddSegment(
                        ChangeAxis(pos, 0),
                        ChangeAxis(pos, (double)section.M1),
                        System.Windows.Media.Brushes.Blue, 2);

                        plotter.AddSegment(
                        ChangeAxis(pos, 0),
                        ChangeAxis(pos, (double)section.M2),
                        System.Windows.Media.Brushes.Orange, 2);
                    }
                }
            }
        }
        #endregion メソッド/アクション

        #region 再描画
        /// <summary>
        /// グラフを再描画します.
        /// </summary>
        public override void Refresh()
        {
            // DoRefresh comes from the base class; when it is false, neither the section marks nor
            // the view are updated.
            if (DoRefresh)
            {
                RefreshSection();
                plotter.FitToView();
            }
        }
        #endregion 再描画

        #region 他メソッド
        /// <summary>
        /// 座標系を調整します.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        protected static Point ChangeAxis(Point point)
        {
            // Swaps the axes: the input Y, a moment, is scaled with ValueToKilo and becomes the
            // horizontal coordinate, and the input X, a position, becomes the vertical one. So (2,
            // M) is drawn at (ValueToKilo(M), 2).
            return new Point(BraveRex.Converters.Units.ValueToKilo(point.Y), point.X);
        }

        /// <summary>
        /// 座標系を調整します.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        protected static Point ChangeAxis(double x, double y)
        {
            // This overload maps section segment endpoints and labels the same way as the data
            // sources, so the marks line up with the plotted curves.
            return ChangeAxis(new Point(x, y));
        }
        #endregion 他メソッド

        #region コンストラクタ
        /// <summary>
        /// コンストラクタです.
        /// </summary>
        protected ChartPlotterForBendingMoment()
        {
            PlotPenPositive = new Pen(Brushes.Blue, 2.0);
            PlotPenNegative = new Pen(Brushes.Orange, 2.0);
            PlotPenBendingMoment = new Pen(Brushes.DarkGreen, 2.0) { DashStyle = DashStyles.Dot };

            // The graphs are created against the properties' current values, which at construction
            // are the default sources. Later replacements reach them through PlotDataChanged,
            // which sets their DataSource.
            _EnvelopeDiagramPositive = plotter.AddLineGraph(EnvelopeDiagramPositive, PlotPenPositive, (Description)null);
            _EnvelopeDiagramNegative = plotter.AddLineGraph(EnvelopeDiagramNegative, PlotPenNegative, (Description)null);
            _BendingMomentDiagram = plotter.AddLineGraph(BendingMomentDiagram, PlotPenBendingMoment, (Description)null);
            _StaticGraph = plotter.AddStaticGraph();
        }
        #endregion コンストラクタ

        #region 静的コンストラクタ
        /// <summary>
        /// 静的コンストラクタです.
        /// </summary>
        static ChartPlotterForBendingMoment()
        {
            // Each default value is a single ObservableDataSource created here once, so it is
            // shared by every instance that has not assigned its own source.
            EnvelopeDiagramPositiveProperty = DependencyProperty.Register(
            "EnvelopeDiagramPositive", typeof(ObservableDataSource<Point>),
            typeof(ChartPlotterForBendingMoment),
            new PropertyMetadata(new ObservableDataSource<Point>(), PlotDataChanged));

            EnvelopeDiagramNegativeProperty = DependencyProperty.Register(
            "EnvelopeDiagramNegative", typeof(ObservableDataSource<Point>),
            typeof(ChartPlotterForBendingMoment),
            new PropertyMetadata(new ObservableDataSource<Point>(), PlotDataChanged));

            BendingMomentDiagramProperty = DependencyProperty.Register(
            "BendingMomentDiagram", typeof(ObservableDataSource<Point>),
            typeof(ChartPlotterForBendingMoment),
            new PropertyMetadata(new ObservableDataSource<Point>(), PlotDataChanged));

            // SectionList defaults to null, which RefreshSection treats as having no sections to
            // draw.
            SectionListProperty = DependencyProperty.Register(
            "SectionList", typeof(ColumnReinforcementSectionList),
            typeof(ChartPlotterForBendingMoment), new PropertyMetadata(null, PlotDataChanged));
        }
        #endregion 静的コンストラクタ

        #region xorm

        protected enum Direction
        {
            Y,
            Z
        }

        #endregion xorm
    }
}
