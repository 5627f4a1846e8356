/*
 * Builds the pens, containers and geometries of a reinforcement drawing once in the constructor,
 * then rebuilds the dimensions on each Redraw call. Redraw clears the label and dimension
 * collections, computes how far bottom rods reach past the beam ends, draws the parts in a fixed
 * order, and finally registers the dimension drawer's geometries. The leftOffset and rightOffset
 * fields set during that pass are read again by FitToViewer when it computes Scale.
 */
using System.Collections.Generic;
using System.Linq;

using BraveRex.Controls;
using BraveRex.Controls.Primitives;
using System.Windows.Media;
using System.Windows;
using EC2.Data;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    public partial class ReinforcementDrawShape: DimensionableShape
    {
        public ReinforcementDrawShape()
            : base()
        {
            translateTransform = new TranslateTransform();

            shearPen = new Pen();
            sectionLinesPen = new Pen();
            leadersPen = new Pen
            {
                Thickness = 1
            };
            stirrupsPen = new Pen();
            axisPen = new Pen(Brushes.Black, 2);
            axisPen.DashStyle = DashStyles.DashDot;

            // Runs after every pen field is assigned and before any pen is handed to AddShapePart
            // below.
            SetAllPropertiesFromStyle();

            #region Container creating

            zoneSectionsContainer = CreateContainer<GeometryShapePart>();
            // Of the four containers created here, only the section lines container is created as
            // hit-testable.
            sectionLinesContainer = CreateHitTestableContainer<GeometryShapePart>();
            leadersContainer = CreateContainer<GeometryShapePart>();
            axisContainer = CreateContainer<GeometryShapePart>();
            #endregion

            #region Local variables initializing

            beam = new BeamBaseGeometry
            {
                Rect = new Rect(new Size(DefaultMinimumHeight, 10d))
            };
            beamSupports = new GeometryGroup();
            // The beam shares translateTransform through this group, so changing that transform
            // shifts the beam outline.
            beamSupports.Children.Add((Geometry)beam);
            beamSupports.Transform = translateTransform;

            measureDistanceShearTopLine = new LineGeometry();
            measureDistanceShearBottomLine = new LineGeometry();
            #endregion

            #region Adding geometries to rendering

            AddShapePart(new KeyValuePair<string, Geometry>("ShearLineGeometry", measureDistanceShearTopLine), ShearPen, shearPen.Brush, geometries);
            AddShapePart(new KeyValuePair<string, Geometry>("SecondShearLineGeometry", measureDistanceShearBottomLine), ShearPen, shearPen.Brush, geometries);
            shearGeometryGroup = new GeometryGroup();
            AddShapePart(new KeyValuePair<string, Geometry>("LegsGeometry", shearGeometryGroup), StirrupsPen, StirrupsPen.Brush, zoneSectionsContainer);
            bottomMainRodGeometryGroup = new GeometryGroup();
            AddShapePart(new KeyValuePair<string, Geometry>("AdditionalStirrupsGeometry", bottomMainRodGeometryGroup), ShearPen, ShearPen.Brush, geometries);
            leadersGeometryGroup = new GeometryGroup();
            AddShapePart(new KeyValuePair<string, Geometry>("LeadersGeometry", leadersGeometryGroup), LeadersPen, LeadersPen.Brush, leadersContainer);
            // This group is not registered here; Redraw adds it to the dimensions on each pass.
            dimensionsAuxGeometryGroup = new GeometryGroup();

            yAxis = new LineGeometry();
            xAxis = new LineGeometry();
            AddShapePart(new KeyValuePair<string, Geometry>("VerticalAxisGeometry", yAxis), axisPen, axisPen.Brush, axisContainer);
            AddShapePart(new KeyValuePair<string, Geometry>("CentralAxisGeometry", xAxis), axisPen, axisPen.Brush, axisContainer);

            #endregion

            // Starts with empty lists, so CalculateRodsDimensions takes its zero-offset branch
            // until bottom rods are supplied.
            reinforcementDrawContext = new ReinforcementDrawContext
            {
                RodOffset = 10.0,
                SavedDrawingWidth = DefaultMinimumHeight,
                BeamLength = SupportRight = DistanceToTopRod = DistanceToBottomRod = ExtremeStirrupsPosition = 0,
                BottomRodsData = new List<MainRodData>(),
                Zones = new List<ReinforcementZone>(),
                Sections = new List<ReinforcementSection>()
            };
        }

        internal void Redraw()
        {
            // Clearing first keeps repeated Redraw calls from piling up labels and dimensions from
            // earlier passes.
            labels.Clear();
            dimensions.Clear();
            dimensionLabels.Clear();
            dimensionDrawer.Dimensions.Clear();

            // Runs after the clears, so the left and right rod dimensions it adds are kept for
            // this pass.
            CalculateRodsDimensions();
            DrawBeam();
            DrawStirrups();
            DrawRods();
            DrawSections();
            DrawLeaders();

            // Padding is set before Initialize so the generated geometries use it.
            dimensionDrawer.Padding = 7d;
            dimensionDrawer.Initialize();

            AddShapeParts(dimensionDrawer.Geometries, DimensionPen, DimensionPen.Brush, dimensions);
            AddShapePart(new KeyValuePair<string, Geometry>("DimensionsAuxGeometry", dimensionsAuxGeometryGroup), DimensionPen, DimensionPen.Brush, dimensions);
        }

        internal void FitToViewer(bool fit)
        {
            ZoomScrollViewer zoomScrollViewer = VisualTreeHelper.GetParent(this) as ZoomScrollViewer;
            // Does nothing unless the direct visual parent is a ZoomScrollViewer and fit is true.
            if (zoomScrollViewer == null || !fit)
                return;

            double ratio = zoomScrollViewer.ActualWidth * 0.9;
            // Falls back to this shape's own width when the viewer has not been measured yet and
            // reports zero.
            if (ratio == 0)
                ratio = ActualWidth * 0.9;

            // For example, a ratio of 900 with BeamLength 6 and both offsets at 0 gives a Scale of
            // 150. The rod offsets are divided by ActualHeight before being added to BeamLength.
            Scale = ratio / (BeamLength + (leftOffset + rightOffset) / ActualHeight);

            zoomScrollViewer.UpdateLayout();
            zoomScrollViewer.ScrollToHorizontalOffset(0);
            zoomScrollViewer.ScrollToVerticalOffset(0);
        }

        private void CalculateRodsDimensions()
        {
            // Both offsets are reset to zero unless the drawing is calculated and at least one
            // bottom rod exists.
            if (IsRDCalculated &&
                reinforcementDrawContext.BottomRodsData != null &&
                reinforcementDrawContext.BottomRodsData.Count > 0)
            {
                double dimensionY = reinforcementDrawContext.RodOffset + 2 * reinforcementDrawContext.ChamfersAppartment + reinforcementDrawContext.DimensionLeadingOffset;
                double width = reinforcementDrawContext.SavedDrawingWidth;

                var leftOffsets = reinforcementDrawContext.BottomRodsData.Where(IsLeftRod).Select(GetLeftOffset);
                if (leftOffsets.Any())
                {
                    double maxLeftOffset = leftOffsets.Max();
                    // The largest left overhang is padded by GetScaledOffset(0.1). For example, an
                    // overhang of 2 with a margin of 0.5 gives leftOffset 2.5, and the dimension
                    // runs from 0.5 to 2.5.
                    leftOffset = maxLeftOffset + GetScaledOffset(0.1);
                    AddDimension("LeftRodsDimension", -maxLeftOffset + leftOffset, leftOffset, dimensionY, 0d, "LeftRodsLabelStyle");
                }
                else
                    leftOffset = 0;

                // Right rods are tested against the saved drawing width. rightOffset takes the
                // largest overhang without any margin added.
                var rightOffsets = reinforcementDrawContext.BottomRodsData.Where(rod => IsRightRod(rod, width)).Select(GetRightOffset);
                if (rightOffsets.Any())
                {
                    rightOffset = rightOffsets.Max();
                    // The whole span is shifted by leftOffset. For example, width 100, leftOffset
                    // 2.5 and rightOffset 3 give a dimension from 102.5 to 105.5.
                    AddDimension("RightRodsDimension", width + leftOffset, width + rightOffset + leftOffset, dimensionY, 0d, "RightRodsLabelStyle");
                }
                else
                    rightOffset = 0;
            }
            else
            {
                rightOffset = 0;
                leftOffset = 0;
            }
        }
    }
}
