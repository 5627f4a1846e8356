using BraveRex.Data;
using EC2.Data;

namespace EC2.Math
{
    // Helpers the beam and column pieces call and no file holds, each written from its callers.
    public static partial class Calculator
    {
        /// <summary>Counts the inner design runs of a beam calculation (Calculator.MainBarAreas, .CallHelpers.ShearAndMessages).</summary>
        internal class ProgressCounter
        {
            private int count;
            public int Increment() { return ++count; }
        }

        private static readonly ProgressCounter progressCounter = new ProgressCounter();

        private static void ReportProgress(int steps)
        {
            for (int i = 0; i < steps; i++)
                IncrementCounter(progressCounter);
        }

        /// <summary>Stirrup spacing for one shear force (Calculator.ColumnStirrupZones, .BeamStirrupZones): the design spacing, the largest
        /// allowed spacing, and whether the minimum (largest) spacing alone governs.</summary>
        private struct SpacingResult
        {
            public bool Reference;
            public double SpacingIdeal;
            public double SpacingMax;
        }

        /// <summary>Runs the shear design of the issue for the shear force V and reads the spacings it gives;
        /// where no shear reinforcement is required the largest spacing is the spacing.</summary>
        private static SpacingResult CalculateSpacing(ProjectData data, double V)
        {
            var design = (AllCalcTypeData)data.Issue.Design.ShearAndTorsion;
            design.Case.Load.V = (DataCell)V;
            warningCollector.Begin();
            data.Calculate(out _);
            warningCollector.End();
            var shear = (ShearData)design.Shear;
            var result = new SpacingResult();
            result.Reference = shear.IsNotRequired;
            result.SpacingMax = (double)shear.MaxSpacing;
            result.SpacingIdeal = shear.IsNotRequired ? result.SpacingMax : (double)shear.Spacing;
            return result;
        }

        // Comparisons of forces and positions with the calculator's tolerance (Calculator.ColumnVerticalForces).
        internal static bool IsLess(this double value, double other) { return value < other - zeroAccuracy; }
        internal static bool IsGreater(this double value, double other) { return value > other + zeroAccuracy; }

        /// <summary>Orders the breakpoints of the column curves; positions closer than zeroAccuracy are one key.</summary>
        private class _CmparerDiscontinuitySide : System.Collections.Generic.IComparer<double>
        {
            public int Compare(double x, double y) { return System.Math.Abs(x - y) < zeroAccuracy ? 0 : x.CompareTo(y); }
        }

        private static class CollectionOperations
        {
            /// <summary>Sorts the values in place and returns their count.</summary>
            public static int QSort(System.Collections.ObjectModel.Collection<double> values)
            {
                var sorted = new System.Collections.Generic.List<double>(values);
                sorted.Sort();
                for (int i = 0; i < sorted.Count; i++)
                    values[i] = sorted[i];
                return values.Count;
            }
        }

        /// <summary>Lays the bars of each group out on the lines of the section (RodsNumbers, read by the section
        /// drawings: four sides with shared corners under axial force, one line per face in bending, the two faces of
        /// each direction in biaxial bending) and marks a line too dense where the clear distance between its bars is below
        /// max(φ, 20 mm) (EN 1992-1-1, 8.2(2)). With allowIncrease a line holds at least one bar per stirrup arm.
        /// Returns true when every group holding bars could be laid out.</summary>
        private static bool CreateListsOfBarsForAllGroups(ElementData element, RodsData rods, LoadsType loadType, uint numberOfArms, bool allowIncrease)
        {
            var shape = (ShapeSettings)element.ShapeData;
            double dia = (double)element.MainBarsThickness.SelectedClone;
            double width = shape.Width - 2d * shape.DistanceToEdge;
            double height = shape.Height - 2d * shape.DistanceToEdge;
            int minimum = allowIncrease ? (int)System.Math.Max(numberOfArms, 2u) : 2;
            bool dense;
            switch (loadType)
            {
                case LoadsType.AxialForce:
                    if (shape.SectionType == SectionType.Circular || shape.SectionType == SectionType.Polygonal)
                    {
                        double perimeter = System.Math.PI * (shape.Diameter - 2d * shape.DistanceToEdge);
                        rods.RodsNumbers = new[] { rods.NumRods };
                        rods.IsRodsTooDense = rods.NumRods > 0 && perimeter / rods.NumRods - dia < System.Math.Max(dia, 0.02);
                        return !rods.IsRodsTooDense;
                    }

                    // Four corners, the rest shared between the sides by their lengths.
                    int rest = System.Math.Max(rods.NumRods - 4, 0);
                    int onWidth = (int)System.Math.Round(rest * width / (2d * (width + height)));
                    int onHeight = (rest + 1) / 2 - onWidth;
                    rods.RodsNumbers = new[] { onWidth + 2, onHeight + 2, onWidth + 2, onHeight + 2 };
                    rods.IsRodsTooDense = IsLineTooDense(onWidth + 2, width, dia) || IsLineTooDense(onHeight + 2, height, dia);
                    return !rods.IsRodsTooDense;
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    rods.RodsNumbers1 = new[] { System.Math.Max(rods.NumRods1, minimum) };
                    rods.RodsNumbers2 = new[] { System.Math.Max(rods.NumRods2, minimum) };
                    rods.IsRodsTooDense1 = dense = IsLineTooDense(rods.RodsNumbers1[0], width, dia);
                    rods.IsRodsTooDense2 = IsLineTooDense(rods.RodsNumbers2[0], width, dia);
                    return !dense && !rods.IsRodsTooDense2;
                case LoadsType.AxialForceWithBiaxialBending:
                    // Groups 1 and 2 are the faces across the width, 3 and 4 those across the height.
                    rods.RodsNumbers1 = new[] { System.Math.Max(rods.NumRods1, minimum), System.Math.Max(rods.NumRods2, minimum) };
                    rods.RodsNumbers2 = new[] { System.Math.Max(rods.NumRods3, minimum), System.Math.Max(rods.NumRods4, minimum) };
                    rods.IsRodsTooDense1 = dense = IsLineTooDense(System.Math.Max(rods.RodsNumbers1[0], rods.RodsNumbers1[1]), width, dia);
                    rods.IsRodsTooDense2 = IsLineTooDense(System.Math.Max(rods.RodsNumbers2[0], rods.RodsNumbers2[1]), height, dia);
                    return !dense && !rods.IsRodsTooDense2;
            }
            return false;
        }

