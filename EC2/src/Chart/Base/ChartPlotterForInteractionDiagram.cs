/*
 * Draws an interaction diagram for a column section's strength under eccentric compression, with
 * design load points and the selected section's points laid over it. Five dependency properties
 * feed the chart, and one static change callback sends each change to a refresh routine.
 * RefreshDiagrams clears and redraws the diagram lines, and RefreshPoints clears and redraws the
 * point markers. Refresh runs both in that order, and every routine does nothing unless the base
 * class's DoRefresh is true. Derived classes supply the selected section's points and may replace
 * the markers and the line colour.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using EC2.Chart.Markers;
using EC2.Data;
using EC2.Utils;

namespace EC2.Chart.Base
{
    /// <summary>
    /// Базовый класс для графиков прочности сечения колонны на внецентренное сжатие с кривой взаимодействия
    /// </summary>
    public abstract class ChartPlotterForInteractionDiagram : ChartPlotterBase
    {        
        /// <summary>
        /// Diagram holds a single curve, and Diagrams holds several curves that each get a colour
        /// from their array index. All five properties share PlotDataChanged, which only runs when
        /// WPF sees a new property value. Changes inside an existing data source do not reach it.
        /// </summary>
        public static readonly DependencyProperty DiagramProperty = DependencyProperty.Register("Diagram", typeof(ObservableDataSource<Point>), typeof(ChartPlotterForInteractionDiagram), new PropertyMetadata(null, PlotDataChanged));
        public static readonly DependencyProperty DiagramsProperty = DependencyProperty.Register("Diagrams", typeof(ObservableDataSource<Point>[]), typeof(ChartPlotterForInteractionDiagram), new PropertyMetadata(null, PlotDataChanged));
        public static readonly DependencyProperty PointsProperty = DependencyProperty.Register("Points", typeof(ObservableDataSource<Point>), typeof(ChartPlotterForInteractionDiagram), new PropertyMetadata(null, PlotDataChanged));
        /// <summary>
        /// A new SelectedSection only redraws the markers, because its points come from
        /// GetSelectedPoints.
        /// </summary>
        public static readonly DependencyProperty SelectedSectionProperty = DependencyProperty.Register("SelectedSection", typeof(ColumnReinforcementSection), typeof(ChartPlotterForInteractionDiagram), new PropertyMetadata(null, PlotDataChanged));
        /// <summary>
        /// It defaults to false. While it is true, neither the curves nor the points are added, so
        /// the chart is left without series.
        /// </summary>
        public static readonly DependencyProperty IsOverReinforcedProperty = DependencyProperty.Register("IsOverReinforced", typeof(bool), typeof(ChartPlotterForInteractionDiagram), new PropertyMetadata(false, PlotDataChanged));

        /// <summary>
        /// These are kept in fields behind protected properties so that derived classes can swap
        /// the markers or the line colour. A swap only shows after the next refresh.
        /// </summary>
        Microsoft.Research.DynamicDataDisplay.PointMarkers.PointMarker pointMarker;
        Microsoft.Research.DynamicDataDisplay.PointMarkers.PointMarker selectedPointMarker;
        System.Windows.Media.Color diagramLineColor;
        protected Color DiagramLineColor
        {
          get { return diagramLineColor; }
          set { diagramLineColor = value; }
        }

        /// <summary>
        /// Возвращает координаты узловых точек графика
        /// </summary>
        /// <param name="selectedSection">Сечение</param>
        /// <returns>Координаты узловых точек</returns>
        protected abstract IEnumerable<System.Windows.Point> GetSelectedPoints(ColumnReinforcementSection selectedSection);

        /// <summary>
        /// Возвращает или устанавливает данные диаграммы
        /// </summary>
        public ObservableDataSource<System.Windows.Point> Diagram
        {
            get
            {
                return (ObservableDataSource<System.Windows.Point>)GetValue(DiagramProperty);
            }
            set
            {
                SetValue(DiagramProperty, value);
            }
        }

        /// <summary>
        /// Возвращает или устанавливает данные диаграмм (при новой нормативной базе)
        /// </summary>
        public ObservableDataSource<System.Windows.Point>[] Diagrams
        {
            get
            {
                return (ObservableDataSource<System.Windows.Point>[])GetValue(DiagramsProperty);
            }
            set
            {
                SetValue(DiagramsProperty, value);
            }
        }

        /// <summary>
        /// Возвращает или устанавливает данные точек, пересекающих диаграмму 
        /// </summary>
        public ObservableDataSource<System.Windows.Point> Points
        {
            get
            {
                return (ObservableDataSource<System.Windows.Point>)GetValue(PointsProperty);
            }
            set
            {
                SetValue(PointsProperty, value);
            }
        }

        /// <summary>
        /// Возвращает или задает армирование для отображения
        /// </summary>
        public ColumnReinforcementSection SelectedSection
        {
            get
            {
                return (ColumnReinforcementSection)GetValue(SelectedSectionProperty);
            }
            set
            {
                SetValue(SelectedSectionProperty, value);
            }
        }

        /// <summary>
        /// Чрезмерное армирование
        /// </summary>
        public bool IsOverReinforced
        {
            get
            {
                return (bool)GetValue(IsOverReinforcedProperty);
            }
            set
            {
                SetValue(IsOverReinforcedProperty, value);
            }
        }

        protected PointMarker PointMarker
        {
            get { return pointMarker; }
            set { pointMarker = value; }
        }

        protected PointMarker SelectedPointMarker
        {
            get { return selectedPointMarker; }
            set { selectedPointMarker = value; }
        }

        /// <summary>
        /// Load points are drawn as red triangles and the selected section's points as orange
        /// frames; the diagram line is blue.
        /// </summary>
        protected ChartPlotterForInteractionDiagram()
        {
            diagramLineColor = Colors.Blue;
            pointMarker = new TrianglePointMarker { Size = 8, Fill = Brushes.Red, Pen = new Pen(Brushes.Red, 1.0) };
            selectedPointMarker = new FramePointMarker { Size = 10, Pen = new Pen(Brushes.Orange, 2.0) };
        }

        /// <summary>
        /// The callback is static because dependency property metadata requires it, so it casts the
        /// sender back to this type. It ignores any sender of another type.
        /// </summary>
        protected static void PlotDataChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var plotter = element as ChartPlotterForInteractionDiagram;

            if (plotter == null)
                return;

            // A change to a curve property redraws only the lines, and a change to a point
            // property redraws only the markers. IsOverReinforced affects both, so it goes through
            // the full Refresh.
            if (e.Property == DiagramProperty || e.Property == DiagramsProperty)
            {
                plotter.RefreshDiagrams();
            }
            else
            {
                if (e.Property == PointsProperty || e.Property == SelectedSectionProperty)
                {
                    plotter.RefreshPoints();
                }
                else if (e.Property == IsOverReinforcedProperty)
                {
                    plotter.Refresh();
                }
            }
        }

        /// <summary>
        /// Обновление точек на графике
        /// </summary>
        protected void RefreshPoints()
        {
            if (DoRefresh)
            {
                // The marker graphs of the previous call go with the DiagramCannotBeConstructed
                // element, so the points are drawn once; the diagram lines stay.
                plotter.Children.RemoveAll(r => r is MarkerPointsGraph || r is System.Windows.UIElement && (System.Windows.UIElement)r == DiagramCannotBeConstructed);

                // The selected-section markers depend on Points as well. If Points is null, the
                // section's points are not drawn even when a section is set.
                if (!this.IsOverReinforced && this.Points != null)
                {
                    plotter.AddLineGraph(this.Points, null, this.pointMarker, null);

                    // Derived classes may return null, for example when there is no section, and
                    // in that case only the load points are drawn.
                    IEnumerable<System.Windows.Point> selectedPoints = GetSelectedPoints(SelectedSection);
                    if (selectedPoints != null)
                        plotter.AddLineGraph(new ObservableDataSource<System.Windows.Point>(selectedPoints), null, selectedPointMarker, null);
                }
            }
        }

        /// <summary>
        /// Обновление графиков
        /// </summary>
        protected void RefreshDiagrams()
        {
            if (DoRefresh)
            {
                // The diagram lines of the previous call go too; the point markers stay.
                plotter.Children.RemoveAll(r => r is LineGraph || r is System.Windows.UIElement && (System.Windows.UIElement)r == DiagramCannotBeConstructed);

                // Diagram and Diagrams are not exclusive. When both are set, all of their curves
                // are drawn together.
                if (!this.IsOverReinforced)
                {
                    if (this.Diagram != null)
                        plotter.AddLineGraph(this.Diagram, this.DiagramLineColor);

                    if (this.Diagrams != null)
                    {
                        int i = 0;
                        // The colour index is the array position, not a count of the drawn curves.
                        // For Diagrams = {a, null, c}, a gets GetColor(0) and c gets GetColor(2),
                        // so a curve keeps its colour even when an earlier slot is empty.
                        for (; i < this.Diagrams.Length; ++i)
                        {
                            if (this.Diagrams[i] != null)
                            {
                                plotter.AddLineGraph(this.Diagrams[i], EC2.Utils.ColorGenerator.GetColor(i));
                            }
                        }
                    }
                }

                // The plotter's legend is removed on every diagram refresh, so the curves are
                // never labelled in it.
                plotter.Legend.Remove();

                // Fitting runs after the lines are added, so the view takes in the current curves.
                // Because Refresh calls RefreshPoints first, the fit there also covers the markers
                // drawn just before.
                plotter.FitToView();
            }

        }

        /// <summary>
        /// Обновление графиков и точек
        /// </summary>
        public override void Refresh()
        {
            // The points go first and the diagrams last, so the final FitToView inside
            // RefreshDiagrams sees both kinds of series.
            if (DoRefresh)
            {
                RefreshPoints();
                RefreshDiagrams();
            }
        }

        /// <summary>
        /// By default this returns the vertical value unchanged. A derived class can override it to
        /// map vertical values differently.
        /// </summary>
        protected virtual double VerticalAxisConverter(double y)
        {
          return y;
        }
    }
}
