// Stand-in for HelixToolkit.Wpf's HelixViewport3D (a 3-D renderer, not rebuilt): a plain Viewport3D
// with the children, camera, gesture settings and CameraChanged event that EC2 calls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Media3D;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]

namespace HelixToolkit.Wpf
{
    [ContentProperty("Children")]
    public class HelixViewport3D : Decorator
    {
        public static readonly RoutedEvent CameraChangedEvent = EventManager.RegisterRoutedEvent(
            "CameraChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HelixViewport3D));

        private readonly Viewport3D viewport = new Viewport3D();

        public HelixViewport3D()
        {
            Child = viewport;
        }

        public event RoutedEventHandler CameraChanged
        {
            add { AddHandler(CameraChangedEvent, value); }
            remove { RemoveHandler(CameraChangedEvent, value); }
        }

        public Visual3DCollection Children
        {
            get { return viewport.Children; }
        }

        /// <summary>
        /// Null until set here; HelixToolkit's viewport starts with a default perspective camera.
        /// </summary>
        public ProjectionCamera Camera
        {
            get { return viewport.Camera as ProjectionCamera; }
            set
            {
                if (viewport.Camera != null)
                    viewport.Camera.Changed -= OnCameraChanged;
                viewport.Camera = value;
                if (value != null)
                    value.Changed += OnCameraChanged;
                OnCameraChanged(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only stored here; HelixToolkit's viewport binds these gestures to camera control.
        /// </summary>
        public InputGesture PanGesture2 { get; set; }

        public InputGesture RotateGesture { get; set; }

        public InputGesture RotateGesture2 { get; set; }

        public InputGesture ResetCameraGesture { get; set; }

        private void OnCameraChanged(object sender, System.EventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(CameraChangedEvent, this));
        }
    }

    /// <summary>Stand-in: an ambient and a directional light.</summary>
    public class DefaultLights : ModelVisual3D
    {
        public DefaultLights()
        {
            Model3DGroup lights = new Model3DGroup();
            lights.Children.Add(new AmbientLight(System.Windows.Media.Color.FromRgb(64, 64, 64)));
            lights.Children.Add(new DirectionalLight(System.Windows.Media.Colors.White, new Vector3D(-1, -1, -1)));
            Content = lights;
        }
    }

    public static class CameraHelper
    {
        /// <summary>Puts the camera back at its default place, looking at the origin.</summary>
        public static void Reset(ProjectionCamera camera)
        {
            if (camera == null)
                return;
            camera.Position = new Point3D(2, 16, 20);
            camera.LookDirection = new Vector3D(-2, -16, -20);
            camera.UpDirection = new Vector3D(0, 0, 1);
        }
    }
}
