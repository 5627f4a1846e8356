/*
 * Holds one DeflectionData per deflection scheme and routes reads and writes by scheme. The
 * indexer maps each DeflectionType to one of seven typed properties, and Current reads the indexer
 * with the inherited SchemeType. Each property setter stores its object, stamps that slot's scheme
 * on it and raises a change notice for Current, so anything bound to the active scheme reads again
 * after any slot changes.
 */
using BraveRex.Data;

namespace EC2.Data {
    /// <summary>
    /// Obsluha všech výpočetních schemat průhybů s parametry pro jednotlivá schemata
    /// </summary>
    public class DeflectionBundle : AllCalcTypeBase {
        #region Private fields
        /// <summary>
        /// Each field backs one scheme property and stays null until that property is set, so the
        /// indexer and Current return null for a scheme not yet filled.
        /// </summary>
        private DeflectionData _uni;
        private DeflectionData _2M;
        private DeflectionData _fDist;
        private DeflectionData _f2Dist;
        private DeflectionData _uni2M;
        /// <summary>
        /// Backs CanFdist.
        /// </summary>
        private DeflectionData _fuDist;
        /// <summary>
        /// Backs CanUnidist.
        /// </summary>
        private DeflectionData _fuUnidist;
        #endregion

        #region Public properties

        /// <summary>
        /// Vrací výpočetní parametry odpovídající aktivnímu výpočetnímu schematu
        /// </summary>
        public DeflectionData Current {
            // Looks up through the indexer with the inherited SchemeType, so a scheme type outside
            // the seven handled cases gives null.
            get { return this[SchemeType]; }
        }

        /// <summary>
        /// Vrací parametry pro požadované výpočetní schema
        /// </summary>
        public DeflectionData this[DeflectionType scheme] {
            get {
                // Each case returns the matching property, for example DeflectionType.CanFdist
                // returns CanFdist and so the _fuDist field; any other value returns null.
                switch (scheme) {
                    case DeflectionType.SsbUni:
                        return SsbUni;
                    case DeflectionType.SsbUni2M:
                        return SsbUni2M;
                    case DeflectionType.Ssb2M:
                        return Ssb2M;
                    case DeflectionType.SsbFdist:
                        return SsbFdist;
                    case DeflectionType.Ssb2Fdist:
                        return Ssb2Fdist;
                    case DeflectionType.CanUnidist:
                        return CanUnidist;
                    case DeflectionType.CanFdist:
                        return CanFdist;
                    default:
                        return null;
                }
            }
            set {
                // Assigns through the public properties so that the scheme stamp and the Current
                // notice both happen; a scheme without a case leaves every slot unchanged.
                switch (scheme) {
                    case DeflectionType.SsbUni:
                        SsbUni = value;
                        break;
                    case DeflectionType.SsbUni2M:
                        SsbUni2M = value;
                        break;
                    case DeflectionType.Ssb2M:
                        Ssb2M = value;
                        break;
                    case DeflectionType.SsbFdist:
                        SsbFdist = value;
                        break;
                    case DeflectionType.Ssb2Fdist:
                        Ssb2Fdist = value;
                        break;
                    case DeflectionType.CanUnidist:
                        CanUnidist = value;
                        break;
                    case DeflectionType.CanFdist:
                        CanFdist = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Parametry pro výpočetní schema SsbUni
        /// </summary>
        public DeflectionData SsbUni {
            get { return _uni; }
            set {
                _uni = value;
                // The stamp overwrites whatever SchemeType the passed object carried, so one
                // instance put into two slots keeps the scheme of the last one. The value must not
                // be null, because the field is assigned before the stamp dereferences it.
                _uni.SchemeType = DeflectionType.SsbUni;
                // The notice names Current even when this slot is not the active scheme, and no
                // notice is raised under the SsbUni name itself.
                OnPropertyChanged(nameof(Current));
            }
        }

        /// <summary>
        /// Parametry pro výpočetní schema Ssb2M
        /// </summary>
        public DeflectionData Ssb2M {
            get { return _2M; }
            set {
                _2M = value;
                // Same stamp-then-notify order as SsbUni, here with Ssb2M.
                _2M.SchemeType = DeflectionType.Ssb2M;
                OnPropertyChanged(nameof(Current));
            }
        }

        /// <summary>
        /// Parametry pro výpočetní schema SsbFdist
        /// </summary>
        public DeflectionData SsbFdist {
            get { return _fDist; }
            set {
                _fDist = value;
                // Marks the object as SsbFdist before anything bound to Current reads it.
                _fDist.SchemeType = DeflectionType.SsbFdist;
                OnPropertyChanged(nameof(Current));
            }
        }

        /// <summary>
        /// Parametry pro výpočetní schema Ssb2Fdist
        /// </summary>
        public DeflectionData Ssb2Fdist {
            get { return _f2Dist; }
            set {
                _f2Dist = value;
                // Stamps Ssb2Fdist.
                _f2Dist.SchemeType = DeflectionType.Ssb2Fdist;
                OnPropertyChanged(nameof(Current));
            }
        }

        /// <summary>
        /// Parametry pro výpočetní schema SsbUni2M
        /// </summary>
        public DeflectionData SsbUni2M {
            get { return _uni2M; }
            set {
                _uni2M = value;
                // Stamps SsbUni2M on the object held in _uni2M.
                _uni2M.SchemeType = DeflectionType.SsbUni2M;
                OnPropertyChanged(nameof(Current));
            }
        }

        /// <summary>
        /// Parametry pro výpočetní schema CanUnidist
        /// </summary>
        public DeflectionData CanUnidist {
            get { return _fuUnidist; }
            set {
                _fuUnidist = value;
                // Stamps CanUnidist on the object held in _fuUnidist.
                _fuUnidist.SchemeType = DeflectionType.CanUnidist;
                OnPropertyChanged(nameof(Current));
            }
        }

        /// <summary>
        /// Parametry pro výpočetní schema CanFdist
        /// </summary>
        public DeflectionData CanFdist {
            get { return _fuDist; }
            set {
                _fuDist = value;
                // Stamps CanFdist on the object held in _fuDist, the field the indexer reaches for
                // DeflectionType.CanFdist.
                _fuDist.SchemeType = DeflectionType.CanFdist;
                OnPropertyChanged(nameof(Current));
            }
        }
        #endregion
    }
}
