using System.Windows;
using System.Windows.Media;

namespace BraveRex.Controls.OldPrimitives {
	/// <summary>
	/// Represents an empty grip pin, ready to accept reference geometries.
	/// </summary>
	public class DimensionPin {
		/// <summary>
		/// Gets the pin geometry.
		/// </summary>
		public Geometry Geometry { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="DimensionPin"/> class with the specified
		/// relative midpoint, protuberance, and rotation angle.
		/// </summary>
		/// <param name="point">The relative center of the pin; the axis-aligned point to place the pin in.</param>
		/// <param name="protuberance">The extension protuberance of the gripping points.</param>
		/// <param name="rotateAngle">The angle, in degrees, to rotate the pin by.</param>
		public DimensionPin(Point point, double protuberance, double rotateAngle = 0) {
			// Create a Geometry to hold our gripper pin
			var gripper = new GeometryGroup();

			// Create a EllipseGeometry to act as the midpoint-grip
			var midpointGrip = new EllipseGeometry { Center = point, RadiusX = 1, RadiusY = 1 };

			// Create a LineGeometry for the horizontal component of the pin
			var horzizontalPin = new LineGeometry {
				StartPoint = new Point(point.X - (protuberance / 2), point.Y),
				EndPoint = new Point(point.X + (protuberance / 2), point.Y),
			};

			// Create a LineGeometry for the vertical component of the pin
			var verticalPin = new LineGeometry {
				StartPoint = new Point(point.X, point.Y - (protuberance / 2)),
				EndPoint = new Point(point.X, point.Y + (protuberance / 2)),
			};

			// Apply rotations, if necessary
			if (rotateAngle != 0) {
				// Each arm rotates about the pin center, so the cross turns in place and stays
				// centred on the grip circle. Example: protuberance 10 at (5,5) gives a horizontal
				// arm from (0,5) to (10,5) before rotation. The circle needs no transform because
				// turning it about its own center leaves it unchanged.
				horzizontalPin.Transform = new RotateTransform(rotateAngle, point.X, point.Y);
				// This uses the same angle and center as the horizontal arm, so the two arms stay
				// perpendicular after rotation.
				verticalPin.Transform = new RotateTransform(rotateAngle, point.X, point.Y);
			}

			// Add them to the gripper
			gripper.Children.Add(midpointGrip);
			// The children are drawn in the order they are added, so both arms are drawn over the
			// grip circle.
			gripper.Children.Add(horzizontalPin);
			gripper.Children.Add(verticalPin);

			// Assign the final geometry
			Geometry = gripper;
		}
	}
}
