namespace EC2.Viewers.ViewerDV.Base
{
    /// <summary>
    /// Abstract base class for a MediaKit.
    /// </summary>
    public abstract class MediaKitBase
    {
        /// <summary>
        /// Constructs a MediaKitBase.
        /// </summary>
        protected MediaKitBase()
        {
        }

        /// <summary>
        /// Recalculates the visuals of the MediaKit (on ZoomMultiplier change)
        /// </summary>
        public virtual void Recalculate(double zoomMultiplier)
        {
            //nothing to do
        }
    }
}
