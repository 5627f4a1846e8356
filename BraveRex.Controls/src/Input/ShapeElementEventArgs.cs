using System.Windows;

namespace BraveRex.Controls.Input
{
    public class ShapeElementEventArgs : RoutedEventArgs
    {
        public string DrawingName { get; private set; }

        public ShapeElementEventArgs(RoutedEvent routedEvent, object source, string elementName)
            : base(routedEvent, source)
        {
            DrawingName = elementName;
        }

        /// <summary>
        /// The shape raising the event is the source; the visual found under the pointer is the
        /// original source.
        /// </summary>
        public ShapeElementEventArgs(RoutedEvent routedEvent, object source, object originalSource, string elementName)
            : base(routedEvent, originalSource)
        {
            Source = source;
            DrawingName = elementName;
        }

        /// <summary>
        /// With a null source, raising the event sets Source to the raising element.
        /// </summary>
        public ShapeElementEventArgs(RoutedEvent routedEvent, string elementName)
            : this(routedEvent, null, elementName)
        {
        }

        /// <summary>
        /// RoutedEvent stays unset here; assign it before raising these args.
        /// </summary>
        public ShapeElementEventArgs(string elementName)
        {
            DrawingName = elementName;
        }
    }
}
