/*
 * Defines shape parts that expose a name, a visual and a bounding rectangle through IShapePart: a
 * container whose bounds are the union of its children's bounds, and a dependency object that
 * wraps a WPF control placed by a position, a size and an alignment. A change to any of the
 * control part's five dependency properties goes through a static callback to a virtual handler.
 * That handler passes the new value, together with the current values of the other four
 * properties, to UpdateBounds. _CalculateBounds turns a position anchor and a size into a
 * rectangle. An equality comparer for DimensionBase defers to the type's own Equals and
 * GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace BraveRex.Controls.Primitives
{
    /// <summary>
    /// A part that groups other parts; T must be a reference type implementing IShapePart, so the
    /// children are themselves shape parts.
    /// </summary>
    public class ContainerShapePartGeneric<T> : IShapePart where T : class, IShapePart
    {
        public string Name { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public Visual Visual { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        /// <summary>
        /// Recomputed on every read rather than cached, so it follows the children as they are now.
        /// It starts from Rect.Empty, so the first Union takes the first child's rectangle as it
        /// is. With no children the result stays Rect.Empty.
        /// </summary>
        public Rect Bounds { [MethodImpl(MethodImplOptions.NoInlining)]get { 
            var result = Rect.Empty;
            foreach (var part in Children)
                result.Union(part.Bounds);
            return result;
        } }
        public ShapePartContainer<T> Children { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; } 
    }

    /// <summary>
    /// Non-generic form that fixes the child type to IShapePart.
    /// </summary>
    public class ContainerShapePart : ContainerShapePartGeneric<IShapePart>
    {
    }

    public partial class ControlShapePart<T> : DependencyObject, IShapePart where T : Control
    {
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so
        /// ControlShapePart&lt;Button&gt; and ControlShapePart&lt;Control&gt; each register their
        /// own set with themselves as owner.
        /// </summary>
        public static readonly DependencyProperty ControlProperty;
        public static readonly DependencyProperty PositionProperty;
        public static readonly DependencyProperty PositionAlignmentXProperty;
        public static readonly DependencyProperty PositionAlignmentYProperty;
        public static readonly DependencyProperty SizeProperty;

        /// <summary>
        /// Runs once per closed type, before first use, so the property identifiers are ready
        /// before any instance calls GetValue or SetValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ControlShapePart()
        {
            // The default is null, so a new part has no control until one is assigned.
            ControlProperty = DependencyProperty.Register(
                    "Control",
                    typeof(T),
                    typeof(ControlShapePart<T>),
                    new PropertyMetadata(default(T), _ControlPropertyChanged)
                );
            PositionProperty = DependencyProperty.Register(
                    "Position",
                    typeof(Point),
                    typeof(ControlShapePart<T>),
                    new UIPropertyMetadata(default(Point), _PositionPropertyChanged)
                );
            // Both alignments default to Center, so by default Position marks the middle of the
            // rectangle rather than its top-left corner.
            PositionAlignmentXProperty = DependencyProperty.Register(
                    "PositionAlignmentX",
                    typeof(AlignmentX),
                    typeof(ControlShapePart<T>),
                    new PropertyMetadata(AlignmentX.Center, _PositionAlignmentXPropertyChanged)
                );
            PositionAlignmentYProperty = DependencyProperty.Register(
                    "PositionAlignmentY",
                    typeof(AlignmentY),
                    typeof(ControlShapePart<T>),
                    new PropertyMetadata(AlignmentY.Center, _PositionAlignmentYPropertyChanged)
                );
            SizeProperty = DependencyProperty.Register(
                    "Size",
                    typeof(Size),
                    typeof(ControlShapePart<T>),
                    new UIPropertyMetadata(default(Size), _SizePropertyChanged)
                );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _ControlPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) 
        { 
            // The callback is static and shared, so it checks the sender's type and forwards only
            // to instances of this class.
            var _this = sender as ControlShapePart<T>; 
            if (_this != null) 
                _this.OnControlChanged((T)e.OldValue, (T)e.NewValue); 
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnControlChanged(T oldValue, T newValue) { UpdateBounds(newValue, Position, Size, PositionAlignmentX, PositionAlignmentY); }

        public T Control { [MethodImpl(MethodImplOptions.NoInlining)]get { return (T)GetValue(ControlProperty); } [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(ControlProperty, value); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _PositionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) 
        { 
            var _this = sender as ControlShapePart<T>; 
            if (_this != null) 
                _this.OnPositionChanged((Point)e.OldValue, (Point)e.NewValue); 
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPositionChanged(Point oldValue, Point newValue) { UpdateBounds(Control, newValue, Size, PositionAlignmentX, PositionAlignmentY); }

        public Point Position { [MethodImpl(MethodImplOptions.NoInlining)]get { return (Point)GetValue(PositionProperty); } [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(PositionProperty, value); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _PositionAlignmentXPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) 
        { 
            var _this = sender as ControlShapePart<T>; 
            if (_this != null) 
                _this.OnPositionAlignmentXChanged((AlignmentX)e.OldValue, (AlignmentX)e.NewValue); 
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPositionAlignmentXChanged(AlignmentX oldValue, AlignmentX newValue) { UpdateBounds(Control, Position, Size, newValue, PositionAlignmentY); }

        public AlignmentX PositionAlignmentX { [MethodImpl(MethodImplOptions.NoInlining)]get { return (AlignmentX)GetValue(PositionAlignmentXProperty); } [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(PositionAlignmentXProperty, value); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _PositionAlignmentYPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) 
        { 
            var _this = sender as ControlShapePart<T>; 
            if (_this != null) 
                _this.OnPositionAlignmentYChanged((AlignmentY)e.OldValue, (AlignmentY)e.NewValue); 
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPositionAlignmentYChanged(AlignmentY oldValue, AlignmentY newValue) { UpdateBounds(Control, Position, Size, PositionAlignmentX, newValue); }

        public AlignmentY PositionAlignmentY { [MethodImpl(MethodImplOptions.NoInlining)]get { return (AlignmentY)GetValue(PositionAlignmentYProperty); } [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(PositionAlignmentYProperty, value); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _SizePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) 
        { 
            var _this = sender as ControlShapePart<T>; 
            if (_this != null) 
                _this.OnSizeChanged((Size)e.OldValue, (Size)e.NewValue); 
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnSizeChanged(Size oldValue, Size newValue) { UpdateBounds(Control, Position, newValue, PositionAlignmentX, PositionAlignmentY); }

        public Size Size { [MethodImpl(MethodImplOptions.NoInlining)]get { return (Size)GetValue(SizeProperty); } [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(SizeProperty, value); } }

        public string Name { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        /// <summary>
        /// The wrapped control serves as the visual, so this is null while Control is unset.
        /// </summary>
        public Visual Visual { [MethodImpl(MethodImplOptions.NoInlining)]get { return Control; } }
        /// <summary>
        /// Unlike the container's bounds, this is stored and not recomputed on read; only this
        /// class can assign it.
        /// </summary>
        public Rect Bounds { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }

        /// <summary>
        /// Shifts the anchor point back by the part of the size that lies before it. For example,
        /// position (100,50) with size 40x20: Center/Center gives a rectangle at (80,40),
        /// Right/Bottom gives (60,30), and Left/Top leaves it at (100,50). The size is never
        /// changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Rect _CalculateBounds(Point position, Size size, AlignmentX alignmentX, AlignmentY alignmentY)
        {
            var rpos = position;
            // Left, and any value not listed, leaves X as is, so the position is the left edge.
            switch (alignmentX)
            {
                case AlignmentX.Center: rpos.X -= size.Width / 2; break;
                case AlignmentX.Right: rpos.X -= size.Width; break;
            }
            // Top, and any value not listed, leaves Y as is, so the position is the top edge.
            switch (alignmentY)
            {
                case AlignmentY.Center: rpos.Y -= size.Height / 2; break;
                case AlignmentY.Bottom: rpos.Y -= size.Height; break;
            }
            return new Rect(rpos, size);
        }
    }

    /// <summary>
    /// Non-generic form that accepts any Control.
    /// </summary>
    public class ControlShapePart : ControlShapePart<Control>
    {
    }

    /// <summary>
    /// Lets DimensionBase values act as keys in hashed collections using the type's own value rules
    /// instead of a separate definition of equality.
    /// </summary>
    public class DimensionBaseComparer : IEqualityComparer<DimensionBase>
    {
        /// <summary>
        /// Members are called directly on x and obj, so both must be non-null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(DimensionBase x, DimensionBase y)
        { return x.Equals(y); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(DimensionBase obj)
        { return obj.GetHashCode(); }
    }
}
