namespace EC2.Viewers.DiagrammaticView
{
    using System.Windows;

    /// <summary>
    /// Arguments that are given if a mouse event occurs on a dimension of a drawing.
    /// </summary>
    public class DimensionEventArgs : RoutedEventArgs
    {
        string _dimensionName;

        #region Properties
        /// <summary>
        /// Gets the name of the dimension.
        /// </summary>
        public string DimensionName
        {
            get { return _dimensionName; }
            // Private setter keeps the name fixed once the event is raised.
            private set { _dimensionName = value; }
        }

        #endregion // Properties

        #region .ctor

        /// <summary>
        /// Initializes a new instance of <see cref="DimensionEventArgs"/> class
        /// </summary>
        /// <param name="routedEvent">Registered event.</param>
        /// <param name="source">Source of the event.</param>
        /// <param name="drawingName">Name of the drawing at which the dimension is located.</param>
        public DimensionEventArgs(RoutedEvent routedEvent, object source, string drawingName) : base(routedEvent, source)
        {
            // The drawing name passed in is what handlers read as DimensionName.
            DimensionName = drawingName;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DimensionEventArgs"/> class
        /// </summary>
        /// <param name="routedEvent">Registered event.</param>
        /// <param name="drawingName">Name of the drawing at which the dimension is located.</param>
        public DimensionEventArgs(RoutedEvent routedEvent, string drawingName) :
            this(routedEvent, null, drawingName)
        {
        }

        #endregion

    }
}
