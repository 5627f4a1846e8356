#region

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

#endregion

namespace EC2.Viewers.DiagrammaticView {
/// <summary>
/// The members of ShapeDrawer that its callers use and no piece holds: the set-up flag the
/// property setters test (the view sets it while it configures the drawer), the animation duration
/// the view hands on, the scaler's constructor, and the outline each drawer's constructor gives.
/// </summary>
public abstract partial class ShapeDrawer {
    /// <summary>
    /// True from construction until the view has configured the drawer (ShapeDiagrammaticView's
    /// UpdateDimensions), so the settings a new drawer receives draw nothing before its section
    /// and rods are both set.
    /// </summary>
    internal bool isInitializing = true;

    /// <summary>
    /// Gets or sets the duration of the animated edits.
    /// </summary>
    public Duration Duration { get; set; }

    /// <summary>
    /// Sets the outline geometry that InitializeOutline and EditOutline shape, and publishes it as
    /// the contour group the view's outline layer shows.
    /// </summary>
    protected void InitializeOutlineGeometry(Geometry outline) {
        Outline = outline;
        OutlineGuidelines = new GuidelineSet();
        Geometries[ShapeSkins.SkinName.Contour] = new[] { new KeyValuePair<string, Geometry>(ShapeSkins.SkinName.Contour, outline) }
            .ToLookup(p => p.Key, p => p.Value);
    }

    protected partial class DataScaler {
        public DataScaler(double scale) {
            Scale = scale;
        }
    }
}
}
