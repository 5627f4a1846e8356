/*
 * Draws a load diagram for a straight member: a vertical gray line from y = 0 to y = GeomLength,
 * with support labels at both ends, plus arrows, segments and labels for the axial force N, the
 * distributed load Q, the point load P and the end moments Mc and Ma. Changing any of the six
 * dependency properties calls Refresh. Refresh clears the previous segments and static elements,
 * redraws every part in a fixed order, then drops the legend and fits the view. Load magnitudes
 * are placed on the x axis through ConvertPoint, and positions along the member are on the y axis.
 * The direction field chooses which label texts are used.
 */
using System;
using System.Collections.Generic;
using BraveRex.Controls;
using BraveRex.Controls.Viewers;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using EC2.Chart.Graph;
using EC2.Chart.Elements;
using EC2.Converters;
using Microsoft.Win32;
using EC2.Math;
using EC2.Utils.Extensions;
using BraveRex.Common;
using BraveRex.Converters;

namespace EC2.Chart.Base
{
    /// <summary>
    /// The direction field is never assigned here, so unless a subclass sets it, it stays Y, the
    /// enum's zero value.
    /// </summary>
    public abstract class ChartPlotterForLoad : ChartPlotterBase
    {
        protected enum Direction
        {
            Y,
            Z
        }

        //Elements
        protected Direction direction;

        /// <summary>
        /// Created once in the constructor and reused by every Draw method; Refresh empties its
        /// Elements rather than replacing it.
        /// </summary>
        protected StaticGraph staticGraph;

        //Dependency Properies 
        #region Dependency Properties

        public static readonly DependencyProperty GeomLengthProperty = DependencyProperty.
            Register("GeomLength", typeof(double), typeof(ChartPlotterForLoad),
            new PropertyMetadata(5.0, new PropertyChangedCallback(PlotDataChanged)));
        /// <summary>
        /// Sets the member's y extent and scales the N segment and the moment label offsets, so
        /// changing it moves most of the drawing.
        /// </summary>
        public double GeomLength
        {
            get { return (double)base.GetValue(GeomLengthProperty); }
            set { base.SetValue(GeomLengthProperty, value); }
        }

        public static readonly DependencyProperty QProperty = DependencyProperty.
            Register("Q", typeof(double), typeof(ChartPlotterForLoad),
            new PropertyMetadata(4.0, new PropertyChangedCallback(PlotDataChanged)));
        public double Q
        {
            get { return (double)base.GetValue(QProperty); }
            set { base.SetValue(QProperty, value); }
        }

        public static readonly DependencyProperty PProperty = DependencyProperty.
            Register("P", typeof(double), typeof(ChartPlotterForLoad),
            new PropertyMetadata(3.0, new PropertyChangedCallback(PlotDataChanged)));
        public double P
        {
            get { return (double)base.GetValue(PProperty); }
            set { base.SetValue(PProperty, value); }
        }

        public static readonly DependencyProperty McProperty = DependencyProperty.
            Register("Mc", typeof(double), typeof(ChartPlotterForLoad),
            new PropertyMetadata(3.0, new PropertyChangedCallback(PlotDataChanged)));
        public double Mc
        {
            get { return (double)base.GetValue(McProperty); }
            set { base.SetValue(McProperty, value); }
        }

        public static readonly DependencyProperty MaProperty = DependencyProperty.
            Register("Ma", typeof(double), typeof(ChartPlotterForLoad),
            new PropertyMetadata(3.0, new PropertyChangedCallback(PlotDataChanged)));
        public double Ma
        {
            get { return (double)base.GetValue(MaProperty); }
            set { base.SetValue(MaProperty, value); }
        }

        public static readonly DependencyProperty OffsetProperty = DependencyProperty.
            Register("Offset", typeof(double), typeof(ChartPlotterForLoad),
            new PropertyMetadata(2.0, new PropertyChangedCallback(PlotDataChanged)));
        public double Offset
        {
            get { return (double)base.GetValue(OffsetProperty); }
            set { base.SetValue(OffsetProperty, value); }
        }

        //Colors
        private static readonly SolidColorBrush blueBrush = Brushes.Blue;

        private static readonly SolidColorBrush grayBrush = Brushes.DarkGray;
        #endregion

