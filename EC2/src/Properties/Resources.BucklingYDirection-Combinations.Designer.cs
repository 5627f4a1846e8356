namespace EC2.Properties {
    public partial class Resources {

        public static string BucklingYDirection {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(70742), resourceCulture);
            }
        }

        public static string BucklingZDirection {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(70782), resourceCulture);
            }
        }

        public static string C {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(70822), resourceCulture);
            }
        }

        public static string C_i {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(70828), resourceCulture);
            }
        }

        public static string CalcEffectiveYoung {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(70838), resourceCulture);
            }
        }

        public static string CalculatedDeflectionF {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(70878), resourceCulture);
            }
        }

        public static string CalculationIsNotImplmplemented {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(70924), resourceCulture);
            }
        }

        public static string CalculationNote {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(70988), resourceCulture);
            }
        }

        public static string CalculationNotPossible {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71022), resourceCulture);
            }
        }

        public static string CalculationOfCrackWidth {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71070), resourceCulture);
            }
        }

        public static string CalculationParameters {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71120), resourceCulture);
            }
        }

        public static string Calculations {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71166), resourceCulture);
            }
        }

        public static string Cancel {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71194), resourceCulture);
            }
        }

        public static string CanFdist {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71210), resourceCulture);
            }
        }

        public static string CantAddEmptyLoadCase {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71230), resourceCulture);
            }
        }

        public static string CantAddMorePoints {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71274), resourceCulture);
            }
        }

        public static string CantAddPoint {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71312), resourceCulture);
            }
        }

        public static string CantAddSameLoadCase {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71340), resourceCulture);
            }
        }

        public static string Cantilever {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71382), resourceCulture);
            }
        }

        public static string CanUnidist {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71406), resourceCulture);
            }
        }

        public static string CapacityBasedOn {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71430), resourceCulture);
            }
        }

        public static string Case {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71464), resourceCulture);
            }
        }

        public static string cd {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71476), resourceCulture);
            }
        }

        public static string CellIsEditable {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71484), resourceCulture);
            }
        }

        public static string CenterOfGravity {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71516), resourceCulture);
            }
        }

        public static string CharacteristicBendingMoment {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71550), resourceCulture);
            }
        }

        public static string CharacteristicSection {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71608), resourceCulture);
            }
        }

        public static string CheckIssue {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71654), resourceCulture);
            }
        }

        public static string CheckMinRedestributionFactor {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71678), resourceCulture);
            }
        }

        public static string Circular {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71738), resourceCulture);
            }
        }

        public static string Circular_ {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71758), resourceCulture);
            }
        }

        public static string ck {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71780), resourceCulture);
            }
        }

        public static string CleanForm {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71788), resourceCulture);
            }
        }

        public static string Clear {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71810), resourceCulture);
            }
        }

        public static string Close {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71824), resourceCulture);
            }
        }

        public static string cm {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71838), resourceCulture);
            }
        }

        public static string cm2 {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71846), resourceCulture);
            }
        }

        public static string cm3 {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71856), resourceCulture);
            }
        }

        public static string cm4 {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71866), resourceCulture);
            }
        }

        public static string coefficient {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71876), resourceCulture);
            }
        }

        public static string Coefficients {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71902), resourceCulture);
            }
        }

        public static string CoefficientsAccordingTo {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71930), resourceCulture);
            }
        }

        public static string ColorizedCases {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(71980), resourceCulture);
            }
        }

        public static string Column {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72012), resourceCulture);
            }
        }

        public static string ColumnCalculation {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72028), resourceCulture);
            }
        }

        public static string ColumnCalculations {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72066), resourceCulture);
            }
        }

        public static string ColumnDraw {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72106), resourceCulture);
            }
        }

        public static string ColumnIsOverReinforced {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72130), resourceCulture);
            }
        }

        public static string ColumnLoads {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72178), resourceCulture);
            }
        }

        public static string Combination {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72204), resourceCulture);
            }
        }

        public static string CombinationCoefficients {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72230), resourceCulture);
            }
        }

        public static string CombinationDefinition {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72280), resourceCulture);
            }
        }

        public static string CombinationFactorsWindow {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72326), resourceCulture);
            }
        }

        public static string Combinations {
            get {
                return ResourceManager.GetString(StringEncryption.StringDecoder.Decode(72378), resourceCulture);
            }
        }
    }
}
