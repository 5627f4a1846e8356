/*
 * Routed event data that carries the name of a layer drawing. Constructors take a routed event
 * with or without a source, or only the name with the base class's default constructor.
 */
using System.Windows;

namespace BraveRex.OldControls.Primitives
{
    public partial class LayerDrawingEventArgs : RoutedEventArgs
    {
        public string DrawingName { get; private set; }

        public LayerDrawingEventArgs
            (RoutedEvent routedEvent, string drawingName)
            : this(routedEvent, null, drawingName)
        {
        }

        public LayerDrawingEventArgs(RoutedEvent routedEvent, object source, string drawingName)
            : base(routedEvent, source)
        {
            DrawingName = drawingName;
        }

        public LayerDrawingEventArgs(string drawingName)
            : base()
        {
            DrawingName = drawingName;
        }        
    }
}
