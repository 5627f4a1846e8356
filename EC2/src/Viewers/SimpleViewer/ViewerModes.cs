/*
 * How the viewer fits content, and its fill, original or custom zoom modes.
 */
namespace EC2.Viewers.SimpleViewer
{
    public enum ViewerModes
    {
        FitContentToView,
        SnapContentToView,
    }

    public enum ZoomModes
    {
        Fill,
        Original,
        Custom,
    }
}
