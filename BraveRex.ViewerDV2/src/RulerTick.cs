namespace BraveRex.ViewerDV2
{
    /// <summary>
    /// One ruler and grid tick: Position in presenter pixels, Value in model units.
    /// </summary>
    public class RulerTick
    {
        public RulerTick(double position, double value)
        {
            Position = position;
            Value = value;
        }

        public double Position { get; set; }

        public double Value { get; set; }
    }
}
