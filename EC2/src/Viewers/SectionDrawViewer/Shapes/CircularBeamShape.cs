/*
 * Renders a circular beam cross-section: the settings' diameter is scaled into Data, then copied
 * into the drawn circle geometry, rerunning on each settings or scale change.
 */
using System.Windows;
using System.Windows.Media;

using BraveRex.Controls.Primitives;
using BraveRex.Media;

using EC2.Data;
using EC2.Viewers.SectionDrawViewer.Geometries;

namespace EC2.Viewers.SectionDrawViewer.Shapes
{
	public class CircularBeamShape : ScalableShapePartProvider, ISection
	{
		protected const double defaultD = 0.5;

		private Data data;

		private ShapeSettings section = new ShapeSettings();

		public ShapeSettings Section
		{
			get
			{
				return section;
			}
			set
			{
				section = value;
				// Must precede UpdateGeometry, which reads data.D.
				UpdateData();
				UpdateGeometry();
			}
		}

		/// <summary>
		/// The constructor overwrites defaultD with the scaled section diameter.
		/// </summary>
		protected readonly CircularGeometry geometry = new CircularGeometry { D = defaultD };

		public CircularBeamShape()
		{
			data = new Data();
			UpdateData();
			UpdateGeometry();
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			return base.ArrangeOverride(finalSize);
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			// Bounds plus one stroke thickness per axis, as half the stroke overhangs each edge:
			// 100 x 80 with thickness 2 gives 102 x 82.
			Rect bounds = geometry.Bounds;
			Size size = bounds.Size;
			double b = StrokeThickness;
			size.Width += b;
			size.Height += b;
			return size;
		}

		protected override Geometry DefiningGeometry
		{
			get
			{
				return geometry;
			}
		}

		protected override void OnScaleChanged(double oldValue, double newValue)
		{
			base.OnScaleChanged(oldValue, newValue);
			// Rescales the diameter so the circle follows the new scale.
			UpdateData();
			UpdateGeometry();
		}

		private void UpdateData()
		{
			data.D = ScaleValue(Section.Diameter);
		}

		private void UpdateGeometry()
		{
			geometry.D = data.D;
		}

		internal struct Data
		{
			public double D
			{
				get;
				set;
			}
		}
	}
}
