/*
 * Places a WPF control at an anchor point with a given size and alignment, and keeps its layout
 * rectangle up to date. Each of the five dependency properties has a change callback that calls a
 * virtual On…Changed method. That method passes the changed value, along with the current values
 * of the other four, to UpdateVisualStateAndBounds. UpdateVisualStateAndBounds recomputes Bounds
 * and, when a control is set, measures and arranges the control in those bounds. ControlShapePart
 * fixes the type to Control and makes it the XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace BraveRex.Controls.Primitives
{
    public partial class ControlShapePart<T> : DependencyObject, IShapePart
        where T : Control
    {
        /// <summary>
        /// The callback ignores senders that are not this closed generic type; OldValue is null the
        /// first time a control is assigned.
        /// </summary>
        public static readonly DependencyProperty ControlProperty =
            DependencyProperty.Register("Control", typeof(T),
                typeof(ControlShapePart<T>), new PropertyMetadata(null, (e, o) =>
                {
                    var s = e as ControlShapePart<T>;
                    if (s != null)
                    {
                        s.OnControlChanged((T)o.OldValue, (T)o.NewValue);
                    }
                }));

        /// <summary>
        /// Position is the anchor point, not the top-left corner; the alignments decide which point
        /// of the rectangle sits on it.
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(Point),
                typeof(ControlShapePart<T>), new UIPropertyMetadata(default(Point), (e, o) =>
                {
                    var s = e as ControlShapePart<T>;
                    if (s != null)
                    {
                        s.OnPositionChanged((Point)o.OldValue, (Point)o.NewValue);
                    }
                }));

        /// <summary>
        /// Both alignments default to Center, so a part with only Position and Size set is centred
        /// on Position.
        /// </summary>
        public static readonly DependencyProperty PositionAlignmentXProperty =
            DependencyProperty.Register("PositionAlignmentX", typeof(AlignmentX),
                typeof(ControlShapePart<T>), new PropertyMetadata(AlignmentX.Center, (e, o) =>
                {
                    var s = e as ControlShapePart<T>;
                    if (s != null)
                    {
                        s.OnPositionAlignmentXChanged((AlignmentX)o.OldValue, (AlignmentX)o.NewValue);
                    }
                }));

        public static readonly DependencyProperty PositionAlignmentYProperty =
            DependencyProperty.Register("PositionAlignmentY", typeof(AlignmentY),
                typeof(ControlShapePart<T>), new PropertyMetadata(AlignmentY.Center, (e, o) =>
                {
                    var s = e as ControlShapePart<T>;
                    if (s != null)
                    {
                        s.OnPositionAlignmentYChanged((AlignmentY)o.OldValue, (AlignmentY)o.NewValue);
                    }
                }));

        /// <summary>
        /// Size serves both as the measure constraint and as the rectangle's extent; the default
        /// zero size gives zero-sized bounds.
        /// </summary>
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(Size),
                typeof(ControlShapePart<T>), new UIPropertyMetadata(default(Size), (e, o) =>
                {
                    var s = e as ControlShapePart<T>;
                    if (s != null)
                    {
                        s.OnSizeChanged((Size)o.OldValue, (Size)o.NewValue);
                    }
                }));

        public string Name { get; private set; }

        /// <summary>
        /// The control itself is the visual, so this is null until Control is set.
        /// </summary>
        public Visual Visual
        {
            get { return Control; }
        }

        /// <summary>
        /// Only UpdateVisualStateAndBounds writes this, so it keeps the default Rect until one of
        /// the five properties changes.
        /// </summary>
        public Rect Bounds { get; private set; }

        /// <summary>
        /// A new control is laid out at once with the current geometry; nothing here touches the
        /// previous control.
        /// </summary>
        protected virtual void OnControlChanged(T oldValue, T newValue)
        {
            UpdateVisualStateAndBounds(newValue, Position, Size, PositionAlignmentX, PositionAlignmentY);
        }

        public T Control
        {
            get { return (T)GetValue(ControlProperty); }
            set { SetValue(ControlProperty, value); }
        }

        protected virtual void OnPositionChanged(Point oldValue, Point newValue)
        {
            UpdateVisualStateAndBounds(Control, newValue, Size, PositionAlignmentX, PositionAlignmentY);
        }

        public Point Position
        {
            get { return (Point)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        protected virtual void OnPositionAlignmentXChanged(AlignmentX oldValue, AlignmentX newValue)
        {
            UpdateVisualStateAndBounds(Control, Position, Size, newValue, PositionAlignmentY);
        }

        public AlignmentX PositionAlignmentX
        {
            get { return (AlignmentX)GetValue(PositionAlignmentXProperty); }
            set { SetValue(PositionAlignmentXProperty, value); }
        }

        protected virtual void OnPositionAlignmentYChanged(AlignmentY oldValue, AlignmentY newValue)
        {
            UpdateVisualStateAndBounds(Control, Position, Size, PositionAlignmentX, newValue);
        }

        public AlignmentY PositionAlignmentY
        {
            get { return (AlignmentY)GetValue(PositionAlignmentYProperty); }
            set { SetValue(PositionAlignmentYProperty, value); }
        }

        protected virtual void OnSizeChanged(Size oldValue, Size newValue)
        {
            UpdateVisualStateAndBounds(Control, Position, newValue, PositionAlignmentX, PositionAlignmentY);
        }

        public Size Size
        {
            get { return (Size)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        /// <summary>
        /// Recomputes the bounds and lays the control out in them.
        /// </summary>
        private void UpdateVisualStateAndBounds(T control, Point position, Size size, AlignmentX x, AlignmentY y)
        {
            // Bounds is refreshed even without a control, so it reflects the geometry alone;
            // measuring with the full size gives the control that space before Arrange places it
            // in Bounds.
            Bounds = GetBounds(position, size, x, y);
            if (control != null)
            {
                control.Measure(size);
                control.Arrange(Bounds);
            }
        }

        /// <summary>
        /// Turns the anchor point into a top-left corner; position is a copied struct, so the
        /// shifts do not alter the caller's Position. For example, anchor (100,50) with size 40x20
        /// gives (80,40,40,20) for Center/Center and (60,30,40,20) for Right/Bottom.
        /// </summary>
        private static Rect GetBounds(Point position, Size size, AlignmentX x, AlignmentY y )
        {
            // Left keeps X as the left edge, Center moves it back by half the width, and any other
            // value (Right) moves it back by the full width.
            if (x != AlignmentX.Left)
            {
                if (x == AlignmentX.Center)
                {
                    position.X -= size.Width/2d;
                }
                else
                {
                    position.X -= size.Width;
                }
            }

            // The same rule applies vertically: Top keeps Y, Center subtracts half the height, and
            // any other value (Bottom) subtracts the full height.
            if (y != AlignmentY.Top)
            {
                if (y == AlignmentY.Center)
                {
                    position.Y -= size.Height/2d;
                }
                else
                {
                    position.Y -= size.Height;
                }
            }

            return new Rect(position, size);
        }
    }

    /// <summary>
    /// As the content property, Control receives the element placed inside this part in XAML.
    /// </summary>
    [ContentProperty("Control")]
    public class ControlShapePart : ControlShapePart<Control>
    { }
}
