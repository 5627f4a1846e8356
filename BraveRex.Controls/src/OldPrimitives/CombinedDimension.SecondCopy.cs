/*
 * Holds one pen and the containers for a combined dimension: a map from dimensions to strings, a
 * map from extension lines to integers, and drawing and geometry groups. The constructor fills
 * every container with a new empty instance, so callers can add to them at once without null
 * checks. The groups can only be replaced inside the class, while the maps and pen are public
 * fields that any caller may reassign.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using System.Runtime.CompilerServices;


namespace BraveRex.Controls.OldPrimitives {
    public class CombinedDimension {
        public Dictionary<ExtendedDimension, string> Dimensions;
        public Dictionary<ExtensionLine, int> ExtensionLines;
        public Pen pen;
        private DrawingGroup drawing;
        private GeometryGroup dimensionGeometries;
        private DrawingGroup dimensionDrawings;
        public DrawingGroup Drawing {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return drawing; }    
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { drawing = value; }
        }
        public GeometryGroup DimensionGeometries {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dimensionGeometries; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { dimensionGeometries = value; }
        }
        public DrawingGroup DimensionDrawings {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dimensionDrawings; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { dimensionDrawings = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CombinedDimension(Pen pen) {
            DimensionDrawings = new DrawingGroup();
            Drawing = new DrawingGroup();
            this.pen = pen;
            Dimensions = new Dictionary<ExtendedDimension, string>();
            ExtensionLines = new Dictionary<ExtensionLine, int>();
            DimensionGeometries = new GeometryGroup();
        }
    }
}
