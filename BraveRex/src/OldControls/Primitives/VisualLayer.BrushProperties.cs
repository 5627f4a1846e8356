/*
 * Keeps the brush-typed properties of VisualLayer (hover stroke, fill, hover fill, foreground,
 * hover foreground) in step with the pens and drawings that render them, and passes font family
 * changes to an overridable hook. Each property follows the same shape: a static coerce callback
 * and a static changed callback cast the sender to VisualLayer and forward to a protected virtual
 * instance method, so derived classes can override the behaviour. The coerce methods swap a frozen
 * brush for an unfrozen clone. The change methods push the new brush into hoverPen or
 * hoveredGeometryDrawing, or start a geometry or text-brush refresh.
 */
namespace BraveRex.OldControls.Primitives {
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Resources;

    public partial class VisualLayer : FrameworkElement
    {
        /// <summary>
        /// Static entry point for HoveredStroke changes: a sender that is not a VisualLayer is
        /// ignored, otherwise both old and new values are cast to Brush and passed to the virtual
        /// handler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void HoveredStrokeChangedCallback (DependencyObject d, DependencyPropertyChangedEventArgs e) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return;
            visualLayer.OnHoveredStrokeChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }

		/// <summary>
		/// Replaces a frozen brush with its clone, which Freezable.Clone returns unfrozen, so the
		/// stored value can still be changed later; null and unfrozen brushes pass through as
		/// given. Example: a frozen SolidColorBrush set here is stored as a new unfrozen copy, not
		/// the shared instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual object OnCoerceHoveredStroke(Brush value) 
		{
            if (value != null && value.IsFrozen)
                value = value.Clone();
            return value;
        }

		/// <summary>
		/// Assigns the new brush straight to the pen used for hover outlines, so hoverPen must
		/// already exist when this property changes; a null brush leaves that pen with no brush.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnHoveredStrokeChanged(Brush oldValue, Brush newValue) 
		{
            this.hoverPen.Brush = newValue;
        }

		/// <summary>
		/// Both accessors go through GetValue and SetValue, so a value set here is handled the same
		/// way as one from a style or binding.
		/// </summary>
		public Brush HoveredStroke 
		{
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(HoveredStrokeProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(HoveredStrokeProperty, value); }
        }

        /// <summary>
        /// Static coerce entry point: for a sender that is not a VisualLayer the value is returned
        /// untouched; otherwise the cast to Brush throws for a non-null value of another type, and
        /// null passes through.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static object CoerceHoveredStrokeCallback (DependencyObject d, object value) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return value;
            return visualLayer.OnCoerceHoveredStroke((Brush)value);
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void FillChangedCallback (DependencyObject d, DependencyPropertyChangedEventArgs e) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return;

            visualLayer.OnFillChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }

		/// <summary>
		/// Same clone-if-frozen rule as the hover stroke coercion, but declared to return Brush
		/// rather than object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual Brush OnCoerceFill(Brush value) 
		{
            if (value != null && value.IsFrozen)
                value = value.Clone();

            return value;
        }

		/// <summary>
		/// Does not set the brush on any drawing itself; it reruns geometry change handling with
		/// the current Geometries as both old and new value, so the fill is applied by that method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnFillChanged(Brush oldValue, Brush newValue) 
		{
            OnGeometriesChanged(Geometries, Geometries);
        }

		public Brush Fill 
		{
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(FillProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(FillProperty, value); }
        }

        /// <summary>
        /// Forwards Fill coercion to the virtual method, and returns the value unchanged for any
        /// other sender type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static object CoerceFillCallback (DependencyObject d, object value) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return value;

            return visualLayer.OnCoerceFill((Brush)value);
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void HoveredFillChangedCallback (DependencyObject d, DependencyPropertyChangedEventArgs e) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return;
            visualLayer.OnHoveredFillChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }

		/// <summary>
		/// Clone-if-frozen coercion for HoveredFill; a null brush is returned as null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual object OnCoerceHoveredFill(Brush value) 
		{
            if (value != null && value.IsFrozen)
                value = value.Clone();

            return value;
        }

		/// <summary>
		/// Writes the new brush into the hover drawing group's GeometryDrawing children in place,
		/// with no rebuild of the geometry.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnHoveredFillChanged(Brush oldValue, Brush newValue) 
		{
            // hoveredGeometryDrawing can still be null, for example before the hover drawing is
            // built, and then there is nothing to update.
            if (hoveredGeometryDrawing==null) return;

            // OfType keeps only direct GeometryDrawing children; drawings nested in inner
            // DrawingGroups and other drawing types are not given the new brush.
            foreach (var drawing in hoveredGeometryDrawing.Children.OfType<GeometryDrawing>())
                drawing.Brush = newValue;
        }

		public Brush HoveredFill 
		{
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(HoveredFillProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(HoveredFillProperty, value); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static object CoerceHoveredFillCallback (DependencyObject d, object value) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return value;

            return visualLayer.OnCoerceHoveredFill((Brush)value);
        }
        
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void ForegroundChangedCallback (DependencyObject d, DependencyPropertyChangedEventArgs e) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return;

            visualLayer.OnForegroundChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }

        /// <summary>
        /// Clone-if-frozen coercion for Foreground, with the same null handling as the other
        /// brushes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual Brush OnCoerceForeground(Brush value) 
		{
            if (value != null && value.IsFrozen)
                value = value.Clone();

            return value;
        }
        
		/// <summary>
		/// Has no body here, so a Foreground change does nothing in this class unless a derived
		/// class overrides this method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnForegroundChanged(Brush oldValue, Brush newValue) 
		{
        }

		public Brush Foreground 
		{
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(ForegroundProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(ForegroundProperty, value); }
        }

        /// <summary>
        /// Forwards Foreground coercion to the virtual method, or returns the value as given when
        /// the sender is not a VisualLayer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static object CoerceForegroundCallback (DependencyObject d, object value) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return value;

            return visualLayer.OnCoerceForeground((Brush)value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void HoveredForegroundChangedCallback (DependencyObject d, DependencyPropertyChangedEventArgs e) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return;

            visualLayer.OnHoveredForegroundChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }

        /// <summary>
        /// Clone-if-frozen coercion for HoveredForeground, returned as object like the hover stroke
        /// and hover fill.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual object OnCoerceHoveredForeground(Brush value) 
		{
            if (value != null && value.IsFrozen)
                value = value.Clone();

            return value;
        }

		/// <summary>
		/// Refreshes text brushes only once the hovered label drawing exists; before that the new
		/// value stays stored and nothing is updated.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnHoveredForegroundChanged(Brush oldValue, Brush newValue) 
		{
            if (hoveredLabelDrawing==null) return;

            // Leaves the brush assignment to UpdateTextBrushes rather than setting it here.
            UpdateTextBrushes();
        }

		public Brush HoveredForeground 
		{
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(HoveredForegroundProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(HoveredForegroundProperty, value); }
        }

        /// <summary>
        /// Casts both values to FontFamily before forwarding, so a non-null value of another type
        /// throws here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void FontFamilyChangedCallback (DependencyObject d, DependencyPropertyChangedEventArgs e) 
		{
            VisualLayer visualLayer = d as VisualLayer;
            if (visualLayer == null) return;

            visualLayer.OnFontFamilyChanged((FontFamily)e.OldValue, (FontFamily)e.NewValue);
        }

        /// <summary>
        /// Empty virtual hook, so a font family change has no effect in this class unless a
        /// subclass overrides it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnFontFamilyChanged(FontFamily oldValue, FontFamily newValue) 
		{
        }
    }
}
