#region

using System.Windows;

#endregion

namespace EC2.Viewers.DiagrammaticView {
/// <summary>
/// The members of ShapeDrawer that its callers use and no piece holds: the set-up flag the
/// property setters test (the view sets it while it configures the drawer), the animation duration
/// the view hands on, and the scaler's constructor.
/// </summary>
public abstract partial class ShapeDrawer {
    internal bool isInitializing;

    /// <summary>
    /// Gets or sets the duration of the animated edits.
    /// </summary>
    public Duration Duration { get; set; }

    protected partial class DataScaler {
        public DataScaler(double scale) {
            Scale = scale;
        }
    }
}
}
