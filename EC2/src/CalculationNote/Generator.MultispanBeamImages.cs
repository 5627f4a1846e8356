/*
 * Builds the report images for a multi-span beam: bending moment, shear force and deflection
 * charts for the ULS or SLS load case, plus a reinforcement drawing. Each method creates a chart
 * or shape and fills it from the bundle's MultispanBeam static, design and reinforcement data.
 * Each chart is set to ReportCulture, and every image is passed to AddScreenshot with a key from
 * Fx at a fixed size. The load case decides which envelope and which key are used, and a value
 * other than ULS or SLS adds nothing. The methods share no state and only write into the
 * StringReplacer they are given.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using EC2.Chart;
using EC2.Data;
using EC2.Viewers.ReinforcementDrawViewer;
using EC2.Utils.Extensions;
using BraveRex;
using BraveRex.Controls;
using BraveRex.Reporting;
using Fx = EC2.BuildingCode.CalculationNote.Strings;

/*****************************************************
                      Generator
 *****************************************************/

namespace EC2.CalculationNote
{
    public static partial class Generator
    {
        /// <summary>
        /// The load case selects the moment envelope and the key. ULS uses BendingMomentEnvelopeUls
        /// under bendmomentD, and SLS uses BendingMomentEnvelopeSls under bendmomentDSls. Both
        /// charts draw the envelope's separate Negative and Positive diagrams over the same
        /// supports and section list.
        /// </summary>
        private static void GenerateMultiSpanbeamBendingMomentInterpretationForRebarArea1(StringReplacer stringReplacer, IssueData bundle, LoadCaseType loadCaseType)
        {
            if (loadCaseType == LoadCaseType.ULS)
            {
                ChartPlotterForMultispanBeamBendingMoment chart = new ChartPlotterForMultispanBeamBendingMoment(true);
                chart.CultureType = CultureType.ReportCulture;
                chart.DiagramNegative = bundle.MultispanBeam.StaticData.BendingMomentEnvelopeUls.Negative;
                chart.DiagramPositive = bundle.MultispanBeam.StaticData.BendingMomentEnvelopeUls.Positive;
                chart.Supports = bundle.MultispanBeam.DesignData.Supports;
                // The moment chart is laid out against the reinforcement SectionList, while the
                // shear chart uses ZoneList instead.
                chart.SectionList = bundle.MultispanBeam.ReinforcementData.SectionList;
                // Every chart in this file is captured at 640 by 320, so all diagram images share
                // one size in the report.
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.bendmomentD, chart, 640d, 320d, false);
            }