        // Clear distance between the bars of one line against max(φ, 20 mm).
        private static bool IsLineTooDense(int count, double length, double dia)
        {
            return count > 1 && length / (count - 1) - dia < System.Math.Max(dia, 0.02);
        }

        /// <summary>Start of a section analysis run (Calculator.BeamStirrupZones, .StressAndCrackAnalysis, .BiaxialBendingAnalysis, .BendingWithAxialForceAnalysis), the analysis
        /// counterpart of CalculateDesign: the warnings are cleared and the section (the given shape, else the
        /// element's), material and issue data read. The case keeps its areas: they are the analysis input.</summary>
        private static void InitAnalysisAxial(ProjectData project, ShapeSettings shapeSettings)
        {
            warningCollector.ClearWarnings(false);
            InvokeGetSectionData((object)shapeSettings ?? GetShapeData(project.Element));
            GetMaterialsData(project);
            GetIssueCalcDataOf(project);
            coefficients = project.General.CurrentCoefficients;
        }

        // Sets the concrete equivalent (modular ratio) of a calculation row (Calculator.StressAndCrackAnalysis, .BendingWithAxialForceAnalysis).
        private static void SetConcreteEquivalent(object calcTypeData, double value) { ((AllCalcTypeData)calcTypeData).ConcreteEquivalent = value; }

        // Calculation rows, load values and results of the section analysis (Calculator.StressAndCrackAnalysis, .MomentAndNormalForce).
        private static object GetBundleAxialForce(object bundle) => ((AllCalcTypeBundle)bundle).AxialForce;
        private static double GetConcreteEquivalent(object calcTypeData) => ((AllCalcTypeData)calcTypeData).ConcreteEquivalent;
        private static object GetCalcTypeLongTermParticipation(object calcTypeData) => ((AllCalcTypeData)calcTypeData).LongTermParticipation;
        private static bool GetVerifyCompressionZone(object calcTypeData) => ((AllCalcTypeData)calcTypeData).VerifyCompressionZone;
        private static CalculationData.CrackRestrictionParameterType GetCrackRestrictionParameter(object calcTypeData) => ((AllCalcTypeData)calcTypeData).CrackRestrictionParameter;
        private static object GetWmax(object calculation) => ((CalculationData)calculation).Wmax;
        private static object GetStressCoefficients(object coefficients) => ((Coefficients)coefficients).StressCoefficients;
        private static object GetStressK3(object stressCoefficients) => ((StressCoefficients)stressCoefficients).K3;
        private static object GetMainBarsResistance(object element) => ((ElementData)element).MainBarsMaterial.SelectedClone.Resistance;

        private static void SetNmax(object load, DataCell value) => ((LoadData)load).Nmax = value;
        private static void SetNmin(object load, DataCell value) => ((LoadData)load).Nmin = value;
        private static void SetMaxCracksWidth(object result, DataCell value) => ((ResultData)result).MaxCracksWidth = value;
        private static void SetMaximumTension(object result, DataCell value) => ((ResultData)result).MaximumTension = value;
        private static void SetMaximumMoment(object result, DataCell value) => ((ResultData)result).MaximumMoment = value;
        private static void SetResultCompressionZoneHeightPhaseTwo(object result, DataCell value) => ((ResultData)result).CompressionZoneHeightPhaseTwo = value;
        private static object GetMaximumMoment(object result) => ((ResultData)result).MaximumMoment;
        private static void UpdateStressAndCrackResult(StressAndCrack result, LoadCase loadCase) => result.UpdateResult(loadCase);
        private static double CalcStressInSteelForSLS(ElementData element, object calcTypeData, double factor) => CalculatorHelper.CalculateStressInSteelForSLS(element, (AllCalcTypeData)calcTypeData, factor);

