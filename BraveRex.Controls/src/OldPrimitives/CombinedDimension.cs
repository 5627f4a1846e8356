/*
 * Groups one pen with a drawing group, a geometry group, a second drawing group and two
 * dictionaries; the constructor creates each container empty and keeps the given pen as passed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using netDxf;

namespace BraveRex.Controls.OldPrimitives
{
    public class CombinedDimension
    {
        public DrawingGroup Drawing { get; private set; }
        public GeometryGroup DimensionGeometries { get; private set; }
        public DrawingGroup DimensionDrawings { get; private set; }
        /// <summary>
        /// As dictionary keys, each dimension and each extension line can appear at most once.
        /// </summary>
        public Dictionary<ExtendedDimension, String> Dimensions;
        public Dictionary<ExtensionLine, int> ExtensionLines;
        public Pen pen;
        public CombinedDimension(Pen pen)
        {
            DimensionGeometries = new GeometryGroup();
            DimensionDrawings = new DrawingGroup();
            this.pen = pen;
            Drawing = new DrawingGroup();
            Dimensions = new Dictionary<ExtendedDimension, string>();
            ExtensionLines = new Dictionary<ExtensionLine, int>();
        }
    }
}
