/*
 * Holds one reinforcement result per load type for a section: axial force, simple bending, axial
 * force with bending, axial force with biaxial bending, and shear and torsion. Each typed property
 * stores its result and stamps it with the matching LoadsType before raising a property-change
 * notification. The LoadsType indexer maps a load kind onto those properties, and Current uses it
 * with the inherited LoadType to expose the active result. PatchSharedCorners then walks the four
 * axial and bending results and asks their rod sets to adjust shared corners.
 */
using BraveRex.Data;
using System.Runtime.CompilerServices;

namespace EC2.Data
{
    /// <remarks>
    /// Wrapper class wheter only ony type of load is calculated for active object.
    /// </remarks>
    public class AllCalcTypeBundle : AllCalcTypeBase
    {
        /// <summary>
        /// Per-class version record typed to this bundle; it sits alongside CurrentVersion, which
        /// reports 1 for this class.
        /// </summary>
        public BraveRex.Data.ClassVersion<AllCalcTypeBundle> _AllCalcTypeBundleVersion;

        #region Constants

        /// <summary>
        /// Constant version number for this class; the getter always returns 1.
        /// </summary>
        public static uint CurrentVersion
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return 1; }
        }

        #endregion Constants

        #region Public members

        /// <summary>
        /// Gets the actual reinforcement calculated
        /// </summary>
        public override AllCalcTypeData Current
        {
            // Resolves through the indexer with the LoadType inherited from the base, so any
            // LoadType outside the five handled kinds makes Current return null.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this[LoadType]; }
        }

        /// <summary>
        /// Gets any reinforcement calculated
        /// </summary>
        public AllCalcTypeData this[LoadsType load]
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // Each LoadsType value maps to exactly one backing result. For example,
                // AxialForceWithBiaxialBending returns AFWithBABending.
                switch (load)
                {
                case LoadsType.AxialForce:
                    return this.AxialForce;
                case LoadsType.SimpleBending:
                    return this.SimpleBending;
                case LoadsType.AxialForceWithBending:
                    return this.AFWithBending;
                case LoadsType.AxialForceWithBiaxialBending:
                    return this.AFWithBABending;
                case LoadsType.ShearAndTorsion:
                    return this.ShearAndTorsion;
                // Any unlisted LoadsType value yields null rather than throwing, so callers must
                // be ready for a null result.
                default:
                    return null;
                }
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // Assigns through the typed properties rather than the fields, so the value is
                // stamped with its load type and a change notification is raised. An unlisted
                // LoadsType is ignored silently: nothing is stored and no notification is raised.
                switch (load)
                {
                    case LoadsType.SimpleBending:
                        this.SimpleBending = value;
                        break;
                    case LoadsType.AxialForceWithBending:
                        this.AFWithBending = value;
                        break;
                    case LoadsType.AxialForce:
                        this.AxialForce = value;
                        break;
                    case LoadsType.AxialForceWithBiaxialBending:
                        this.AFWithBABending = value;
                        break;
                    case LoadsType.ShearAndTorsion:
                        this.ShearAndTorsion = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the section reinforcement calculated for axial force.
        /// </summary>
        public AllCalcTypeData AxialForce
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this.axialForce; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // The field is stored first so that SetLoadType acts on the object now held by the
                // bundle. The notification comes last, after the stored result already carries its
                // load type. The four setters below follow the same order.
                this.axialForce = value;
                // Stamping on assignment keeps each stored result's load type equal to the slot it
                // occupies, whichever slot it came from before.
                this.axialForce.SetLoadType(LoadsType.AxialForce);
                this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(44894));
            }
        }
        private AllCalcTypeData axialForce;

        /// <summary>
        /// Gets or sets the section reinforcement calculated for simple bending.
        /// </summary>
        public AllCalcTypeData SimpleBending
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this.simpleBending; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                this.simpleBending = value;
                // Re-stamps the result as SimpleBending even if it was built for another load
                // kind.
                this.simpleBending.SetLoadType(LoadsType.SimpleBending);
                this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(44918));
            }
        }
        private AllCalcTypeData simpleBending;

        /// <summary>
        /// Gets or sets the section reinforcement calculated for axial force with bending.
        /// </summary>
        public AllCalcTypeData AFWithBending
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this.afWithBending; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                this.afWithBending = value;
                // Tags this result as AxialForceWithBending to match its slot.
                this.afWithBending.SetLoadType(LoadsType.AxialForceWithBending);
                this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(44948));
            }
        }
        private AllCalcTypeData afWithBending;

        /// <summary>
        /// Gets or sets the section reinforcement calculated for axial force with biaxial bending.
        /// </summary>
        public AllCalcTypeData AFWithBABending
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this.afWithBABending; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                this.afWithBABending = value;
                // Tags this result as AxialForceWithBiaxialBending to match its slot.
                this.afWithBABending.SetLoadType(LoadsType.AxialForceWithBiaxialBending);
                this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(44978));
            }
        }
        private AllCalcTypeData afWithBABending;

        /// <summary>
        /// Gets or sets the section reinforcement calculated for shear and torsion.
        /// </summary>
        public AllCalcTypeData ShearAndTorsion
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this.shearAndTorsion; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                this.shearAndTorsion = value;
                // Tags this result as ShearAndTorsion. This slot is the one the corner patching
                // below never reads.
                this.shearAndTorsion.SetLoadType(LoadsType.ShearAndTorsion);
                this.OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(45012));
            }
        }
        private AllCalcTypeData shearAndTorsion;

        /// <summary>
        /// Patches shared corners of rods so at corner of 2 rods there is no intersection,
        /// although they are drawn as 2 separate vectors.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void PatchSharedCorners(SectionType sectionType)
        {
            // Reads the four axial and bending results directly, so all four must be assigned
            // before this call, or the property access fails. Each result's rods are patched only
            // when that result includes minimum reinforcement, and each call passes the result's
            // own load type along with the section type. The shear and torsion result is never
            // touched here.
            if (axialForce.IncludeMinimumReinforcement)
            {
                axialForce.Case.Area.Rods.PatchSharedCorners(sectionType, LoadsType.AxialForce);
            }
            if (simpleBending.IncludeMinimumReinforcement)
            {
                simpleBending.Case.Area.Rods.PatchSharedCorners(sectionType, LoadsType.SimpleBending);
            }
            if (afWithBending.IncludeMinimumReinforcement)
            {
                afWithBending.Case.Area.Rods.PatchSharedCorners(sectionType, LoadsType.AxialForceWithBending);
            }
            if (afWithBABending.IncludeMinimumReinforcement)
            {
                afWithBABending.Case.Area.Rods.PatchSharedCorners(sectionType, LoadsType.AxialForceWithBiaxialBending);
            }
        }

        #endregion Public members
    }
}
