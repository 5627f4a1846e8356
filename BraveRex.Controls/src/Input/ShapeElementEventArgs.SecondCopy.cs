/*
 * Routed event arguments that carry a shape element's name, readable through DrawingName.
 */
using System.Windows;

namespace BraveRex.Controls.Input
{
    public partial class ShapeElementEventArgs : RoutedEventArgs
    {
        public string DrawingName { get; private set; }

        public ShapeElementEventArgs(RoutedEvent routedEvent, string elementName)
            : this(routedEvent, null, elementName)
        {

        }

        /// <summary>
        /// RoutedEvent stays unset here, so it must be assigned before these arguments are raised.
        /// </summary>
        public ShapeElementEventArgs(string elementName)
            : base()
        {
            DrawingName = elementName;
        }
    }
}
