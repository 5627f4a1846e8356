/*
 * Draws a regular polygon centred on a point and rebuilds the whole figure whenever Center,
 * Diameter or VertexCount changes. Each property's change callback calls Rebuild with the current
 * values, and Rebuild writes the outline into the inherited geometry.
 */
using System.Windows;
using System.Windows.Media;

namespace EC2.Viewers.SectionDrawViewer.Geometries;

/// <summary>
/// Polygon geometry with a single point center.
/// </summary>
public class PolygonalGeometry : CenteredGeometryBase
{
	public static readonly DependencyProperty DiameterProperty;

	public static readonly DependencyProperty VertexCountProperty;

	static PolygonalGeometry()
	{
		// Only a change callback is added to Center here, so moving the centre redraws the
		// polygon.
		CenterProperty.OverrideMetadata(
			forType: typeof(PolygonalGeometry),
			typeMetadata: new UIPropertyMetadata(propertyChangedCallback:
				(obj, args) => ((PolygonalGeometry)obj).OnCenterChanged((Point)args.OldValue, (Point)args.NewValue)));

		DiameterProperty = DependencyProperty.Register(
			nameof(Diameter), typeof(double), typeof(PolygonalGeometry),
			new UIPropertyMetadata(
				defaultValue: 0d,
				propertyChangedCallback:
				(obj, args) => ((PolygonalGeometry)obj).OnDiameterChanged((double)args.OldValue, (double)args.NewValue),
				coerceValueCallback: (obj, value) => ((PolygonalGeometry)obj).OnCoerceDiameter((double)value)));

		VertexCountProperty = DependencyProperty.Register(
			nameof(VertexCount), typeof(int), typeof(PolygonalGeometry),
			new UIPropertyMetadata(
				defaultValue: 0,
				propertyChangedCallback:
				(obj, args) => ((PolygonalGeometry)obj).OnVertexCountChanged((int)args.OldValue, (int)args.NewValue),
				coerceValueCallback: (obj, value) => ((PolygonalGeometry)obj).OnCoerceVertexCount((int)value)));
	}

	public PolygonalGeometry()
	{
	}

	/// <summary>
	/// Setting Diameter first runs a rebuild while VertexCount is still 0; that pass gives an
	/// infinite angle step but draws no edges.
	/// </summary>
	public PolygonalGeometry(double diameter, int vertexCount)
	{
		Diameter = diameter;
		VertexCount = vertexCount;
	}

	protected override Freezable CreateInstanceCore() =>
		new PolygonalGeometry();

	protected virtual Point OnCoerceCenter(Point value) =>
		value;

	protected virtual void OnCenterChanged(Point oldValue, Point newValue) =>
		Rebuild(Center, Diameter, VertexCount);

	/// <summary>
	/// Gets or sets diameter of the box circle.
	/// </summary>
	public double Diameter
	{
		get => (double)GetValue(DiameterProperty);
		set => SetValue(DiameterProperty, value);
	}

	/// <summary>
	/// The coerce hooks return the value unchanged, so subclasses can override them to clamp
	/// values.
	/// </summary>
	protected virtual double OnCoerceDiameter(double value) =>
		value;

	protected virtual void OnDiameterChanged(double oldValue, double newValue) =>
		Rebuild(Center, Diameter, VertexCount);

	public int VertexCount
	{
		get => (int)GetValue(VertexCountProperty);
		set => SetValue(VertexCountProperty, value);
	}

	protected virtual int OnCoerceVertexCount(int value) =>
		value;

	protected virtual void OnVertexCountChanged(int oldValue, int newValue) =>
		Rebuild(Center, Diameter, VertexCount);

	private void Rebuild(Point center, double diameter, int vertexCount)
	{
		const bool stroke = true;
		const bool smoothJoin = true;

		var radius = diameter / 2d;
		var transform = new RotateTransform(0, center.X, center.Y);
		// For example, 4 vertices give 90-degree steps: starting at the left point, the next
		// vertices fall at the top, right and bottom, which gives a diamond.
		var angleStep = 360d / VertexCount;

		// An odd count starts 90 degrees clockwise, which moves the first vertex from the left to
		// the top. A triangle then has its apex up.
		if (vertexCount % 2 != 0)
		{
			transform.Angle = 90d;
		}

		var index1 = new Point(center.X - radius, center.Y);

		using var streamGeometry = geometry.Open();
		// True for both BeginFigure flags makes the figure filled and closed, so the last edge
		// back to the start needs no LineTo.
		streamGeometry.BeginFigure(transform.Transform(index1), stroke, smoothJoin);
		// This adds vertexCount minus one vertices after the start point.
		for (var index2 = 2; index2 <= vertexCount; index2++)
		{
			transform.Angle = transform.Angle + angleStep;
			streamGeometry.LineTo(transform.Transform(index1), stroke, smoothJoin);
		}
	}
}
