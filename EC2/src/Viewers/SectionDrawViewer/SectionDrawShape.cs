/*
 * Draws a section's cross-section (rectangular, L-shaped or circular) as one composite shape built
 * from an outline part, a reinforcement part and a dimension part, and turns clicks on its
 * elements into command calls. The constructor builds one set of these three parts for each
 * section type and keeps them. Reinitialize picks the set that matches Section.SectionType, loads
 * it into PartProviders and copies the relevant Section and Rods values into it. After that,
 * OnSectionChange receives the Section object's PropertyChanged events and updates only what the
 * changed value affects, and UpdateReinforcement pushes changes of the Rods object to the active
 * reinforcement part. The fields _shape, _reinforcement and _dimensions are the state these
 * handlers share, and they point at whichever set Reinitialize last chose.
 */
using BraveRex.Controls;
using BraveRex.Controls.Input;
using EC2.Data;
using EC2.Viewers.SectionDrawViewer.Shapes;
using EC2.Viewers.SectionDrawViewer.Reinforcement;
using EC2.Viewers.SectionDrawViewer.Dimensions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using BraveRex.Controls.Primitives;
using System.ComponentModel;

namespace EC2.Viewers.SectionDrawViewer
{
    /// <summary>
    /// The control's own size never follows Section: layout uses only a fixed rectangle, and the
    /// section itself is handled through the parts placed in PartProviders.
    /// </summary>
    public class SectionDrawShape : CompositeScalableShape
    {
        /// <summary>
        /// Fixed size of the defining rectangle in WPF layout units. MeasureOverride reports this
        /// size whatever the section's real width, height or diameter, so changing these constants
        /// changes how much room the control asks for.
        /// </summary>
        private const double ShapeGeometryWidth = 300.0;
        private const double ShapeGeometryHeight = 193.0;

        /// <summary>
        /// Sized once in the constructor to a 300 by 193 rectangle at the origin and never resized
        /// afterwards. It is both DefiningGeometry and the base of MeasureOverride.
        /// </summary>
        private readonly RectangleGeometry _shapeGeometry = new RectangleGeometry();
        /// <summary>
        /// Each per-type part below is created once in the constructor and reused. Switching the
        /// section type back and forth reuses the same objects, and a part that is not in use keeps
        /// the values it was last given.
        /// </summary>
        private RectangularDimensions _rectDimensions;
        private CircularDimensions _circularDimensions;
        /// <summary>
        /// The active outline, reinforcement and dimension parts. Reinitialize sets all three
        /// together to one per-type set, and OnSectionChange and UpdateReinforcement work only
        /// through them, so these fields are null until Reinitialize has run with a non-null
        /// Section.
        /// </summary>
        private ISection _shape;
        private IReinforcementShape _reinforcement;
        private IDesiganBaseDimension _dimensions;
        private RectangularReinforcement _rectReinforcement;
        private RectangularBeamShape _rectBeamShape;
        private CircularReinforcement _circularReinforcement;
        private CircularBeamShape _circularBeamShape;
        private LDimensions _lDimensions;
        private LBeamShape _lBeamShape;
        private LReinforcement _lReinforcement;

        /// <summary>
        /// The default ShapeSettings is a single object created with the static field and shared by
        /// every instance that never assigns Section. WPF raises no change callback for a default
        /// value, so no OnSectionChange handler is attached to that object, and edits to it are not
        /// picked up incrementally.
        /// </summary>
        public static readonly DependencyProperty SectionProperty
            = DependencyProperty.Register
            (
                "Section",
                typeof(ShapeSettings),
                typeof(SectionDrawShape),
                new UIPropertyMetadata(new ShapeSettings(), OnSectionChanged)
            );

        public ShapeSettings Section
        {
            get { return (ShapeSettings)GetValue(SectionProperty); }
            set { SetValue(SectionProperty, value); }
        }

        /// <summary>
        /// WPF calls this static callback, and the type check forwards it to the instance's virtual
        /// method so subclasses can override the reaction. The Rods and Command callbacks below
        /// follow the same pattern.
        /// </summary>
        private static void OnSectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SectionDrawShape draw)

