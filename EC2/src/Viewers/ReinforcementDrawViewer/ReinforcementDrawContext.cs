using System.Collections.Generic;
using System.Windows;
using EC2.Data;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    /// <summary>
    /// The values of one reinforcement drawing in drawing units (scaled by ReinforcementDrawShape's
    /// ScaleValue), with the copies of the zones, sections and bottom rods that the drawing moves
    /// into drawing coordinates.
    /// </summary>
    public class ReinforcementDrawContext
    {
        public double RodOffset { get; set; }

        public double SavedDrawingWidth { get; set; }

        public double BeamLength { get; set; }

        public double ChamfersAppartment { get; set; }

        public double DimensionLeadingOffset { get; set; }

        public double BeamHeightScaled { get; set; }

        public double BeamLengthScaled { get; set; }

        public double SupportLeftScaled { get; set; }

        public double SupportRightScaled { get; set; }

        public double MinimalSpacingTopScaled { get; set; }

        public double MinimalSpacingBottomScaled { get; set; }

        public double ExtremeStirrupsPositionScaled { get; set; }

        public double Zone1ExtremeStirrupsPosition { get; set; }

        public double LeaderOffsetTopRod { get; set; }

        public double LeaderOffsetBottomRod { get; set; }

        public double MeasureDistanceShearOffset { get; set; }

        public double LeadersDistanceStraightStirrups { get; set; }

        public Point XAxisTopRodPoint { get; set; }

        public Point XAxisEndPoint { get; set; }

        public List<MainRodData> BottomRodsData { get; set; }

        public List<double> LeaderPositions { get; set; }

        public List<ReinforcementZone> Zones { get; set; }

        public List<ReinforcementSection> Sections { get; set; }

        // Other names the drawing code reads the same values under.
        public double Height { get { return BeamHeightScaled; } }

        public double DrawLength { get { return BeamLengthScaled; } }

        public double TopLineY { get { return MinimalSpacingTopScaled; } }

        public double BottomLineOffset { get { return MinimalSpacingBottomScaled; } }

        public double EndOffset { get { return Zone1ExtremeStirrupsPosition; } }

        public double BThick { get { return SupportLeftScaled; } }

        public double WebThick { get { return SupportRightScaled; } }
    }
}