        #region Events
        /// <summary>
        /// Registered as the change callback for all six properties. Any object that is not a
        /// ChartPlotterForLoad is ignored, because the as cast gives null.
        /// </summary>
        static protected void PlotDataChanged(DependencyObject element,
            DependencyPropertyChangedEventArgs e)
        {
            ChartPlotterForLoad chart = element as ChartPlotterForLoad;

            if (chart != null)
                chart.Refresh();
        }
        #endregion

        /// <summary>
        /// The static graph is added to the base class plotter only here, so repeated refreshes
        /// reuse the same graph instead of stacking new ones.
        /// </summary>
        protected ChartPlotterForLoad()
        {
            staticGraph = plotter.AddStaticGraph();
        }

        #region Methods
        override public void Refresh()
        {
            // While DoRefresh is false, property changes leave the current drawing untouched.
            if (DoRefresh == false) return;

            // Clearing both the segments and the static graph first keeps repeated refreshes
            // from stacking duplicate lines, arrows and labels.
            plotter.Children.RemoveItems(typeof(Segment));
            staticGraph.Elements.Clear();

            DrawSupport();
            DrawNForce();
            DrawQForce();
            DrawPForce();
            DrawMForce();

            // The legend is removed and the view is fitted only after all parts are added, so the
            // fit takes in every segment just drawn.
            plotter.Legend.Remove();
            plotter.FitToView();
        }

        protected void DrawSupport()
        {
            // The support line is at x = 0 and does not go through ConvertPoint, so it is not
            // affected by the unit scaling applied to loads.
            plotter.AddSegment(new Point(0, 0), new Point(0, GeomLength), grayBrush, 2);

            staticGraph.AddTextElement(Resource1.PlainLang.Res.supportLeft, 0, 0,
                5, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Top);
            staticGraph.AddTextElement(Resource1.PlainLang.Res.supportRigh, 0, GeomLength,
                5, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Bottom);
        }

        protected void DrawNForce()
        {
            // N is drawn at the top end and extends 20% beyond it. Example: GeomLength 5 gives a
            // segment from y 5 to 6, with the label at y 6.
            staticGraph.Elements.Add(new ArrowElement()
            {
                Angle = 90,
                Position = new Point(0, GeomLength),
                VerticalAlignmentToPosition = VerticalAlignment.Top
            });

            plotter.AddSegment(new Point(0, GeomLength), new Point(0, GeomLength + 0.2 * GeomLength),
                blueBrush, 2);

            staticGraph.AddTextElement(Resource1.PlainLang.Res.force_N, 0, GeomLength + 0.2 * GeomLength,
                2, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Top);
        }

        protected void DrawQForce()
        {
            // Only an exact zero skips Q, whereas DrawPForce uses a tolerance, so a tiny nonzero Q
            // still draws its full set of ticks.
            if (Q == 0) return;

            // The load line runs parallel to the member at x = -Q in converted units.
            plotter.AddSegment(ConvertPoint(-Q, 0), ConvertPoint(-Q, GeomLength),
                blueBrush, 2);

            // Tick spacing divides the length into whole segments. Example: GeomLength 5.5 gives
            // Floor 5 and step 1.1, so ticks fall at 0, 1.1 … 5.5. A length below 1 uses a single
            // segment, so ticks fall at both ends.
            double count = System.Math.Max(1, System.Math.Floor(GeomLength));
            double step = GeomLength / count;

            int i = 0;
            // The bound includes count, so there are count + 1 ticks. Example: count 5 draws ticks
            // at i = 0 through 5, each a line from the load line to the member with an arrow
            // pointing at x = 0.
            while (i <= count)
            {
                plotter.AddSegment(ConvertPoint(-Q, i * step), ConvertPoint(0, i * step),
                    blueBrush, 2);

                staticGraph.Elements.Add(new ArrowElement()
                {
                    Angle = 0,
                    Position = new Point(0, i * step),
                    HorizontalAlignmentToPosition = HorizontalAlignment.Left
                });

                i++;
            }

            // Direction.Z selects force_Qy and Direction.Y selects force_Qz as the subscript text.
            string qName = direction == Direction.Z ? Resource1.PlainLang.Res.force_Qy : Resource1.PlainLang.Res.force_Qz;

            staticGraph.AddTextElement(Resource1.PlainLang.Res.force_Q, qName, ConvertPoint(-Q, GeomLength),
                3, System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Top);
        }