            if (loadCaseType == LoadCaseType.SLS)
            {
                ChartPlotterForMultispanBeamBendingMoment slschart = new ChartPlotterForMultispanBeamBendingMoment(true);
                slschart.CultureType = CultureType.ReportCulture;
                slschart.DiagramNegative = bundle.MultispanBeam.StaticData.BendingMomentEnvelopeSls.Negative;
                slschart.DiagramPositive = bundle.MultispanBeam.StaticData.BendingMomentEnvelopeSls.Positive;
                slschart.Supports = bundle.MultispanBeam.DesignData.Supports;
                slschart.SectionList = bundle.MultispanBeam.ReinforcementData.SectionList;
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.bendmomentDSls, slschart, 640d, 320d, false);
            }
        }

        /// <summary>
        /// This follows the same pattern as the bending moment method, but with the shear force
        /// envelopes. ULS output goes under shearForceDiagram and SLS output under
        /// shearForceDiagramSls. The chart receives ZoneList rather than SectionList.
        /// </summary>
        private static void GenerateMultiSpanbeamShearDiagramViewerInterpretationForRebarArea1(StringReplacer stringReplacer, IssueData bundle, LoadCaseType loadCaseType)
        {
            if (loadCaseType == LoadCaseType.ULS)
            {
                ChartPlotterForMultispanBeamShearForce chart = new ChartPlotterForMultispanBeamShearForce(true);
                chart.CultureType = CultureType.ReportCulture;
                chart.DiagramNegative = bundle.MultispanBeam.StaticData.ShearForceEnvelopeUls.Negative;
                chart.DiagramPositive = bundle.MultispanBeam.StaticData.ShearForceEnvelopeUls.Positive;
                chart.Supports = bundle.MultispanBeam.DesignData.Supports;
                chart.ZoneList = bundle.MultispanBeam.ReinforcementData.ZoneList;
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.shearForceDiagram, chart, 640d, 320d, false);
            }

            if (loadCaseType == LoadCaseType.SLS)
            {
                ChartPlotterForMultispanBeamShearForce slschart = new ChartPlotterForMultispanBeamShearForce(true);
                slschart.CultureType = CultureType.ReportCulture;
                slschart.DiagramNegative = bundle.MultispanBeam.StaticData.ShearForceEnvelopeSls.Negative;
                slschart.DiagramPositive = bundle.MultispanBeam.StaticData.ShearForceEnvelopeSls.Positive;
                slschart.Supports = bundle.MultispanBeam.DesignData.Supports;
                slschart.ZoneList = bundle.MultispanBeam.ReinforcementData.ZoneList;
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.shearForceDiagramSls, slschart, 640d, 320d, false);
            }
        }

        /// <summary>
        /// Deflection charts take a whole set of diagrams rather than a negative and positive pair.
        /// SLS is tested first here, but the order has no effect because the two conditions cannot
        /// both hold.
        /// </summary>
        private static void GenerateMultispanBeamDeflectionInterpretation(StringReplacer stringReplacer, IssueData bundle, LoadCaseType loadCaseType)
        {
            if (loadCaseType == LoadCaseType.SLS)
            {
                ChartPlotterForMultispanBeamDeflection slschart = new ChartPlotterForMultispanBeamDeflection(true);
                slschart.CultureType = CultureType.ReportCulture;
                slschart.Diagrams = bundle.MultispanBeam.StaticData.DeflectionDiagramsSls;
                slschart.Supports = bundle.MultispanBeam.DesignData.Supports;
                // The chart's MaximumAllowableDeflection is the largest Deflection found in
                // DeflectionSls, not a stored limit. For example, entries of 4.2, 7.5 and 6.1 give
                // 7.5.
                slschart.MaximumAllowableDeflection = bundle.MultispanBeam.StaticData.DeflectionSls.Max(f => f.Deflection);
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.deflectionDiagramSls, slschart, 640d, 320d, false);
            }

            if (loadCaseType == LoadCaseType.ULS)
            {
                ChartPlotterForMultispanBeamDeflection uschart = new ChartPlotterForMultispanBeamDeflection(true);
                uschart.CultureType = CultureType.ReportCulture;
                uschart.Diagrams = bundle.MultispanBeam.StaticData.DeflectionDiagramsUls;
                uschart.Supports = bundle.MultispanBeam.DesignData.Supports;
                // The ULS maximum is taken from DeflectionUls in the same way, so each chart's
                // maximum comes from its own load case.
                uschart.MaximumAllowableDeflection = bundle.MultispanBeam.StaticData.DeflectionUls.Max(f => f.Deflection);
                // The ULS deflection image is stored under the key deflectionDiagramUlsSls.
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.deflectionDiagramUlsSls, uschart, 640d, 320d, false);
            }
        }

        /// <summary>
        /// The reinforcement drawing is placed inside a ZoomScrollViewer, and the viewer, not the
        /// shape, is captured. Its hidden scroll bars keep them out of the image. The capture size
        /// is 1100 by 600, larger than the charts.
        /// </summary>
        private static void ApplyImageComponents(StringReplacer stringReplacer, IssueData bundle, ElementData elementData)
        {
            ReinforcementDrawShape reinforcementDrawShape = new ReinforcementDrawShape();
            ZoomScrollViewer scrollViewer = new ZoomScrollViewer();
            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            scrollViewer.Content = reinforcementDrawShape;

            // The shape's Scale is bound to the scroll viewer property named by Fx.height, so the
            // drawing's scale follows that viewer value instead of a fixed number.
            Binding scaleBinding = new Binding(Fx.height);
            scaleBinding.Source = scrollViewer;
            reinforcementDrawShape.SetBinding(ScalableShape.ScaleProperty, scaleBinding);

            reinforcementDrawShape.VerticalAlignment = VerticalAlignment.Top;
            reinforcementDrawShape.Fill = Brushes.Transparent;
            // The width is fixed at 700 inside the 1100 wide capture area. The beam geometry
            // itself comes from AxialLength and the element's Height.
            reinforcementDrawShape.Width = 700d;
            reinforcementDrawShape.Stroke = Brushes.Black;
            // Section lines get a transparent stroke, so they are not visible, while outlines stay
            // black and the shear parts are drawn in red.
            reinforcementDrawShape.SectionLinesStroke = Brushes.Transparent;
            reinforcementDrawShape.StrokeThickness = 1d;
            reinforcementDrawShape.ShearStroke = Brushes.Red;
            // The selected stirrup thickness is taken as a clone, so the drawing holds its own
            // copy rather than the element's selection object.
            reinforcementDrawShape.StirrupsThickness = elementData.StirrupsThickness.SelectedClone;
            reinforcementDrawShape.BeamLength = bundle.MultispanBeam.DesignData.AxialLength;
            reinforcementDrawShape.BeamHeight = elementData.ShapeData.Height;
            reinforcementDrawShape.Supports = bundle.MultispanBeam.DesignData.Supports;
            // BottomDistanceToEdge from the element's shape data positions the bottom rods.
            reinforcementDrawShape.DistanceToBottomRod = elementData.ShapeData.BottomDistanceToEdge;
            reinforcementDrawShape.BeamSections = bundle.MultispanBeam.ReinforcementData.SectionList;
            reinforcementDrawShape.ZoneList = bundle.MultispanBeam.ReinforcementData.ZoneList;
            reinforcementDrawShape.MainRods = bundle.MultispanBeam.ReinforcementData.RodList;
            // Both calculated flags are forced to true here, whatever state the element is in,
            // before the data is drawn.
            reinforcementDrawShape.IsRDCalculated = true;
            reinforcementDrawShape.IsVFCalculated = true;
            reinforcementDrawShape.ExtremeStirrupsPosition = bundle.MultispanBeam.ReinforcementData.ExtremeStirrupsPosition;
            // The drawing is made from the fully configured shape, so every property must be set
            // before this call.
            reinforcementDrawShape.Redraw();

            // The drawing is stored under the key Fx.test.
            StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.test, scrollViewer, 1100d, 600d, false);
        }
    }
}
