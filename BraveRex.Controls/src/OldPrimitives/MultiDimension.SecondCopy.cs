/*
 * Describes a dimension made of a start point and a collection of figures, supplying the base
 * class's geometry and label lists as plain auto-properties with no logic of their own.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BraveRex.Controls.OldPrimitives
{
    public class MultiDimension : ExtendedDimension
    {
        public Point StartPoint
        {
            get;
            private set;
        }

        public DimensionFigureCollection Figures
        {
            get;
            set;
        }

        protected internal override List<KeyValuePair<string, Geometry>> Geometries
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
