/*
 * Extends ExtendedDimension with a start point, a settable figure collection and a list of named
 * geometries, which the Geometries override hands out.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BraveRex.Controls.Viewers;

namespace BraveRex.Controls.Primitives
{
    public class MultiDimension : ExtendedDimension
    {
        protected readonly List<KeyValuePair<string, Geometry>> geometries;

        public Point StartPoint { get; private set; }

        public DimensionFigureCollection Figures { get; set; }

        protected internal override IEnumerable<KeyValuePair<string, Geometry>> Geometries
        {
            get
            {
                // Returns the live list rather than a copy, so later changes to it show through.
                return this.geometries;
            }
        }
    }
}
