/*
 * Describes a dimension made of a start point and a collection of figures; StartPoint is set only
 * inside this class, while its geometry and label lists can be replaced by subclasses.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;

namespace BraveRex.Controls.OldPrimitives
{
    public class MultiDimension : ExtendedDimension
    {
		public Point StartPoint { get; private set; }
		public DimensionFigureCollection Figures { get; set; }
		protected internal override List<KeyValuePair<string, System.Windows.Media.Geometry>> Geometries { get; protected set; }
		protected internal override List<KeyValuePair<string, LabelDescription>> Labels { get; protected set; }
    }
}
