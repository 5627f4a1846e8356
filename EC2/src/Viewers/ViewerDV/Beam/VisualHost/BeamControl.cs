/*
 * Draws one beam as a set of child visuals, one per span, support and load row of the bound
 * BeamDesignData, and keeps them in step with that data. Assigning BeamData subscribes to the
 * data's property and collection notifications, then replays those notifications to build the
 * children. Later notifications rebuild a whole category on Reset or on a property change, and
 * otherwise add or remove single controls. The ShapeData height sets the control height and the
 * strip reserved above the beam; together with the zoom it feeds MediaKitBeam.Recalculate before
 * every child renders again. A left click hit-tests the children, toggles selection on the span or
 * load under the cursor and raises Click.
 */
using EC2.Data;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Viewers.ViewerDV.Base;
using EC2.Viewers.ViewerDV.Beam.DrawingVisual;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace EC2.Viewers.ViewerDV.Beam.VisualHost
{
    using Base;

    /// <summary>
    /// Beam user control.
    /// Represents a single beam within MultispanBeam.
    /// </summary>
    public class BeamControl
        :VisualHostBase
    {
        #region Fields

        /// <summary>
        /// Settings for this beam.
        /// <para>
        /// Defines all comppnents of the beam.
        /// </para>
        /// </summary>
        public static readonly DependencyProperty BeamDataProperty =
            DependencyProperty.Register("BeamData",
                                        typeof(BeamDesignData),
                                        typeof(BeamControl),
                                        new PropertyMetadata(null,
                                            new PropertyChangedCallback(OnBeamData_PropertyChanged)));

        /// <summary>
        /// Shape settings for the beam.
        /// </summary>
        public static readonly DependencyProperty ShapeDataProperty =
            DependencyProperty.Register("ShapeData",
                                        typeof(ShapeSettings),
                                        typeof(BeamControl),
                                        new PropertyMetadata(null,
                                            new PropertyChangedCallback(OnShapeData_PropertyChanged)));

        /// <summary>
        ///     <para>Instance of a <seealso cref="DependencyProperty" />. Determines if the loads are drawn 
        ///     colorized.</para>
        /// </summary>
        public static readonly DependencyProperty AreColorizedCasesProperty =
            DependencyProperty.Register(
                "AreColorizedCases",
                typeof(bool),
                typeof(BeamControl),
                new FrameworkPropertyMetadata(
                    true,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    new PropertyChangedCallback(OnAreColorizedCasesChanged)));

        #endregion

        /// <summary>
        /// Distance between beam and current case view text.
        /// </summary>
        double casesHeight;

        /// <summary>
        /// Height of gap above beam. Spans and Supports are fit to this gap.
        /// </summary>
        double gapHeight;

        /// <summary>
        /// List of all span controls on beam.
        /// </summary>
        List<SpanControl> spanControls = new List<SpanControl>();

        /// <summary>
        /// List of all support controls on beam.
        /// </summary>
        List<SupportControl> supportControls = new List<SupportControl>();

        /// <summary>
        /// List of all loads on beam.
        /// </summary>
        List<LoadControl> loadControls = new List<LoadControl>();

        #region Events

        /// <summary>
        /// Triggers if a span or a load in the UserControl is clicked.
        /// </summary>
        public event RoutedEventHandler Click;

        #endregion

        #region Parameters

        /// <summary>
        ///     <para>Gets and sets the <see cref="BeamControl.BeamDataProperty" />.</para>
        /// </summary>
        public BeamDesignData BeamData
        {
            get => (BeamDesignData) GetValue(BeamDataProperty);
            set => SetValue(BeamDataProperty, value);
        }

        /// <summary>
        ///     <para>Gets and sets the <see cref="BeamControl.ShapeDataProperty" />. Contains information such as 
        ///     height.</para>
        /// </summary>
        public ShapeSettings ShapeData
        {
            get => (ShapeSettings) this.GetValue(
                ShapeDataProperty
            );
            set => this.SetValue(
                ShapeDataProperty,
                value
            );
        }

        /// <summary>
        ///     <para>Determines if the case collection per load is colorized or transparent.</para>
        /// </summary>
        public bool AreColorizedCases
        {
            get => (bool) this.GetValue(
                AreColorizedCasesProperty
            );
            set => this.SetValue(
                AreColorizedCasesProperty,
                value
            );
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The base host is given a new MediaKitBeam, which Redraw later recalculates from the zoom
        /// and the shape height. The handler is attached to this control's own preview event, so
        /// inside it sender is this control and click positions are relative to it.
        /// </summary>
        public BeamControl()
            : base(new MediaKitBeam())
        {
            PreviewMouseLeftButtonDown += BeamControl_PreviewMouseLeftButtonDown;
        }

        #endregion

        #region Host services of the drawing visuals

        /// <summary>
        /// Moves a visual whose selection changed to the end of Children, so it is drawn on top.
        /// </summary>
        internal void RemoveFromMediaKit(DrawingVisualBeam visual)
        {
            // Hands the visual to the base AddVisualDrawing and nothing else; spanControls,
            // supportControls and loadControls keep their order.
            AddVisualDrawing(visual);
        }

        /// <summary>
        /// A visual's data changed its extent: the host measures again.
        /// </summary>
        internal void DetectChanges(DrawingVisualBeam visual)
        {
            // Only invalidates; WPF then calls MeasureOverride, which applies the vertical
            // translation again and reports Width and Height.
            InvalidateMeasure();
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Handles user/system changes to BeamData.
        /// </summary>
        static void OnBeamData_PropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // d is a BeamControl because the property is registered on this type.
            var me = d as BeamControl;

            var oData = e.OldValue as BeamDesignData;
            var iData = e.NewValue as BeamDesignData;

            // The new data is wired first and the old data unwired afterwards. Both use the same
            // handler instances, so the -= below removes exactly what an earlier assignment added.
            if (iData != null)
            {
                // Subscribe to Beam data updates.
                iData.PropertyChanged += me.OnBeam_PropertyChanged;

                #region Subscribe to collection changes.
                // Subscribe to changes in collections.
                ((INotifyCollectionChanged)iData.Spans)
                        .CollectionChanged += me.OnSpans_CollectionChanged;
                ((INotifyCollectionChanged)iData.Supports)
                        .CollectionChanged += me.OnSupports_CollectionChanged;
                ((INotifyCollectionChanged)iData.Loads)
                        .CollectionChanged += me.OnLoad_CollectionChanged;
                #endregion

                // Replaying these names does the initial build. Length sets Width, and the three
                // collection names discard the previous controls and create one per row.
                // MaxForceValue then applies both force limits again and renders each new load.
                // Loads must be replayed before MaxForceValue, or the force loop would run over
                // the old list.
                me.OnBeam_PropertyChanged(null, new PropertyChangedEventArgs(nameof(BeamDesignData.Length)));
                me.OnBeam_PropertyChanged(null, new PropertyChangedEventArgs(nameof(BeamDesignData.Spans)));
                me.OnBeam_PropertyChanged(null, new PropertyChangedEventArgs(nameof(BeamDesignData.Supports)));
                me.OnBeam_PropertyChanged(null, new PropertyChangedEventArgs(nameof(BeamDesignData.Loads)));
                me.OnBeam_PropertyChanged(null, new PropertyChangedEventArgs(nameof(BeamDesignData.MaxForceValue)));
            }

            #region Unsubscribe from previous BeamData.
            // If the new value is null nothing is rebuilt, so the controls made for the old data
            // stay in Children and in the lists.
            if (oData != null)
            {
                oData.PropertyChanged -= me.OnBeam_PropertyChanged;

                ((INotifyCollectionChanged)oData.Spans)
                        .CollectionChanged -= me.OnSpans_CollectionChanged;
                ((INotifyCollectionChanged)oData.Supports)
                        .CollectionChanged -= me.OnSupports_CollectionChanged;
                ((INotifyCollectionChanged)oData.Loads)
                        .CollectionChanged -= me.OnLoad_CollectionChanged;
            }
            #endregion
        }

        void OnBeam_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            #region Beam updates
            // Each name is compared exactly, so a null or empty PropertyName matches no branch and
            // changes nothing.
            if (e.PropertyName == nameof(BeamDesignData.Length))
            {
                // The beam length is used directly as the control width in device-independent
                // units, with no zoom applied; MeasureOverride reports this Width.
                Width = BeamData.Length;
            }

            if (e.PropertyName == nameof(BeamDesignData.MaxForceValue)
             || e.PropertyName == nameof(BeamDesignData.MinForceValue))
            {
                // Both limits are copied onto each existing load, which renders at once, so every
                // load shares the beam's current min and max.
                foreach (var loadControl in loadControls)
                {
                    loadControl.MaxForceValue = BeamData.MaxForceValue;
                    loadControl.MinForceValue = BeamData.MinForceValue;
                    loadControl.Render();
                }
            }

            if (e.PropertyName == nameof(BeamDesignData.Spans))
            {
                // Full rebuild: controls leave Children as well as the list, because
                // PostInitialization added them to both. New ones are then created from the
                // current rows in collection order.
                foreach (var spanControl in spanControls)
                {
                    Children.Remove(spanControl);
                }
                spanControls.Clear();

                foreach (var item in BeamData.Spans)
                {
                    InitializeSpanControls(item);
                }
            }

            // Same rebuild as for spans, driven by the Supports rows.
            if (e.PropertyName == nameof(BeamDesignData.Supports))
            {
                foreach (var supportControl in supportControls)
                {
                    Children.Remove(supportControl);
                }
                supportControls.Clear();

                foreach (var item in BeamData.Supports)
                {
                    InitializeSupportControls(item);
                }
            }

            // Same rebuild for loads; each new load takes the current force limits and colour
            // setting in InitializeLoadControls.
            if (e.PropertyName == nameof(BeamDesignData.Loads))
            {
                foreach (var loadControl in loadControls)
                {
                    Children.Remove(loadControl);
                }
                loadControls.Clear();

                foreach (var item in BeamData.Loads)
                {
                    InitializeLoadControls(item);
                }
            }
            #endregion
        }

        /// <summary>
        /// Handles user/system changes to ShapeData.
        /// </summary>
        static void OnShapeData_PropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // The handler is detached from the old settings before being attached to the new ones,
            // so the control never listens to two ShapeSettings at once.
            var me = d as BeamControl;

            ShapeSettings shapeData;

            shapeData = e.OldValue as ShapeSettings;
            if (shapeData != null)
            {
                shapeData.PropertyChanged -= me.OnShape_PropertyChanged;
            }

            shapeData = e.NewValue as ShapeSettings;
            // With null settings the previous casesHeight, gapHeight and Height are kept, and
            // Redraw would return early because ShapeData is null.
            if (shapeData is null) { return; }

            shapeData.PropertyChanged += me.OnShape_PropertyChanged;
            // Replaying Height computes the layout and draws at once.
            me.OnShape_PropertyChanged(null, new PropertyChangedEventArgs(nameof(ShapeSettings.Height)));
        }

        void OnShape_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            // Only Height affects this control; other ShapeSettings changes are ignored.
            if (e.PropertyName != nameof(ShapeSettings.Height)) { return; }

            #region Viewer visibility
            // Vertical layout from a height h is 2h for the cases strip, h for the beam and 1.6h
            // for the gap. With h = 10 that gives casesHeight 20, gapHeight 16 and Height 46.
            casesHeight = 2 * ShapeData.Height;
            gapHeight = 1.6 * ShapeData.Height;
            Height = casesHeight + ShapeData.Height + gapHeight;
            #endregion

            // Draw changes to beam.
            Redraw();
        }

        /// <summary>
        /// Handles user/system changes to load AreColorizedCases property.
        /// </summary>
        static void OnAreColorizedCasesChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // e.NewValue is a bool because the property is registered with typeof(bool). Loads
            // created later pick up AreColorizedCases in InitializeLoadControls instead.
            var control = d as BeamControl;
            foreach (var loadControl in control.loadControls)
            {
                loadControl.IsColorized = (bool)e.NewValue;
            }
        }

        #endregion

        #region Other

        private void BeamControl_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Hits arrive topmost first and the callback always returns Stop, so only the single
            // topmost visual under the cursor is examined. If that visual is neither a span nor a
            // load, nothing changes.
            VisualTreeHelper.HitTest(
                this,
                null,
                hitTestResult =>
                {
                    // For Span.
                    if (hitTestResult.VisualHit is SpanControl span)
                    {
                        // Without Ctrl every span is deselected first, so a plain click leaves
                        // only the clicked span selected. With Ctrl the clicked span just flips
                        // and the others keep their state. Load selection is left alone.
                        if (!Keyboard.IsKeyDown(Key.LeftCtrl)
                         && !Keyboard.IsKeyDown(Key.RightCtrl))
                        {
                            foreach (var spanControl in spanControls)
                            {
                                spanControl.SpanData.IsSelected = false;
                            }
                        }

                        span.SpanData.IsSelected = 
                            !span.SpanData.IsSelected;

                        // Click is raised with null event args, so its handlers cannot rely on
                        // them.
                        if (Click != null)
                        {
                            Click(this, null);
                        }
                    }

                    // For Loads.
                    if (hitTestResult.VisualHit is LoadControl load)
                    {
                        // Same Ctrl rule as for spans, applied to loads only; span selection is
                        // left alone.
                        if (!Keyboard.IsKeyDown(Key.LeftCtrl)
                         && !Keyboard.IsKeyDown(Key.RightCtrl))
                        {
                            foreach (var loadControl in loadControls)
                            {
                                loadControl.LoadData.IsSelected = false;
                            }
                        }

                        load.LoadData.IsSelected = 
                            !load.LoadData.IsSelected;

                        if (Click != null)
                        {
                            Click(this, null);
                        }
                    }
                    
                    return HitTestResultBehavior.Stop;
                },
                new PointHitTestParameters(e.GetPosition((UIElement)sender)));

            // The event is marked handled even when nothing was hit, which also stops the bubbling
            // MouseLeftButtonDown for ordinary handlers.
            e.Handled = true;
        }

        #endregion

        #region CollectionChanged
        private void OnSupports_CollectionChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Reset carries no item lists, so the whole category is rebuilt from the current
            // Supports.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                OnBeam_PropertyChanged(null, new PropertyChangedEventArgs(nameof(BeamDesignData.Supports)));
                return;
            }

            // New controls are added before old ones are removed. On a Replace or Move the new
            // control is appended, and FirstOrDefault then finds the earlier control for the row,
            // leaving one control, now last in the list and in Children.
            if (e.NewItems != null)
            {
                foreach (SupportRow row in e.NewItems)
                {
                    InitializeSupportControls(row);
                }
            }

            if (e.OldItems != null)
            {
                foreach (SupportRow row in e.OldItems)
                {
                    // Rows are matched to controls with ==; a row that has no control is skipped.
                    var sc = supportControls.Where(o => o.SupportData == row)
                                            .FirstOrDefault();

                    if (sc != null)
                    {
                        Children.Remove(sc);
                        supportControls.Remove(sc);
                    }
                }
            }
        }

        private void OnSpans_CollectionChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Reset rebuilds all span controls; other actions add and then remove single controls,
            // as for supports.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                OnBeam_PropertyChanged(null, new PropertyChangedEventArgs(nameof(BeamDesignData.Spans)));
                return;
            }

            if (e.NewItems != null)
            {
                foreach (BarRow row in e.NewItems)
                {
                    InitializeSpanControls(row);
                }
            }

            if (e.OldItems != null)
            {
                foreach (BarRow row in e.OldItems)
                {
                    var sc = spanControls.Where(o => o.SpanData == row)
                                         .FirstOrDefault();

                    if (sc != null)
                    {
                        spanControls.Remove(sc);
                        Children.Remove(sc);
                    }
                }
            }
        }

        private void OnLoad_CollectionChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Reset rebuilds all load controls from the current Loads.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                OnBeam_PropertyChanged(null, new PropertyChangedEventArgs(nameof(BeamDesignData.Loads)));
                return;
            }

            if (e.NewItems != null)
            {
                foreach (LoadRow row in e.NewItems)
                {
                    InitializeLoadControls(row);
                }
            }

            if (e.OldItems != null)
            {
                foreach (LoadRow row in e.OldItems)
                {
                    var lc = loadControls.Where(o => o.LoadData == row)
                                         .FirstOrDefault();

                    if (lc != null)
                    {
                        Children.Remove(lc);
                        loadControls.Remove(lc);
                    }
                }
            }
        }
        #endregion

        #region Initializacion of controls
        /// <summary>
        /// Creates a span drawing visual control for the span 
        /// and adds it to the visual tree.
        /// </summary>
        private void InitializeSpanControls(BarRow barData)
        {
            // Added to spanControls before PostInitialization adds it to Children, so the list and
            // the tree hold the same span controls.
            var drawingVisualControl = new SpanControl();
            spanControls.Add(drawingVisualControl);
            SpanControl_PostInitialization(drawingVisualControl, barData);
        }

        /// <summary>
        /// Creates a support drawing visual control for the support 
        /// and adds it to the visual tree.
        /// </summary>
        private void InitializeSupportControls(SupportRow supportData)
        {
            var drawingVisualControl = new SupportControl();

            if (drawingVisualControl != null)
            {
                supportControls.Add(drawingVisualControl);
            }

            SupportControl_PostInitialization(drawingVisualControl, supportData);
        }

        /// <summary>
        /// Creates a load drawing visual control for the load 
        /// and adds it to the visual tree.
        /// </summary>
        private void InitializeLoadControls(LoadRow loadData)
        {
            var drawingVisualControl = new LoadControl();
            
            if (drawingVisualControl != null)
            {
                // The force limits are read from the current BeamData, which must be non-null
                // here. Later limit changes arrive through OnBeam_PropertyChanged.
                drawingVisualControl.LoadData = loadData;
                drawingVisualControl.MinForceValue = BeamData.MinForceValue;
                drawingVisualControl.MaxForceValue = BeamData.MaxForceValue;

                drawingVisualControl.IsColorized = AreColorizedCases;

                loadControls.Add(drawingVisualControl);
            }

            LoadControl_PostInitialization(drawingVisualControl);
        }
        #endregion

        #region Initializacion of new controls (old ones aren't removed!!!!)

        /// <summary>
        /// New controls start at the host's current zoomMultiplier rather than a default. Later
        /// children in Children are drawn over earlier ones, so the most recently created control
        /// ends up on top.
        /// </summary>
        private void SpanControl_PostInitialization(SpanControl drawingVisualControl, BarRow data)
        {
            drawingVisualControl.SpanData = data;
            drawingVisualControl.ZoomMultiplier = zoomMultiplier;
            this.Children.Add(drawingVisualControl);
        }

        private void SupportControl_PostInitialization(
            SupportControl drawingVisualControl, SupportRow data)
        {
            drawingVisualControl.SupportData = data;
            drawingVisualControl.ZoomMultiplier = zoomMultiplier;
            this.Children.Add(drawingVisualControl);
        }
        

        /// <summary>
        /// Loads are appended to Children like spans and supports, so a load created after them is
        /// drawn above them.
        /// </summary>
        private void LoadControl_PostInitialization(LoadControl drawingVisualControl)
        {
            drawingVisualControl.IsColorized = AreColorizedCases;
            drawingVisualControl.ZoomMultiplier = zoomMultiplier;

            // Add to the visual tree
            this.Children.Add(drawingVisualControl);
        }

        #endregion

        #region Zoom multiplier changed

        private void Redraw()
        {
            // Both are required: the recalculation needs the shape height and the media kit, and
            // the children render against its results.
            if (ShapeData == null || MediaKit == null) { return; }

            (MediaKit as MediaKitBeam).Recalculate(ZoomMultiplier, ShapeData.Height);

            // Every child is cast to DrawingVisualBeam and rendered after the recalculation, so
            // each one sees the new zoom and height.
            foreach (DrawingVisualBeam item in Children)
            {
                item.Render();
            }
        }

        protected override void ZoomDependencyPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handling runs before Redraw, which then reads ZoomMultiplier.
            base.ZoomDependencyPropertyChanged(e);
            Redraw();
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            // 600 by 250 is returned only while BeamData is null; the constraint is never
            // consulted.
            Size desiredSize = new Size(600, 250);

            if (ShapeData != null)
                RenderTransform = new TranslateTransform(0, casesHeight + ShapeData.Height / 2);

            if (BeamData != null)
                desiredSize = new Size(Width, Height);

            return desiredSize;
        }
        #endregion
    }
}
