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
        /// Fills the minimal-area and required-area placeholders of the report text, each key being
        /// the resource string wrapped in braces.
        /// </summary>
        private static void GenerateMinMaxInterpretationForRebarArea1(AllCalcTypeBundle properties, StringReplacer StringReplacer)
        {
            // Reading MinimalReinforcementArea requires Data to be an AllCalcTypeData; any other
            // data type throws an InvalidCastException before either placeholder is filled.
            double minimalArea = ((AllCalcTypeData)properties.Data).MinimalReinforcementArea;
            string minimalAreaText = minimalArea.ToString();
            double bd = properties.Data.AreaEd;
            string areaEd = bd.ToString();
            // Both values are written with the current culture's default number format, so the
            // report shows the thread culture's decimal separator and full precision with no
            // rounding.
            StringReplacer.Add("{" + Fx.rebarReinforcementMinimalTest + "}", minimalAreaText, null);
            StringReplacer.Add("{" + Fx.rebarReinforcementTest + "}", areaEd, null);
        }

        /// <summary>
        /// Adds one bending-moment envelope picture for the given load case. Only ULS and SLS
        /// produce output; any other value adds nothing, and the two cases write to different
        /// placeholders.
        /// </summary>
        private static void GenerateMultiSpanbeamBendingMomentInterpretationForRebarArea1(StringReplacer stringReplacer, IssueData bundle, LoadCaseType loadCaseType)
        {
            if (loadCaseType == LoadCaseType.ULS)
            {
                ChartPlotterForMultispanBeamBendingMoment chart = new ChartPlotterForMultispanBeamBendingMoment(true);
                chart.Culture = CultureType.Current;
                // The envelope is drawn as two curves, negative and positive, taken from the same
                // load case so the picture stays consistent.
                chart.DiagramNegative = bundle.MultispanBeam.StaticData.BendingMomentEnvelopeUls.Negative;
                chart.DiagramPositive = bundle.MultispanBeam.StaticData.BendingMomentEnvelopeUls.Positive;
                chart.Supports = bundle.MultispanBeam.DesignData.Supports;
                // Sections are passed so the chart can mark them along the beam, unlike the shear
                // chart, which marks zones.
                chart.SectionList = bundle.MultispanBeam.ReinforcementData.SectionList;
                // Every diagram is captured at 640 by 320, so all pictures in the report share one
                // size.
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.bendmomentD, chart, 640d, 320d, false);
            }

            if (loadCaseType == LoadCaseType.SLS)
            {
                ChartPlotterForMultispanBeamBendingMoment slschart = new ChartPlotterForMultispanBeamBendingMoment(true);
                slschart.Culture = CultureType.Current;
                slschart.DiagramNegative = bundle.MultispanBeam.StaticData.BendingMomentEnvelopeSls.Negative;
                slschart.DiagramPositive = bundle.MultispanBeam.StaticData.BendingMomentEnvelopeSls.Positive;
                slschart.Supports = bundle.MultispanBeam.DesignData.Supports;
                slschart.SectionList = bundle.MultispanBeam.ReinforcementData.SectionList;
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.bendmomentDSls, slschart, 640d, 320d, false);
            }
        }

        /// <summary>
        /// Same pattern as the bending-moment method, but the chart receives the shear zones
        /// instead of the sections.
        /// </summary>
        private static void GenerateMultiSpanbeamShearDiagramViewerInterpretationForRebarArea1(StringReplacer stringReplacer, IssueData bundle, LoadCaseType loadCaseType)
        {
            if (loadCaseType == LoadCaseType.ULS)
            {
                ChartPlotterForMultispanBeamShearForce chart = new ChartPlotterForMultispanBeamShearForce(true);
                chart.Culture = CultureType.Current;
                chart.DiagramNegative = bundle.MultispanBeam.StaticData.ShearForceEnvelopeUls.Negative;
                chart.DiagramPositive = bundle.MultispanBeam.StaticData.ShearForceEnvelopeUls.Positive;
                chart.Supports = bundle.MultispanBeam.DesignData.Supports;
                chart.ZoneList = bundle.MultispanBeam.ReinforcementData.ZoneList;
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.shearForceDiagram, chart, 640d, 320d, false);
            }

            if (loadCaseType == LoadCaseType.SLS)
            {
                ChartPlotterForMultispanBeamShearForce slschart = new ChartPlotterForMultispanBeamShearForce(true);
                slschart.Culture = CultureType.Current;
                slschart.DiagramNegative = bundle.MultispanBeam.StaticData.ShearForceEnvelopeSls.Negative;
                slschart.DiagramPositive = bundle.MultispanBeam.StaticData.ShearForceEnvelopeSls.Positive;
                slschart.Supports = bundle.MultispanBeam.DesignData.Supports;
                slschart.ZoneList = bundle.MultispanBeam.ReinforcementData.ZoneList;
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.shearForceDiagramSls, slschart, 640d, 320d, false);
            }
        }

        /// <summary>
        /// Unlike the other two diagrams, the deflection chart takes a list of diagrams plus an
        /// explicit maximum used for its scale.
        /// </summary>
        private static void GenerateMultispanBeamDeflectionInterpretation(StringReplacer stringReplacer, IssueData bundle, LoadCaseType loadCaseType)
        {
            if (loadCaseType == LoadCaseType.SLS)
            {
                ChartPlotterForMultispanBeamDeflection slschart = new ChartPlotterForMultispanBeamDeflection(true);
                slschart.Culture = CultureType.Current;
                slschart.Diagrams = bundle.MultispanBeam.StaticData.DeflectionDiagramsSls;
                slschart.Supports = bundle.MultispanBeam.DesignData.Supports;
                // Max throws on an empty DeflectionSls sequence, so at least one SLS deflection
                // result must exist before this runs.
                slschart.MaxValue = bundle.MultispanBeam.StaticData.DeflectionSls.Max(f => f.AbsoluteMax);
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.deflectionDiagramSls, slschart, 640d, 320d, false);
            }

            if (loadCaseType == LoadCaseType.ULS)
            {
                ChartPlotterForMultispanBeamDeflection uschart = new ChartPlotterForMultispanBeamDeflection(true);
                uschart.Culture = CultureType.Current;
                uschart.Diagrams = bundle.MultispanBeam.StaticData.DeflectionDiagramsUls;
                uschart.Supports = bundle.MultispanBeam.DesignData.Supports;
                // The ULS picture goes to the placeholder shared by ULS and SLS naming, not a
                // ULS-only key.
                uschart.MaxValue = bundle.MultispanBeam.StaticData.DeflectionUls.Max(f => f.AbsoluteMax);
                StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.deflectionDiagramUlsSls, uschart, 640d, 320d, false);
            }
        }

        /// <summary>
        /// Builds the reinforcement drawing offscreen inside a zoom viewer with hidden scrollbars
        /// and captures it at 1100 by 600.
        /// </summary>
        private static void ApplyImageComponents(StringReplacer stringReplacer, IssueData bundle, ElementData elementData)
        {
            ReinforcementDrawShape reinforcementDrawShape = new ReinforcementDrawShape();
            ZoomScrollViewer scrollViewer = new ZoomScrollViewer();
            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            scrollViewer.Content = reinforcementDrawShape;

            // The drawing's scale is bound to the viewer's property named by Fx.height, so the
            // drawing follows the viewer's size.
            Binding scaleBinding = new Binding(Fx.height);
            scaleBinding.Source = scrollViewer;
            reinforcementDrawShape.SetBinding(ScalableShape.ScaleProperty, scaleBinding);

            reinforcementDrawShape.VerticalAlignment = VerticalAlignment.Top;
            reinforcementDrawShape.Background = Brushes.Transparent;
            reinforcementDrawShape.ScaleX = 1d;
            reinforcementDrawShape.Width = 700d;
            reinforcementDrawShape.MainRodsStroke = Brushes.Black;
            reinforcementDrawShape.ScaleY = 1d;
            // Section lines are stroked transparent, so they take up layout but do not appear in
            // the picture, while shear reinforcement is drawn in red against black main rods.
            reinforcementDrawShape.SectionLinesStroke = Brushes.Transparent;
            reinforcementDrawShape.StrokeThickness = 1d;
            reinforcementDrawShape.ShearReinforcementStroke = Brushes.Red;
            // The selected rod and stirrup thicknesses are taken as clones, so the drawing holds
            // its own copies rather than the element's selection objects.
            reinforcementDrawShape.MainRodThickness = elementData.MainRodThickness.SelectedClone;
            reinforcementDrawShape.StirrupThickness = elementData.StirrupThickness.SelectedClone;
            reinforcementDrawShape.Spans = bundle.MultispanBeam.DesignData.Spans;
            reinforcementDrawShape.SectionHeight = elementData.Section.Height;
            reinforcementDrawShape.Supports = bundle.MultispanBeam.DesignData.Supports;
            reinforcementDrawShape.SectionWidth = elementData.Section.Width;
            reinforcementDrawShape.Cover = elementData.Section.Cover;
            reinforcementDrawShape.BeamSections = bundle.MultispanBeam.ReinforcementData.SectionList;
            reinforcementDrawShape.ZoneList = bundle.MultispanBeam.ReinforcementData.ZoneList;
            reinforcementDrawShape.MainRods = bundle.MultispanBeam.ReinforcementData.RodList;
            reinforcementDrawShape.ShowMainRods = true;
            reinforcementDrawShape.ShowShearReinforcement = true;
            reinforcementDrawShape.ShowSupports = true;
            reinforcementDrawShape.Stirrups = bundle.MultispanBeam.ReinforcementData.StirrupList;
            // Section pictures are produced from the fully configured shape, so every property
            // must be set before this call.
            AutoImageGenerator.DrawImageWithBeamSections(reinforcementDrawShape);

            // The viewer, not the bare shape, is captured, so the bound scale and the hidden
            // scrollbars apply to the picture.
            StringReplacerExtensions.AddScreenshot(stringReplacer, Fx.test, scrollViewer, 1100d, 600d, false);
        }
    }
}
