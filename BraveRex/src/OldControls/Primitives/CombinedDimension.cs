/*
 * Bundles a pen with three WPF drawing and geometry containers and two lookup tables keyed by
 * dimensions and extension lines, all created empty in the constructor for callers to fill.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace BraveRex.OldControls.Primitives
{
    public class CombinedDimension
    {
        public Dictionary<ExtendedDimension, string> Dimensions;
        public Dictionary<ExtensionLine, int> ExtensionLines;
        public Pen pen;

        /// <summary>
        /// The setters are private, so callers can add children to these groups but cannot replace
        /// the instances.
        /// </summary>
        public DrawingGroup Drawing { get; private set; }
        public GeometryGroup DimensionGeometries { get; private set; }
        public DrawingGroup DimensionDrawings { get; private set; }

        /// <summary>
        /// Only the pen comes from the caller and is kept as given.
        /// </summary>
        public CombinedDimension(Pen pen)
        {
            this.pen = pen;

            Drawing = new DrawingGroup();
            DimensionGeometries = new GeometryGroup();
            DimensionDrawings = new DrawingGroup();

            Dimensions = new Dictionary<ExtendedDimension, string>();
            ExtensionLines = new Dictionary<ExtensionLine, int>();
        }
    }
}
