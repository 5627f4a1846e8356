/*
 * A dimension built from several figures. It keeps a list of named geometries, exposed through the
 * Geometries override, and a figure collection. The private parameterless constructor creates
 * both, and the public constructor chains to it.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace BraveRex.Controls.Primitives
{
	public partial class MultiDimension : ExtendedDimension
	{
		/// <summary>
		/// Backs the Geometries property. The list reference is fixed after construction, but its
		/// items can still be added or removed.
		/// </summary>
		protected readonly List<KeyValuePair<string, System.Windows.Media.Geometry>> geometries;
		
		public Point StartPoint { get; private set; }
		public DimensionFigureCollection Figures { get; set; }
        protected internal override IEnumerable<KeyValuePair<string, System.Windows.Media.Geometry>> Geometries
		{
			get { return geometries; }
		}
        protected internal override IEnumerable<KeyValuePair<string, ILabel>> Labels
        {
            get { throw new NotImplementedException(); }
        }

		private MultiDimension()
		{
			geometries = new List<KeyValuePair<string, System.Windows.Media.Geometry>>();
			Figures = new DimensionFigureCollection();
		}

		/// <summary>
		/// Chaining to the private constructor sets up geometries and Figures before this body
		/// runs.
		/// </summary>
		public MultiDimension(Vector vector) : this()
		{
			throw new NotImplementedException();
		}	
		
        internal override bool RearrangeConnectionPoints(double distance, double protuberance)
		{
			throw new NotImplementedException();
		}
		internal override bool ResolveOverlaps(double distance)
		{
			throw new NotImplementedException();
		}
        protected internal override void InitializeGeometries(double protuberance, double padding)
		{
			throw new NotImplementedException();
		}
        protected internal override void EditGeometries(double protuberance, double padding, bool ProhibitAnibation = false)
		{
			throw new NotImplementedException();
		}
	}
}
