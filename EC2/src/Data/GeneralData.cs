/*
 * Holds the general settings shared by a project: concrete and steel material lists, a list of bar
 * thicknesses, a list of inclinations, a steel strain-limit flag, lazily fetched coefficient
 * tables, and one coefficient set per national annex plus a user-editable set. The constructor
 * fills the lists when they are empty and builds every built-in set. It then picks an annex from
 * the current culture and seeds the user set from the CEN set. CurrCoeficientsAnnex is the single
 * selector: CurrentCoefficients, SelectedOption and NationalAnnexName are all computed from it, so
 * its setter raises change notifications for all of them. A culture change of type NationalAnnex,
 * routed through OnCultureChanging, moves the selector to the matching annex.
 */
using BraveRex;
using BraveRex.Properties;
using BraveRex.Kombinator.Tables;
using System.Windows.Media.Media3D;
using BraveRex.Data;
using System.Windows;

namespace EC2.Data {
    public partial class GeneralData : GeneralBase<ProjectData, GeneralData, ElementData, IssueData> {
        /// <summary>
        /// Hook for defaults set by another part of this class; none is, so the call does nothing.
        /// </summary>
        partial void InitializeDefaults(GeneralData data);

        /// <summary>
        /// Order matters here: lists and flags first, then the InitializeDefaults hook, then list
        /// fallbacks, then the coefficient sets, and only after the sets exist does it choose an
        /// annex and derive the user set, because both of those read the built-in sets.
        /// </summary>
        public GeneralData() {
            this.concreteMaterials = new MaterialList(true);
            this.steelMaterials = new MaterialList(true);
            this.thicknesses = new BarThicknessList(true);
            this.inclinations = new DataCellList();
            this.useLimitStrainsInSteel = true;
            // Runs before the Count == 0 checks, so any list contents set there would be kept and
            // the built-in values below skipped.
            InitializeDefaults(this);
            // Only an empty list gets the built-in values: 17 entries appended in ascending order,
            // from 0.004 up to 0.04, each converted to BarThickness with an explicit cast.
            if (this.thicknesses.Items.Count == 0) {
                this.thicknesses.Items.Add((BarThickness)0.004);
                this.thicknesses.Items.Add((BarThickness)0.005);
                this.thicknesses.Items.Add((BarThickness)0.0055);
                this.thicknesses.Items.Add((BarThickness)0.006);
                this.thicknesses.Items.Add((BarThickness)0.008);
                this.thicknesses.Items.Add((BarThickness)0.01);
                this.thicknesses.Items.Add((BarThickness)0.012);
                this.thicknesses.Items.Add((BarThickness)0.014);
                this.thicknesses.Items.Add((BarThickness)0.016);
                this.thicknesses.Items.Add((BarThickness)0.018);
                this.thicknesses.Items.Add((BarThickness)0.02);
                this.thicknesses.Items.Add((BarThickness)0.022);
                this.thicknesses.Items.Add((BarThickness)0.025);
                this.thicknesses.Items.Add((BarThickness)0.028);
                this.thicknesses.Items.Add((BarThickness)0.032);
                this.thicknesses.Items.Add((BarThickness)0.036);
                this.thicknesses.Items.Add((BarThickness)0.04);
            }
            // Same empty-only fallback for inclinations: three ascending values, each cast to
            // DataCell.
            if (this.inclinations.Items.Count == 0) {
                this.inclinations.Items.Add((DataCell)0.7853981633974483);
                this.inclinations.Items.Add((DataCell)1.1780972450961724);
                this.inclinations.Items.Add((DataCell)1.5707963267948966);
            }
            // The CEN set is the base and the fallback: CurrentCoefficients returns it for None
            // and any unlisted annex. Each set below is a separate object with the same shape.
            // Every set passes identical AnchorageCoefficients arguments. Only CEN and French pass
            // 0.6 as the first StressCoefficients argument; all the other sets pass 1.0.
            this.cenCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.5000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(0.6000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.CEN };
            // Differs from CEN only in CrackCoefficients: third argument 0.0 instead of 3.4, and
            // the seventh argument true instead of false.
            this.frenchCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.5000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 0.0000, 0.4250, false, true, true, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(0.6000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.French };
            // Differs from CEN in the third ShearCoefficients argument (2.0 instead of 2.5) and
            // the first StressCoefficients argument (1.0).
            this.polishCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.0000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Polish };
            // Differs from CEN in ShearCoefficients (0.1875 first, 2.0 third) and the first
            // StressCoefficients argument (1.0).
            this.belgiumCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.18750, 1.0000, 2.0000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Belgium };
            // Differs from CEN only in the first StressCoefficients argument (1.0); the Danish,
            // Finnish, Portuguese, Romanian and Swedish sets carry the same values.
            this.bulgarianCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.5000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Bulgarian };
            this.danishCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.5000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Danish };
            this.finnishCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.5000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Finish };
            // Differs from CEN in ShearCoefficients (0.5 second, 2.0 third) and the first
            // StressCoefficients argument (1.0).
            this.spanishCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 0.5000, 2.0000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Spanish };
            // The set that differs most from CEN: ShearCoefficients (0.12, 0.58, 3.0),
            // CrackCoefficients (1.0, 1.0, 0.0, 0.278 with the same flags),
            // RedistributionCoefficients (0.64, 0.8), and 1.0 as the first StressCoefficients
            // argument.
            this.germanCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.12000, 0.5800, 3.0000), CrackCoefficients = new CrackCoefficients(1.0000, 1.0000, 0.0000, 0.2780, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.6400, 0.8000), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.German };
            this.portugalCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.5000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Portugal };
            this.romaniaCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.5000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Romania };
            // Same values as the Polish set, differing from CEN in the third ShearCoefficients
            // argument and the first StressCoefficients argument.
            this.italyCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.0000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Italy };
            // Differs from CEN in RedistributionCoefficients (0.4, 0.4) and the first
            // StressCoefficients argument (1.0).
            this.greatBritainCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.5000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4000, 0.4000), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.GreatBritain };
            this.swedishCoefficients = new Coefficients() { ShearCoefficients = new ShearCoefficients(0.15000, 1.0000, 2.5000), CrackCoefficients = new CrackCoefficients(0.8000, 0.0000, 3.4000, 0.425, false, true, false, false), AnchorageCoefficients = new AnchorageCoefficients(1.0000, 0.0000, 1.0000, 1.0000, 1.0000, 0.7000, 1.0000, false, true, false, false, false, false, false), RedistributionCoefficients = new RedistributionCoefficients(0.4400, 0.5400), StressCoefficients = new StressCoefficients(1.0000, 0.8000, false, false), 
CurrentNationalAnnex = CurrentCoefficientsEnum.Swedish };
            // An annex is chosen from the culture only while the selector is still None. Going
            // through SetCurrentNationalAnnex and the property setter raises the change
            // notifications. A culture name it does not map leaves None; CurrentCoefficients then
            // serves the CEN set while SelectedOption reports None.
            if (this.CurrCoeficientsAnnex == CurrentCoefficientsEnum.None) {
                this.SetCurrentNationalAnnex(Culture.CurrentNationalAnnex.Name);
            }
            // The user set starts as the result of DeepCloner.XMLClone applied to the CEN set.
            // This runs after the annex choice, so the CEN set already exists when it is read.
            if (this.userCoefficients == null) {
                this.userCoefficients = DeepCloner.XMLClone<Coefficients>(this.cenCoefficients);
            }
        }
        
        /// <summary>
        /// Lazy getter: the first read with a null field asks CoefficientsTableFactory for the
        /// table of the matching type and caches it. Assigning null through the setter makes the
        /// next read fetch again. The six table properties below follow the same pattern, each with
        /// its own field and table type.
        /// </summary>
        public CoefficientsTable ULSConcreteEurocode2PersistentOrTransient {
            get {
                if ((this.ulsPersistentOrTransient == null)) {
                    this.ulsPersistentOrTransient = CoefficientsTableFactory.Get(CoefficientsTableType.ULSConcreteEurocode2PersistentOrTransient);
                }
                return this.ulsPersistentOrTransient;
            }
            set {
                this.ulsPersistentOrTransient = value;
            }
        }
        
        public CoefficientsTable ULSConcreteEurocode2SeismicLoading {
            get {
                if ((this.ulsSeismicLoading == null)) {
                    this.ulsSeismicLoading = CoefficientsTableFactory.Get(CoefficientsTableType.ULSConcreteEurocode2SeismicLoading);
                }
                return this.ulsSeismicLoading;
            }
            set {
                this.ulsSeismicLoading = value;
            }
        }
        
        public CoefficientsTable ULSConcreteEurocode2Accidental {
            get {
                if ((this.ulsAccidental == null)) {
                    this.ulsAccidental = CoefficientsTableFactory.Get(CoefficientsTableType.ULSConcreteEurocode2Accidental);
                }
                return this.ulsAccidental;
            }
            set {
                this.ulsAccidental = value;
            }
        }
        
        public CoefficientsTable SLSDeflectionConcreteEurocode2QuasiPermanent {
            get {
                if ((this.slsDeflectionQuasiPermanent == null)) {
                    this.slsDeflectionQuasiPermanent = CoefficientsTableFactory.Get(CoefficientsTableType.SLSDeflectionConcreteEurocode2QuasiPermanent);
                }
                return this.slsDeflectionQuasiPermanent;
            }
            set {
                this.slsDeflectionQuasiPermanent = value;
            }
        }
        
        public CoefficientsTable SLSDeflectionConcreteEurocode2Frequent {
            get {
                if ((this.slsDeflectionFrequent == null)) {
                    this.slsDeflectionFrequent = CoefficientsTableFactory.Get(CoefficientsTableType.SLSDeflectionConcreteEurocode2Frequent);
                }
                return this.slsDeflectionFrequent;
            }
            set {
                this.slsDeflectionFrequent = value;
            }
        }
        
        public CoefficientsTable SLSDeflectionConcreteEurocode2Characteristic {
            get {
                if ((this.slsDeflectionCharacteristic == null)) {
                    this.slsDeflectionCharacteristic = CoefficientsTableFactory.Get(CoefficientsTableType.SLSDeflectionConcreteEurocode2Characteristic);
                }
                return this.slsDeflectionCharacteristic;
            }
            set {
                this.slsDeflectionCharacteristic = value;
            }
        }
        
        public CoefficientsTable SLSCrackingConcreteEurocode2QuasiPermanent {
            get {
                if ((this.slsCrackingQuasiPermanent == null)) {
                    this.slsCrackingQuasiPermanent = CoefficientsTableFactory.Get(CoefficientsTableType.SLSCrackingConcreteEurocode2QuasiPermanent);
                }
                return this.slsCrackingQuasiPermanent;
            }
            set {
                this.slsCrackingQuasiPermanent = value;
            }
        }
        
        /// <summary>
        /// Replaces the user set with a DeepCloner.XMLClone of whichever set is selected, e.g. the
        /// German set when German is selected. It neither changes the selector nor raises a change
        /// notification, because it writes the field rather than the UserCoefficients property.
        /// </summary>
        public void SaveUserCoefficients() {
            this.userCoefficients = DeepCloner.XMLClone<Coefficients>(this.CurrentCoefficients);
        }
        
        /// <summary>
        /// Reads the annex stored inside the selected set, not the selector. With User selected,
        /// the name therefore follows the CurrentNationalAnnex value held by the user set. A value
        /// with no case here, such as User or None, yields an empty string. Example: selector
        /// German gives germanCoefficients, whose annex is German, so it returns the German
        /// resource string.
        /// </summary>
        public string NationalAnnexName {
            get {
                switch (this.CurrentCoefficients.CurrentNationalAnnex) {
                    case CurrentCoefficientsEnum.CEN:
                        return BraveRex.Properties.Resources.CEN;
                    case CurrentCoefficientsEnum.Polish:
                        return BraveRex.Properties.Resources.Polish;
                    case CurrentCoefficientsEnum.French:
                        return BraveRex.Properties.Resources.French;
                    case CurrentCoefficientsEnum.Belgium:
                        return BraveRex.Properties.Resources.Belgium;
                    case CurrentCoefficientsEnum.Bulgarian:
                        return BraveRex.Properties.Resources.Bulgarian;
                    case CurrentCoefficientsEnum.Danish:
                        return BraveRex.Properties.Resources.Danish;
                    case CurrentCoefficientsEnum.Finish:
                        return BraveRex.Properties.Resources.Finnish;
                    case CurrentCoefficientsEnum.Spanish:
                        return BraveRex.Properties.Resources.Spanish;
                    case CurrentCoefficientsEnum.German:
                        return BraveRex.Properties.Resources.German;
                    case CurrentCoefficientsEnum.Portugal:
                        return BraveRex.Properties.Resources.Portuguese;
                    case CurrentCoefficientsEnum.Romania:
                        return BraveRex.Properties.Resources.Romanian;
                    case CurrentCoefficientsEnum.GreatBritain:
                        return BraveRex.Properties.Resources.UnitedKingdom;
                    case CurrentCoefficientsEnum.Italy:
                        return BraveRex.Properties.Resources.Italy;
                    case CurrentCoefficientsEnum.Swedish:
                        return BraveRex.Properties.Resources.Swedish;
                    default:
                        return string.Empty;
                }
            }
        }
        
        /// <summary>
        /// Collapses the selector into three states: None stays None, User becomes User, and every
        /// built-in annex becomes Default.
        /// </summary>
        public SelectedOptionEnum SelectedOption {
            get {
                CurrentCoefficientsEnum oCurrCoefficientsAnnex = this.CurrCoeficientsAnnex;
                if ((oCurrCoefficientsAnnex == CurrentCoefficientsEnum.None)) {
                    return SelectedOptionEnum.None;
                }
                if ((oCurrCoefficientsAnnex != CurrentCoefficientsEnum.User)) {
                    return SelectedOptionEnum.Default;
                }
                return SelectedOptionEnum.User;
            }
        }
        
        /// <summary>
        /// Maps the selector to the backing set. None and any value without a case fall to the CEN
        /// set, so the result is non-null for every built-in annex. With User selected it returns
        /// userCoefficients, which can be null if null was assigned through UserCoefficients.
        /// </summary>
        public Coefficients CurrentCoefficients {
            get {
                switch (this.CurrCoeficientsAnnex) {
                    case CurrentCoefficientsEnum.CEN:
                        return this.cenCoefficients;
                    case CurrentCoefficientsEnum.French:
                        return this.frenchCoefficients;
                    case CurrentCoefficientsEnum.Polish:
                        return this.polishCoefficients;
                    case CurrentCoefficientsEnum.Belgium:
                        return this.belgiumCoefficients;
                    case CurrentCoefficientsEnum.Bulgarian:
                        return this.bulgarianCoefficients;
                    case CurrentCoefficientsEnum.Danish:
                        return this.danishCoefficients;
                    case CurrentCoefficientsEnum.Finish:
                        return this.finnishCoefficients;
                    case CurrentCoefficientsEnum.Spanish:
                        return this.spanishCoefficients;
                    case CurrentCoefficientsEnum.German:
                        return this.germanCoefficients;
                    case CurrentCoefficientsEnum.Portugal:
                        return this.portugalCoefficients;
                    case CurrentCoefficientsEnum.Romania:
                        return this.romaniaCoefficients;
                    case CurrentCoefficientsEnum.GreatBritain:
                        return this.greatBritainCoefficients;
                    case CurrentCoefficientsEnum.Italy:
                        return this.italyCoefficients;
                    case CurrentCoefficientsEnum.Swedish:
                        return this.swedishCoefficients;
                    case CurrentCoefficientsEnum.User:
                        return this.userCoefficients;
                    default:
                        return this.cenCoefficients;
                }
            }
        }
        
        public CurrentCoefficientsEnum CurrCoeficientsAnnex {
            get {
                return this.currCoeficientsAnnex;
            }
            // There is no equality check, so every assignment, even of the same value, raises all
            // four notifications. The last three are raised because those properties have no
            // setters of their own and are computed from this selector, so bindings to them would
            // not refresh otherwise.
            set {
                this.currCoeficientsAnnex = value;
                OnPropertyChanged("CurrCoeficientsAnnex");
                OnPropertyChanged("CurrentCoefficients");
                OnPropertyChanged("SelectedOption");
                OnPropertyChanged("NationalAnnexName");
            }
        }
        
        /// <summary>
        /// Maps a culture name such as "de-DE" to its annex through the setter, so the
        /// notifications fire. Any name without a case, including null (a string switch on null
        /// takes the default branch), sets None, which makes CurrentCoefficients fall back to the
        /// CEN set.
        /// </summary>
        public void SetCurrentNationalAnnex(string CultureName) {
            switch (CultureName) {
                case "en-US":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.CEN;
                    break;
                case "pl-PL":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.Polish;
                    break;
                case "fr-FR":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.French;
                    break;
                case "nl-BE":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.Belgium;
                    break;
                case "bg-BG":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.Bulgarian;
                    break;
                case "da-DK":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.Danish;
                    break;
                case "fi-FI":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.Finish;
                    break;
                case "es-ES":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.Spanish;
                    break;
                case "de-DE":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.German;
                    break;
                case "pt-PT":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.Portugal;
                    break;
                case "ro-RO":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.Romania;
                    break;
                case "en-GB":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.GreatBritain;
                    break;
                case "it-IT":
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.Italy;
                    break;
                default:
                    this.CurrCoeficientsAnnex = CurrentCoefficientsEnum.None;
                    break;
            }
        }
        
        /// <summary>
        /// Replacing the user set only notifies UserCoefficients; if User is selected, bindings to
        /// CurrentCoefficients are not told of the new object.
        /// </summary>
        public Coefficients UserCoefficients {
            get {
                return this.userCoefficients;
            }
            set {
                this.userCoefficients = value;
                OnPropertyChanged("UserCoefficients");
            }
        }
        
        /// <summary>
        /// Only NationalAnnex culture changes are handled. The annex is re-set only when the
        /// selected set's CurrentNationalAnnexName differs from the incoming culture name. A
        /// differing name moves the selector off User as well, to a built-in annex or to None.
        /// </summary>
        public void OnCultureChanging(object sender, BraveRex.CultureChangingEventArgs e) {
            if (e.CultureType == BraveRex.CultureType.NationalAnnex) {
                if (this.CurrentCoefficients.CurrentNationalAnnexName != e.NextCulture.Name) {
                    this.SetCurrentNationalAnnex(e.NextCulture.Name);
                }
            }
        }
        
        /// <summary>
        /// Both material list setters replace the whole list and notify; items changed inside a
        /// list raise nothing from here.
        /// </summary>
        public MaterialList ConcreteMaterials {
            get {
                return this.concreteMaterials;
            }
            set {
                this.concreteMaterials = value;
                OnPropertyChanged("ConcreteMaterials");
            }
        }
        
        public MaterialList SteelMaterials {
            get {
                return this.steelMaterials;
            }
            set {
                this.steelMaterials = value;
                OnPropertyChanged("SteelMaterials");
            }
        }
        
        /// <summary>
        /// Read-only: the list object built in the constructor stays for the life of this instance,
        /// and callers change its Items instead.
        /// </summary>
        public BarThicknessList Thicknesses {
            get {
                return this.thicknesses;
            }
        }
        
        public DataCellList Inclinations {
            get {
                return this.inclinations;
            }
        }
        
        public bool UseLimitStrainsInSteel {
            get {
                return this.useLimitStrainsInSteel;
            }
            set {
                this.useLimitStrainsInSteel = value;
                OnPropertyChanged("UseLimitStrainsInSteel");
            }
        }
        
        /// <summary>
        /// One field per built-in annex, each filled once in the constructor and read through
        /// CurrentCoefficients.
        /// </summary>
        private Coefficients cenCoefficients;
        
        private Coefficients frenchCoefficients;
        
        private Coefficients polishCoefficients;
        
        private Coefficients belgiumCoefficients;
        
        private Coefficients bulgarianCoefficients;
        
        private Coefficients danishCoefficients;
        
        private Coefficients finnishCoefficients;
        
        private Coefficients spanishCoefficients;
        
        private Coefficients germanCoefficients;
        
        private Coefficients portugalCoefficients;
        
        private Coefficients romaniaCoefficients;
        
        private Coefficients italyCoefficients;
        
        private Coefficients greatBritainCoefficients;
        
        private Coefficients swedishCoefficients;
        
        /// <summary>
        /// Cache fields for the lazy table getters; null means the next read fetches from
        /// CoefficientsTableFactory.
        /// </summary>
        private CoefficientsTable ulsPersistentOrTransient;
        
        private CoefficientsTable ulsSeismicLoading;
        
        private CoefficientsTable ulsAccidental;
        
        private CoefficientsTable slsDeflectionQuasiPermanent;
        
        private CoefficientsTable slsDeflectionCharacteristic;
        
        private CoefficientsTable slsDeflectionFrequent;
        
        private CoefficientsTable slsCrackingQuasiPermanent;
        
        /// <summary>
        /// Seeded in the constructor and replaced by SaveUserCoefficients or the UserCoefficients
        /// setter; it is served only while the selector is User.
        /// </summary>
        private Coefficients userCoefficients;
        
        /// <summary>
        /// Backing value of CurrCoeficientsAnnex; CurrentCoefficients, SelectedOption and
        /// NationalAnnexName are all computed from it.
        /// </summary>
        private CurrentCoefficientsEnum currCoeficientsAnnex;
        
        private MaterialList concreteMaterials;
        
        private MaterialList steelMaterials;
        
        private BarThicknessList thicknesses;
        
        private DataCellList inclinations;
        
        /// <summary>
        /// Set to true in the constructor and changed afterwards only through
        /// UseLimitStrainsInSteel, which raises a notification.
        /// </summary>
        private bool useLimitStrainsInSteel;
    }
}
