/*
 * Holds the editable inputs for vertical shear reinforcement: a ShearData child, an arrangement
 * choice, spacing and end-position values, a minimum-reinforcement override and a list of
 * reinforcement zones with a selector of its own. Most setters store the value and raise
 * PropertyChanged with the property's name, and several reject or clamp values first. Changes
 * inside the shear child, including its inclination selection, are passed on as a change
 * notification with an empty name, and the child is also subscribed to the global culture-changing
 * event. The selector is kept registered with whichever zone list is current, and ExtremeGap reads
 * that list to add end offsets.
 */
namespace EC2.Data
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    using BraveRex;
    using BraveRex.Data;

    public partial class VerticalForceData : BaseData
    {
        /// <summary>
        /// Hook for another part of this class; none implements it, so the call does nothing.
        /// </summary>
        partial void InitializeData(VerticalForceData data);

        /// <summary>
        /// Version marker for this class, created fresh for each instance; CurrentVersion below
        /// reports 1.
        /// </summary>
        public ClassVersion<VerticalForceData> _VerticalForceDataVersion;

        private ShearData shear;
        private ArrangementType arrangement;
        private DataCell constantSpacing;
        private DataCell extremeStirrupsPosition;
        private DataCell spacingIncrement;
        private bool overrideMinimumReinforcement;
        private DataCell minimumReinforcement;
        private ReinforcementZoneList zoneList;
        private ReinforcementZoneSelector zoneSelector;
        /// <summary>
        /// Empty until assigned through CalculatedHash; nothing in this class computes it.
        /// </summary>
        private string calculatedHash;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VerticalForceData()
        {
            this._VerticalForceDataVersion = new ClassVersion<VerticalForceData>();

            this.shear = new ShearData();

            // The constructor sets fields directly, so no setter checks or notifications run here;
            // each default lies inside its setter's accepted range, e.g. 0.10 within 0.001 to 1.0
            // and 0.02 within 0.001 to 0.1.
            this.constantSpacing = new DataCell(0.10);
            this.extremeStirrupsPosition = new DataCell(0.05);
            this.spacingIncrement = new DataCell(0.02);
            this.minimumReinforcement = new DataCell(0.0002);

            this.zoneList = new ReinforcementZoneList();
            this.zoneSelector = new ReinforcementZoneSelector();
            this.calculatedHash = string.Empty;

            // Runs after the fields have defaults but before the selector is registered and the
            // events are wired.
            InitializeData(this);

            // The ZoneList setter moves this same selector when the list is replaced.
            this.zoneList.Selectors.Add(this.zoneSelector);

            this.shear.PropertyChanged += new PropertyChangedEventHandler(this.ChildPropertyChanged);
            this.shear.Inclination.SelectionChanged += new EventHandler<SelectionChangedEventArgs<DataCell>>(this.ChildPropertyChanged);

            // Culture is a static event source, so this subscription lasts until it is removed,
            // which the Shear setter does when the child is replaced.
            Culture.CultureChanging += new EventHandler<CultureChangingEventArgs>(this.shear.OnNationalAnnexChanged);
        }

        public ShearData Shear
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.shear; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Detaches the outgoing child first so it no longer forwards changes here;
                // removing with a new delegate works because delegates compare equal by target and
                // method.
                if (this.shear != null)
                {
                    this.shear.PropertyChanged -= new PropertyChangedEventHandler(this.ChildPropertyChanged);
                    this.shear.Inclination.SelectionChanged -= new EventHandler<SelectionChangedEventArgs<DataCell>>(this.ChildPropertyChanged);
                    Culture.CultureChanging -= new EventHandler<CultureChangingEventArgs>(this.shear.OnNationalAnnexChanged);
                }

                this.shear = value;

                // Assigning null is allowed and leaves no subscriptions in place.
                if (this.shear != null)
                {
                    this.shear.PropertyChanged += new PropertyChangedEventHandler(this.ChildPropertyChanged);
                    this.shear.Inclination.SelectionChanged += new EventHandler<SelectionChangedEventArgs<DataCell>>(this.ChildPropertyChanged);
                    Culture.CultureChanging += new EventHandler<CultureChangingEventArgs>(this.shear.OnNationalAnnexChanged);
                }

                this.OnPropertyChanged("Shear");
            }
        }

        public ArrangementType Arrangement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.arrangement; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Not set in the constructor, so a new instance starts at the enum's default
                // value.
                this.arrangement = value;
                this.OnPropertyChanged("Arrangement");
            }
        }

        public DataCell ConstantSpacing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.constantSpacing; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Values below 0.001 or above 1.0 are dropped silently: the setter returns before
                // the notification, so the old value stays and listeners hear nothing. E.g. 1.5
                // leaves 0.10 in place.
                if ((double)value < 0.001)
                {
                    return;
                }
                else if ((double)value > 1.0)
                {
                    return;
                }
                else
                {
                    this.constantSpacing = value;
                }

                this.OnPropertyChanged("ConstantSpacing");
            }
        }

        public DataCell ExtremeStirrupsPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.extremeStirrupsPosition; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Unlike the neighbouring setters, any value is accepted here.
                this.extremeStirrupsPosition = value;
                this.OnPropertyChanged("ExtremeStirrupsPosition");
            }
        }

        public DataCell SpacingIncrement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.spacingIncrement; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Accepts 0.001 to 0.1 inclusive; anything outside returns early without storing
                // or notifying, e.g. 0.2 keeps the previous increment.
                if ((double)value > 0.1)
                {
                    return;
                }
                else if ((double)value < 0.001)
                {
                    return;
                }
                else
                {
                    this.spacingIncrement = value;
                }

                this.OnPropertyChanged("SpacingIncrement");
            }
        }

        public bool OverrideMinimumReinforcement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.overrideMinimumReinforcement; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.overrideMinimumReinforcement = value;
                this.OnPropertyChanged("OverrideMinimumReinforcement");
            }
        }

        public DataCell MinimumReinforcement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.minimumReinforcement; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Negative values are clamped rather than rejected, so -0.001 is stored as 0.0 and
                // the change is still announced.
                if ((double)value < 0)
                {
                    value = (DataCell)0.0;
                }

                this.minimumReinforcement = value;
                this.OnPropertyChanged("MinimumReinforcement");
            }
        }

        public ReinforcementZoneList ZoneList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.zoneList; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The selector leaves the old list before joining the new one, so it follows the
                // current list; setting null leaves it in no list.
                if (this.zoneList != null)
                {
                    this.zoneList.Selectors.Remove(this.zoneSelector);
                }

                if (value != null)
                {
                    value.Selectors.Add(this.zoneSelector);
                }

                this.zoneList = value;
                this.OnPropertyChanged("ZoneList");
            }
        }

        /// <summary>
        /// Read-only: the same selector object for the lifetime of this instance.
        /// </summary>
        public ReinforcementZoneSelector ZoneSelector
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.zoneSelector; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ExtremeGap(int index)
        {
            int numberOfStirrups;

            // Out-of-range indexes give NaN rather than throwing.
            if (index < 0)
            {
                return double.NaN;
            }
            else if (index >= this.zoneList.Items.Count)
            {
                return double.NaN;
            }
            else
            {
                numberOfStirrups = this.zoneList.Items.Count;
            }

            // The end offset is added once for the first zone and once for the last. With three
            // zones and the default 0.05, index 0 gives 0.05, index 1 gives 0 and index 2 gives
            // 0.05; with a single zone, index 0 is both ends and gives 0.10.
            return ((index == 0) ? (double)this.extremeStirrupsPosition : 0)
                + ((index == numberOfStirrups - 1) ? (double)this.extremeStirrupsPosition : 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChildPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Any change in the shear child is raised again with an empty property name, which by
            // the PropertyChanged convention signals that all properties may have changed.
            this.OnPropertyChanged(string.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChildPropertyChanged(object sender, SelectionChangedEventArgs<DataCell> e)
        {
            // Same forwarding for a change of the inclination selection, which uses its own event
            // type.
            this.OnPropertyChanged(string.Empty);
        }

        public static uint CurrentVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Serialized under the XML namespace IgnoreElementOnHashCalculation; its setter, unlike
        /// the others, raises no change notification.
        /// </summary>
        [XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
        public string CalculatedHash
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.calculatedHash;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.calculatedHash = value;
            }
        }
    }
}
