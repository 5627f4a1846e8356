using System.Collections.Generic;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// One figure of a MultiDimension: its dimension segments in order.
    /// </summary>
    public class DimensionFigure
    {
        public DimensionFigure()
        {
            Segments = new List<IConnectedDimension>();
        }

        public IList<IConnectedDimension> Segments { get; set; }
    }

    /// <summary>
    /// The figures of a MultiDimension.
    /// </summary>
    public class DimensionFigureCollection : List<DimensionFigure>
    {
    }
}
