using System;
using System.Windows;

namespace EC2.Viewers.DiagrammaticView
{
    using System;

    /// <summary>
    /// This is the event that is fired when a dim line is seletec
    /// </summary>
    public class DimensionSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the name of the dimension.
        /// </summary>
        /// <value>
        /// The name of the dimension.
        /// </value>
        public string DimensionName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DimensionSelectedEventArgs"/> class.
        /// </summary>
        /// <param name="dimensionName">Name of the dimension.</param>
        public DimensionSelectedEventArgs(string dimensionName)
        {
            // The name is stored as passed, with no null or empty check, and the private setter
            // keeps it fixed after construction so every handler of one event sees the same value.
            this.DimensionName = dimensionName;
        }
    }
}