        protected void DrawPForce()
        {
            string pLow = direction == Direction.Z ? Resource1.PlainLang.Res.force_P2z : Resource1.PlainLang.Res.force_P2y;

            // A magnitude within Calculator.zeroAccuracy of zero draws nothing. Written as a
            // negated comparison, it also returns for NaN, because NaN > x is false.
            if (!(System.Math.Abs(P) > Calculator.zeroAccuracy)) return;

            // A thicker line (4) from the member out to x = -P at height Offset, which defaults to
            // 2.
            plotter.AddSegment(ConvertPoint(0, Offset), ConvertPoint(-P, Offset),
                blueBrush, 4);

            // The sign of P sets the arrow angle (180 for negative, 0 otherwise) and whether the
            // label sits to the right or to the left of the line's end.
            if (P < 0)
            {
                staticGraph.Elements.Add(new ArrowElement()
                {
                    Angle = 180,
                    Position = this.ConvertPoint(0, Offset),
                    HorizontalAlignmentToPosition = HorizontalAlignment.Right
                });

                staticGraph.AddTextElement(Resource1.PlainLang.Res.force_P, pLow, ConvertPoint(-P, Offset),
                    3, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Top);
            }
            else
            {
                staticGraph.Elements.Add(new ArrowElement()
                {
                    Angle = 0,
                    Position = ConvertPoint(0, Offset),
                    HorizontalAlignmentToPosition = HorizontalAlignment.Left
                });

                staticGraph.AddTextElement(Resource1.PlainLang.Res.force_P, pLow, ConvertPoint(-P, Offset),
                   3, System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Top);
            }
        }

        protected void DrawMForce()
        {
            // Direction.Z labels moments with force_Mz and Direction.Y with force_Mx. The first
            // text argument is force_Mx in both cases.
            String mz = direction == Direction.Z ? Resource1.PlainLang.Res.force_Mz : Resource1.PlainLang.Res.force_Mx;

            // Mc is an arc drawn clockwise at the top end, with its label just above at 1.05 ×
            // GeomLength; for GeomLength 5 the label is at y 5.25.
            if (Mc != 0)
            {
                staticGraph.Elements.Add(new ArcWithArrowElement(73, System.Windows.Media.SweepDirection.Clockwise)
                {
                    Position = new Point(0, GeomLength),
                    VerticalAlignmentToPosition = VerticalAlignment.Top
                });
                staticGraph.AddTextElement(Resource1.PlainLang.Res.force_Mx, mz + Resource1.PlainLang.Res.force_McIndex, new Point(0, 1.05 * GeomLength), 21,
                    System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Top);
            }

            // Ma is drawn counterclockwise at the bottom end, with its label just below at -0.055
            // × GeomLength; for GeomLength 5 the label is at y -0.275.
            if (Ma == 0) return;

            staticGraph.Elements.Add(new ArcWithArrowElement(-73, System.Windows.Media.SweepDirection.Counterclockwise)
            {
                Position = new Point(0, 0),
                VerticalAlignmentToPosition = VerticalAlignment.Bottom
            });
            staticGraph.AddTextElement(Resource1.PlainLang.Res.force_Mx, mz + Resource1.PlainLang.Res.force_MaIndex, new Point(0, -0.055 * GeomLength),
                21, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Bottom);
        }

        /// <summary>
        /// Only x, the load magnitude, is scaled through Units.ValueToKilo, and y stays a position
        /// along the member. That is why mixing converted and unconverted points is safe only on
        /// the x = 0 line.
        /// </summary>
        protected Point ConvertPoint(double x, double y)
        {
            return new Point(Units.ValueToKilo(x), y);
        }

        /// <summary>
        /// Delegates to the coordinate overload, so both forms apply the same x-only scaling.
        /// </summary>
        protected Point ConvertPoint(Point pnt)
        {
            return ConvertPoint(pnt.X, pnt.Y);
        }
        #endregion

    }
}
