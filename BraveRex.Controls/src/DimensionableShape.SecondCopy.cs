/*
 * Defines an abstract WPF shape base that keeps a second pen, used only for dimension parts, and
 * exports the shape to a netDxf document. Eleven dependency properties are registered: nine
 * DimensionStroke* properties each write one setting into a private Pen, and OnDimensionPenChanged
 * then gives every part in the dimensions container its own clone of it. The other two,
 * protuberance and extension line padding, go to the DimensionDrawer instead. Static
 * CreateDimension helpers build dimension objects through caller-supplied factories, register
 * their labels and add them to a caller's set. The export methods walk the part containers and
 * turn WPF geometries and labels into DXF circles, lines, polylines and texts, shifting, scaling
 * and flipping Y on the way.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

using BraveRex.Controls.Primitives;

using netDxf;
using netDxf.Entities;
using netDxf.Tables;

namespace BraveRex.Controls
{
    /// <summary>
    /// Adds a separate, style-able pen for dimension parts and exports shape parts and labels to
    /// DXF. Every exported coordinate and radius is multiplied by coeff, 1 unless a subclass sets
    /// it.
    /// </summary>
    public abstract class DimensionableShape : ScalableShape
    {
        private const double RollForward = 4;
        private const double DefaultProtuberance = 20;
        private const double MinExtensionLinePadding = 0;

        /// <summary>
        /// Built in the constructor; only the protuberance and padding change callbacks write to it
        /// here, so its two values follow the dependency properties.
        /// </summary>
        protected readonly DimensionDrawer dimensionDrawer;
        /// <summary>
        /// Labels made by the CreateDimension overloads that build their own label are added to
        /// whatever container the caller passes, which can be this one; GetGeometriesToDXF exports
        /// it on the "DimensionLabels" layer.
        /// </summary>
        protected readonly ShapePartContainer<LabelShapePart> dimensionLabels;
        /// <summary>
        /// Holds the geometry parts of dimensions; every part in it gets a fresh clone of
        /// dimensionPen each time a pen property changes, and GetGeometriesToDXF exports it on the
        /// "Dimensions" layer.
        /// </summary>
        protected readonly ShapePartContainer<GeometryShapePart> dimensions;

        /// <summary>
        /// Multiplies positions and radii on export, but pen thickness and text height are written
        /// unscaled, so a coeff of 10 enlarges geometry tenfold while text stays at height 6.
        /// </summary>
        protected double coeff;
        /// <summary>
        /// Mutated in place by every DimensionStroke* change callback and never handed out
        /// directly; parts only ever receive clones through DimensionPen.
        /// </summary>
        private readonly Pen dimensionPen = new Pen();

        /// <summary>
        /// Each of these fields is assigned once in the static constructor; the nine
        /// DimensionStroke* properties feed dimensionPen, and the last two feed dimensionDrawer.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeProperty;
        public static readonly DependencyProperty DimensionStrokeThicknessProperty;
        public static readonly DependencyProperty DimensionStrokeStartLineCapProperty;
        public static readonly DependencyProperty DimensionStrokeEndLineCapProperty;
        public static readonly DependencyProperty DimensionStrokeLineJoinProperty;
        public static readonly DependencyProperty DimensionStrokeMiterLimitProperty;
        public static readonly DependencyProperty DimensionStrokeDashCapProperty;
        public static readonly DependencyProperty DimensionStrokeDashArrayProperty;
        public static readonly DependencyProperty DimensionStrokeDashOffsetProperty;
        public static readonly DependencyProperty DimensionProtuberanceProperty;
        public static readonly DependencyProperty ExtensionLinePaddingProperty;

        /// <summary>
        /// Change callbacks cast the sender straight to DimensionableShape, while the two coercion
        /// callbacks check the type first and return the value unchanged for any other object.
        /// </summary>
        static DimensionableShape()
        {
            // Defaults to null, so until a brush is set the dimension pen has no brush; the DXF
            // export reads pen.Brush as a SolidColorBrush.
            DimensionStrokeProperty = DependencyProperty.Register(nameof(DimensionStroke), typeof(Brush), typeof(DimensionableShape),
                new UIPropertyMetadata(null, (e, o) => ((DimensionableShape)e).OnDimensionStrokeChanged((Brush)o.OldValue, (Brush)o.NewValue)));

            // Coercion runs before the change callback, so the pen only ever receives the coerced
            // thickness; the default is 0.
            DimensionStrokeThicknessProperty = DependencyProperty.Register(nameof(DimensionStrokeThickness), typeof(double), typeof(DimensionableShape),
                new UIPropertyMetadata(0.0, (e, o) => ((DimensionableShape)e).OnDimensionStrokeThicknessChanged((double)o.OldValue, (double)o.NewValue), (e, o) => (e is DimensionableShape p) ? p.OnCoerceDimensionStrokeThikness((double)o) : o));

            DimensionStrokeStartLineCapProperty = DependencyProperty.Register(nameof(DimensionStrokeStartLineCap), typeof(PenLineCap), typeof(DimensionableShape),
                new UIPropertyMetadata(PenLineCap.Flat, (e, o) => ((DimensionableShape)e).OnDimensionStrokeStartLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue)));

            DimensionStrokeEndLineCapProperty = DependencyProperty.Register(nameof(DimensionStrokeEndLineCap), typeof(PenLineCap), typeof(DimensionableShape),
                new UIPropertyMetadata(PenLineCap.Flat, (e, o) => ((DimensionableShape)e).OnDimensionStrokeEndLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue)));

            DimensionStrokeLineJoinProperty = DependencyProperty.Register(nameof(DimensionStrokeLineJoin), typeof(PenLineJoin), typeof(DimensionableShape),
                new UIPropertyMetadata(PenLineJoin.Miter, (e, o) => ((DimensionableShape)e).OnDimensionStrokeLineJoinChanged((PenLineJoin)o.OldValue, (PenLineJoin)o.NewValue)));

            // Default miter limit 4 matches the WPF Pen default.
            DimensionStrokeMiterLimitProperty = DependencyProperty.Register(nameof(DimensionStrokeMiterLimit), typeof(double), typeof(DimensionableShape),
                new UIPropertyMetadata(4d, (e, o) => ((DimensionableShape)e).OnDimensionStrokeMiterLimitChanged((double)o.OldValue, (double)o.NewValue)));

            DimensionStrokeDashCapProperty = DependencyProperty.Register(nameof(DimensionStrokeDashCap), typeof(PenLineCap), typeof(DimensionableShape),
                new UIPropertyMetadata(PenLineCap.Flat, (e, o) => ((DimensionableShape)e).OnDimensionStrokeDashCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue)));

            // A null default means dimension lines start solid; the change callback builds a
            // DashStyle only once an array is assigned.
            DimensionStrokeDashArrayProperty = DependencyProperty.Register(nameof(DimensionStrokeDashArray), typeof(DoubleCollection), typeof(DimensionableShape),
                new UIPropertyMetadata(null, (e, o) => ((DimensionableShape)e).OnDimensionStrokeDashArrayChanged((DoubleCollection)o.OldValue, (DoubleCollection)o.NewValue)));

            DimensionStrokeDashOffsetProperty = DependencyProperty.Register(nameof(DimensionStrokeDashOffset), typeof(double), typeof(DimensionableShape),
                new UIPropertyMetadata(0.0, (e, o) => ((DimensionableShape)e).OnDimensionStrokeDashOffsetChanged((double)o.OldValue, (double)o.NewValue)));

            // Registered with a default of 4 and coerced like the thickness, so the drawer only
            // receives the coerced value.
            DimensionProtuberanceProperty = DependencyProperty.Register(nameof(DimensionProtuberance), typeof(double), typeof(DimensionableShape),
                new UIPropertyMetadata(4d, (e, o) => ((DimensionableShape)e).OnDimensionProtuberanceChanged((double)o.OldValue, (double)o.NewValue), (e, o) => (e is DimensionableShape p) ? p.OnCoerceDimensionProtuberance((double)o) : o));
            
            // No coercion is registered here, so negative padding reaches the drawer unchanged.
            ExtensionLinePaddingProperty = DependencyProperty.Register(nameof(ExtensionLinePadding), typeof(double), typeof(DimensionableShape),
                new UIPropertyMetadata(0.0, (e, o) => ((DimensionableShape)e).OnExtensionLinePaddingChanged((double)o.OldValue, (double)o.NewValue)));
        }

        /// <summary>
        /// Makes the dimension containers and the drawer that the change callbacks and the export
        /// use; the drawing is exported at its own size.
        /// </summary>
        protected DimensionableShape()
        {
            this.coeff = 1;
            // Parts added here are hit-testable through the base class container;
            // OnDimensionPenChanged iterates this container to restyle dimension lines.
            this.dimensions = CreateHitTestableContainer<GeometryShapePart>();
            this.dimensionLabels = CreateHitTestableContainer<LabelShapePart>();
            // Created after the containers; its Protuberance and ExPadding are only set when the
            // matching properties change, so they are not copied from the defaults here.
            this.dimensionDrawer = new DimensionDrawer();
        }

        /// <summary>
        /// Returns a new Pen on each read, so every dimension part owns a separate Pen; later edits
        /// to dimensionPen do not reach a part until OnDimensionPenChanged assigns it a new clone.
        /// </summary>
        protected Pen DimensionPen => (Pen)this.dimensionPen.Clone();

        /// <summary>
        /// Brush for all dimension parts; assigning it copies the brush into dimensionPen and
        /// restyles every existing dimension part.
        /// </summary>
        public Brush DimensionStroke	
        {
            get { return (Brush)GetValue(DimensionStrokeProperty); }
            set { SetValue(DimensionStrokeProperty, value); }
        }

        protected virtual void OnDimensionStrokeChanged(Brush oldValue, Brush newValue)
        {
            // Every pen callback below follows the same two steps: write the value into
            // dimensionPen, then push clones to the parts; skipping the second step would leave
            // parts drawn with the previous pen.
            dimensionPen.Brush = newValue;
            OnDimensionPenChanged();
        }

        public double DimensionStrokeThickness	
        {
            get { return (double)GetValue(DimensionStrokeThicknessProperty); }
            set { SetValue(DimensionStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// The returned value becomes the effective property value, so a thickness of -1.5 is
        /// stored and applied as 1.5.
        /// </summary>
        protected virtual object OnCoerceDimensionStrokeThikness(double value)
        {
            return Math.Abs(value.GetValueOrDefault());
        }

        protected virtual void OnDimensionStrokeThicknessChanged(double oldValue, double newValue)
        {
            dimensionPen.Thickness = newValue;
            OnDimensionPenChanged();
        }

        public PenLineCap DimensionStrokeStartLineCap	
        {
            get { return (PenLineCap)GetValue(DimensionStrokeStartLineCapProperty); }
            set { SetValue(DimensionStrokeStartLineCapProperty, value); }
        }

        protected virtual void OnDimensionStrokeStartLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            dimensionPen.StartLineCap = newValue;
            OnDimensionPenChanged();
        }

        public PenLineCap DimensionStrokeEndLineCap
        {
            get { return (PenLineCap)GetValue(DimensionStrokeEndLineCapProperty); }
            set { SetValue(DimensionStrokeEndLineCapProperty, value); }
        }

        protected virtual void OnDimensionStrokeEndLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            dimensionPen.EndLineCap = newValue;
            OnDimensionPenChanged();
        }

        public PenLineJoin DimensionStrokeLineJoin	
        {
            get { return (PenLineJoin)GetValue(DimensionStrokeLineJoinProperty); }
            set { SetValue(DimensionStrokeLineJoinProperty, value); }
        }

        protected virtual void OnDimensionStrokeLineJoinChanged(PenLineJoin oldValue, PenLineJoin newValue)
        {
            dimensionPen.LineJoin = newValue;
            OnDimensionPenChanged();
        }

        public double DimensionStrokeMiterLimit	
        {
            get { return (double)GetValue(DimensionStrokeMiterLimitProperty); }
            set { SetValue(DimensionStrokeMiterLimitProperty, value); }
        }

        protected virtual void OnDimensionStrokeMiterLimitChanged(double oldValue, double newValue)
        {
            dimensionPen.MiterLimit = newValue;
            OnDimensionPenChanged();
        }

        public PenLineCap DimensionStrokeDashCap
        {
            get { return (PenLineCap)GetValue(DimensionStrokeDashCapProperty); }
            set { SetValue(DimensionStrokeDashCapProperty, value); }
        }

        protected virtual void OnDimensionStrokeDashCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            dimensionPen.DashCap = newValue;
            OnDimensionPenChanged();
        }

        public DoubleCollection DimensionStrokeDashArray
        {
            get { return (DoubleCollection)GetValue(DimensionStrokeDashArrayProperty); }
            set { SetValue(DimensionStrokeDashArrayProperty, value); }
        }

        protected virtual void OnDimensionStrokeDashArrayChanged(DoubleCollection oldValue, DoubleCollection newValue)
        {
            // A fresh DashStyle is built from the current DimensionStrokeDashOffset, so an offset
            // set before the array still takes effect.
            if (newValue != null)
            {
                dimensionPen.DashStyle =
                    new DashStyle(newValue, DimensionStrokeDashOffset);
            }
            else
            {
                // A null array removes dashing and the dimension pen draws solid again.
                dimensionPen.DashStyle = null;
            }
            OnDimensionPenChanged();
        }

        public double DimensionStrokeDashOffset
        {
            get { return (double)GetValue(DimensionStrokeDashOffsetProperty); }
            set { SetValue(DimensionStrokeDashOffsetProperty, value); }
        }

        protected virtual void OnDimensionStrokeDashOffsetChanged(double oldValue, double newValue)
        {
            // The offset can only be stored on an existing DashStyle; when no array has been set,
            // the value stays in the property and is read when an array is assigned later.
            var dashStyle = dimensionPen.DashStyle;
            if (dashStyle != null)
            {
                dashStyle.Offset = newValue;
            }
            
            OnDimensionPenChanged();
        }
                
        public double DimensionProtuberance
        {
            get { return (double)GetValue(DimensionProtuberanceProperty); }
            set { SetValue(DimensionProtuberanceProperty, value); }
        }
        
        /// <summary>
        /// Negative protuberance, such as -8, is turned into 8 before the drawer sees it.
        /// </summary>
        protected virtual double OnCoerceDimensionProtuberance(double value)
        {
            return Math.Abs(value.GetValueOrDefault());
        }

        protected virtual void OnDimensionProtuberanceChanged(double oldValue, double newValue)
        {
            // Only the drawer is updated; no pen is pushed and nothing here rebuilds existing
            // dimension geometry.
            this.dimensionDrawer.Protuberance = newValue;
        }
        
        public double ExtensionLinePadding	
        {
            get { return (double)GetValue(ExtensionLinePaddingProperty); }
            set { SetValue(ExtensionLinePaddingProperty, value); }
        }        
        
        protected virtual void OnExtensionLinePaddingChanged(double oldValue, double newValue)
        {
            // Passed to the drawer as-is; like protuberance, this does not restyle or rebuild
            // parts by itself.
            this.dimensionDrawer.ExPadding = newValue;
        }        
                        
        /// <summary>
        /// Only parts already in the container are restyled; each gets its own clone through
        /// DimensionPen, so the parts never share a Pen instance.
        /// </summary>
        protected virtual void OnDimensionPenChanged()
        {
            foreach (var component in this.dimensions)
            {
                component.Pen = this.DimensionPen;
            }
        }

        /// <summary>
        /// Writes shape geometry, dimension lines, shape labels and dimension labels, in that
        /// order, each on its own named layer; geometry is never dash-dotted here, and
        /// horizontalOffset shifts every x before coeff is applied.
        /// </summary>
        public virtual void GetGeometriesToDXF(DxfDocument dxf, double horizontalOffset = 0)
        {
            ContainerToDxf(this.geometries, dxf, "Geometry", false, horizontalOffset);
            ContainerToDxf(this.dimensions, dxf, "Dimensions", false, horizontalOffset);
            TextContainerToDxf(this.labels, dxf, "Labels", horizontalOffset);
            TextContainerToDxf(this.dimensionLabels, dxf, "DimensionLabels", horizontalOffset);
        }

        /// <summary>
        /// Creates and registers a label named after the dimension, lets the caller configure it,
        /// then builds the dimension through the factory and adds it to the set; the label is
        /// already in the container if the factory throws.
        /// </summary>
        protected static T CreateDimension<T>(Func<string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
            Action<LabelShapePart> initializeLabel,
            ISet<DimensionBase> dimensions, ShapePartContainer<LabelShapePart> labels,
            string name, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            where T : DimensionBase
        {
            var label = new LabelShapePart(name);
            labels.Add(label);
            
            if (initializeLabel != null)
            {
                initializeLabel(label);
            }

            var dimension = createDimension.Invoke(name, label, pinPoint1, pinPoint2, orientation);
            // ISet.Add ignores a dimension the set already holds, but the new object is still
            // returned to the caller.
            dimensions.Add(dimension);

            return dimension;
        }
        
        /// <summary>
        /// Same steps as CreateDimension, but the factory is always called with true for its flag
        /// and no orientation is passed.
        /// </summary>
        protected static T CreateRotateableDimension<T>(Func<string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
            Action<LabelShapePart> initializeLabel,
            ISet<DimensionBase> dimensions, ShapePartContainer<LabelShapePart> labels,
            string name, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase
        {
            var label = new LabelShapePart(name);
            labels.Add(label);
            
            if (initializeLabel != null)
            {
                initializeLabel(label);
            }

            var dimension = createDimension.Invoke(name, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dimension);

            return dimension;
        }

        /// <summary>
        /// Variant for factories that also take a display text, passed through unchanged with the
        /// new label.
        /// </summary>
        protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
            Action<LabelShapePart> initializeLabel,
            ISet<DimensionBase> dimensions, ShapePartContainer<LabelShapePart> labels,
            string name, string text, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            where T : DimensionBase
        {
            var label = new LabelShapePart(name);
            labels.Add(label);
            
            if (initializeLabel != null)
            {
                initializeLabel(label);
            }

            var dimension = createDimension.Invoke(name, text, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dimension);

            return dimension;
        }

        /// <summary>
        /// Passes both flags through as given, so the factory decides what rotatable and direct
        /// mean.
        /// </summary>
        protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, Vector?, bool, bool, T> createDimension,
            Action<LabelShapePart> initializeLabel,
            ISet<DimensionBase> dimensions, ShapePartContainer<LabelShapePart> labels,
            string name, string text, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation, bool isRotateable, bool isDirect)
            where T : DimensionBase
        {
            var label = new LabelShapePart(name);
            labels.Add(label);
            
            if (initializeLabel != null)
            {
                initializeLabel(label);
            }

            var dimension = createDimension.Invoke(
                name, text, label, pinPoint1, pinPoint2, orientation, isRotateable, isDirect);
            dimensions.Add(dimension);

            return dimension;
        }
        
        /// <summary>
        /// These overloads take an existing label and neither create nor register one, so the
        /// caller must already hold the label in a container if it is to be drawn or exported.
        /// </summary>
        protected static T CreateRotateableDimension<T>(Func<string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
            ISet<DimensionBase> dimensions, 
            string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase
        {
            var dimension = createDimension.Invoke(name, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dimension);

            return dimension;
        }

        protected static T CreateDimension<T>(Func<string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
            ISet<DimensionBase> dimensions, 
            string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            where T : DimensionBase
        {
            var dimension = createDimension.Invoke(name, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dimension);

            return dimension;
        }

        protected static T CreateRotateableDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
            ISet<DimensionBase> dimensions, 
            string name, ILabel label, string text, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase
        {
            var dimension = createDimension.Invoke(name, text, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dimension);

            return dimension;
        }

        protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
            ISet<DimensionBase> dimensions, 
            string name, ILabel label, string text, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            where T : DimensionBase
        {
            var dimension = createDimension.Invoke(name, text, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dimension);

            return dimension;
        }
        
        /// <summary>
        /// The thin factories below match the delegate shapes of the generic helpers, so a method
        /// group such as CreateDimension or CreateDirectDimension can be passed as createDimension.
        /// </summary>
        protected static Dimension CreateDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
        {
            return new Dimension(name, label, pinPoint1, pinPoint2, isRotateable);
        }

        protected static DirectDimension CreateDirectDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
        {
            return new DirectDimension(name, label, pinPoint1, pinPoint2, isRotateable);
        }

        protected static Dimension CreateDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
        {
            return new Dimension(name, label, pinPoint1, pinPoint2, orientation);
        }

        protected static DirectDimension CreateDirectDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
        {
            return new DirectDimension(name, label, pinPoint1, pinPoint2, orientation);
        }

        protected static Dimension CreateDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
        {
            return new Dimension(name, text, label, pinPoint1, pinPoint2, orientation);
        }

        protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
        {
            return new DirectDimension(name, text, label, pinPoint1, pinPoint2, orientation);
        }

        protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation, bool isRotateable, bool isDirect)
        {
            return new DirectDimension(name, text, label, pinPoint1, pinPoint2, orientation, isRotateable, isDirect);
        }

        protected static Dimension CreateDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
        {
            return new Dimension(name, text, label, pinPoint1, pinPoint2, isRotateable);
        }

        protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
        {
            return new DirectDimension(name, text, label, pinPoint1, pinPoint2, isRotateable);
        }

        #region Export DXF
        
        /// <summary>
        /// Exports every GeometryDrawing of every part with that drawing's own pen; the foreach
        /// casts each drawing to GeometryDrawing.
        /// </summary>
        protected void ContainerToDxf(ShapePartContainer<GeometryShapePart> container, DxfDocument dxf, string layerName, bool isDashDot = false, double horizontalOffset = 0)
        {
            foreach (var shapePart in container)
            {
                foreach (GeometryDrawing drawing in shapePart.Drawings)
                {
                    this.AddGeometryToDxf(drawing.Geometry, drawing.Pen, dxf, layerName, isDashDot, horizontalOffset);
                }
            }
        }

        /// <summary>
        /// Chooses the export by runtime type: geometry parts export as shapes, visual parts as two
        /// texts, and parts of any other type are skipped without error.
        /// </summary>
        protected void ContainerToDxf(ShapePartContainer<IShapePart> container, DxfDocument dxf, string layerName, bool isDashDot = false, double horizontalOffset = 0)
        {
            foreach (var shapePart in container)
            {
                if (shapePart is GeometryShapePart)
                {
                    this.GeometryShapePartToDXF(shapePart as GeometryShapePart, dxf, layerName, isDashDot, horizontalOffset);
                }
                else if (shapePart is VisualShapePart)
                {
                    this.VisualShapePartToDXF(shapePart as VisualShapePart, dxf, layerName, horizontalOffset);
                }
            }
        }
        
        protected void GeometryShapePartToDXF(GeometryShapePart shapePart, DxfDocument dxf, string layerName, bool isDashDot, double horizontalOffset)
        {
            // A null part is skipped, so the caller's as-cast may yield null without harm.
            if (shapePart is null)
            {
                return;
            }
            
            foreach (var drawing in shapePart.Drawings)
            {
                this.AddGeometryToDxf(drawing.Geometry, drawing.Pen, dxf, layerName, isDashDot, horizontalOffset);
            }
        }

        protected void VisualShapePartToDXF(VisualShapePart shapePart, DxfDocument dxf, string layerName, double horizontalOffset)
        {
            if (shapePart != null)
            {
                // Both labels use text height 6; a null label is skipped inside AddTextToDxf.
                this.AddTextToDxf(shapePart.Label1, dxf, layerName, 6, horizontalOffset);
                this.AddTextToDxf(shapePart.Label2, dxf, layerName, 6, horizontalOffset);
            }
        }

        /// <summary>
        /// Maps drawing coordinates to DXF as x' = (x + horizontalOffset) * coeff and y' = -coeff *
        /// (y - verticalOffset); with coeff 2 and horizontalOffset 100, point (10, 5) becomes (220,
        /// -10), because the DXF Y axis points up and WPF Y points down.
        /// </summary>
        protected void AddGeometryToDxf(Geometry geometry, Pen pen, DxfDocument dxf, string layerName, bool isDashDot = false, double horizontalOffset = 0, double verticalOffset = 0)
        {
            // A missing pen or geometry exports nothing and does not throw.
            if (pen == null || geometry == null)
            {
                return;
            }
            
            netDxf.Entities.Line dxfLine;
            // The cast requires the pen brush to be a SolidColorBrush; the colour's R, G and B are
            // copied to each entity and alpha is dropped.
            var color = ((SolidColorBrush)pen.Brush).Color;
            // A new Layer object is created for each call, named by layerName.
            var layer = new netDxf.Tables.Layer(layerName);
            if (isDashDot)
            {
                // Dash-dot is set on the layer here and again on line entities below; circles and
                // polylines rely on the layer alone.
                layer.LineType = LineType.DashDot;
            }
            
            if (geometry is EllipseGeometry ellipse)
            {   
                // Only RadiusX is used, so an ellipse with radii 3 and 5 becomes a circle of
                // radius 3 * coeff.
                var circle = new netDxf.Entities.Circle
                {
                    Layer = layer,
                    Color = new AciColor(color.R, color.G, color.B),
                    Center = new netDxf.Vector3f(
                        (ellipse.Center.X + horizontalOffset) * this.coeff,
                        -1 * this.coeff * (ellipse.Center.Y - verticalOffset),
                        0),
                    Radius = ellipse.RadiusX * this.coeff,
                    Thickness = pen.Thickness
                };
                dxf.AddEntity(circle);
            }
            else if (geometry is LineGeometry line)
            {
                dxfLine = new netDxf.Entities.Line(new netDxf.Vector3f((line.StartPoint.X + horizontalOffset) * this.coeff, -1 * this.coeff * (line.StartPoint.Y - verticalOffset), 0),
                    new netDxf.Vector3f((line.EndPoint.X + horizontalOffset) * this.coeff, -1 * this.coeff * (line.EndPoint.Y - verticalOffset), 0));
                dxfLine.Layer = layer;
                dxfLine.Thickness = pen.Thickness;
                dxfLine.Color = new AciColor(color.R, color.G, color.B);
                if (isDashDot)
                {
                    dxfLine.LineType = LineType.DashDot;
                }
                dxf.AddEntity(dxfLine);
            }
            else if (geometry is StreamGeometry)
            {
                // Stream geometries are converted to outlines; if the outline has no figures, the
                // geometry is widened with the shape's own Pen, not the pen argument, and outlined
                // again.
                var pathGeometry = geometry.GetOutlinedPathGeometry();
                if (pathGeometry.Figures.Count == 0)
                {
                    pathGeometry = geometry.GetWidenedPathGeometry(this.Pen).GetOutlinedPathGeometry();
                }
                foreach (var pathFigure in pathGeometry.Figures)
                {
                    // Each figure becomes its own polyline that starts at the figure's start
                    // point.
                    var polyline = new netDxf.Entities.Polyline();
                    polyline.Layer = layer;
                    polyline.Color = new AciColor(color.R, color.G, color.B);
                    polyline.Thickness = pen.Thickness;
                    polyline.Vertexes.Add(new PolylineVertex((pathFigure.StartPoint.X + horizontalOffset) * this.coeff, -1 * this.coeff * (pathFigure.StartPoint.Y - verticalOffset)));
                    for (int i = 0; i < pathFigure.Segments.Count; i++)
                    {
                        var pathSegment = (PathSegment)pathFigure.Segments[i];

                        // Line and polyline segments add their end points directly, in order.
                        if (pathSegment is LineSegment)
                        {
                            var ls = pathSegment as LineSegment;
                            polyline.Vertexes.Add(new PolylineVertex((ls.Point.X + horizontalOffset) * this.coeff, -1 * this.coeff * (ls.Point.Y - verticalOffset)));
                        }
                        else if (pathSegment is PolyLineSegment)
                        {
                            var pls = pathSegment as PolyLineSegment;
                            foreach (System.Windows.Point p in pls.Points)
                            {
                                polyline.Vertexes.Add(
                                    new PolylineVertex((p.X + horizontalOffset) * this.coeff, -1 * this.coeff * (p.Y - verticalOffset)));
                            }
                        }
                        else if (pathSegment is PolyBezierSegment)
                        {
                            var pbs = pathSegment as PolyBezierSegment;
                            foreach (System.Windows.Point p in pbs.Points)
                            {
                                polyline.Vertexes.Add(new PolylineVertex((p.X + horizontalOffset) * this.coeff, -1 * this.coeff * (p.Y - verticalOffset)));
                            }
                        }
                        else if (pathSegment is BezierSegment)
                        {
                            var bs = pathSegment as BezierSegment;
                            polyline.Vertexes.Add(new PolylineVertex((bs.Point1.X + horizontalOffset) * this.coeff, -1 * this.coeff * (bs.Point1.Y - verticalOffset)));
                            polyline.Vertexes.Add(new PolylineVertex((bs.Point2.X + horizontalOffset) * this.coeff, -1 * this.coeff * (bs.Point2.Y - verticalOffset)));
                            polyline.Vertexes.Add(new PolylineVertex((bs.Point3.X + horizontalOffset) * this.coeff, -1 * this.coeff * (bs.Point3.Y - verticalOffset)));
                        }
                        else
                        {
                            // Any other segment type, such as an arc or quadratic Bezier, stops
                            // the export with NotSupportedException; entities already added to dxf
                            // stay there.
                            throw new NotSupportedException();
                        }
                    }
                    dxf.AddEntity(polyline);
                }
            }
            else if (geometry is GeometryGroup)
            {
                var geometryGroup = (GeometryGroup)geometry;
                foreach (var childGeometry in geometryGroup.Children)
                {
                    // Children inherit the same pen, layer name, dash flag and both offsets.
                    this.AddGeometryToDxf(childGeometry, pen, dxf, layerName, isDashDot, horizontalOffset, verticalOffset);
                }
            }
            else
            {
                // Any other geometry becomes one polyline across all figures, so separate figures
                // are joined into one chain of vertices.
                var pathGeometry = geometry.GetOutlinedPathGeometry();
                var polyline = new netDxf.Entities.Polyline();
                polyline.Layer = layer;
                polyline.Color = new AciColor(color.R, color.G, color.B);
                polyline.Thickness = pen.Thickness;
                foreach (var pathFigure in pathGeometry.Figures)
                {
                    polyline.Vertexes.Add(new PolylineVertex((pathFigure.StartPoint.X + horizontalOffset) * this.coeff, -1 * this.coeff * (pathFigure.StartPoint.Y - verticalOffset)));
                    // Only the first segment of each figure is read, and only when it is a
                    // PolyLineSegment; otherwise the figure adds just its start point.
                    var pls = pathFigure.Segments[0] as PolyLineSegment;
                    if (pls != null)
                    {
                        foreach (var p in pls.Points)
                        {
                            polyline.Vertexes.Add(
                                new PolylineVertex((p.X + horizontalOffset) * this.coeff, -1 * this.coeff * (p.Y - verticalOffset)));
                        }
                    }
                }
                dxf.AddEntity(polyline);
            }
        }

        /// <summary>
        /// Label containers are flattened one level; any item that is not a LabelShapePart becomes
        /// null through the as-cast and is skipped by AddTextToDxf.
        /// </summary>
        protected void TextContainerToDxf(ShapePartContainer<ILabelShapePart> labelsContainer, DxfDocument dxf, string layerName, double horizontalOffset = 0)
        {
            foreach (var shapePart in labelsContainer)
            {
                if (shapePart is LabelContainerShapePart)
                {
                    var labelContainer = shapePart as LabelContainerShapePart;
                    foreach (ILabelShapePart labelShapePart in labelContainer.Children)
                    {
                        this.AddTextToDxf(labelShapePart as LabelShapePart, dxf, layerName, 6, horizontalOffset);
                    }
                }
                else
                {
                    this.AddTextToDxf(shapePart as LabelShapePart, dxf, layerName, 6, horizontalOffset);
                }
            }
        }

        /// <summary>
        /// Overload for containers that already hold LabelShapePart items; each item is exported at
        /// text height 6.
        /// </summary>
        protected void TextContainerToDxf(ShapePartContainer<LabelShapePart> labelsContainer, DxfDocument dxf, string layerName, double horizontalOffset = 0)
        {
            foreach (var shapePart in labelsContainer)
            {
                this.AddTextToDxf(shapePart, dxf, layerName, 6, horizontalOffset);
            }
        }

        /// <summary>
        /// Places the text at the midpoint of the label's start and end points; verticalOffset is
        /// not applied here, and the text height is not scaled by coeff.
        /// </summary>
        protected void AddTextToDxf(LabelShapePart label, DxfDocument dxf, string layerName, double textHeight, double horizontalOffset = 0)
        {
            double x, y;
            netDxf.TextAlignment alignment;

            if (label is null)
            {
                return;
            }
            
            var p1 = label.StartPoint;
            var p2 = label.EndPoint;

            // A label whose ends differ in Y is right-aligned 3 units left of its midpoint; a
            // level label is bottom-centred on it.
            if (Math.Abs((p2 - p1).Y) > 0)
            {
                alignment = netDxf.TextAlignment.MiddleRight;
                x = (p1.X + p2.X) / 2 - 3;
            }
            else
            {
                alignment = netDxf.TextAlignment.BottomCenter;
                x = (p1.X + p2.X) / 2;
            }
                                
            // Lowers the anchor by half the text height: for ends (0, 10) and (40, 10) with height
            // 6 the text sits at x 20 and y 7, written as (20 * coeff, -7 * coeff).
            y = (p1.Y + p2.Y) / 2 - (textHeight / 2);
            // Characters from code 127 up are escaped before they reach the DXF text entity.
            var title = EscapeText(label.Text);
            var text = new netDxf.Entities.Text(title, new netDxf.Vector3f((x + horizontalOffset) * this.coeff, -1 * this.coeff * y, 0), textHeight)
            {
                Alignment = alignment
            };

            // Each text gets its own new Layer object carrying layerName.
            text.Layer = new netDxf.Tables.Layer(layerName);
            dxf.AddEntity(text);
        }

        /// <summary>
        /// Each UTF-16 unit with code 127 or above becomes the DXF unicode escape "\U+"
        /// followed by its code as four hex digits, so 'é' (0xE9) is written as
        /// \U+00E9. The two halves of a surrogate pair are escaped separately. The
        /// title must not be null, because Length is read without a check.
        /// </summary>
        private string EscapeText(string title)
        {
            int charMaxLength = title.Length;

            StringBuilder sb = new StringBuilder(charMaxLength);

            for (int i = 0; i < charMaxLength; i++)
            {
                var ch = title[i];
                if (IsPlainChar(ch))
                {
                    sb.Append(ch);
                }
                else
                {
                    sb.Append("\\U+");
                    // The format "X4" gives four uppercase hex digits, so 'Ω' (0x3A9) is written
                    // as \U+03A9.
                    sb.Append(((int)ch).ToString("X4"));
                }
            }
            return sb.ToString();
        }

        private bool IsPlainChar(char e)
        {
            // The check is strict: '~' (126) stays plain, while 127 is already escaped as \U+007F.
            return e < 127;
        }
        #endregion Export DXF
    }
}
