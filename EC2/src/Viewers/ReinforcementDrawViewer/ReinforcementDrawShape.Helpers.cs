using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BraveRex.Controls;
using BraveRex.Controls.Primitives;
using BraveRex.Converters;
using EC2.Data;
using EC2.Data.MultispanBeam.Database.Rows;
using netDxf;
using netDxf.Header;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    /// <summary>
    /// The members the other pieces call and no piece declares: the short call helpers, and the
    /// names under which the pieces call each other's drawing steps.
    /// </summary>
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        /// <summary>Space left of the beam for the left rod dimensions, in drawing units.</summary>
        private double leftOffset;

        /// <summary>Space right of the beam for the right rod dimensions, in drawing units.</summary>
        private double rightOffset;

        private GeometryGroup leadersGeometryGroup;

        private GeometryGroup dimensionsAuxGeometryGroup;

        #region Call helpers

        private static Brush GetBlackBrush() { return Brushes.Black; }

        private static double GetStrokeThickness(ReinforcementDrawShape shape) { return shape.StrokeThickness; }

        private static SupportType GetSupportType(SupportRow support) { return support.Type; }

        private static Point GetAxialPoint(SupportRow support) { return support.AxialPoint; }

        private static double GetSupportWidth(SupportRow support) { return support.Width; }

        private static Point GetStartPoint(LineGeometry line) { return line.StartPoint; }

        private static void SetEndPoint(LineGeometry line, Point point) { line.EndPoint = point; }

        private static void SetStartPoint(LineGeometry line, Point point) { line.StartPoint = point; }

        private static void SaveDxf(DxfDocument document, Stream stream, DxfVersion version) { document.Save(stream, version); }

        #endregion

        #region Drawing steps under the names the pieces call them

        private void Refresh() { Redraw(); }

        private void RefreshDrawing() { Redraw(); }

        private void DrawBeam() { InternalDrawMainShape(); }

        private void DrawStirrups() { ExtruderReinforcementZonesLabels(); }

        private void DrawRods() { DrawBottomRods(); }

        private void DrawSections() { ExtruderSections(); }

        /// <summary>The rod leaders are drawn with their rods (DrawBottomRod); this refreshes their pen.</summary>
        private void DrawLeaders() { OnShapePartContainerPenChanged(leadersContainer, leadersPen); }

        private void UpdateMainRods() { UpdateDimensionsPos(); }

        private void UpdateZones() { TransformZoneList(); }

        private void SetupZonesSortedList() { TransformZoneList(); }

        private void RecalculateZonePosition() { TransformBeamSections(); }

        private void UpdateCalculatedState(bool isCalculated) { InvalidateMeasure(); }

        private void AddDimensionPoint(double x) { DrawAccessoryGrid(x); }

        private void AddDimension(string name, double x1, double x2, double y, double labelPadding, string labelStyleKey)
        {
            CreateRodAlongAlignmentForDirectDimension(name, x1, x2, y, labelPadding);
        }

        private void ExtruderLabelsForImpResult(string text, double x1, double x2, double y, double labelPadding, string name)
        {
            CreateRodAlongAlignmentForDirectDimension(name ?? text, x1, x2, y, labelPadding, text);
        }

        private void ZoneListCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) { OnZonesCollectionChanged(sender, e); }

        private void ZoneListPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) { OnZonePropertyChanged(sender, e); }

        #endregion

        #region Values

        /// <summary>Takes the pens' colours and widths from the current (style-set) property values.</summary>
        private void SetAllPropertiesFromStyle()
        {
            shearPen.Brush = stirrupsPen.Brush = leadersPen.Brush = ShearStroke;
            sectionLinesPen.Brush = SectionLinesStroke;
            sectionLinesPen.Thickness = SectionLinesStrokeThickness;
            if (ShearStrokeThickness != null)
                shearPen.Thickness = Units.ValueToCenti((double)ShearStrokeThickness.Value);
            if (StirrupsThickness != null)
                stirrupsPen.Thickness = Units.ValueToCenti((double)StirrupsThickness.Value);
        }

        /// <summary>A beam coordinate in drawing units.</summary>
        private double TransformX(double x) { return ScaleValue(x); }

        private double FromRelative(double x) { return TransformX(x); }

        private double GetScaledOffset(double value) { return ScaleValue(value); }

        private Point ComputeXAxisTopRodPoint(double value) { return new Point(TransformX(value), reinforcementDrawContext.MinimalSpacingTopScaled); }

        private void DrawXYAxis() { Redraw(); }

        private static double GetZone1ExtremeStirrupsPosition(ReinforcementDrawShape shape, double value) { return shape.ScaleValue(value); }

        private static string RoundLength(double length) { return System.Math.Round(length, 2).ToString(); }

        private static bool IsLeftRod(MainRodData rod) { return rod.StartXPosition < 0d; }

        private static double GetLeftOffset(MainRodData rod) { return -rod.StartXPosition; }

        private static bool IsRightRod(MainRodData rod, double width) { return rod.EndXPosition > width; }

        private double GetRightOffset(MainRodData rod) { return rod.EndXPosition - reinforcementDrawContext.SavedDrawingWidth; }

        #endregion

        /// <summary>The zoom that maps the beam length onto the drawing width: the shape's Scale.</summary>
        private double zoom
        {
            get { return Scale; }
            set { Scale = value; }
        }

        /// <summary>Names of the zone properties whose change moves the zones.</summary>
        private static class LabelKeys
        {
            /// <summary>A zone's place along the beam follows from its length.</summary>
            public const string MAIN_ROD_POSITION = "Length";
        }

        /// <summary>Sets the padding of a dimension's label (the closure of CreateRodAlongAlignmentForDirectDimension).</summary>
        private sealed class LabelPaddingSetter
        {
            public double labelPadding;

            public void Apply(LabelShapePart label) { label.Padding = new Thickness(labelPadding); }
        }
    }
}
