#region

using System.Windows;
using System.Windows.Media;

#endregion

namespace BraveRex.Controls.OldPrimitives
{
    /// <summary>Represents a dimension with an avoidable geometry.</summary>
    public abstract class ExtendedDimension : DimensionBase
    {
        /// <summary>Gets or sets the avoidable geometry.</summary>
        public Geometry
            AvoidableGeometry
        {
            // Stores whatever is assigned, null included, without validation or change
            // notification. Nothing in this class reads the value.
            get;
            set;
        }

        #region Methods
        /// <summary>Initializes a new instance of the ExtendedDimension class.</summary>
        protected ExtendedDimension()
        {
        }
        #endregion
    }
}
