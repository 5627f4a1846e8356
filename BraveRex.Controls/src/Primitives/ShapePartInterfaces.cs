namespace BraveRex.Controls.Primitives
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// A named, hit-testable part of a shape: the visual that draws it and the bounds it covers.
    /// </summary>
    public interface IShapePart
    {
        string Name { get; }

        Visual Visual { get; }

        Rect Bounds { get; }
    }

    /// <summary>
    /// A shape part that shows a text.
    /// </summary>
    public interface ILabelShapePart : IShapePart
    {
        string Text { get; set; }
    }

    /// <summary>
    /// A collection of shape parts drawn by one container visual. Covariant, so a container of
    /// labels can be handed on as a container of parts.
    /// </summary>
    public interface IShapePartContainer<out T> where T : class, IShapePart
    {
        ContainerVisual Container { get; }

        T FindByName(string name);

        T FindByVisual(Visual visual);

        bool RemoveByName(string name);
    }

    /// <summary>
    /// Maps a visual that was hit back to the shape part that owns it.
    /// </summary>
    public interface IShapePartProvider
    {
        IShapePart GetShapePart(DependencyObject visualPart);
    }

    /// <summary>
    /// The label of a dimension: the segment it is placed along, the height of the area beside
    /// it and the side it moves to when the text does not fit.
    /// </summary>
    public interface ILabel
    {
        Point StartPoint { get; set; }

        Point EndPoint { get; set; }

        double AreaHeight { get; set; }

        ShiftDirection ShiftDirection { get; set; }

        event EventHandler<LabelShiftedEventArgs> Shifted;
    }

    /// <summary>
    /// Where a label goes when its text does not fit beside its segment. Up, Down, North and
    /// South name the same sides as Top and Bottom; Inside keeps the label centred on its
    /// segment and ToTheSide moves it past the segment's end.
    /// </summary>
    public enum ShiftDirection
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft,
        Up = Top,
        Down = Bottom,
        North = Top,
        South = Bottom,
        Inside = None,
        ToTheSide = Right,
    }

    /// <summary>
    /// One straight dimension line between two connection points, each on an extension line
    /// from a pin point. The dimension drawer shares equal extension lines between segments and
    /// moves the connection points until the segments no longer overlap.
    /// </summary>
    public interface IDimensionSegment
    {
        string Name { get; }

        void InitializeDimensionSegment();

        LineGeometry Geometry { get; }

        ConnectionPoint ConnectionPoint1 { get; set; }

        ConnectionPoint ConnectionPoint2 { get; set; }

        ExtensionLine ExtensionLine1 { get; set; }

        ExtensionLine ExtensionLine2 { get; set; }

        Vector Vector { get; }

        bool RearrangeConnectionPoints(double distance, double protuberance);
    }
}

namespace BraveRex.Controls.Viewers
{
    using System.Windows.Media;
    using BraveRex.Controls.Primitives;

    /// <summary>
    /// A visual of a section drawing that provides its line and its two labels.
    /// </summary>
    public interface IGeometryFromSectionVisual
    {
        DrawingVisual LineVisual { get; }

        LabelShapePart Label1 { get; }

        LabelShapePart Label2 { get; }
    }
}

namespace BraveRex.Controls
{
    /// <summary>
    /// A shape whose sizes follow a scale factor.
    /// </summary>
    public interface IScalable
    {
        double Scale { get; set; }
    }
}
