namespace BraveRex.ViewerDV2.Interfaces
{
    using System.Windows;

    /// <summary>
    /// Interface defining an object that can be moved around by mouse drags.
    /// </summary>
    public interface IMovable : ISpatial
    {
        /// <summary>
        /// The offset of the cursor at the point of the drag start.
        /// </summary>
        Vector StartTranslate { get; set; }
    }
}
