/*
 * Holds settings for one part of a partial diagram view class as plain get/set properties. Nothing
 * shown here checks the values or reacts when they change, and the TemplatePart attributes name
 * the layers and the panel that the control template should supply.
 */
using System;
using System.Windows;
using System.Windows.Input;
using EC2.Data;
using EC2.Data.Core;
using BraveRex.Collections.Specialized;
using BraveRex.OldControls;
using BraveRex.OldControls.Primitives;

namespace EC2.Viewers.DiagrammaticView
{
    [TemplatePart( Name = "PART_ShearLayer", Type = typeof( ScalableLayer ) )]
    [TemplatePart( Name = "PART_ReinforcementLayer", Type = typeof( ReinforcementLayer ) )]
    [TemplatePart( Name = "PART_OutlineLayer", Type = typeof( ScalableLayer ) )]
    [TemplatePart( Name = "PART_Panel", Type = typeof( System.Windows.Controls.Grid ) )]
    [TemplatePart( Name = "PART_DimensionLayer", Type = typeof( ScalableLayer ) )]
    public partial class ShapeDiagrammaticView : DiagrammaticView, ICommandSource
    {
        /// <summary>
        /// These are ordinary CLR properties, not dependency properties, so WPF bindings and styles
        /// cannot target them.
        /// </summary>
        public ShapeSettings Section { get; set; }

        public CalculationGroup CalcGroup { get; set; }

        public double CornerRadius { get; set; }

        public RodsData Rods { get; set; }

        public double DimensionPadding { get; set; }

        public double DimensionProtuberance { get; set; }

        public double PixelScale { get; set; }
    }
}
