namespace BraveRex.ViewerDV2.Interfaces
{
    /// <summary>
    /// Interaface defining an object that has some concept of spatiality.
    /// </summary>
    public interface ISpatial
    {
        /// <summary>
        /// X and Y are independent setters, so a move can be observed half-applied between the two
        /// writes.
        /// </summary>
        double X { get; set; }
        double Y { get; set; }
    }
}
