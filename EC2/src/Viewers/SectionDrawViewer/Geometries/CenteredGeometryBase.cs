/*
 * Base for shapes placed by a center point. Center is a dependency property defaulting to (0,0),
 * so derived types can add change callbacks, while load type and stroke thickness are plain
 * fields.
 */
using BraveRex.Media;
using System.Windows;
using EC2.Data;

namespace EC2.Viewers.SectionDrawViewer.Geometries
{
    public abstract class CenteredGeometryBase : GeometryBaseImpl
    {
        /// <summary>
        /// Registered here with no callback; derived types attach their own through metadata
        /// overrides.
        /// </summary>
        public static readonly DependencyProperty CenterProperty =
             DependencyProperty.Register("Center", typeof(Point), typeof(CenteredGeometryBase), new UIPropertyMetadata(new Point()));

        #region LoadType
        private LoadsType _loadStyle = LoadsType.SimpleBending;
        /// <summary>
        /// A plain CLR property with no change notification, so setting it neither redraws a shape
        /// nor updates bindings; it defaults to simple bending.
        /// </summary>
        public LoadsType LoadStyle
        {
            get { return _loadStyle; }
            set
            {
                if (_loadStyle != value)
                {
                    _loadStyle = value;
                }
            }
        }
        #endregion
        private double _strokethickness = 1;
        public double StrokeThickness
        {
            get { return _strokethickness; }
            set { _strokethickness = value; }
        }
        public Point Center
        {
            get
            {
                return (Point)GetValue(CenterProperty);
            }
            set
            {
                SetValue(CenterProperty, value);
            }
        }
    }
}
