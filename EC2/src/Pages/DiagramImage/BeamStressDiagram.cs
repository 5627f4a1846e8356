/*
 * Draws a beam's bending-moment envelope on a chart, with a labelled upper and lower mark at each
 * reinforcement section. UpdatePlot clears the old markers and then fills the chart data sources
 * through one of two paths. One path reads manual min/max curves, and the other samples the
 * load-case curves across the beam. After that, it reads the filled upper and lower curves back at
 * each section position to place the labels and the vertical segments. PointConveter scales every
 * y value by scaleY before it is plotted.
 */
using BraveRex.Data;
using EC2.Chart.Markers;
using EC2.Data;
using EC2.Math;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;


namespace EC2.Pages.DiagramImage
{
    internal class BeamStressDiagram : MainDiagramImage
    {
        /// <summary>
        /// Sets the sampling step of the load-case path as 1/numberOfPoints in x units, so the
        /// point count grows with beam length.
        /// </summary>
        private int numberOfPoints;
        /// <summary>
        /// Factor that PointConveter applies to every y value.
        /// </summary>
        private double scaleY;

        public override void UpdatePlot(IssueData issueData, LoadCaseType loadCase = LoadCaseType.ULS)
        {
            if (issueData == null)
                return;

            // The data sources are refilled between this call and the Resume call below; the
            // section markers are built only afterwards, because they read the refilled sources 0
            // and 1.
            SuspendClear(SourceAction.SuspendAndClear);

            // Old segments and labels are removed first; without this, each update would stack new
            // markers on top of the previous ones.
            m_ChartPlotter.Children.RemoveItems(typeof(Segment));
            m_ChartPlotter.Children.RemoveItems(typeof(TextMarker));

            var reinfBundle = issueData.Reinforcement;
            // If the envelope type is neither Manual nor LoadCases, no curve is filled, but
            // section markers are still built from whatever the sources hold.
            if (reinfBundle.EnvelopeType == BeamEnvelopeType.Manual)
                UpdateManualPlot(issueData, loadCase);
            else if (reinfBundle.EnvelopeType == BeamEnvelopeType.LoadCases)
                UpdateLSPlot(issueData, loadCase);

            SuspendClear(SourceAction.Resume);

            // The characteristic sections are refreshed before the section list is read, so the
            // loop sees the current set of sections.
            Calculator.UpdateBendingMomentCharacteristicSections(reinfBundle, double.NaN);
            ReinforcementSectionList sectionList = reinfBundle.BendingMoment.SectionList;
            foreach (ReinforcementSection section in sectionList.Items)
            {
                double position = (double)section.Position;
                // Combines the upper-curve and lower-curve values at this position into one range;
                // its Upper and Lower give the ends of the label and segment positions.
                Interval1d minMax = BendingMomentMethods.GetMinMaxFromPlot(sources[0].Collection, position);
                minMax += BendingMomentMethods.GetMinMaxFromPlot(sources[1].Collection, position);
                minMax += 0d;
                // Characteristic sections get no text margin, and all other sections get 3 units.
                double margin = section.IsCharacteristic ? 0d : 3d;

                // Each section gets two labels with the same name: one top-aligned at the upper
                // value and one bottom-aligned at the lower value.
                TextMarker upperMarker = new TextMarker();
                upperMarker.VerticalContentAlignment = VerticalAlignment.Top;
                upperMarker.Text = section.Name;
                upperMarker.TextMargin = new Thickness(margin);
                upperMarker.Position = PointConveter(position, minMax.Upper);
                m_ChartPlotter.Children.Add(upperMarker);

                TextMarker lowerMarker = new TextMarker();
                lowerMarker.VerticalContentAlignment = VerticalAlignment.Bottom;
                lowerMarker.Text = section.Name;
                lowerMarker.TextMargin = new Thickness(margin);
                lowerMarker.Position = PointConveter(position, minMax.Lower);
                m_ChartPlotter.Children.Add(lowerMarker);

                // Both segments start on the zero line at the section position; the blue one runs
                // to the upper value and the orange one to the lower value.
                Segment upperSegment = new Segment();
                upperSegment.StartPoint = PointConveter(position, 0d);
                upperSegment.EndPoint = PointConveter(position, minMax.Upper);
                upperSegment.Stroke = Brushes.Blue;
                upperSegment.StrokeThickness = 2d;
                m_ChartPlotter.Children.Add(upperSegment);

                Segment lowerSegment = new Segment();
                lowerSegment.StartPoint = PointConveter(position, 0d);
                lowerSegment.EndPoint = PointConveter(position, minMax.Lower);
                lowerSegment.Stroke = Brushes.Orange;
                lowerSegment.StrokeThickness = 2d;
                m_ChartPlotter.Children.Add(lowerSegment);
            }

            m_ChartPlotter.LegendVisible = false;
        }
        private void UpdateLSPlot(IssueData issueData, LoadCaseType loadCase)
        {
            var reinfBundle = issueData.Reinforcement;
            BendingMomentData bendingMoment = reinfBundle.BendingMoment;
            // The sampled range runs from 0 to the beam length LengthI.
            Interval1d interval = new Interval1d(0, (double)reinfBundle.LengthI, true);

            double dx = 1d / numberOfPoints;
            double X = 0d;
            double extension = bendingMoment.ShiftMomentCurve ? Calculator.CalculateCurveExtension(issueData.Element.ShapeData, reinfBundle) : 0d;
            // The small tolerance keeps the last sample at the beam end even when repeated
            // floating-point addition of dx lands just above Upper.
            double roundError = interval.Upper + 0.00001;

            List<BeamCurve> beamCurves = new List<BeamCurve>();
            // A missing moment factor counts as 1, which leaves the case values unscaled.
            double beamCoefA = bendingMoment.MomentFactorA != null ? (double)bendingMoment.MomentFactorA : 1d;
            double beamCoefC = bendingMoment.MomentFactorC != null ? (double)bendingMoment.MomentFactorC : 1d;
            foreach (var @case in reinfBundle.BeamCases.Cases.Items)
                if (@case.LoadType == loadCase)
                    beamCurves.Add(new BeamCurve(@case, beamCoefA, beamCoefC));

            // For each matching case, this appends that case's curve values to source 2 and then
            // closes them back along the zero line, from Upper to Lower.
            if (sources[2] != null)
            {
                foreach (var @case in reinfBundle.BeamCases.Cases.Items)
                {
                    if (@case.LoadType != loadCase)
                        continue;
                    BeamCurve curve = new BeamCurve(@case, beamCoefA, beamCoefC);
                    curve.CalculateValues(interval, dx, sources[2].Collection);
                    sources[2].Collection.Add(new Point(interval.Upper, 0));
                    sources[2].Collection.Add(new Point(interval.Lower, 0));
                }    
            }
            
            // Example: with Upper = 1 and dx = 0.25, x takes the values 0, 0.25, 0.5, 0.75 and 1.
            // Any x past Upper is clamped to Upper, so the last point never lies beyond the beam
            // end.
            for (double x = 0d; x < roundError; x += dx)
            {
                if (x > interval.Upper)
                    X = interval.Upper;
                else
                    X = x;
                // A fresh range per x gathers every case's extended min/max, so sources 0 and 1
                // get the envelope over all cases of the chosen load type.
                Interval1d ival = new Interval1d();
                foreach (BeamCurve curve in beamCurves)
                {
                    var temp = curve.CalculateExtendedMinMax(X, interval, extension);
                    ival += temp;
                }
                sources[0].Collection.Add(new Point(X, ival.Upper));
                sources[1].Collection.Add(new Point(X, ival.Lower));
            }
        } 
        private void UpdateManualPlot(IssueData issueData, LoadCaseType loadCase)
        {
            var reinfBundle = issueData.Reinforcement;
            Interval1d interval = new Interval1d(0, (double)reinfBundle.LengthI, true);

            // Every load case other than ULS uses the SLS curve.
            MinMaxCurve bmCurve = loadCase == LoadCaseType.ULS ? reinfBundle.BMCurveULS : reinfBundle.BMCurveSLS;
            BendingMomentData bendingMoment = reinfBundle.BendingMoment;
            // The curve is only extended when ShiftMomentCurve is set; otherwise the extension is
            // 0.
            double extension = bendingMoment.ShiftMomentCurve ? Calculator.CalculateCurveExtension(issueData.Element.ShapeData, reinfBundle) : 0d;

            MinMaxCurve minMaxCurve = bmCurve.MinMaxPointsInRange(interval, extension);

            // When the range yields no curve, the max and min sources stay as they were cleared.
            if (minMaxCurve != null)
            {
                minMaxCurve.GetPoints(sources[0].Collection, MinMaxPoint.CurveType.Max);
                minMaxCurve.GetPoints(sources[1].Collection, MinMaxPoint.CurveType.Min);
            }

            // Source 3 gets a zero baseline spanning the beam length.
            if (sources[3] != null)
            {
                sources[3].Collection.Add(new Point(interval.Lower, 0));
                sources[3].Collection.Add(new Point(interval.Upper, 0));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void FitToView()
        {
                RoutedUICommand fitToViewCommand;
                bool isExecutedFitToView;


                fitToViewCommand = ChartCommands.FitToView;

                // The command is executed only when it exists and reports that it can run against
                // this plotter.
                if (fitToViewCommand == null)
                    return;

                isExecutedFitToView = fitToViewCommand.CanExecute(null, m_ChartPlotter);

                if (isExecutedFitToView == false)
                    return;

                fitToViewCommand.Execute(null, m_ChartPlotter);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Point PointConveter(double d1, double d2)
        {
            // Only y is scaled; with scaleY = 2, the point (3, 5) becomes (3, 10).
            return new Point(d1, d2 * scaleY);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Point PointConveter(Point point)
        {
            // Forwards to the two-value overload, so points get the same y scaling.
            return PointConveter(point.X, point.Y);
        }
    }
}
