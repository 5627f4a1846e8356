/*
 * Draws a polygon-shaped beam section through a PolygonalGeometry driven by two dependency
 * properties, Diameter and VertexCount. A property change flows from a static callback to an
 * instance handler, which stores the value in the scaledData cache and then passes old and new
 * values to a virtual hook that updates the geometry. Diameter goes through ScaleValue on the way,
 * while VertexCount is passed unchanged. Assigning Section rebuilds the cache from the current
 * property values and pushes it into the geometry. Layout centres the geometry and sizes the shape
 * from the geometry's bounds.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using EC2.Viewers.SectionDrawViewer.Geometries;
using BraveRex.Controls.Primitives;
using BraveRex.Media;

namespace EC2.Viewers.SectionDrawViewer.Shapes
{
	public class PolygonalBeamShape : ScalableShapePartProvider, ISection
	{
		#region Nested Types & Fields

		protected const double defaultDiameter = 100D;
		protected const int defaultVertexCount = 6;

		protected readonly PolygonalGeometry geometry;

		/// <summary>
		/// Holds the values the geometry actually uses: the diameter after scaling and the vertex
		/// count as given.
		/// </summary>
		internal struct Data
		{
			double diameter;
			int vertexCount;
			
			public double Diameter { get { return diameter; } set { diameter = value; } }
			public int VertexCount { get { return vertexCount; } set { vertexCount = value; } }
		}

		/// <summary>
		/// A mutable struct field, so the member assignments below change this field in place;
		/// making it readonly would make those assignments fail to compile.
		/// </summary>
		Data scaledData;
		EC2.Data.ShapeSettings section;

		#endregion

		#region Public Interface
		
		public EC2.Data.ShapeSettings Section
		{
			get { return section; }
			// The two update calls run in this order because UpdateGeometry reads the cache that
			// UpdateScaledData fills.
			set
			{
				section = value;
				UpdateScaledData();
				UpdateGeometry();
			}
		}
		
		#endregion

		#region Dependency Properties

		#region Diameter

		public static readonly DependencyProperty DiameterProperty;

		/// <summary>
		/// The defaults registered here match the values the constructor gives the geometry, so a
		/// new shape draws correctly before any property is set.
		/// </summary>
		static PolygonalBeamShape()
		{
			DiameterProperty = DependencyProperty.Register(
				/*propertyName:*/ "Diameter",
				/*propertyType:*/ typeof(double),
				/*ownerType:*/ typeof(PolygonalBeamShape),
				/*typeMetadata:*/ new FrameworkPropertyMetadata(
					/*defaultValue:*/ defaultDiameter,
					/*flags:*/ FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					/*propertyChangedCallback:*/ OnDiameterChanged,
					/*coerceValueCallback:*/ OnCoerceDiameter
				)
			);

			VertexCountProperty = DependencyProperty.Register(
				/*propertyName:*/ "VertexCount",
				/*propertyType:*/ typeof(int),
				/*ownerType:*/ typeof(PolygonalBeamShape),
				/*typeMetadata:*/ new FrameworkPropertyMetadata(
					/*defaultValue:*/ 6,
					/*flags:*/ FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					/*propertyChangedCallback:*/ OnVertexCountChanged,
					/*coerceValueCallback:*/ OnCoerceVertexCount
				)
			);

			DefaultStyleKeyProperty.OverrideMetadata(
				/*forType:*/ typeof(PolygonalBeamShape),
				/*typeMetadata:*/ new FrameworkPropertyMetadata(
					/*defaultValue:*/ typeof(PolygonalBeamShape)
				)
			);
		}

		static object OnCoerceDiameter(DependencyObject d, object value)
		{
			// The cast yields null for other owners, and in that case the value is returned
			// uncoerced.
			var @this = d as PolygonalBeamShape;

			if (@this != null)
				return @this.OnCoerceDiameter((double)value);
			return value;
		}

		static void OnDiameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var @this = d as PolygonalBeamShape;

			if (@this != null)
				@this.OnDiameterChanged((double)e.NewValue);
		}

		protected virtual double OnCoerceDiameter(double value)
		{
			return value;
		}

		void OnDiameterChanged(double value)
		{
			// Only the scaled value is cached and sent on, so both old and new values reach the
			// virtual hook already scaled.
			var newValue = ScaleValue(value);
			var oldValue = scaledData.Diameter;
			scaledData.Diameter = newValue;
			OnDiameterChanged(oldValue, newValue);
		}

		/// <summary>
		/// Overrides that do not call the base method leave the geometry's diameter unchanged.
		/// </summary>
		protected virtual void OnDiameterChanged(double oldValue, double newValue)
		{
			geometry.Diameter = newValue;
		}

		public double Diameter
		{
			set { SetValue(DiameterProperty, value); }
			get
			{
				return (double)GetValue(DiameterProperty);
			}
		}

		#endregion

		#region VertexCount

		public static readonly DependencyProperty VertexCountProperty;

		static object OnCoerceVertexCount(DependencyObject d, object value)
		{
			var @this = d as PolygonalBeamShape;

			if (@this != null)
				return @this.OnCoerceVertexCount((int)value);
			return value;
		}

		static void OnVertexCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var @this = d as PolygonalBeamShape;

			if (@this != null)
				@this.OnVertexCountChanged((int)e.NewValue);
		}

		/// <summary>
		/// The coerced int arrives here widened to double and is cast back, so by default the value
		/// stays the same.
		/// </summary>
		protected virtual int OnCoerceVertexCount(double value)
		{
			return (int)value;
		}

		void OnVertexCountChanged(int value)
		{
			var newValue = value;
			var oldValue = scaledData.VertexCount;
			scaledData.VertexCount = newValue;
			OnVertexCountChanged(oldValue, newValue);
		}

		protected virtual void OnVertexCountChanged(int oldValue, int newValue)
		{
			geometry.VertexCount = newValue;
		}

		public int VertexCount
		{
			set { SetValue(VertexCountProperty, value); }
			get
			{
				return (int)GetValue(VertexCountProperty);
			}
		}

		#endregion

		#endregion
		
		#region Constructors

		/// <summary>
		/// The local geometry is fully set up before it is stored in the readonly field.
		/// </summary>
		public PolygonalBeamShape()
		{
			section = new EC2.Data.ShapeSettings();

			var geometry = new PolygonalGeometry();
			geometry.Diameter = defaultDiameter;
			geometry.VertexCount = defaultVertexCount;
			this.geometry = geometry;
		}

		#endregion

		#region BraveRex.Controls.Primitives.ScalableShapePartProvider members
		
		protected override Size ArrangeOverride(Size finalSize)
		{
			// The centre is set before base arrangement, so the geometry is placed at the middle
			// of the final size when it is drawn.
			geometry.Center = new Rect(finalSize).GetCenter();
			return base.ArrangeOverride(finalSize);
		}

		protected override Geometry DefiningGeometry
		{
			get { return geometry; }
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			// The available size is not used; with bounds of 100 by 80 and a stroke thickness of
			// 2, the result is 102 by 82.
			var result = new Size();
			var geometryBounds = geometry.Bounds;
			var strokeThickness = this.StrokeThickness;
			result = geometryBounds.Size;
			result.Width += strokeThickness;
			result.Height += strokeThickness;
			return result;
		}

		#endregion

		#region Other Members

		/// <summary>
		/// Reads the current dependency property values, so this returns defaults when no value has
		/// been set.
		/// </summary>
		protected void UpdateScaledData()
		{
			scaledData.Diameter = ScaleValue(Diameter);
			scaledData.VertexCount = VertexCount;
		}

		protected void UpdateGeometry()
		{
			geometry.Diameter = scaledData.Diameter;
			geometry.VertexCount = scaledData.VertexCount;
		}

		#endregion
	}
}
