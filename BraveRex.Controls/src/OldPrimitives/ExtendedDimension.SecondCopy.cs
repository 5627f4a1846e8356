namespace BraveRex.Controls.OldPrimitives
{
    using System.Windows.Media;

    /// <summary>
    /// Provides a base for dimensions having an avoidable geometry.
    /// </summary>
    public abstract class ExtendedDimension : DimensionBase
    {
        /// <summary>
        /// Gets or sets the avoidable geometry.
        /// </summary>
        /// <value>The avoidable geometry.</value>
        public Geometry AvoidableGeometry { get; set; }
    }
}
