using System.Collections.Generic;
using System.Windows;

namespace BraveRex.OldControls.Primitives
{
    public class MultiDimension : ExtendedDimension
    {
        /// <summary>
        /// Only this class can set the start point.
        /// </summary>
        public Point StartPoint
        {
            get;
            private set;
        }

        /// <summary>
        /// The whole collection can be replaced from outside.
        /// </summary>
        public DimensionFigureCollection Figures
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as key/value pairs, so the same key may appear more than once.
        /// </summary>
        protected internal override List<KeyValuePair<string, System.Windows.Media.Geometry>> Geometries
        {
            get;
            protected set;
        }

        protected internal override List<KeyValuePair<string, LabelDescription>> Labels
        {
            get;
            protected set;
        }
    }


}
