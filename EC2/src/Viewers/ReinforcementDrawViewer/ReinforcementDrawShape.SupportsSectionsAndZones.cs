/*
 * Connects the reinforcement drawing's dependency properties to its redraw: support widths,
 * distances to the top and bottom rods, beam sections and the zone list. Each scalar property's
 * change callback stores a scaled copy of the new value in reinforcementDrawContext through
 * ScaleValue, then calls Refresh so the drawing uses it. A change to the beam sections
 * recalculates zone positions before refreshing, and replacing the zone list rebuilds the sorted
 * zones before refreshing. The Subscribe and Unsubscribe pairs attach and detach handlers on a
 * list's Items collection and on each item in it, so they should be called as a matched pair on
 * the same list instance; subscribing twice makes each event run its handler twice.
 */
using EC2.Data.MultispanBeam.Database.Rows;
using BraveRex.Controls;
using System.Collections.Generic;
using System.Windows;
using EC2.Data;
using System.Collections.Specialized;
using System.ComponentModel;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        #region Supports

        /// <summary>
        /// WPF change callback: d is cast with "as", so a non-ReinforcementDrawShape owner is
        /// ignored, and the unboxing casts assume the property is registered with a double type.
        /// </summary>
        static void OnSupportLeftPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReinforcementDrawShape shape = d as ReinforcementDrawShape;
            if (shape != null)
            {
                shape.OnSupportLeftChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        /// <summary>
        /// Stores only the new value; oldValue is not read. The context is updated before Refresh
        /// so the redraw does not use the previous scaled width.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnSupportLeftChanged(double oldValue, double newValue)
        {
            reinforcementDrawContext.SupportLeftScaled = ScaleValue(newValue);
            Refresh();
        }

        /// <summary>
        /// Assigning through SetValue runs the change callback only when the value actually
        /// differs, so setting the same width again causes no redraw.
        /// </summary>
        public double SupportLeft
        {
            get { return (double)GetValue(SupportLeftProperty); }
            set { SetValue(SupportLeftProperty, value); }
        }


        public IList<SupportRow> Supports
        {
            // The cast expects the stored value to be an IList<SupportRow> or null.
            get { return (IList<SupportRow>)GetValue(SupportsProperty); }
            set { SetValue(SupportsProperty, value); }
        }

        static void OnSupportsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// Mirrors the left-support callback for the right support, with the same type and owner
        /// checks.
        /// </summary>
        static void OnSupportRightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReinforcementDrawShape shape = d as ReinforcementDrawShape;
            if (shape != null)
            {
                shape.OnSupportRightChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnSupportRightChanged(double oldValue, double newValue)
        {
            // For example, if ScaleValue maps model units to drawing units, a new value of 300 is
            // stored only in its scaled form; the unscaled value stays in the dependency property.
            reinforcementDrawContext.SupportRightScaled = ScaleValue(newValue);
            Refresh();
        }

        public double SupportRight
        {
            get { return (double)GetValue(SupportRightProperty); }
            set { SetValue(SupportRightProperty, value); }
        }
        #endregion



        #region Distance to Rod

        /// <summary>
        /// Forwards old and new top-rod distances to the virtual handler, which subclasses may
        /// override.
        /// </summary>
        static void OnDistanceToTopRodPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReinforcementDrawShape shape = d as ReinforcementDrawShape;
            if (shape != null)
            {
                shape.OnDistanceToTopRodChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnDistanceToTopRodChanged(double oldValue, double newValue)
        {
            // The top-rod distance is kept in the context as the minimal top spacing, in drawing
            // scale.
            reinforcementDrawContext.MinimalSpacingTopScaled = ScaleValue(newValue);
            Refresh();
        }

        public double DistanceToTopRod
        {
            get { return (double)GetValue(DistanceToTopRodProperty); }
            set { SetValue(DistanceToTopRodProperty, value); }
        }


        static void OnDistanceToBottomRodPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReinforcementDrawShape shape = d as ReinforcementDrawShape;
            if (shape != null)
            {
                shape.OnDistanceToBottomRodChanged((double)e.OldValue, (double)e.NewValue);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnDistanceToBottomRodChanged(double oldValue, double newValue)
        {
            // Same pattern as the top rod, writing the bottom minimal spacing.
            reinforcementDrawContext.MinimalSpacingBottomScaled = ScaleValue(newValue);
            Refresh();
        }

        public double DistanceToBottomRod
        {
            get { return (double)GetValue(DistanceToBottomRodProperty); }
            set { SetValue(DistanceToBottomRodProperty, value); }
        }
        #endregion



        #region BeamSections

        static void OnBeamSectionsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReinforcementDrawShape shape = d as ReinforcementDrawShape;
            if (shape != null)
            {
                shape.OnBeamSectionsChanged((IList<ReinforcementSection>)e.OldValue, (IList<ReinforcementSection>)e.NewValue);
            }
        }

        /// <summary>
        /// Zone positions depend on the sections, so they are recalculated first; otherwise Refresh
        /// would draw zones at positions computed from the old sections.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnBeamSectionsChanged(IList<ReinforcementSection> oldValue, IList<ReinforcementSection> newValue)
        {
            RecalculateZonePosition();
            Refresh();
        }

        public IList<ReinforcementSection> BeamSections
        {
            get { return (IList<ReinforcementSection>)GetValue(BeamSectionsProperty); }
            set { SetValue(BeamSectionsProperty, value); }
        }

        /// <summary>
        /// A null list is a no-op. Hooks both collection changes and each existing section's
        /// property changes, so edits inside a section also trigger a redraw.
        /// </summary>
        void SubscribeBeamSections(ReinforcementSectionList sectionList)
        {
            if (sectionList == null)
            {
                return;
            }
            sectionList.Items.CollectionChanged += BeamSectionsCollectionChanged;

            // Only items present now get a handler here. Items added later get theirs in
            // BeamSectionsCollectionChanged.
            foreach (ReinforcementSection section in sectionList.Items)
            {
                section.PropertyChanged += BeamSectionChanged;
            }
        }

        /// <summary>
        /// Undoes SubscribeBeamSections for the same list; removing a handler that was never
        /// attached has no effect on a .NET event.
        /// </summary>
        void UnsubscribeBeamSections(ReinforcementSectionList sectionList)
        {
            if (sectionList == null)
            {
                return;
            }
            sectionList.Items.CollectionChanged -= BeamSectionsCollectionChanged;

            foreach (ReinforcementSection section in sectionList.Items)
            {
                section.PropertyChanged -= BeamSectionChanged;
            }
        }

        /// <summary>
        /// On Add, Remove or Replace, removed sections are unhooked and added ones hooked, so each
        /// section in the list carries exactly one handler. A single recalculation and refresh
        /// follows per notification, however many items changed.
        /// </summary>
        void BeamSectionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ReinforcementSection section in e.OldItems)
                {
                    section.PropertyChanged -= BeamSectionChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (ReinforcementSection section in e.NewItems)
                {
                    section.PropertyChanged += BeamSectionChanged;
                }
            }
            RecalculateZonePosition();
            Refresh();
        }

        /// <summary>
        /// Any property change on any section, whatever its name, triggers a full recalculation of
        /// zone positions and a redraw.
        /// </summary>
        void BeamSectionChanged(object sender, PropertyChangedEventArgs e)
        {
            RecalculateZonePosition();
            Refresh();
        }
        #endregion

        #region ZoneList

        static void OnZoneListPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ReinforcementDrawShape shape = d as ReinforcementDrawShape;
            if (shape != null)
            {
                shape.OnZoneListChanged((IList<ReinforcementZone>)e.OldValue, (IList<ReinforcementZone>)e.NewValue);
            }
        }

        /// <summary>
        /// The sorted zone list is rebuilt before Refresh so drawing walks the zones in sorted
        /// order from the new list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnZoneListChanged(IList<ReinforcementZone> oldValue, IList<ReinforcementZone> newValue)
        {
            SetupZonesSortedList();
            Refresh();
        }

        public IList<ReinforcementZone> ZoneList
        {
            get { return (IList<ReinforcementZone>)GetValue(ZoneListProperty); }
            set { SetValue(ZoneListProperty, value); }
        }

        /// <summary>
        /// A null list is a no-op; otherwise attaches the collection handler and a property handler
        /// to each zone present now.
        /// </summary>
        void SubscribeZoneList(ReinforcementZoneList sender)
        {
            if (sender == null)
            {
                return;
            }
            sender.Items.CollectionChanged += ZoneListCollectionChanged;

            foreach (ReinforcementZone z in sender.Items)
            {
                z.PropertyChanged += ZoneListPropertyChanged;
            }
        }

        /// <summary>
        /// Detaches the same handlers SubscribeZoneList added, for use before the list is dropped
        /// or replaced.
        /// </summary>
        void UnsubscribeZoneList(ReinforcementZoneList sender)
        {
            if (sender == null)
            {
                return;
            }
            sender.Items.CollectionChanged -= ZoneListCollectionChanged;

            foreach (ReinforcementZone z in sender.Items)
            {
                z.PropertyChanged -= ZoneListPropertyChanged;
            }
        }
        #endregion
    }
}
