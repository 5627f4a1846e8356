/*
 * Base class for drawers that turn a section's settings and rod data into named outline,
 * reinforcement, label and dimension layers. Subclasses supply two step sets: the Initialize ones
 * rebuild a layer and are run by InvalidateShape/InvalidateReinforcement, which raise
 * layer-invalidated events; the Edit ones adjust existing layers and are run by
 * UpdateShape/UpdateReinforcement, which raise layer-updated events. Both paths go outline, then
 * reinforcement and labels, then dimensions. The drawer listens weakly to PropertyChanged on
 * Section and Rods, and ReceiveWeakEvent picks rebuild or edit by property name. Sizes reach
 * subclasses through DataScaler, which multiplies section lengths by Scale.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using EC2.Data;
using EC2.Data.Core;
using BraveRex.OldControls.Primitives;

#endregion

namespace EC2.Viewers.DiagrammaticView {
public abstract partial class ShapeDrawer : Drawer, ICloneable {
    #region Predefined element names

    /// <summary>
    /// Names are copied once from EC2_ShapeDrawer when this type is initialized; being static
    /// readonly, they keep those values afterwards.
    /// </summary>
    protected static readonly string As = EC2_ShapeDrawer.As;
    protected static readonly string Asw = EC2_ShapeDrawer.Asw;
    protected static readonly string As1 = EC2_ShapeDrawer.As1;
    protected static readonly string As2 = EC2_ShapeDrawer.As2;
    protected static readonly string As3 = EC2_ShapeDrawer.As3;
    protected static readonly string As4 = EC2_ShapeDrawer.As4;
    /// <summary>
    /// A plain constant; unlike the name fields it is not read from EC2_ShapeDrawer.
    /// </summary>
    protected static readonly double TextPositionOffset = 0.05;

    protected static readonly string topLineName = EC2_ShapeDrawer.topLineName;
    protected static readonly string bottomLineName = EC2_ShapeDrawer.bottomLineName;

    protected static readonly string leftLineName = EC2_ShapeDrawer.leftLineName;
    protected static readonly string rightLineName = EC2_ShapeDrawer.rightLineName;

    /// <summary>
    /// The only public name here, so code outside the subclass hierarchy can refer to the stroke
    /// area element.
    /// </summary>
    public static readonly string strokeAreaName = EC2_ShapeDrawer.strokeAreaName;
    protected static readonly string roundedRectangleName = EC2_ShapeDrawer.roundedRectangleName;

    protected static readonly string shearAngleLines = EC2_ShapeDrawer.shearAngleLines;

    protected static readonly string shearLine1 = EC2_ShapeDrawer.shearLine1;
    protected static readonly string shearLine2 = EC2_ShapeDrawer.shearLine2;

    protected static readonly string flangeTopName = EC2_ShapeDrawer.flangeTopName;
    protected static readonly string flangeBottomName = EC2_ShapeDrawer.flangeBottomName;
    protected static readonly string flangeBottomLeftName = EC2_ShapeDrawer.flangeBottomLeftName;
    protected static readonly string flangeLeftName = EC2_ShapeDrawer.flangeLeftName;
    protected static readonly string flangeRightName = EC2_ShapeDrawer.flangeRightName;
    protected static readonly string topFlangeBottomRightName = EC2_ShapeDrawer.topFlangeBottomRightName;
    protected static readonly string bottomFlangeTopRightName = EC2_ShapeDrawer.bottomFlangeTopRightName;
    protected static readonly string bottomFlangeRightName = EC2_ShapeDrawer.bottomFlangeRightName;
    protected static readonly string bottomFlangeBottomName = EC2_ShapeDrawer.bottomFlangeBottomName;
    protected static readonly string bottomFlangeLeftName = EC2_ShapeDrawer.bottomFlangeLeftName;
    protected static readonly string bottomFlangeTopLeftName = EC2_ShapeDrawer.bottomFlangeTopLeftName;
    protected static readonly string topFlangeTopName = EC2_ShapeDrawer.topFlangeTopName;
    protected static readonly string topFlangeRightName = EC2_ShapeDrawer.topFlangeRightName;
    protected static readonly string topFlangeBottomLeftName = EC2_ShapeDrawer.topFlangeBottomLeftName;
    protected static readonly string topFlangeLeftName = EC2_ShapeDrawer.topFlangeLeftName;

    protected static readonly string webBottomName = EC2_ShapeDrawer.webBottomName;
    protected static readonly string webLeftName = EC2_ShapeDrawer.webLeftName;
    protected static readonly string webRightName = EC2_ShapeDrawer.webRightName;
    #endregion

    #region Collections

    /// <summary>
    /// Name/geometry pairs in a list rather than a dictionary, so insertion order is kept and one
    /// name may appear more than once.
    /// </summary>
    protected readonly List<KeyValuePair<string, Geometry>> GeometryList;

    /// <summary>
    /// Created with capacity 1 in the constructor.
    /// </summary>
    protected readonly List<KeyValuePair<string, Geometry>> ShearGeometryList;

    protected readonly List<KeyValuePair<string, LabelDescription>> LabelList;
    protected readonly List<KeyValuePair<string, Pen>> PenList;

    /// <summary>
    /// Keyed by name, so each name holds one entry; not readonly, so subclasses may replace the
    /// whole dictionary.
    /// </summary>
    protected Dictionary<string, Geometry> reinforecementGeometries;
    protected Dictionary<string, LabelDescription> labels;
    #endregion
    /// <summary>
    /// Created once in the constructor; CalcGroup, Section, CornerRadius and PixelScale all read
    /// and write through it.
    /// </summary>
    protected readonly DataScaler scaledData;
    /// <summary>
    /// Kept outside scaledData, so rod values are not multiplied by Scale; CreateRodPen applies
    /// PixelScale to RodThickness itself.
    /// </summary>
    protected RodsData rods; // Not used for scaling

    /// <summary>
    /// Rebuild steps, called only from InvalidateShape and InvalidateReinforcement.
    /// </summary>
    protected abstract void InitializeOutline();
    protected abstract void InitializeReinforcement();
    protected abstract void InitializeRodsPens();
    protected abstract void InitializeLabels();
    protected abstract void InitializeDimensions();

    /// <summary>
    /// Adjustment steps, called only from UpdateShape and UpdateReinforcement.
    /// </summary>
    protected abstract void EditOutline();
    protected abstract void EditReinforcement();
    protected abstract void EditRodsPens();
    protected abstract void EditLabels();
    protected abstract void EditDimensions();

    /// <summary>
    /// Gets or sets the outline geometry of the shape.
    /// </summary>
    protected Geometry Outline { get; set; }

    /// <summary>
    /// Gets or sets the outline guidelines.
    /// </summary>
    protected GuidelineSet OutlineGuidelines { get; set; }

    /// <summary>
    /// Gets or sets the reinforcement guidelines.
    /// </summary>
    protected GuidelineSet ReinforcementGuidelines { get; set; }

    /// <summary>
    /// Gets or sets the dimensional guidelines.
    /// </summary>
    protected GuidelineSet DimensionGuidelines { get; set; }

    public CalculationGroup CalcGroup {
        get { return scaledData.CalcGroup; }
        // The listener is taken off the current Section before the change and put back after the
        // redraw, keeping one subscription per Section; no redraw happens while isInitializing is
        // set.
        set {
            if (Section != null)
                PropertyChangedEventManager.RemoveListener(Section, this, string.Empty);
            scaledData.CalcGroup = value;
            if (!isInitializing)
                InvalidateShape();
            if (Section != null)
                PropertyChangedEventManager.AddListener(Section, this, string.Empty);
        }
    }

    /// <summary>
    /// Dimension for this beam.
    /// </summary>
    public ShapeSettings Section {
        get { return scaledData.Section; }
        // Unsubscribes from the old section before replacing it and subscribes to the new one, so
        // a replaced section no longer triggers redraws; null is allowed on either side.
        set {
            if (Section != null)
                PropertyChangedEventManager.RemoveListener(Section, this, string.Empty);
            scaledData.Section = value;
            if (!isInitializing)
                InvalidateShape();
            if (Section != null)
                PropertyChangedEventManager.AddListener(Section, this, string.Empty);
        }
    }

    /// <summary>
    /// Description of rods for this beam.
    /// </summary>
    public RodsData Rods {
        get { return rods; }
        // Only the reinforcement layers are rebuilt; the outline stays as drawn.
        set {
            if (Rods != null)
                PropertyChangedEventManager.RemoveListener(Rods, this, string.Empty);
            rods = value;
            if (!isInitializing)
                InvalidateReinforcement();
            if (Rods != null)
                PropertyChangedEventManager.AddListener(Rods, this, string.Empty);
        }
    }

    /// <summary>
    /// Stored unscaled in DataScaler, whose CornerR applies Scale; setting it triggers no redraw.
    /// </summary>
    public double CornerRadius {
        get { return scaledData.CornerRadius; }
        set { scaledData.CornerRadius = value; }
    }

    public System.Action<double> DimensionsScaleAction {
        // The method group binds to the DimensionDrawer instance present when this getter runs.
        get { return dimensionDrawer.ScalePadding; }
    }

    protected DimensionDrawer dimensionDrawer;

    #region Dimensions
    /// <summary>
    /// Kept unscaled; DimensionDrawer receives it times zoom, e.g. padding 10 at zoom 2 becomes 20.
    /// </summary>
    double dimensionPadding;

    /// <summary>
    /// Gets or sets the padding of the dimensions.
    /// </summary>
    public double DimensionPadding {
        get { return dimensionPadding; }
        set {
            dimensionPadding = value;
            dimensionDrawer.Padding = value * zoom;
        }
    }
    double dimensionProtuberance;

    /// <summary>
    /// Gets or sets the protuberance that holds the texts of the dimensions.
    /// </summary>
    public double DimensionProtuberance {
        get { return dimensionProtuberance; }
        set {
            dimensionProtuberance = value;
            dimensionDrawer.Protuberance = value * zoom;
        }
    }

    double dimensionExPadding;

    /// <summary>
    /// Gets or sets the padding between dimensions.
    /// </summary>
    public double DimensionExPadding {
        get { return dimensionExPadding; }
        set {
            dimensionExPadding = value;
            dimensionDrawer.ExPadding = value * zoom;
        }
    }
    #endregion

    double zoom = 1;

    /// <summary>
    /// Changing zoom re-pushes all three unscaled dimension values, e.g. padding 10, ex-padding 4
    /// and protuberance 6 at zoom 1.5 become 15, 6 and 9.
    /// </summary>
    public double Zoom {
        get { return zoom; }
        set {
            zoom = value;
            dimensionDrawer.Padding = DimensionPadding * zoom;
            dimensionDrawer.ExPadding = DimensionExPadding * zoom;
            dimensionDrawer.Protuberance = DimensionProtuberance * zoom;
        }
    }

    /// <summary>
    /// Multiplier applied by DataScaler to section lengths, e.g. Width 0.3 with PixelScale 500
    /// gives 150.
    /// </summary>
    public double PixelScale {
        get { return scaledData.Scale; }
        set { scaledData.Scale = value; }
    }

    /// <summary>
    /// A lookup, so several pens may share one key; only subclasses set it.
    /// </summary>
    public ILookup<string, Pen> RodPens { get; protected set; }

    [SuppressMessage("ReSharper", "UnusedParameter.Local")]

    protected void labelDescription_SpaceChanged(object sender, EventArgs e) {
        var labelDescription = sender as LabelDescription;
        var diff = labelDescription.StartPoint - labelDescription.EndPoint;
        var cur2 = diff.LengthSquared;
        var max2 = labelDescription.CurrentWidth * labelDescription.CurrentWidth;
        if (cur2 < max2 * 1.25) {
            switch (labelDescription.ShiftAlignment) {
                case ShiftOffset.Right:
                    labelDescription.EditCurrentAlignment(AlignmentX.Left, AlignmentY.Top);
                    break;
                case ShiftOffset.Top:
                    labelDescription.EditCurrentAlignment(AlignmentX.Right, AlignmentY.Bottom);
                    break;
            }
        }
        else {
            labelDescription.ResetAlignment();
        }
    }

    public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
        // Every RodsData event counts as handled, but only ShearStirrups rebuilds reinforcement.
        if (sender is RodsData) {
            if ((e as PropertyChangedEventArgs).PropertyName.Equals("ShearStirrups"))
                InvalidateReinforcement();
            return true;
        }
        if (!(sender is ShapeSettings))
            return false;

        // Checks run in order: RodThickness rebuilds reinforcement, VertexCount rebuilds
        // everything, names ending in DistanceToEdge (such as TopDistanceToEdge) only edit
        // reinforcement, ActiveLoads is handled with no redraw, and any other name edits the whole
        // shape.
        var propertyName = (e as PropertyChangedEventArgs).PropertyName;
        if (propertyName.Equals("PropertyChanged"))
            return false;
        if (propertyName.Equals("RodThickness"))
            InvalidateReinforcement();
        else if (propertyName.Equals("VertexCount"))
            InvalidateShape();
        else if (propertyName.EndsWith("DistanceToEdge"))
            UpdateReinforcement();
        else if (propertyName != "ActiveLoads")
            UpdateShape();
        return true;
    }

    /// <summary>
    /// The dash pattern is a zero-length dash followed by a gap; WPF measures dash entries in
    /// multiples of the pen's Thickness, so with Thickness equal to RodThickness × PixelScale the
    /// gap is length / (rodsCount − 1). For length 300, 4 rods, RodThickness 0.02 and PixelScale
    /// 1000: 300 / (3 × 20) = 5, and 5 × 20 = 100 = 300 / 3. rodsCount must be at least 2 for a
    /// finite gap.
    /// </summary>
    protected Pen CreateRodPen(double length, int rodsCount) {
        Pen pen = new Pen();
        double dashLength = length / ((rodsCount - 1) * Rods.RodThickness * PixelScale);
        DoubleCollection dashes = new DoubleCollection(2);
        dashes.Add(0.0);
        dashes.Add(dashLength);
        pen.DashStyle = new DashStyle(dashes, 0);
        return pen;
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public object Clone() {
        // The concrete type needs a public parameterless constructor. Section goes straight into
        // scaledData, bypassing the setter, so the clone neither subscribes to it nor rebuilds;
        // Rods goes through its setter and does both. CalcGroup, Zoom and PixelScale are not
        // copied and keep the clone's defaults.
        var clone = Activator.CreateInstance(this.GetType()) as ShapeDrawer;
        clone.scaledData.Section = Section;
        clone.Rods = Rods;
        clone.CornerRadius = CornerRadius;
        clone.DimensionPadding = DimensionPadding;
        clone.DimensionProtuberance = DimensionProtuberance;
        clone.DimensionExPadding = DimensionExPadding;
        return clone;
    }

    /// <summary>
    /// All collections, the scaler and the dimension drawer are created here, so setters such as
    /// Zoom and DimensionPadding can reach dimensionDrawer without null checks.
    /// </summary>
    public ShapeDrawer() {
        GeometryList = new List<KeyValuePair<string, Geometry>>();
        ShearGeometryList = new List<KeyValuePair<string, Geometry>>(1);
        LabelList = new List<KeyValuePair<string, LabelDescription>>();
        PenList = new List<KeyValuePair<string, Pen>>();
        reinforecementGeometries = new Dictionary<string, Geometry>();
        labels = new Dictionary<string, LabelDescription>();
        scaledData = new DataScaler(1000);
        zoom = 1;
        dimensionDrawer = new DimensionDrawer();
        InitializeDrawer(this);
        Geometries = new Dictionary<string, ILookup<string, Geometry>>(3);
        Labels = new Dictionary<string, ILookup<string, LabelDescription>>(2);
        Guidelines = new Dictionary<string, IDictionary<string, GuidelineSet>>(3);
    }

    public virtual void InvalidateShape() {
        // Each layer's event is raised after its data is rebuilt, and the reinforcement rebuild
        // follows the outline.
        InitializeOutline();
        OnLayerInvalidated(new LayerChangedEventArgs(LayerInvalidationReason.DesignValidated));
        InvalidateReinforcement();
    }

    public virtual void InvalidateReinforcement() {
        // Labels are rebuilt before the reinforcement event, and dimensions come last with their
        // own event.
        InitializeReinforcement();
        InitializeLabels();
        OnLayerInvalidated(new LayerChangedEventArgs(LayerInvalidationReason.ReinforcementAdded));
        InitializeDimensions();
        OnLayerInvalidated(new LayerChangedEventArgs(LayerInvalidationReason.DimensionsChanged));
    }

    public virtual void UpdateShape() {
        // Mirrors InvalidateShape, but with the Edit steps and updated events instead of
        // invalidated ones.
        EditOutline();
        OnLayerUpdated(new LayerChangedEventArgs(LayerInvalidationReason.DesignValidated));
        UpdateReinforcement();
    }

    public virtual void UpdateReinforcement() {
        EditReinforcement();
        EditLabels();
        OnLayerUpdated(new LayerChangedEventArgs(LayerInvalidationReason.ReinforcementAdded));
        EditDimensions();
        OnLayerUpdated(new LayerChangedEventArgs(LayerInvalidationReason.DimensionsChanged));
    }

    public void InitializeDimensionZoom() {
        // Passes a default Duration, whereas EditDimensionZoom passes the drawer's own Duration.
        dimensionDrawer.UpdateDimensions(new Duration());
    }

    public void EditDimensionZoom() {
        dimensionDrawer.UpdateDimensions(Duration);
    }

    protected partial class DataScaler {
        public double Scale { get; set; }

        public ShapeSettings Section { get; set; }

        public double CornerRadius { get; set; }

        public int VertexCount {
            get { return Section.VertexCount; }
        }

        public double Diameter {
            get { return Section.Diameter * Scale; }
        }

        public double Width {
            get { return Section.Width * Scale; }
        }

        public double Height {
            get { return Section.Height * Scale; }
        }

        public double TopFlangeHeight {
            get { return Section.TopFlangeHeight * Scale; }
        }

        public double TopFlangeWidth {
            get { return Section.TopFlangeWidth * Scale; }
        }

        public double BottomFlangeHeight {
            get { return Section.BottomFlangeHeight * Scale; }
        }

        public double BottomFlangeWidth {
            get { return Section.BottomFlangeWidth * Scale; }
        }

        public LoadsType LoadStyle {
            get { return Section.LoadStyle; }
        }

        public CalculationGroup CalcGroup { get; set; }

        public double DistanceToEdge {
            get { return Section.DistanceToEdge * Scale; }
        }

        public double TopDistanceToEdge {
            get { return Section.TopDistanceToEdge * Scale; }
        }

        public double BottomDistanceToEdge {
            get { return Section.BottomDistanceToEdge * Scale; }
        }

        /// <summary>
        /// Scales the stored CornerRadius rather than a section value.
        /// </summary>
        public double CornerR {
            get { return CornerRadius * Scale; }
        }
    }
}
}