                draw.OnSectionChanged((ShapeSettings)e.OldValue, (ShapeSettings)e.NewValue);
        }

        /// <summary>
        /// The handler is detached from the old settings before it is attached to the new ones, so
        /// only the current Section drives OnSectionChange; without the detach, edits to a replaced
        /// object would still update this control. A full Reinitialize follows because the new
        /// object may hold a different type and values. Assigning null only detaches, since
        /// Reinitialize returns at once on a null Section.
        /// </summary>
        protected virtual void OnSectionChanged(ShapeSettings oldValue, ShapeSettings newValue)
        {
            if (oldValue != null) oldValue.PropertyChanged -= OnSectionChange;
            if (newValue != null) newValue.PropertyChanged += OnSectionChange;

            Reinitialize();
        }

        /// <summary>
        /// Like Section, the default RodsData is one shared object with no UpdateReinforcement
        /// handler attached, because no change callback runs for a default value.
        /// </summary>
        public static readonly DependencyProperty RodsProperty
           = DependencyProperty.Register
           (
               "Rods",
               typeof(RodsData),
               typeof(SectionDrawShape),
               new UIPropertyMetadata(new RodsData(), OnRodsChanged)
           );

        public RodsData Rods
        {
            get { return (RodsData)GetValue(RodsProperty); }
            set { SetValue(RodsProperty, value); }
        }

        private static void OnRodsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SectionDrawShape draw)

                draw.OnRodsChanged((RodsData)e.OldValue, (RodsData)e.NewValue);
        }

        /// <summary>
        /// Swaps the UpdateReinforcement subscription in the same way as OnSectionChanged does. It
        /// then rebuilds the whole active set, not only the rods.
        /// </summary>
        protected virtual void OnRodsChanged(RodsData oldValue, RodsData newValue)
        {
            if (oldValue != null) oldValue.PropertyChanged -= UpdateReinforcement;
            if (newValue != null) newValue.PropertyChanged += UpdateReinforcement;

            Reinitialize();
        }

        /// <summary>
        /// Any property change on the Rods object, whatever its name, assigns the whole Rods object
        /// to the active reinforcement part again. The sender is ignored, and the method relies on
        /// _reinforcement having been set by an earlier Reinitialize.
        /// </summary>
        private void UpdateReinforcement(object sender, PropertyChangedEventArgs e)
        {
            _reinforcement.Rods = this.Rods;
        }

        /// <summary>
        /// The key is protected, so only this class and subclasses can write CommandParameter, and
        /// outside code sees it as read-only. In the shown code it is written only by
        /// Commandable_ElementClick.
        /// </summary>
        protected static readonly DependencyPropertyKey CommandParameterPropertyKey
           = DependencyProperty.RegisterReadOnly
            (
               "CommandParameter",
               typeof(object),
               typeof(SectionDrawShape),
               new UIPropertyMetadata(null, OnCommandParameterChanged)
            );

        public static readonly DependencyProperty CommandParameterProperty = CommandParameterPropertyKey.DependencyProperty;

        private static void OnCommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SectionDrawShape draw)

                draw.OnCommandParameterChanged(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Called when CommandParameter changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCommandParameterChanged(object oldValue, object newValue)
        {
        }

        [Bindable(true)]
        [Category("Miscellaneous")]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
        }


        /// <summary>
        /// Run by Commandable_ElementClick after each element click. When it is null, a click only
        /// updates CommandParameter.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
                                                                        "Command",
                                                                        typeof(ICommand),
                                                                        typeof(SectionDrawShape),
                                                                        new UIPropertyMetadata(null,
                                                                            new PropertyChangedCallback(OnCommandChanged)));

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SectionDrawShape draw)

                draw.OnCommandChanged((ICommand)e.OldValue, (ICommand)e.NewValue);
        }

        /// <summary>
        /// Called when Command changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCommandChanged(ICommand oldValue, ICommand newValue)
        {
        }

        [Localizability(LocalizationCategory.NeverLocalize)]
        [Category("Miscellaneous")]
        [Bindable(true)]
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }


        /// <summary>
        /// Passed only when Command is a RoutedCommand; a plain ICommand never receives it. A null
        /// target lets WPF route the command from the element that has keyboard focus.
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty =
                                                        DependencyProperty.Register("CommandTarget",
                                                                                    typeof(IInputElement),
                                                                                    typeof(SectionDrawShape),
                                                                                    new UIPropertyMetadata(null, OnCommandTargetChanged));

        private static void OnCommandTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SectionDrawShape draw)

                draw.OnCommandTargetChanged((IInputElement)e.OldValue, (IInputElement)e.NewValue);
        }

        /// <summary>
        /// Called when CommandTarget changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCommandTargetChanged(IInputElement oldValue, IInputElement newValue)
        {
        }

        [Category("Miscellaneous")]
        public IInputElement CommandTarget
        {
            get
            {
                return (IInputElement)GetValue(CommandTargetProperty);
            }
            set
            {
                SetValue(CommandTargetProperty, value);
            }
        }

        /// <summary>
        /// All three part sets are built before anything else, so a later type switch only
        /// re-points fields. The click handler is hooked and the rectangle sized before
        /// Reinitialize, which sets up the parts from the default Section and Rods.
        /// </summary>
        public SectionDrawShape()
        {
            _rectDimensions = new RectangularDimensions();

            _rectReinforcement = new RectangularReinforcement();
            _rectBeamShape = new RectangularBeamShape();

            _circularDimensions = new CircularDimensions();

            _circularReinforcement = new CircularReinforcement();
            _circularBeamShape = new CircularBeamShape();

            _lDimensions = new LDimensions();

            _lBeamShape = new LBeamShape();
            _lReinforcement = new LReinforcement();

            ElementClick += Commandable_ElementClick;
            _shapeGeometry.Rect = new Rect(new Size(ShapeGeometryWidth, ShapeGeometryHeight));
            Reinitialize();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Asks for the fixed rectangle plus one stroke thickness in each direction and ignores
        /// availableSize. With StrokeThickness 2 the desired size is 302 by 195.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            var size = _shapeGeometry.Bounds.Size;
            var thickness = StrokeThickness;

            size.Width += thickness;
            size.Height += thickness;

            return size;
        }

        /// <summary>
        /// The control's geometry is always the fixed rectangle and does not change with Section.
        /// </summary>
        protected override Geometry DefiningGeometry => _shapeGeometry;

        protected override void OnTotalScaleChanged(double oldValue, double newValue)
        {
            base.OnTotalScaleChanged(oldValue, newValue);
        }

        /// <summary>
        /// Handles click on element
        /// </summary>
        /// <param name="_"></param>
        /// <param name="c"></param>
        private void Commandable_ElementClick(object _, ShapeElementEventArgs c)
        {
            // The clicked element's DrawingName is stored before the null check, so
            // CommandParameter holds the last clicked element even when no command is bound.
            SetValue(CommandParameterPropertyKey, c.DrawingName);

            if (Command == null) return;

            // A RoutedCommand is checked and run with CommandTarget, and any other ICommand with
            // the parameter alone. In both branches CanExecute is tested first, so a command that
            // cannot run is skipped without any error.
            if (Command is RoutedCommand command)
            {
                if (command.CanExecute(CommandParameter, CommandTarget))
                    command.Execute(CommandParameter, CommandTarget);
            }
            else if (Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }

        /// <summary>
        /// Updates reinforcement position based on section distances to edge
        /// </summary>
        private void UpdateGeometry()
        {
            // Bending load styles position separate bottom and top rod rows, each with its own
            // edge distance; every other load style uses one DistanceToEdge for all sides. These
            // formulas repeat those in Reinitialize, so a change to one must be made in both
            // places.
            if (Section.LoadStyle == LoadsType.SimpleBending ||
                Section.LoadStyle == LoadsType.AxialForceWithBending)
            {
                // A circular section under a bending load style matches no case here, so nothing
                // is moved.
                switch (Section.SectionType)
                {
                    case SectionType.Rectangular:
                        // Each rectangular row gets the width minus twice its own edge distance
                        // and half the height minus that distance, and both edge distances are
                        // passed every time. Example: Width 300, Height 500 and
                        // BottomDistanceToEdge 40 give 220 and 210.
                        _reinforcement.OnBottomDistanceToEdgeChanged(Section.Width - Section.BottomDistanceToEdge * 2,
                                                                     Section.Height / 2 - Section.BottomDistanceToEdge,
                                                                     Section.BottomDistanceToEdge,
                                                                     Section.TopDistanceToEdge);
                        _reinforcement.OnTopDistanceToEdgeChanged(Section.Width - Section.TopDistanceToEdge * 2,
                                                                  Section.Height / 2 - Section.TopDistanceToEdge,
                                                                  Section.BottomDistanceToEdge,
                                                                  Section.TopDistanceToEdge);
                        break;
                    case SectionType.LShape:
                        // For the L-shape, the bottom rods use the full Width and Height and the
                        // top rods use the top flange size, each reduced by twice the matching
                        // edge distance. Example: Height 600 with BottomDistanceToEdge 50 gives
                        // 500.
                        _reinforcement.OnBottomDistanceToEdgeChanged(Section.Width - Section.BottomDistanceToEdge * 2,
                                                                     Section.Height - Section.BottomDistanceToEdge * 2,
                                                                     Section.BottomDistanceToEdge,
                                                                     Section.TopDistanceToEdge);
                        _reinforcement.OnTopDistanceToEdgeChanged(Section.TopFlangeWidth - Section.TopDistanceToEdge * 2,
                                                                  Section.TopFlangeHeight - Section.TopDistanceToEdge * 2,
                                                                  Section.BottomDistanceToEdge,
                                                                  Section.TopDistanceToEdge);
                        break;
                }
            }
            else
            {
                switch (Section.SectionType)
                {
                    case SectionType.Rectangular:
                        // The same width and half-height pair is passed for both pairs of
                        // parameters, followed by the single DistanceToEdge.
                        _reinforcement.OnDistanceToEdgeChanged(Section.Width - Section.DistanceToEdge * 2,
                                                               Section.Height / 2 - Section.DistanceToEdge,
                                                               Section.Width - Section.DistanceToEdge * 2,
                                                               Section.Height / 2 - Section.DistanceToEdge,
                                                               Section.DistanceToEdge);
                        break;
                    case SectionType.LShape:
                        // The first pair comes from the full Width and Height and the second from
                        // the top flange, each reduced by twice DistanceToEdge.
                        _reinforcement.OnDistanceToEdgeChanged(Section.Width - Section.DistanceToEdge * 2,
                                                               Section.Height - Section.DistanceToEdge * 2,
                                                               Section.TopFlangeWidth - Section.DistanceToEdge * 2,
                                                               Section.TopFlangeHeight - Section.DistanceToEdge * 2,
                                                               Section.DistanceToEdge);
                        break;
                    case SectionType.Circular:
                        // Every argument is half the diameter reduced by the edge distance:
                        // Diameter 400 with DistanceToEdge 50 gives (400 - 100) / 2 = 150.
                        _reinforcement.OnDistanceToEdgeChanged((Section.Diameter - Section.DistanceToEdge * 2) / 2,
                                                               (Section.Diameter - Section.DistanceToEdge * 2) / 2,
                                                               (Section.Diameter - Section.DistanceToEdge * 2) / 2,
                                                               (Section.Diameter - Section.DistanceToEdge * 2) / 2,
                                                               Section.DistanceToEdge);
                        break;
                }
            }
        }

        /// <summary>
        /// Hangles all changes in Section properties
        /// </summary>
        /// <param name="_"></param>
        /// <param name="b"></param>
        private void OnSectionChange(object _, PropertyChangedEventArgs b)
        {
            // Only the property names listed below are handled. Any other name changes nothing
            // until Section or Rods is reassigned and Reinitialize runs.
            switch (b.PropertyName)
            {
                // A new section type needs the other set of parts, so they are chosen again.
                case nameof(ShapeSettings.SectionType):
                    Reinitialize();
                    break;
                // A size change sends Section to the active outline part again and repositions the
                // rods. It then copies every size value into the active dimension part, whatever
                // that part's section type.
                case nameof(ShapeSettings.Width):
                case nameof(ShapeSettings.Height):
                case nameof(ShapeSettings.BottomFlangeWidth):
                case nameof(ShapeSettings.BottomFlangeHeight):
                case nameof(ShapeSettings.TopFlangeWidth):
                case nameof(ShapeSettings.TopFlangeHeight):
                case nameof(ShapeSettings.Diameter):
                    _shape.Section = Section;
                    UpdateGeometry();

                    _dimensions.SectionWidth = Section.Width;
                    _dimensions.SectionHeight = Section.Height;
                    _dimensions.SectionBottomFlangeWidth = Section.BottomFlangeWidth;
                    _dimensions.SectionBottomFlangeHeight = Section.BottomFlangeHeight;
                    _dimensions.SectionTopFlangeWidth = Section.TopFlangeWidth;
                    _dimensions.SectionTopFlangeHeight = Section.TopFlangeHeight;
                    _dimensions.Diameter = Section.Diameter;
                    break;
                // An edge-distance change moves the rods and updates only the matching dimension
                // value; the outline part is not touched.
                case nameof(ShapeSettings.BottomDistanceToEdge):
                    UpdateGeometry();
                    _dimensions.SectionBottomDistanceToEdge = Section.BottomDistanceToEdge;
                    break;
                case nameof(ShapeSettings.TopDistanceToEdge):
                    UpdateGeometry();
                    _dimensions.SectionTopDistanceToEdge = Section.TopDistanceToEdge;
                    break;
                case nameof(ShapeSettings.DistanceToEdge):
                    UpdateGeometry();
                    _dimensions.SectionDistanceToEdge = Section.DistanceToEdge;
                    break;
                case nameof(ShapeSettings.LoadStyle):
                    // The reinforcement receives the new LoadStyle before UpdateGeometry, which
                    // itself branches on Section.LoadStyle. Here a circular section's parts
                    // receive Section.LoadStyle, whereas Reinitialize gives them AxialForce.
                    _reinforcement.LoadStyle = Section.LoadStyle;
                    UpdateGeometry();
                    _dimensions.LoadStyle = Section.LoadStyle;
                    break;
            }
        }

        /// <summary>
        /// Reinitializes shape based on section values
        /// </summary>
        private void Reinitialize()
        {
            // A null Section leaves the previously chosen parts and PartProviders as they were.
            if (Section == null) return;
            // A SectionType outside these three cases also changes nothing.
            switch (Section.SectionType)
            {
                case SectionType.Rectangular:
                    // Re-points the shared fields so that later incremental updates reach this
                    // set.
                    _shape = _rectBeamShape;
                    _reinforcement = _rectReinforcement;
                    _dimensions = _rectDimensions;

                    // PartProviders is emptied first so that afterwards it holds only the three
                    // parts of the chosen type.
                    PartProviders.Clear();
                    PartProviders.Add(_rectBeamShape);
                    PartProviders.Add(_rectReinforcement);
                    PartProviders.Add(_rectDimensions);

                    // The outline is black at thickness 1, the rods red and the dimensions blue,
                    // and these colors are set again on every rebuild.
                    _rectBeamShape.Stroke = Brushes.Black;
                    _rectBeamShape.StrokeThickness = 1;
                    _rectBeamShape.Section = Section;

                    _rectReinforcement.Stroke = Brushes.Red;
                    _rectReinforcement.Rods = Rods;

                    // Uses the same branch and formulas as the rectangular case of UpdateGeometry,
                    // called on the concrete part because it is the one just made active.
                    if (Section.LoadStyle == LoadsType.SimpleBending ||
                        Section.LoadStyle == LoadsType.AxialForceWithBending)
                    {
                        _rectReinforcement.OnBottomDistanceToEdgeChanged(Section.Width - Section.BottomDistanceToEdge * 2,
                                                                         Section.Height / 2 - Section.BottomDistanceToEdge,
                                                                         Section.BottomDistanceToEdge,
                                                                         Section.TopDistanceToEdge);
                        _rectReinforcement.OnTopDistanceToEdgeChanged(Section.Width - Section.TopDistanceToEdge * 2,
                                                                      Section.Height / 2 - Section.TopDistanceToEdge,
                                                                      Section.BottomDistanceToEdge,
                                                                      Section.TopDistanceToEdge);
                    }
                    else
                    {
                        _rectReinforcement.OnDistanceToEdgeChanged(Section.Width - Section.DistanceToEdge * 2,
                                                                   Section.Height / 2 - Section.DistanceToEdge,
                                                                   Section.Width - Section.DistanceToEdge * 2,
                                                                   Section.Height / 2 - Section.DistanceToEdge,
                                                                   Section.DistanceToEdge);
                    }

                    _rectReinforcement.LoadStyle = Section.LoadStyle;

                    // Rectangular dimensions receive no flange values.
                    _rectDimensions.DimensionStroke = Brushes.Blue;
                    _rectDimensions.SectionWidth = Section.Width;
                    _rectDimensions.SectionHeight = Section.Height;
                    _rectDimensions.SectionBottomDistanceToEdge = Section.BottomDistanceToEdge;
                    _rectDimensions.SectionTopDistanceToEdge = Section.TopDistanceToEdge;
                    _rectDimensions.SectionDistanceToEdge = Section.DistanceToEdge;
                    _rectDimensions.LoadStyle = Section.LoadStyle;
                    break;
                case SectionType.LShape:
                    _shape = _lBeamShape;
                    _reinforcement = _lReinforcement;
                    _dimensions = _lDimensions;

                    PartProviders.Clear();
                    PartProviders.Add(_lBeamShape);
                    PartProviders.Add(_lReinforcement);
                    PartProviders.Add(_lDimensions);

                    _lBeamShape.Stroke = Brushes.Black;
                    _lBeamShape.StrokeThickness = 1;
                    _lBeamShape.Section = Section;

                    _lReinforcement.Stroke = Brushes.Red;
                    _lReinforcement.Rods = Rods;

                    if (Section.LoadStyle == LoadsType.SimpleBending ||
                        Section.LoadStyle == LoadsType.AxialForceWithBending)
                    {
                        // Uses the L-shape formulas of UpdateGeometry, with the bottom rows taken
                        // from the full section and the top rows from the top flange.
                        _lReinforcement.OnBottomDistanceToEdgeChanged(Section.Width - Section.BottomDistanceToEdge * 2,
                                                                      Section.Height - Section.BottomDistanceToEdge * 2,
                                                                      Section.BottomDistanceToEdge,
                                                                      Section.TopDistanceToEdge);
                        _lReinforcement.OnTopDistanceToEdgeChanged(Section.TopFlangeWidth - Section.TopDistanceToEdge * 2,
                                                                   Section.TopFlangeHeight - Section.TopDistanceToEdge * 2,
                                                                   Section.BottomDistanceToEdge,
                                                                   Section.TopDistanceToEdge);
                    }
                    else
                    {
                        _lReinforcement.OnDistanceToEdgeChanged(Section.Width - Section.DistanceToEdge * 2,
                                                                Section.Height - Section.DistanceToEdge * 2,
                                                                Section.TopFlangeWidth - Section.DistanceToEdge * 2,
                                                                Section.TopFlangeHeight - Section.DistanceToEdge * 2,
                                                                Section.DistanceToEdge);
                    }

                    _lReinforcement.LoadStyle = Section.LoadStyle;

                    // Of the three section types, only the L-shape dimensions receive both flange
                    // pairs.
                    _lDimensions.DimensionStroke = Brushes.Blue;
                    _lDimensions.SectionWidth = Section.Width;
                    _lDimensions.SectionHeight = Section.Height;
                    _lDimensions.SectionBottomFlangeWidth = Section.BottomFlangeWidth;
                    _lDimensions.SectionBottomFlangeHeight = Section.BottomFlangeHeight;
                    _lDimensions.SectionTopFlangeWidth = Section.TopFlangeWidth;
                    _lDimensions.SectionTopFlangeHeight = Section.TopFlangeHeight;
                    _lDimensions.SectionBottomDistanceToEdge = Section.BottomDistanceToEdge;
                    _lDimensions.SectionTopDistanceToEdge = Section.TopDistanceToEdge;
                    _lDimensions.SectionDistanceToEdge = Section.DistanceToEdge;
                    _lDimensions.LoadStyle = Section.LoadStyle;
                    break;
                case SectionType.Circular:
                    _shape = _circularBeamShape;
                    _reinforcement = _circularReinforcement;
                    _dimensions = _circularDimensions;

                    PartProviders.Clear();
                    PartProviders.Add(_circularBeamShape);
                    PartProviders.Add(_circularReinforcement);
                    PartProviders.Add(_circularDimensions);

                    _circularBeamShape.Stroke = Brushes.Black;
                    _circularBeamShape.StrokeThickness = 1;
                    _circularBeamShape.Section = Section;

                    _circularReinforcement.Stroke = Brushes.Red;
                    _circularReinforcement.Rods = Rods;
                    // Circular rods read only Diameter and DistanceToEdge; BottomDistanceToEdge
                    // and TopDistanceToEdge are not used for this type.
                    _circularReinforcement.OnDistanceToEdgeChanged((Section.Diameter - Section.DistanceToEdge * 2) / 2,
                                                                   (Section.Diameter - Section.DistanceToEdge * 2) / 2,
                                                                   (Section.Diameter - Section.DistanceToEdge * 2) / 2,
                                                                   (Section.Diameter - Section.DistanceToEdge * 2) / 2, Section.DistanceToEdge);
                    // The reinforcement and dimensions are set to AxialForce, whatever value
                    // Section.LoadStyle holds.
                    _circularReinforcement.LoadStyle = LoadsType.AxialForce;

                    _circularDimensions.DimensionStroke = Brushes.Blue;
                    _circularDimensions.Diameter = Section.Diameter;
                    _circularDimensions.SectionDistanceToEdge = Section.DistanceToEdge;
                    _circularDimensions.LoadStyle = LoadsType.AxialForce;
                    break;
            }
        }
    }
}
