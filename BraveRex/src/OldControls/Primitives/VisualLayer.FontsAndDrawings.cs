/*
 * Builds and removes the DrawingVisual children of a WPF element from grouped data. Each
 * string-keyed group of geometries becomes one DrawingGroup and one visual, painted with a fill
 * and a pen cloned from the element's Fill and Stroke. Each label becomes its own visual, holding
 * a glyph-run drawing under a rotate-then-translate transform. Dictionaries keyed by group key, by
 * visual, by geometry and by label are shared between the Add and Clear methods. Clear must run
 * before a group key or label is added again, because Dictionary.Add throws on a duplicate key.
 * Font property callbacks forward typed old and new values to virtual hooks, and Changed events on
 * geometries and labels trigger a redraw or a repositioning.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using FontFamily = System.Windows.Media.FontFamily;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;
using Transform = System.Windows.Media.Transform;

#endregion

namespace BraveRex.OldControls.Primitives
{
    public partial class VisualLayer : FrameworkElement
    {
        /// <summary>
        /// Property-changed callback: it ignores any object that is not a VisualLayer and unboxes
        /// the old and new values for the instance hook.
        /// </summary>
        private static void FontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vl = d as VisualLayer;
            if (vl == null)
                return;

            vl.OnFontSizeChanged((double) e.OldValue, (double) e.NewValue);
        }

        /// <summary>
        /// The base hook does nothing; subclasses override it to react to a new size.
        /// </summary>
        protected virtual void OnFontSizeChanged(double oldValue, double newValue)
        {
        }

        public double FontSize
        {
            get { return (double) GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// Same pattern as FontSizeChanged, unboxing FontStretch values.
        /// </summary>
        private static void FontStretchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vl = d as VisualLayer;
            if (vl == null)
                return;

            vl.OnFontStretchChanged((FontStretch) e.OldValue, (FontStretch) e.NewValue);
        }

        protected virtual void OnFontStretchChanged(FontStretch oldValue, FontStretch newValue)
        {
        }

        public FontStretch FontStretch
        {
            get { return (FontStretch) GetValue(FontStretchProperty); }
            set { SetValue(FontStretchProperty, value); }
        }

        /// <summary>
        /// Same pattern, unboxing FontStyle values.
        /// </summary>
        private static void FontStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vl = d as VisualLayer;
            if (vl == null)
                return;

            vl.OnFontStyleChanged((FontStyle) e.OldValue, (FontStyle) e.NewValue);
        }

        protected virtual void OnFontStyleChanged(FontStyle oldValue, FontStyle newValue)
        {
        }

        public FontStyle FontStyle
        {
            get { return (FontStyle) GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }

        /// <summary>
        /// Same pattern, unboxing FontWeight values.
        /// </summary>
        private static void FontWeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vl = d as VisualLayer;
            if (vl == null)
                return;

            vl.OnFontWeightChanged((FontWeight) e.OldValue, (FontWeight) e.NewValue);
        }

        protected virtual void OnFontWeightChanged(FontWeight oldValue, FontWeight newValue)
        {
        }

        public FontWeight FontWeight
        {
            get { return (FontWeight) GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }

        /// <summary>
        /// Read in AddLabels together with the other font properties to build each glyph run; it
        /// has no change callback in this class.
        /// </summary>
        public FontFamily FontFamily
        {
            get { return (FontFamily) GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// Returns the live dictionary, so callers see every Add and Clear; a null group key
        /// appears here as the empty string.
        /// </summary>
        public Dictionary<string, DrawingGroup> GeometryDrawings
        {
            get { return _geometryDrawings; }
        }

        /// <summary>
        /// All lookup dictionaries are created here, so the Add and Clear methods can assume they
        /// are non-null.
        /// </summary>
        public VisualLayer()
        {
            _geometryDrawings = new Dictionary<string, DrawingGroup>();
            _labelDrawings = new Dictionary<string, DrawingGroup>();
            _pens = new Dictionary<string, Pen>();
            _brushes = new Dictionary<string, Brush>();
            _foregroundBrushes = new Dictionary<string, Brush>();
            _childrenGeometries = new Dictionary<DrawingVisual, string>();
            _childrenLabels = new Dictionary<DrawingVisual, string>();
            _geometryDrawingByGeometry = new Dictionary<Geometry, GeometryDrawing>();
            // Keyed by LabelDescription instances, so adding the same label a second time before
            // ClearChildrenLabels throws.
            _glyphDrawingByLabel = new Dictionary<LabelDescription, DrawingGroup>();
            fakePenThikness = 3d;
            fakePen = new Pen(Brushes.Transparent, fakePenThikness);
            // The hover pen gets only round caps and joins; its brush and thickness are left at
            // the Pen defaults.
            hoverPen = new Pen()
            {
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round
            };
        }

        /// <summary>
        /// Detaches each geometry visual from both the visual and the logical tree. It then empties
        /// the caches, so the next Add builds fresh GeometryDrawings with the current Fill and
        /// Stroke instead of reusing the old ones.
        /// </summary>
        protected virtual void ClearChildrenGeometries(ILookup<string, Geometry> geometriesLookup)
        {
            foreach (DrawingVisual d in _childrenGeometries.Keys)
            {
                RemoveVisualChild(d);
                RemoveLogicalChild(d);
            }

            _childrenGeometries.Clear();
            _geometryDrawings.Clear();
            _geometryDrawingByGeometry.Clear();
            _pens.Clear();
            _brushes.Clear();
        }

        /// <summary>
        /// Stores the lookup in the geometries field and invalidates measure, so layout runs again
        /// over the new content.
        /// </summary>
        protected virtual void AddChildrenGeometries(ILookup<string, Geometry> geometriesInfo)
        {
            foreach (IGrouping<string, Geometry> group in geometriesInfo)
            {
                AddGeometries(group);
            }

            geometries = geometriesInfo;
            InvalidateMeasure();
        }

        protected virtual void AddGeometries(IGrouping<string, Geometry> geometries, GuidelineSet guidelines = null)
        {
            string key = geometries.Key;
            // A null or empty key gets no fill and no pen, so a newly created GeometryDrawing in
            // that group paints nothing.
            bool ignoreColor = String.IsNullOrEmpty(key);

            Brush fill = null;
            if (Fill != null && !ignoreColor)
            {
                // Each key gets its own clone, so its brush can be changed through _brushes
                // without affecting Fill or the other groups.
                fill = Fill.Clone();
                _brushes[key] = fill;
            }

            Pen pen = null;
            if (Stroke != null && !ignoreColor)
            {
                Brush b = Stroke.Clone();

                double thickness = ScaleThikness(StrokeThickness);

                var p = new Pen(b, thickness)
                {
                    StartLineCap = PenLineCap.Round,
                    EndLineCap = PenLineCap.Round,
                    LineJoin = PenLineJoin.Round
                };

                pen = p;
                _pens[key] = pen;
            }

            DrawingGroup d = CreateDrawings(geometries, fill, pen);

            // A null key is stored as the empty string; Add throws if the key is already present.
            _geometryDrawings.Add(geometries.Key ?? String.Empty, d);

            DrawingVisual v = CreateDrawingVisual(d);

            _childrenGeometries.Add(v, geometries.Key ?? String.Empty);
            AddVisualChild(v);
            AddLogicalChild(v);
        }

        /// <summary>
        /// A geometry seen before, even in another group, reuses its cached GeometryDrawing and
        /// keeps the fill and pen of the group that first created it.
        /// </summary>
        protected virtual DrawingGroup CreateDrawings(IGrouping<string, Geometry> geometries, Brush fill, Pen pen)
        {
            var guidelines = new GuidelineSet();
            var d = new DrawingGroup
            {
                GuidelineSet = guidelines
            };

            DrawingCollection dc = d.Children;

            foreach (Geometry geometry in geometries)
            {
                if (!_geometryDrawingByGeometry.ContainsKey(geometry))
                {
                    // The handler is attached only when a geometry is first cached, so it is not
                    // attached twice.
                    geometry.Changed += geometryChanged;

                    var geometryDrawing = new GeometryDrawing(fill, pen, geometry);

                    dc.Add(geometryDrawing);
                    _geometryDrawingByGeometry.Add(geometry, geometryDrawing);
                }
                else
                {
                    dc.Add(_geometryDrawingByGeometry[geometry]);
                }
            }

            return d;
        }

        /// <summary>
        /// Any change to a tracked geometry requests a new render pass for the element.
        /// </summary>
        protected virtual void geometryChanged(object sender, EventArgs e)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// The thickness is scaled only in DevicePixel mode and only when a main window exists. Any
        /// exception, such as a null PresentationSource before the window is shown, leaves the
        /// value unchanged.
        /// </summary>
        protected virtual double ScaleThikness(double thikness)
        {
            if (StrokeThiknessType == ThiknessType.DevicePixel
                && Application.Current != null
                && Application.Current.MainWindow != null)
                try
                {
                    Matrix m =
                        PresentationSource.FromVisual(Application.Current.MainWindow)
                            .CompositionTarget.TransformFromDevice;

                    // TransformFromDevice maps device pixels to DIPs, so M11 is the DIPs per
                    // device pixel; at 144 DPI M11 is 0.6667 and a thickness of 1 becomes 0.6667
                    // DIPs, which is one device pixel wide.
                    double scaleFac = m.M11;
                    thikness *= scaleFac;
                }
                catch
                {
                }

            return thikness;
        } //scaleThickness

        /// <summary>
        /// The drawing is recorded between RenderOpen and Close; content is committed to the visual
        /// when Close is called.
        /// </summary>
        protected static DrawingVisual CreateDrawingVisual(Drawing drawing)
        {
            var dv = new DrawingVisual();
            DrawingContext dc = dv.RenderOpen();

            dc.DrawDrawing(drawing);
            dc.Close();

            return dv;
        }

        /// <summary>
        /// Mirrors ClearChildrenGeometries for labels; clearing _glyphDrawingByLabel lets the same
        /// labels be added again without Add throwing.
        /// </summary>
        protected virtual void ClearChildrenLabels(ILookup<string, LabelDescription> labelsLookup)
        {
            foreach (DrawingVisual d in _childrenLabels.Keys)
            {
                RemoveVisualChild(d);
                RemoveLogicalChild(d);
            }

            _glyphDrawingByLabel.Clear();
            _childrenLabels.Clear();
            _labelDrawings.Clear();
            _foregroundBrushes.Clear();
        }

        /// <summary>
        /// Stores the lookup in the labels field and invalidates measure once every group has been
        /// added.
        /// </summary>
        protected virtual void AddChildrenLabels(ILookup<string, LabelDescription> labelsInfo)
        {
            foreach (IGrouping<string, LabelDescription> group in labelsInfo)
            {
                AddLabels(group);
            }

            labels = labelsInfo;
            InvalidateMeasure();
        }

        protected virtual void AddLabels(IGrouping<string, LabelDescription> geometries)
        {
            // Unlike geometries, an empty or null key still gets a cloned foreground brush.
            string key = geometries.Key ?? String.Empty;

            Brush foreground = null;
            if (Foreground != null)
            {
                foreground = Foreground.Clone();
                _foregroundBrushes[key] = foreground;
            }

            var labelDrawing = new DrawingGroup();
            DrawingCollection dc = labelDrawing.Children;

            foreach (LabelDescription label in geometries)
            {
                var grp = new DrawingGroup
                {
                    Transform = GetLabelTransform()
                };

                DrawingGroup glyphDrawing = grp;

                var glyph = new GlyphRunDrawing(foreground, CreateGlyphRun(label, FontFamily,
                    FontStyle, FontStretch, FontWeight, FontSize));

                // The same GlyphRunDrawing goes into the group's combined drawing, kept in
                // _labelDrawings, and into the label's own transformed group. Only the per-label
                // group is rendered, through its own visual.
                dc.Add(glyph);
                glyphDrawing.Children.Add(glyph);

                _glyphDrawingByLabel.Add(label, glyphDrawing);

                // Position receives the label after its group is registered. It receives it again
                // from OnLabelChanged whenever the label raises Changed.
                Position(label);

                DrawingVisual v = CreateDrawingVisual(glyphDrawing);

                _childrenLabels.Add(v, key);

                AddVisualChild(v);
                AddLogicalChild(v);

                label.Changed += OnLabelChanged;
            }

            _labelDrawings.Add(key, labelDrawing);
        }

        /// <summary>
        /// TransformGroup applies its children in order, so a label is rotated first and then
        /// translated. A new instance per label lets each label be placed on its own.
        /// </summary>
        protected virtual TransformGroup GetLabelTransform()
        {
            var tg = new TransformGroup();

            tg.Children.Add(new RotateTransform());
            tg.Children.Add(new TranslateTransform());

            return tg;
        }

        #region private behavior

        private void OnLabelChanged(object sender, EventArgs e)
        {
            // The sender is cast with as, so a sender that is not a LabelDescription reaches
            // Position as null.
            Position(sender as LabelDescription);
        }

        #endregion
    }
}
