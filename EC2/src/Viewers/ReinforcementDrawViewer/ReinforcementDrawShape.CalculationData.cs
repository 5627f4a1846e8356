/*
 * Declares a private value type nested in ReinforcementDrawShape that groups size, scale, offset,
 * margin and position numbers with filtered lists of rods, zones, sections and stirrup positions
 * into one record.
 */
using System.Collections.Generic;
using System.Windows;
using BraveRex.Controls;
using BraveRex.Controls.Primitives;
using EC2.Data;
using BraveRex.Converters;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        /// <summary>
        /// Because this is a struct, copies still share the same list instances, and a default
        /// instance leaves every list null.
        /// </summary>
        private struct CalculationData
        {
            public double maxWidth;
            public double maxHeight;
            public double scaleRatio;
            public double widthOffset;
            public double heightOffset;
            public double leftMargin;
            public double topMargin;
            public double minStirrupYPos;
            public double maxStirrupYPos;
            public double minRodYPos;
            public double maxRodYPos;
            public List<MainRodData> filteredMainRods;
            public List<ReinforcementZone> filteredRedZones;
            public List<ReinforcementSection> filteredSections;
            public List<double> aggregatedStirrupPositions;
        }
    }
}