        // Largest crack spacing s_r,max (EN 1992-1-1, 7.3.4 (7.11)) of the section (Calculator.StressAndCrackAnalysis).
        private static double GetS_r_maxOf(object element, object loadCase, double reinforcementRatio, double strain1, double strain2) => GetS_r_max((ElementData)element, (LoadCase)loadCase, reinforcementRatio, strain1, strain2);

        // Stresses of the cracked section (Calculator.StressAndCrackAnalysis).
        private static object GetStressesOf(object element, LoadsType loadsType, object coeffs, double force, double moment, double area, double longTerm, double modularRatio) => GetStresses((ElementData)element, loadsType, (PhaseIICoeffs)coeffs, force, moment, area, longTerm, modularRatio);

        // Results of the bending analysis (Calculator.BendingResistance): resistances in the case's load, over-reinforcement and depth in its result.
        private static void SetPositiveResistance(object load, DataCell value) => SetMmax(load, value);
        private static void SetNegativeResistance(object load, DataCell value) => SetMmin(load, value);
        private static void SetPositiveLimitExceeded(object result, bool value) => ((ResultData)result).IsOverReinforced1 = value;
        private static void SetNegativeLimitExceeded(object result, bool value) => ((ResultData)result).IsOverReinforced2 = value;
        private static void SetLimitExceeded(object result, bool value) => ((ResultData)result).IsOverReinforced = value;
        private static void SetNeutralAxisDepth(object result, DataCell value) => ((ResultData)result).CompressionZoneHeight = value;

        // Rectangular stress block factors of EN 1992-1-1, 3.1.7(3): λ (depth) and η (strength), 0.8 and 1.0 up to
        // fck = 50 MPa (Calculator.MomentAndNormalForce, .19).
        private static double GetStressBlockLambda(double fck) => BraveRex.Converters.Units.ValueToMega(fck) <= 50d ? 0.8 : 0.8 - (BraveRex.Converters.Units.ValueToMega(fck) - 50d) / 400d;
        private static double GetStressBlockEta(double fck) => BraveRex.Converters.Units.ValueToMega(fck) <= 50d ? 1d : 1d - (BraveRex.Converters.Units.ValueToMega(fck) - 50d) / 200d;

        /// <summary>Exponent a of the biaxial check (M_Edz/M_Rdz)^a + (M_Edy/M_Rdy)^a at most 1 (EN 1992-1-1, 5.8.9 (5.39)):
        /// 2 for circular and polygonal sections, else 1.0, 1.5 and 2.0 at N_Ed/N_Rd = 0.1, 0.7 and 1.0, linear between.</summary>
        private static double CalcBiaxialExponent(SectionType sectionType, double relativeAxialForce)
        {
            if (sectionType == SectionType.Circular || sectionType == SectionType.Polygonal)
                return 2d;
            if (relativeAxialForce <= 0.1)
                return 1d;
            if (relativeAxialForce <= 0.7)
                return 1d + (relativeAxialForce - 0.1) / 0.6 * 0.5;
            return System.Math.Min(2d, 1.5 + (relativeAxialForce - 0.7) / 0.3 * 0.5);
        }

        /// <summary>A helper the stress and crack analysis creates and drops (Calculator.StressAndCrackAnalysis); nothing of it is read
        /// there. Partial, so the other pieces can add the members they use.</summary>
        internal partial class FAGIPJKDFHJCGKPLAPCKEIFGGOMACOBLCAIH
        {
            internal class HIKODGLICHLCEOCFJBOCCKPLKNMCHJEJFGAL
            {
            }
        }
    }
}

namespace EC2.Calculation
{
    /// <summary>Interaction curve of two resistances (Calculator.BiaxialBendingAnalysis, .ShearAnalysis): |x/x_R|^a + |y/y_R|^a = 1 through the four
    /// points on the axes; a = 1 gives straight lines between them, a = 2 an ellipse (EN 1992-1-1, 5.8.9).</summary>
    public class DiagramForBABAnalysisGenerator
    {
        private const int PointCount = 360;

        public Microsoft.Research.DynamicDataDisplay.DataSources.ObservableDataSource<System.Windows.Point> GenerateInteractionPoint(double xMin, double yMax, double xMax, double yMin, double exponent)
        {
            var points = new System.Collections.Generic.List<System.Windows.Point>();
            for (int i = 0; i <= PointCount; i++)
            {
                double angle = 2d * System.Math.PI * i / PointCount;
                double cos = System.Math.Cos(angle), sin = System.Math.Sin(angle);
                double x = System.Math.Pow(System.Math.Abs(cos), 2d / exponent) * (cos >= 0d ? xMax : xMin);
                double y = System.Math.Pow(System.Math.Abs(sin), 2d / exponent) * (sin >= 0d ? yMax : yMin);
                points.Add(new System.Windows.Point(x, y));
            }
            return new Microsoft.Research.DynamicDataDisplay.DataSources.ObservableDataSource<System.Windows.Point>(points);
        }
    }
}
