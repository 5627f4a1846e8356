/*
 * Lays a text label along the segment between two screen points, turned to follow the segment.
 * Setting StartPoint, EndPoint, AreaHeight or ShiftDirection runs Recalculate. Recalculate turns
 * the decorator that wraps the caller's TextBlock to the segment's angle, flipping it when needed
 * so the text is never upside down. It then arranges the decorator in the axis-aligned box of a
 * band AreaHeight tall over the segment. When the measured text does not fit that box, the box is
 * rebuilt over a lengthened or moved segment, and Shifted is raised for any ShiftDirection other
 * than None. The styling properties reuse TextBlock's dependency properties, and the constructor
 * binds them so values set on the label reach the TextBlock.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using BraveRex.Extensions;

namespace BraveRex.Controls.Primitives
{

    /// <summary>
    /// A screen space label attached between two positions, which can be automatically shifted 
    /// to accomodate the length of the text to be displayed.
    /// </summary>
    public partial class LabelShapePart : DependencyObject, ILabelShapePart
    {

        #region Readonly

        /// <summary>
        /// Reference direction (1,0) that Recalculate measures the segment's angle against; it is
        /// assigned in the static constructor.
        /// </summary>
        protected static readonly Vector axisXVector;

        /// <summary>
        /// A -90 degree turn that gives the band's perpendicular. With WPF's y-down screen, it maps
        /// (1,0) to (0,-1), which points up on screen. It is a shared static and not readonly, so
        /// replacing it changes the geometry of every label.
        /// </summary>
        protected static RotateTransform rotate90;

        /// <summary>
        /// The decorator's render transform. Recalculate sets its Angle on each pass, and it pivots
        /// on the decorator's centre because of the RenderTransformOrigin set in the constructor.
        /// </summary>
        private readonly RotateTransform computationTransform = new RotateTransform();

        /// <summary>
        /// Supplied by the caller and made the decorator's child; the constructor binds its text
        /// properties to this object's properties.
        /// </summary>
        private readonly TextBlock textBlock;

        /// <summary>
        /// The element exposed as Visual; Recalculate measures and arranges it directly.
        /// </summary>
        private readonly Decorator decorator = new Decorator();

        #endregion

        #region Fields

        /// <summary>
        /// Backing delegate for Shifted. Add and remove replace it with a new combined delegate and
        /// never change one in place, so a copy read by OnShifted stays consistent.
        /// </summary>
        private EventHandler<LabelShiftedEventArgs> shifted; // should reference a new delegate  after each modification

        #endregion

        #region Events

        /// <summary>
        /// Explicit interface event that forwards to the internal Shifted, so both subscription
        /// paths share the same field.
        /// </summary>
        event EventHandler<LabelShiftedEventArgs> ILabel.Shifted
        {
            add { this.Shifted += value; }
            remove { this.Shifted -= value; }
        }

        internal event EventHandler<LabelShiftedEventArgs> Shifted
        {
            add
            {
                // Lock-free add: read the field, build the combined delegate, and let
                // CompareExchange store it only if the field still holds the copy that was read.
                // Otherwise CompareExchange returns the newer value and the loop retries from it,
                // so concurrent subscriptions are not lost.
                EventHandler<LabelShiftedEventArgs> handler, newHandler, invocationListHead;
                handler = this.shifted;

                do
                {
                    invocationListHead = handler;
                    newHandler = (EventHandler<LabelShiftedEventArgs>)Delegate.Combine(invocationListHead, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.shifted, newHandler, invocationListHead);
                }
                while (handler != invocationListHead);
            }

            remove
            {
                // Same retry loop as add. Removing a handler that is not subscribed yields the
                // same delegate, so the exchange succeeds on the first pass and nothing changes.
                EventHandler<LabelShiftedEventArgs> handler, newHandler, invocationListHead;
                handler = this.shifted;

                do
                {
                    invocationListHead = handler;
                    newHandler = (EventHandler<LabelShiftedEventArgs>)Delegate.Remove(invocationListHead, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.shifted, newHandler, invocationListHead);
                }
                while (handler != invocationListHead);
            }
        }

        #endregion

        #region ILabel Members

        /// <summary>
        /// The local copy keeps a handler removed on another thread from nulling the field between
        /// the check and the call. drawLease carries the swap flag from Recalculate, which says
        /// whether the endpoints were reversed.
        /// </summary>
        void OnShifted(Vector shiftVector, bool drawLease)
        {
            var handler = this.shifted;
            if (handler != null)
                handler(this, new LabelShiftedEventArgs(shiftVector, drawLease));
        }

        public string Name { get; private set; }

        #endregion

        #region IShapePart Members

        /// <summary>
        /// Returns the decorator, not the TextBlock, so the rotation and arrangement apply to
        /// whatever element the caller hosts.
        /// </summary>
        public Visual Visual { get { return decorator; } }

        /// <summary>
        /// The rectangle last passed to Arrange; it keeps its old value when Recalculate returns
        /// early on equal points.
        /// </summary>
        public Rect Bounds { get; private set; }

        #endregion

        /// <summary>
        /// The TextBlock's own inline collection, which is not routed through the bound Text
        /// property.
        /// </summary>
        public InlineCollection Inlines { get { return textBlock.Inlines; } }

        /// <summary>
        /// All static dependency-property fields are assigned here rather than where they are
        /// declared. AddOwner reuses TextBlock's property identities and metadata on this type. The
        /// four geometry properties are registered fresh, and each has a change callback that ends
        /// in Recalculate.
        /// </summary>
        static LabelShapePart()
        {
            FontSizeProperty = TextBlock.FontSizeProperty.AddOwner(typeof(LabelShapePart));
            FontWeightProperty = TextBlock.FontWeightProperty.AddOwner(typeof(LabelShapePart));
            TextDecorationsProperty = TextBlock.TextDecorationsProperty.AddOwner(typeof(LabelShapePart));

            FontFamilyProperty = TextBlock.FontFamilyProperty.AddOwner(typeof(LabelShapePart));
            TextTrimmingProperty = TextBlock.TextTrimmingProperty.AddOwner(typeof(LabelShapePart));
            TextWrappingProperty = TextBlock.TextWrappingProperty.AddOwner(typeof(LabelShapePart));

            FontStretchProperty = TextBlock.FontStretchProperty.AddOwner(typeof(LabelShapePart));
            ForegroundProperty = TextBlock.ForegroundProperty.AddOwner(typeof(LabelShapePart));

            PaddingProperty = TextBlock.PaddingProperty.AddOwner(typeof(LabelShapePart));
            BaseLineOffsetProperty = TextBlock.BaselineOffsetProperty.AddOwner(typeof(LabelShapePart));

            FontStyleProperty = TextBlock.FontStyleProperty.AddOwner(typeof(LabelShapePart));
            LineHeightProperty = TextBlock.LineHeightProperty.AddOwner(typeof(LabelShapePart));
            LineStackingStrategyProperty = TextBlock.LineStackingStrategyProperty.AddOwner(typeof(LabelShapePart));
            TextAlignmentProperty = TextBlock.TextAlignmentProperty.AddOwner(typeof(LabelShapePart));
            TextEffectsProperty = TextBlock.TextEffectsProperty.AddOwner(typeof(LabelShapePart));

            axisXVector = new Vector(1, 0);
            rotate90 = new RotateTransform(-90);
            VerticalAlignmentProperty = FrameworkElement.VerticalAlignmentProperty.AddOwner(typeof(LabelShapePart));
            HorizontalAlignmentProperty = FrameworkElement.HorizontalAlignmentProperty.AddOwner(typeof(LabelShapePart));

            TextProperty = TextBlock.TextProperty.AddOwner(typeof(LabelShapePart));

            // Both points default to (0,0), and defaults raise no change callback. So nothing is
            // laid out until a set makes the points differ; for example, setting only EndPoint to
            // (10,0) computes against a start of (0,0). AreaHeight defaults to 0, which gives a
            // band with no height.
            StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(LabelShapePart), new UIPropertyMetadata(new Point(), StartPointProperty_Changed));
            EndPointProperty = DependencyProperty.Register("TerminalPoint", typeof(Point), typeof(LabelShapePart), new UIPropertyMetadata(new Point(), EndPointProperty_Changed));
            AreaHeightProperty = DependencyProperty.Register("AreaHeight", typeof(double), typeof(LabelShapePart), new UIPropertyMetadata(0.0, AreaWidthProperty_Changed));
            ShiftDirectionProperty = DependencyProperty.Register("ShiftDirection", typeof(ShiftDirection), typeof(LabelShapePart), new PropertyMetadata(ShiftDirection.None, ShiftDirectionProperty_Changed));

            BackgroundProperty = TextBlock.BackgroundProperty.AddOwner(typeof(LabelShapePart));
        }

        #region Properties

        [System.Windows.Localizability(System.Windows.LocalizationCategory.Text)]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public double BaseLineOffset
        {
            get { return (double)GetValue(BaseLineOffsetProperty); }
            set { SetValue(BaseLineOffsetProperty, value); }
        }

        #region TextBlock members

        [System.Windows.Localizability(System.Windows.LocalizationCategory.Font)]
        public System.Windows.Media.FontFamily FontFamily
        {
            get { return (System.Windows.Media.FontFamily)base.GetValue(LabelShapePart.FontFamilyProperty); }
            set { base.SetValue(LabelShapePart.FontFamilyProperty, value); }
        }

        [System.Windows.Localizability(System.Windows.LocalizationCategory.None)]
        [System.ComponentModel.TypeConverter(typeof(System.Windows.FontSizeConverter))]
        public double FontSize
        {
            get { return (double)base.GetValue(LabelShapePart.FontSizeProperty); }
            set { base.SetValue(LabelShapePart.FontSizeProperty, value); }
        }

        public System.Windows.FontStretch FontStretch
        {
            get { return (System.Windows.FontStretch)base.GetValue(LabelShapePart.FontStretchProperty); }
            set { base.SetValue(LabelShapePart.FontStretchProperty, value); }
        }

        public System.Windows.FontStyle FontStyle
        {
            get { return (System.Windows.FontStyle)base.GetValue(LabelShapePart.FontStyleProperty); }
            set { base.SetValue(LabelShapePart.FontStyleProperty, value); }
        }

        public System.Windows.FontWeight FontWeight
        {
            get { return (System.Windows.FontWeight)base.GetValue(LabelShapePart.FontWeightProperty); }
            set { base.SetValue(LabelShapePart.FontWeightProperty, value); }
        }

        [System.ComponentModel.TypeConverter(typeof(System.Windows.LengthConverter))]
        public double LineHeight
        {
            get { return (double)base.GetValue(LabelShapePart.LineHeightProperty); }
            set { base.SetValue(LabelShapePart.LineHeightProperty, value); }
        }

        public System.Windows.LineStackingStrategy LineStackingStrategy
        {
            get { return (System.Windows.LineStackingStrategy)base.GetValue(LabelShapePart.LineStackingStrategyProperty); }
            set { base.SetValue(LabelShapePart.LineStackingStrategyProperty, value); }
        }

        public System.Windows.TextAlignment TextAlignment
        {
            get { return (System.Windows.TextAlignment)base.GetValue(LabelShapePart.TextAlignmentProperty); }
            set { base.SetValue(LabelShapePart.TextAlignmentProperty, value); }
        }

        public System.Windows.TextDecorationCollection TextDecorations
        {
            get { return (System.Windows.TextDecorationCollection)base.GetValue(LabelShapePart.TextDecorationsProperty); }
            set { base.SetValue(LabelShapePart.TextDecorationsProperty, value); }
        }

        public System.Windows.Media.TextEffectCollection TextEffects
        {
            get { return (System.Windows.Media.TextEffectCollection)base.GetValue(LabelShapePart.TextEffectsProperty); }
            set { base.SetValue(LabelShapePart.TextEffectsProperty, value); }
        }

        public System.Windows.TextTrimming TextTrimming
        {
            get { return (System.Windows.TextTrimming)base.GetValue(LabelShapePart.TextTrimmingProperty); }
            set { base.SetValue(LabelShapePart.TextTrimmingProperty, value); }
        }

        public System.Windows.TextWrapping TextWrapping
        {
            get { return (System.Windows.TextWrapping)base.GetValue(LabelShapePart.TextWrappingProperty); }
            set { base.SetValue(LabelShapePart.TextWrappingProperty, value); }
        }

        #endregion TextBlock members

        #region Menelaus

        // Start and end - enpoints of the indicated area 
        public Point StartPoint { get { return (Point)GetValue(StartPointProperty); } set { SetValue(StartPointProperty, value); } }

        /// <summary>
        /// Static because WPF property metadata needs a static callback. The cast filters out other
        /// owner types before forwarding to the virtual instance handler.
        /// </summary>
        private static void StartPointProperty_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var label = sender as LabelShapePart;
            if (label != null)
                label.OnStartPointChanged((Point)e.OldValue, (Point)e.NewValue);
        }

        /// <summary>
        /// Uses newValue and reads the other three inputs from their properties. Setting all four
        /// geometry properties in a row runs four full recalculations, including intermediate
        /// states.
        /// </summary>
        protected virtual void OnStartPointChanged(Point oldValue, Point newValue)
        { Recalculate(newValue, this.EndPoint, this.ShiftDirection, this.AreaHeight); }

        //----------------------

        // Start and end - enpoints of the indicated area 
        public Point EndPoint { get { return (Point)GetValue(EndPointProperty); } set { SetValue(EndPointProperty, value); } }

        private static void EndPointProperty_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var label = sender as LabelShapePart;
            if (label != null)
                label.OnEndPointChanged((Point)e.OldValue, (Point)e.NewValue);
        }

        protected virtual void OnEndPointChanged(Point oldValue, Point newValue)
        { Recalculate(this.StartPoint, newValue, this.ShiftDirection, this.AreaHeight); }

        //-------------------------

        // height of the area
        public double AreaHeight { get { return (double)GetValue(AreaHeightProperty); } set { SetValue(AreaHeightProperty, value); } }

        /// <summary>
        /// Change callback for AreaHeight, despite its name; it forwards to OnAreaHeightChanged.
        /// </summary>
        private static void AreaWidthProperty_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var label = sender as LabelShapePart;
            if (label != null)
                label.OnAreaHeightChanged((double)e.OldValue, (double)e.NewValue);
        }

        protected virtual void OnAreaHeightChanged(double oldValue, double newValue)
        { Recalculate(this.StartPoint, this.EndPoint, this.ShiftDirection, newValue); }

        //------------------------

        // The shifting direction
        public ShiftDirection ShiftDirection { get { return (ShiftDirection)GetValue(ShiftDirectionProperty); } set { SetValue(ShiftDirectionProperty, value); } }

        private static void ShiftDirectionProperty_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var label = sender as LabelShapePart;
            if (label != null)
                label.OnShiftDirectionChanged((ShiftDirection)e.OldValue, (ShiftDirection)e.NewValue);
        }

        protected virtual void OnShiftDirectionChanged(ShiftDirection oldValue, ShiftDirection newValue)
        { Recalculate(StartPoint, this.EndPoint, newValue, this.AreaHeight); }

        //---------------

        public System.Windows.HorizontalAlignment HorizontalAlignment
        {
            get { return (System.Windows.HorizontalAlignment)base.GetValue(LabelShapePart.HorizontalAlignmentProperty); }
            set { base.SetValue(LabelShapePart.HorizontalAlignmentProperty, value); }
        }

        public System.Windows.VerticalAlignment VerticalAlignment
        {
            get { return (System.Windows.VerticalAlignment)GetValue(VerticalAlignmentProperty); }
            set { SetValue(VerticalAlignmentProperty, value); }
        }

        #endregion

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty TextProperty;

        public static readonly DependencyProperty PaddingProperty;
        public static readonly DependencyProperty BackgroundProperty;
        public static readonly DependencyProperty ForegroundProperty;
        public static readonly DependencyProperty BaseLineOffsetProperty;

        #region TextBlock members

        public static readonly DependencyProperty FontFamilyProperty;

        public static readonly DependencyProperty FontSizeProperty;

        public static readonly DependencyProperty FontStretchProperty;

        public static readonly DependencyProperty FontStyleProperty;

        public static readonly DependencyProperty FontWeightProperty;

        public static readonly DependencyProperty LineHeightProperty;

        public static readonly DependencyProperty LineStackingStrategyProperty;

        public static readonly DependencyProperty TextAlignmentProperty;

        public static readonly DependencyProperty TextDecorationsProperty;

        public static readonly DependencyProperty TextEffectsProperty;

        public static readonly DependencyProperty TextTrimmingProperty;

        public static readonly DependencyProperty TextWrappingProperty;

        #endregion TextBlock members

        public static readonly DependencyProperty StartPointProperty;
        public static readonly DependencyProperty EndPointProperty;
        public static readonly DependencyProperty AreaHeightProperty;
        public static readonly DependencyProperty ShiftDirectionProperty;
        public static readonly DependencyProperty HorizontalAlignmentProperty;
        public static readonly DependencyProperty VerticalAlignmentProperty;

        #endregion

        #region Constructor and Routines

        public LabelShapePart(string name)
            : this(name, name)
        { }


        public LabelShapePart(string name, TextBlock textBlock)
        {

            this.textBlock = textBlock;

            textBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding("Text") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.FontFamilyProperty, new System.Windows.Data.Binding("FontFamily") { Source = this });

            textBlock.SetBinding(System.Windows.Controls.TextBlock.FontSizeProperty, new System.Windows.Data.Binding("FontSize") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.FontStretchProperty, new System.Windows.Data.Binding("FontStretch") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.FontWeightProperty, new System.Windows.Data.Binding("FontWeight") { Source = this });

            textBlock.SetBinding(System.Windows.Controls.TextBlock.ForegroundProperty, new System.Windows.Data.Binding("Foreground") { Source = this });

            textBlock.SetBinding(System.Windows.Controls.TextBlock.PaddingProperty, new System.Windows.Data.Binding("Padding") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.BackgroundProperty, new System.Windows.Data.Binding("Background") { Source = this });

            textBlock.SetBinding(System.Windows.Controls.TextBlock.BaselineOffsetProperty, new System.Windows.Data.Binding("BaseLineOffset") { Source = this });

            textBlock.SetBinding(System.Windows.Controls.TextBlock.FontStyleProperty, new System.Windows.Data.Binding("FontStyle") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.LineHeightProperty, new System.Windows.Data.Binding("LineHeight") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.LineStackingStrategyProperty, new System.Windows.Data.Binding("LineStackingStrategy") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.TextAlignmentProperty, new System.Windows.Data.Binding("TextAlignment") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.TextEffectsProperty, new System.Windows.Data.Binding("TextEffects") { Source = this });

            textBlock.SetBinding(System.Windows.FrameworkElement.VerticalAlignmentProperty, new System.Windows.Data.Binding("VerticalAlignment") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.TextDecorationsProperty, new System.Windows.Data.Binding("TextDecorations") { Source = this });

            textBlock.SetBinding(System.Windows.Controls.TextBlock.TextTrimmingProperty, new System.Windows.Data.Binding("TextTrimming") { Source = this });
            textBlock.SetBinding(System.Windows.Controls.TextBlock.TextWrappingProperty, new System.Windows.Data.Binding("TextWrapping") { Source = this });
            textBlock.SetBinding(System.Windows.FrameworkElement.HorizontalAlignmentProperty, new System.Windows.Data.Binding("HorizontalAlignment") { Source = this });

            this.Name = name;

            decorator.Child = this.textBlock;
            this.decorator.RenderTransform = this.computationTransform;

            decorator.SetBinding(System.Windows.FrameworkElement.HeightProperty, new System.Windows.Data.Binding("ActualHeight") { Source = this });

            this.decorator.RenderTransformOrigin = new Point(0.5, 0.5);
        }

        /// <summary>
        /// Computes the rotation and final arrangement from the four geometry inputs. The steps
        /// are: pick a reading direction, set the angle, build the unshifted box, measure the text,
        /// shift only if the text overflows, then arrange and store Bounds.
        /// </summary>
        private void Recalculate(Point globalStartPoint, Point globalTerminalPoint, ShiftDirection shiftDirection, double areaHeight)
        {
            // Equal points have no direction, so the angle is undefined. The previous angle,
            // arrangement and Bounds are kept.
            if (globalStartPoint == globalTerminalPoint)
                return;

            Vector globalArea = globalTerminalPoint - globalStartPoint;

            // Vector.AngleBetween gives signed degrees from +x in the range (-180, 180]. The value
            // is rounded with Constants.RoundFactor before the range test below.
            double angle = Math.Round(Vector.AngleBetween(axisXVector, globalArea), Constants.RoundFactor);

            Point start, end;
            bool swap;

            // Angles in [-90, 90) keep their order. Others are turned by 180 degrees with the
            // endpoints reversed, so text reads left to right. For example, a segment at 135
            // degrees becomes -45 with start and end swapped. Exactly 90 takes the else branch and
            // becomes -90, so vertical text always reads bottom to top.
            if (angle < 90 && angle >= -90)
            {
                start = globalStartPoint;
                end = globalTerminalPoint;
                swap = false;
            }
            else
            {
                angle -= 180;

                start = globalTerminalPoint;
                end = globalStartPoint;
                swap = true;
            }

            computationTransform.Angle = angle;

            // First pass: the box of the band over the (possibly swapped) segment itself, with no
            // shifting.
            Rect bounds = CalculateLocation(start, end, areaHeight);

            // This measuring is needed in order to obtain precise length of the text. 
            // Do not remove, if you don't know what are you doing.
            this.decorator.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            // Compared against the axis-aligned box, not the rotated band. When the text fits,
            // there is no shift and no Shifted event.
            var globalSize = this.decorator.DesiredSize;

            if (globalSize.Width > bounds.Width || this.decorator.DesiredSize.Height > bounds.Height)
                bounds = CalculateLocation(start, end, areaHeight, globalArea, swap, shiftDirection);

            // Arrange places the decorator in the box, and computationTransform then rotates it
            // about the box's centre.
            this.decorator.Arrange(bounds);
            Bounds = bounds;
        }

        /// <summary>
        /// Calculates the bounds of the area between two points, extended perpendicularly by the padding.
        /// </summary>
        protected virtual Rect CalculateLocation(Point start, Point end, double padding)
        {
            // Unit direction of the segment; callers pass distinct points, since Recalculate
            // returns before this when they are equal.
            Vector direction = (end - start).Normalise();

            Point bottomStart = start;
            Point bottomEnd = end;

            // Offset of length padding at right angles to the segment. For direction (1,0) and
            // padding 4, the -90 turn gives (0,-4).
            Vector areaPerpendicular = TransformExtensions.Transform(rotate90, padding * direction).Round(Constants.RoundFactor);

            Point topStart = bottomStart + areaPerpendicular;
            Point topEnd = bottomEnd + areaPerpendicular;

            // Each Rect spans two opposite corners of the band's parallelogram, so their union
            // covers all four corners. For start (0,0), end (10,0) and perpendicular (0,-4), both
            // rects are (0,-4) to (10,0), and the union is x 0..10, y -4..0.
            Rect topJoin = new Rect(topStart, bottomEnd);
            Rect bottomJoin = new Rect(topEnd, bottomStart);

            return Rect.Union(topJoin, bottomJoin);
        }

        /// <summary>
        /// Overflow layout. The shiftDirection vector is the unswapped segment from Recalculate,
        /// and shift is the chosen side. The text span is added before or after the segment, or
        /// split around it, and the band box of the new segment is returned.
        /// </summary>
        protected virtual Rect CalculateLocation(Point start, Point end, double padding, Vector shiftDirection, bool swap, ShiftDirection shift)
        {
            Vector area = end - start;
            Vector shiftVector = shiftDirection;

            var globalSize = this.decorator.DesiredSize;
            // Squared diagonal of the unconstrained text size, e.g. 30 by 40 gives 2500.
            double textLength = new Vector(globalSize.Width, this.decorator.DesiredSize.Height).LengthSquared;

            // Compares squared lengths, so the square root is taken only when needed. area and
            // shiftVector have the same length because they differ only by the swap. When the text
            // is longer, both go through Lenghten with the text's diagonal length.
            if (textLength > shiftVector.LengthSquared)
            {
                double lenghtCorrection = Math.Sqrt(textLength);

                area = area.Lenghten(lenghtCorrection);
                shiftVector = shiftVector.Lenghten(lenghtCorrection);
            }

            // Spreads the span evenly around the segment's midpoint. For start (0,0), end (10,0)
            // and area (10,0), half is (5,0), giving start (-5,0) and end (15,0) with the same
            // centre (5,0). This path returns before OnShifted, so no event is raised.
            if (shift == ShiftDirection.None)
            {
                area /= 2;
                end += area;
                start -= area;

                return CalculateLocation(start, end, padding);
            }

            // Bottom and Left place a segment of length area ending at the old start; Top and
            // Right start one at the old end. For start (0,0), end (10,0) and Right, the result is
            // (10,0) to (20,0). Any other value leaves start and end unchanged but still raises
            // Shifted.
            switch (shift)
            {
                case ShiftDirection.Bottom:
                case ShiftDirection.Left:
                    end = start;
                    start -= area;
                    break;

                case ShiftDirection.Top:
                case ShiftDirection.Right:
                    start = end;
                    end += area;
                    break;
            }

            // Reports the possibly lengthened segment vector and whether the endpoints were
            // swapped, before the shifted box is built.
            OnShifted(shiftVector, swap);

            return CalculateLocation(start, end, padding);
        }

        #endregion

    }

}
