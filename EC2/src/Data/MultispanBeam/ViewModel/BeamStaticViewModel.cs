/*
 * Turns one BeamStaticData result set into bindable bending-moment, shear-force and deflection
 * plots and tables. Each of the three quantities has a mode index (0 single load case, 1 envelope,
 * 2 combination) and one sub-index per mode. Each sub-index setter writes its own selection into
 * output properties that all modes of that quantity share, so the last setter run decides what is
 * shown. A mode setter re-assigns its mode's sub-index to itself, which re-runs that setter and
 * refreshes the outputs. The load cases and the combinations table are fixed once, in the
 * constructor.
 */
namespace EC2.Data.MultispanBeam.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Data;

    using BraveRex.Kombinator.Interfaces;

    using EC2.Calculation;

    /// <summary>
    /// This class represents one multispan beam data.
    /// </summary>
    public class BeamStaticViewModel : BraveRex.Data.BaseData, IUnitUpDate
    {
        #region Private Fields
        /// <summary>
        /// Source of every diagram, envelope and deflection list. It is set only in the
        /// constructor, and each index setter reads from it.
        /// </summary>
        BeamStaticData beamStatic;
        /// <summary>
        /// Shared bending-moment output. Single mode fills only this list, combination mode fills
        /// only the negative list, and envelope mode fills both.
        /// </summary>
        System.Collections.Generic.IList<System.Windows.Point> bendingMomentEnvelopePositive;
        System.Collections.Generic.IList<System.Windows.Point> bendingMomentEnvelopeNegative;
        /// <summary>
        /// Shared shear-force outputs, filled by the shear-force setters on the same pattern as the
        /// bending-moment pair.
        /// </summary>
        System.Collections.Generic.IList<System.Windows.Point> shearForceEnvelopePositive;
        System.Collections.Generic.IList<System.Windows.Point> shearForceEnvelopeNegative;
        /// <summary>
        /// Deflection curve for a single case or a combination. Envelope mode writes
        /// DeflectionDiagram instead and leaves this one as it is.
        /// </summary>
        System.Collections.Generic.IList<System.Windows.Point> deflectionSingleDiagram;
        /// <summary>
        /// Starts as an empty list rather than null, so a binding sees no curves until envelope
        /// mode assigns the SLS or ULS set.
        /// </summary>
        System.Collections.Generic.List<System.Collections.Generic.List<System.Windows.Point>> deflectionDiagram = new List<System.Collections.Generic.List<System.Windows.Point>>();
        ListCollectionView deflectionTable;
        ListCollectionView combinationsTable;
        IEnumerable<ILoadCase> loadCasesTable;
        /// <summary>
        /// The three mode indexes run the matching sub-index setter only for values 0, 1 and 2. Any
        /// other value is stored and reported but leaves the outputs unchanged.
        /// </summary>
        int bendingMomentDiagramIndex;
        int bendingMomentSingleDiagramIndex;
        int bendingMomentEnvelopeDiagramIndex;
        int bendingMomentCombinationDiagramIndex;
        int shearForceDiagramIndex;
        int shearForceSingleDiagramIndex;
        int shearForceEnvelopeDiagramIndex;
        int shearForceCombinationDiagramIndex;
        int deflectionDiagramIndex;
        int deflectionSingleDiagramIndex;
        int deflectionEnvelopeDiagramIndex;
        int deflectionCombinationDiagramIndex;
        /// <summary>
        /// Largest Deflection value in the current table. Only successful selections overwrite it,
        /// so it keeps its last value when a table is cleared.
        /// </summary>
        double maximumAllowableDeflection;
        #endregion


        #region Public Methods To Be Seen
        /// <summary>
        /// Selects one bending-moment diagram. It writes the shared outputs whichever mode is
        /// active, so setting it while envelope mode is shown replaces the envelope plot.
        /// </summary>
        public int BendingMomentSingleDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return bendingMomentSingleDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The backing field is written before the checks, so a later self-assignment from
                // BendingMomentDiagramIndex re-runs the same selection.
                this.bendingMomentSingleDiagramIndex = value;

                if (value == -1)
                {
                    this.BendingMomentEnvelopePositive = null;
                    this.BendingMomentEnvelopeNegative = null;
                }
                else
                {
                    if (this.beamStatic != null &&
                        this.beamStatic.BendingMomentDiagrams != null)
                    { 
                        // This bound check stops the list lookup from going past the end. For
                        // example, with 3 diagrams, index 3 fails the Count > value test and
                        // clears both outputs.
                        if (this.beamStatic.BendingMomentDiagrams.Count > value)
                        {
                            // A single diagram goes into the positive slot only. The negative slot
                            // is nulled so that no curve left over from an envelope or combination
                            // stays drawn.
                            this.BendingMomentEnvelopePositive = this.beamStatic.BendingMomentDiagrams[value];
                            this.BendingMomentEnvelopeNegative = null;
                        }
                        else
                        {
                            this.BendingMomentEnvelopePositive = null;
                            this.BendingMomentEnvelopeNegative = null;
                        }
                    }
                    else
                    {
                        this.BendingMomentEnvelopePositive = null;
                        this.BendingMomentEnvelopeNegative = null;
                    }
                }

                this.OnPropertyChanged(nameof(BendingMomentSingleDiagramIndex));
            }
        }

        /// <summary>
        /// Chooses the bending-moment envelope: 0 selects SLS, and every other value except -1
        /// selects ULS (for example 1 or 5).
        /// </summary>
        public int BendingMomentEnvelopeDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return bendingMomentEnvelopeDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bendingMomentEnvelopeDiagramIndex = value;

                if (value == -1)
                {
                    this.BendingMomentEnvelopePositive = null;
                    this.BendingMomentEnvelopeNegative = null;
                }
                else
                {
                    // Both envelopes must exist. ULS is tested here and SLS just below, and if
                    // either is missing, both outputs are cleared, even when ULS is the one
                    // requested.
                    if (this.beamStatic != null &&
                        this.beamStatic.BendingMomentEnvelopeUls != null)
                    {
                        if (this.beamStatic.BendingMomentEnvelopeSls == null)
                        {
                            this.BendingMomentEnvelopePositive = null;
                            this.BendingMomentEnvelopeNegative = null;
                        }
                        else if (value == 0)
                        {
                            // SLS envelope: its upper and lower bounds fill the positive and
                            // negative slots together.
                            this.BendingMomentEnvelopePositive = this.beamStatic.BendingMomentEnvelopeSls.Positive;
                            this.BendingMomentEnvelopeNegative = this.beamStatic.BendingMomentEnvelopeSls.Negative;
                        }
                        else
                        {
                            // Reached for any index other than -1 and 0, so the ULS envelope is
                            // the default branch.
                            this.BendingMomentEnvelopePositive = this.beamStatic.BendingMomentEnvelopeUls.Positive;
                            this.BendingMomentEnvelopeNegative = this.beamStatic.BendingMomentEnvelopeUls.Negative;
                        }
                    }
                    else
                    {
                        this.BendingMomentEnvelopePositive = null;
                        this.BendingMomentEnvelopeNegative = null;
                    }
                }

                this.OnPropertyChanged(nameof(BendingMomentEnvelopeDiagramIndex));
            }
        }

        /// <summary>
        /// Selects the bending-moment diagram of one load combination from
        /// BendingMomentDiagramsFromCombinations.
        /// </summary>
        public int BendingMomentCombinationDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return bendingMomentCombinationDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bendingMomentCombinationDiagramIndex = value;

                // The conditions are tested left to right, so the null checks guard the Count
                // lookup. For example, index 2 with two combinations gives Count 2 <= 2, and both
                // outputs are cleared.
                if (value == -1 ||
                    this.beamStatic == null ||
                    this.beamStatic.BendingMomentDiagramsFromCombinations == null ||
                    this.beamStatic.BendingMomentDiagramsFromCombinations.Count <= value)
                {
                    this.BendingMomentEnvelopePositive = null;
                    this.BendingMomentEnvelopeNegative = null;
                }
                else
                {
                    this.BendingMomentEnvelopePositive = null;
                    // A combination diagram is placed in the negative slot, opposite to the
                    // single-case setter, which uses the positive slot.
                    this.BendingMomentEnvelopeNegative = this.beamStatic.BendingMomentDiagramsFromCombinations[value];
                }

                this.OnPropertyChanged(nameof(BendingMomentCombinationDiagramIndex));
            }
        }

        /// <summary>
        /// Switches the bending-moment view between single (0), envelope (1) and combination (2).
        /// </summary>
        public int BendingMomentDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return bendingMomentDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bendingMomentDiagramIndex = value;

                switch (value)
                {
                    case 0:
                        // The self-assignment re-runs the single-diagram setter with its stored
                        // index, so the shared outputs are rebuilt for this mode without changing
                        // the selection.
                        this.BendingMomentSingleDiagramIndex = this.BendingMomentSingleDiagramIndex;
                        break;
                    case 1:
                        this.BendingMomentEnvelopeDiagramIndex = this.BendingMomentEnvelopeDiagramIndex;
                        break;
                    case 2:
                        this.BendingMomentCombinationDiagramIndex = this.BendingMomentCombinationDiagramIndex;
                        break;
                }

                // This call runs after the outputs are rebuilt, so listeners of the mode index see
                // the new plot lists already in place.
                this.OnPropertyChanged(nameof(BendingMomentDiagramIndex));
            }
        }

        /// <summary>
        /// Shear-force counterpart of the single bending-moment selection: the diagram goes in the
        /// positive slot and the negative slot is nulled.
        /// </summary>
        public int ShearForceSingleDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return shearForceSingleDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.shearForceSingleDiagramIndex = value;

                if (this.beamStatic != null &&
                    this.beamStatic.ShearForceDiagrams != null)
                {
                    // The -1 test and the bound check are combined, so -1 and any index at or past
                    // Count both clear the outputs.
                    if (value != -1 &&
                        this.beamStatic.ShearForceDiagrams.Count > value)
                    {
                        this.ShearForceEnvelopePositive = this.beamStatic.ShearForceDiagrams[value];
                        this.ShearForceEnvelopeNegative = null;
                    }
                    else
                    {
                        this.ShearForceEnvelopePositive = null;
                        this.ShearForceEnvelopeNegative = null;
                    }
                }
                else
                {
                    this.ShearForceEnvelopePositive = null;
                    this.ShearForceEnvelopeNegative = null;
                }

                this.OnPropertyChanged(nameof(ShearForceSingleDiagramIndex));
            }
        }

        /// <summary>
        /// Chooses the shear-force envelope. It uses the same rule as the bending moment: both
        /// envelopes are required, 0 means SLS and any other non -1 value means ULS.
        /// </summary>
        public int ShearForceEnvelopeDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return shearForceEnvelopeDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.shearForceEnvelopeDiagramIndex = value;

                if (value == -1)
                {
                    this.ShearForceEnvelopePositive = null;
                    this.ShearForceEnvelopeNegative = null;
                }
                else
                {
                    if (this.beamStatic != null &&
                        this.beamStatic.ShearForceEnvelopeUls != null)
                    {
                        if (this.beamStatic.ShearForceEnvelopeSls == null)
                        {
                            this.ShearForceEnvelopePositive = null;
                            this.ShearForceEnvelopeNegative = null;
                        }
                        else if (value == 0)
                        {
                            this.ShearForceEnvelopePositive = this.beamStatic.ShearForceEnvelopeSls.Positive;
                            this.ShearForceEnvelopeNegative = this.beamStatic.ShearForceEnvelopeSls.Negative;
                        }
                        else
                        {
                            this.ShearForceEnvelopePositive = this.beamStatic.ShearForceEnvelopeUls.Positive;
                            this.ShearForceEnvelopeNegative = this.beamStatic.ShearForceEnvelopeUls.Negative;
                        }
                    }
                    else
                    {
                        this.ShearForceEnvelopePositive = null;
                        this.ShearForceEnvelopeNegative = null;
                    }
                }

                this.OnPropertyChanged(nameof(ShearForceEnvelopeDiagramIndex));
            }
        }

        /// <summary>
        /// The combination's shear-force diagram goes only into the negative slot. In this
        /// expression the bound check comes before the -1 test.
        /// </summary>
        public int ShearForceCombinationDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return shearForceCombinationDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.shearForceCombinationDiagramIndex = value;

                if (this.beamStatic != null &&
                    this.beamStatic.ShearForceDiagramsFromCombinations != null &&
                    this.beamStatic.ShearForceDiagramsFromCombinations.Count > value &&
                    value != -1)
                {
                    this.ShearForceEnvelopePositive = null;
                    this.ShearForceEnvelopeNegative = this.beamStatic.ShearForceDiagramsFromCombinations[value];
                }
                else
                {
                    this.ShearForceEnvelopePositive = null;
                    this.ShearForceEnvelopeNegative = null;
                }

                this.OnPropertyChanged(nameof(ShearForceCombinationDiagramIndex));
            }
        }

        /// <summary>
        /// Mode switch for shear force. Like the bending-moment switch, each case re-runs the
        /// chosen sub-index setter on itself to refresh the shared outputs.
        /// </summary>
        public int ShearForceDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return shearForceDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.shearForceDiagramIndex = value;

                switch (value)
                {
                    case 0:
                        this.ShearForceSingleDiagramIndex = this.ShearForceSingleDiagramIndex;
                        break;
                    case 1:
                        this.ShearForceEnvelopeDiagramIndex = this.ShearForceEnvelopeDiagramIndex;
                        break;
                    case 2:
                        this.ShearForceCombinationDiagramIndex = this.ShearForceCombinationDiagramIndex;
                        break;
                }

                this.OnPropertyChanged(nameof(ShearForceDiagramIndex));
            }
        }


        /// <summary>
        /// Selects one load case's deflection. It sets the curve, a table of that case's Deflection
        /// entries and the maximum from those entries.
        /// </summary>
        public int DeflectionSingleDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return deflectionSingleDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.deflectionSingleDiagramIndex = value;

                if (this.beamStatic != null &&
                    this.beamStatic.DeflectionDiagrams != null &&
                    this.beamStatic.DeflectionDiagrams.Count > value &&
                    value != -1)
                {
                    this.DeflectionSingleDiagram = this.beamStatic.DeflectionDiagrams[value];
                    // Deflection[value] is used without its own count check. Only
                    // DeflectionDiagrams is bounds-tested, so both lists must hold the same number
                    // of cases.
                    this.DeflectionTable = new ListCollectionView(this.beamStatic.Deflection[value]);

                    var deflectionList = this.beamStatic.Deflection[value];
                    // The maximum comes from the same list that fills the table, for example
                    // entries 1.2, 3.4 and 2.0 give 3.4. For a numeric Deflection, an empty list
                    // makes Max throw.
                    this.MaximumAllowableDeflection = deflectionList.Max(a => a.Deflection);
                }
                else
                {
                    this.DeflectionSingleDiagram = null;
                    this.DeflectionTable = null;
                }

                this.OnPropertyChanged(nameof(DeflectionSingleDiagramIndex));
            }
        }

        /// <summary>
        /// Chooses the deflection envelope: 0 means SLS and any other non -1 value means ULS. It
        /// writes DeflectionDiagram, a list of curves, rather than the single curve.
        /// </summary>
        public int DeflectionEnvelopeDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return deflectionEnvelopeDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.deflectionEnvelopeDiagramIndex = value;

                if (value == -1)
                {
                    // Only the table is cleared here. DeflectionDiagram and
                    // MaximumAllowableDeflection keep their previous values.
                    this.DeflectionTable = null;
                }
                else
                {
                    if (this.beamStatic != null)
                    {
                        if (value == 0)
                        {
                            // SLS branch: the curve set, the table and the maximum all come from
                            // the SLS data.
                            this.DeflectionDiagram = this.beamStatic.DeflectionDiagramsSls;
                            this.DeflectionTable = new ListCollectionView(this.beamStatic.DeflectionSls);

                            var deflectionList = this.beamStatic.DeflectionSls;
                            this.MaximumAllowableDeflection = deflectionList.Max(a => a.Deflection);
                        }
                        else
                        {
                            // ULS branch, taken for any non-zero index. This is the state the
                            // constructor leaves, because it sets the envelope index to 1.
                            this.DeflectionDiagram = this.beamStatic.DeflectionDiagramsUls;
                            this.DeflectionTable = new ListCollectionView(this.beamStatic.DeflectionUls);

                            var deflectionList = this.beamStatic.DeflectionUls;
                            this.MaximumAllowableDeflection = deflectionList.Max(a => a.Deflection);
                        }
                    }
                    else
                    {
                        this.DeflectionTable = null;
                    }
                }

                this.OnPropertyChanged(nameof(DeflectionEnvelopeDiagramIndex));
            }
        }

        /// <summary>
        /// Selects one combination's deflection. It shares DeflectionSingleDiagram and
        /// DeflectionTable with single-case mode.
        /// </summary>
        public int DeflectionCombinationDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return deflectionCombinationDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.deflectionCombinationDiagramIndex = value;

                if (this.beamStatic != null &&
                    this.beamStatic.DeflectionDiagramsFromCombinations != null &&
                    this.beamStatic.DeflectionDiagramsFromCombinations.Count > value &&
                    value != -1)
                {
                    // The index is checked against DeflectionDiagramsFromCombinations only, so
                    // DeflectionFromCombinations must have at least as many entries.
                    this.DeflectionSingleDiagram = this.beamStatic.DeflectionDiagramsFromCombinations[value];
                    this.DeflectionTable = new ListCollectionView(this.beamStatic.DeflectionFromCombinations[value]);

                    var deflectionList = this.beamStatic.DeflectionFromCombinations[value];
                    this.MaximumAllowableDeflection = deflectionList.Max(a => a.Deflection);
                }
                else
                {
                    // A failed selection clears both curve outputs and the table, unlike the
                    // envelope setter, which keeps its curves.
                    this.DeflectionSingleDiagram = null;
                    this.DeflectionDiagram = null;
                    this.DeflectionTable = null;
                }

                this.OnPropertyChanged(nameof(DeflectionCombinationDiagramIndex));
            }
        }

        /// <summary>
        /// Mode switch for deflection: 0 single, 1 envelope, 2 combination. Each case re-runs the
        /// stored sub-index through its setter.
        /// </summary>
        public int DeflectionDiagramIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return deflectionDiagramIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.deflectionDiagramIndex = value;

                // The switch reads the field just written, which equals value, so it behaves like
                // the other two mode switches.
                switch (this.deflectionDiagramIndex)
                {
                    case 0:
                        this.DeflectionSingleDiagramIndex = this.DeflectionSingleDiagramIndex;
                        break;
                    case 1:
                        this.DeflectionEnvelopeDiagramIndex = this.DeflectionEnvelopeDiagramIndex;
                        break;
                    case 2:
                        this.DeflectionCombinationDiagramIndex = this.DeflectionCombinationDiagramIndex;
                        break;
                }

                this.OnPropertyChanged(nameof(DeflectionDiagramIndex));
            }
        }

        /// <summary>
        /// The output properties have protected setters, so only the index logic or a subclass
        /// changes them. XmlIgnore keeps them out of XML serialization. Every assignment calls
        /// OnPropertyChanged, even when the value is unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.IList<System.Windows.Point> BendingMomentEnvelopePositive
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.bendingMomentEnvelopePositive; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.bendingMomentEnvelopePositive = value;
                this.OnPropertyChanged(nameof(BendingMomentEnvelopePositive));
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.IList<System.Windows.Point> BendingMomentEnvelopeNegative
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.bendingMomentEnvelopeNegative; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.bendingMomentEnvelopeNegative = value;
                this.OnPropertyChanged(nameof(BendingMomentEnvelopeNegative));
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.IList<System.Windows.Point> ShearForceEnvelopePositive
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.shearForceEnvelopePositive; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.shearForceEnvelopePositive = value;
                this.OnPropertyChanged(nameof(ShearForceEnvelopePositive));
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.IList<System.Windows.Point> ShearForceEnvelopeNegative
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.shearForceEnvelopeNegative; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.shearForceEnvelopeNegative = value;
                this.OnPropertyChanged(nameof(ShearForceEnvelopeNegative));
            }
        }

        /// <summary>
        /// Curve for single-case or combination deflection mode, taken straight from the source
        /// lists.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.IList<System.Windows.Point> DeflectionSingleDiagram
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.deflectionSingleDiagram; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.deflectionSingleDiagram = value;
                this.OnPropertyChanged(nameof(DeflectionSingleDiagram));
            }
        }

        /// <summary>
        /// The envelope mode's set of deflection curves, initially the empty list from the field
        /// initializer.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<System.Collections.Generic.List<System.Windows.Point>> DeflectionDiagram
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.deflectionDiagram; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.deflectionDiagram = value;
                this.OnPropertyChanged(nameof(DeflectionDiagram));
            }
        }

        /// <summary>
        /// Deflection rows for the current selection, wrapped in a new ListCollectionView on each
        /// successful selection. Null means nothing is selected.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Windows.Data.ListCollectionView DeflectionTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.deflectionTable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.deflectionTable = value;
                this.OnPropertyChanged(nameof(DeflectionTable));
            }
        }

        /// <summary>
        /// Written only together with a table, from the same list, so the value and the table agree
        /// after each successful selection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public double MaximumAllowableDeflection
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.maximumAllowableDeflection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.maximumAllowableDeflection = value;
                this.OnPropertyChanged(nameof(MaximumAllowableDeflection));
            }
        }

        /// <summary>
        /// View over the load combinations. It is assigned once in the constructor and no index
        /// changes it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Windows.Data.ListCollectionView CombinationsTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.combinationsTable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.combinationsTable = value;
                this.OnPropertyChanged(nameof(CombinationsTable));
            }
        }

        /// <summary>
        /// Load cases of the source data, set once in the constructor.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IEnumerable<ILoadCase> LoadCasesTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.loadCasesTable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.loadCasesTable = value;
                this.OnPropertyChanged(nameof(LoadCasesTable));
            }
        }
        #endregion


        #region Public Constructors
        /// <summary>
        /// Stores the data, presets all sub-indexes without running their setters, and then sets
        /// each mode through its property so that the envelope outputs are built once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BeamStaticViewModel(BeamStaticData staticData)
        {
            this.beamStatic = staticData;

            // The fields are written directly, without notification or output work. They must be
            // set before the mode property below, because the mode setter reads them.
            this.bendingMomentSingleDiagramIndex = 0;
            this.bendingMomentEnvelopeDiagramIndex = 1;
            this.bendingMomentCombinationDiagramIndex = 0;

            // Mode 1 re-runs the envelope setter with index 1, so the ULS bending-moment envelope
            // fills both plot slots.
            this.BendingMomentDiagramIndex = 1;

            this.shearForceSingleDiagramIndex = 0;
            this.shearForceEnvelopeDiagramIndex = 1;
            this.shearForceCombinationDiagramIndex = 0;

            // The same pattern for shear force: ULS envelope shown by default.
            this.ShearForceDiagramIndex = 1;

            this.deflectionSingleDiagramIndex = 0;
            this.deflectionEnvelopeDiagramIndex = 1;
            this.deflectionCombinationDiagramIndex = 0;

            // Deflection starts in envelope mode with index 1, which loads the ULS curves, table
            // and maximum.
            this.DeflectionDiagramIndex = 1;

            // staticData is dereferenced here without a null check, so the constructor needs a
            // non-null argument even though the index setters tolerate a null source.
            this.CombinationsTable = new ListCollectionView(staticData.Combinations);


            // The load cases are exposed as given, without a collection view, unlike the
            // combinations table.
            this.LoadCasesTable = staticData.Cases;
        }
        #endregion

        /// <summary>
        /// Implements IUnitUpDate. The body does nothing, so calling it recomputes none of the
        /// displayed values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnitUpDate()
        {

        }

    }
}
