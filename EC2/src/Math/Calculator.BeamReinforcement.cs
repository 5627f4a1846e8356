/*
 * Designs beam reinforcement from bending-moment and shear envelopes. CalcReinforcementBeam clones
 * the project once and shares that copy across three passes: bending moment, then vertical force,
 * then main bars. The bending pass sets up the clone as a simple-bending section design, runs it
 * for every section, and copies the results and redistribution-limit flags back onto the original
 * sections. The main-bar pass builds numbered rod rows and, once shear has been calculated, adds a
 * stirrup row. CalculateVerticalForceGreaterThenIntervals returns the merged stretches of the beam
 * where the shear envelope reaches or exceeds +V or falls to -V or below.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using EC2.Data;
using EC2.NationalAnnex;
using BraveRex.Data;
using BraveRex.Converters;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// Calculate intervals where vertical force is greater then given value
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<Interval1d> CalculateVerticalForceGreaterThenIntervals(ReinforcementBundle bundle, double V)
        {
            ObservableCollection<Interval1d> intervals = new ObservableCollection<Interval1d>();
            Interval1d beamInterval = new Interval1d(0, bundle.LengthI);
            // Beams shorter than 10 mm (after conversion with ValueToMilli) get an empty
            // collection, and neither envelope is searched.
            if (BraveRex.Converters.Units.ValueToMilli(beamInterval.Length) < 10)
            {
                return intervals;
            }
            // The sign of V is dropped so one magnitude drives both searches: the +V band from
            // above and the -V band from below.
            V = System.Math.Abs(V);
            BendingMomentData bendingMomentData = bundle.BendingMoment;
            switch (bundle.EnvelopeType)
            {
                #region Calculate from beam cases

                case BeamEnvelopeType.LoadCases:
                    {
                        // A null MomentFactorA or MomentFactorC falls back to 1 through the
                        // DataCell cast, so curves are never built from a missing factor.
                        double A = bendingMomentData.MomentFactorA ?? (DataCell)1d;
                        double B = bendingMomentData.MomentFactorC ?? (DataCell)1d;
                        Collection<BeamCurve> curves = new Collection<BeamCurve>();
                        foreach (BeamCase beamCase in bundle.BeamCases.Cases.Items)
                        {
                            // Only ULS cases add a curve; SLS cases are ignored, so with no ULS
                            // case the result is empty.
                            if (beamCase.LoadType == LoadCaseType.ULS)
                            {
                                BeamCurve curve = new BeamCurve(beamCase, A, B);
                                // Each ULS curve is differentiated once here, before any
                                // CalculateSolutions or CalculateValue call on it below.
                                curve.Differentiate();
                                curves.Add(curve);
                            }
                        }

                        foreach (BeamCurve curve in curves)
                        {
                            #region Find horizontal intervals where value is above Vd

                            // The crossings with V, bracketed by the beam ends, split the beam
                            // into pieces that lie wholly above or wholly below V. For example,
                            // crossings at 1.5 and 3.0 on a 5.0 beam give [0,1.5], [1.5,3.0] and
                            // [3.0,5.0], and each piece is tested at its midpoint.
                            Collection<double> localSolutionsPlus = curve.CalculateSolutions(V, beamInterval);
                            localSolutionsPlus.Insert(0, beamInterval.Lower);
                            localSolutionsPlus.Add(beamInterval.Upper);
                            for (int i = 1; i < localSolutionsPlus.Count; i++)
                            {
                                Interval1d localInterval = new Interval1d(localSolutionsPlus[i - 1], localSolutionsPlus[i]);
                                if (localInterval.IsEmpty) continue;

                                double localValue = curve.CalculateValue(localInterval.Mid, DiscontinuitySide.Left);

                                // A piece is kept when its midpoint value is at least V - tol, so
                                // a curve that only touches V still counts.
                                if (localValue < V - MinMaxPoint.tol) continue;

                                intervals.Add(localInterval);
                            }

                            #endregion

                            #region Find horizontal intervals where value is bellow -Vd

                            // This mirrors the +V search. Crossings with -V split the beam, and a
                            // piece is kept when its midpoint value is at or below -V + tol.
                            Collection<double> localSolutionsMinus = curve.CalculateSolutions(-V, beamInterval);
                            localSolutionsMinus.Insert(0, beamInterval.Lower);
                            localSolutionsMinus.Add(beamInterval.Upper);
                            for (int i = 1; i < localSolutionsMinus.Count; i++)
                            {
                                Interval1d localInterval = new Interval1d(localSolutionsMinus[i - 1], localSolutionsMinus[i]);
                                if (localInterval.IsEmpty) continue;

                                var localValue = curve.CalculateValue(localInterval.Mid, DiscontinuitySide.Left);
                                if (localValue > -V + MinMaxPoint.tol) continue;

                                intervals.Add(localInterval);
                            }

                            #endregion
                        }

                        break;
                    }

                #endregion

                #region Calculate by manual input

                case BeamEnvelopeType.Manual:
                    {
                        // The manual envelope is first limited to the beam range, so every
                        // solution and midpoint value below comes from inside [0, length].
                        MinMaxCurve curve = bundle.VFCurve.MinMaxPointsInRange(beamInterval);
                        // GetAllSolutions returns solution ranges rather than points. Zero-length
                        // intervals at each beam end act as sentinels, so the gaps before the
                        // first range and after the last one are also tested.
                        Collection<Interval1d> intervals1 = curve.GetAllSolutions(V, beamInterval, MinMaxPoint.CurveType.Max);
                        intervals1.Insert(0, new Interval1d(beamInterval.Lower));
                        intervals1.Add(new Interval1d(beamInterval.Upper));
                        for (int i = 1; i < intervals1.Count; i++)
                        {
                            // Interval pomedzi týchto intervalov je dovolený interval
                            Interval1d InterAllowed = new Interval1d(intervals1[i - 1].Upper, intervals1[i].Lower);
                            if (InterAllowed.IsEmpty) continue;

                            // Skontrolujeme, či je dovolený interval aj dovolený v hornej hodnote.
                            MinMaxPoint PointToCheck = curve.CalculateValue(InterAllowed.Mid, MinMaxCurve.DiscontinuitySide.Both);
                            if (PointToCheck.Max < V - MinMaxPoint.tol) continue;
                            // Ak hej, PointToCheck je dovolený, tak sa posunieme dopredu.

                            InterAllowed.Set(intervals1[i - 1].Lower, intervals1[i].Upper);
                            // The stored interval reaches from the lower bound of the previous
                            // solution range to the upper bound of the next one, so the crossing
                            // ranges themselves are included.
                            intervals.Add(InterAllowed);
                        }

                        // This does the same for the Min branch against -V. A gap is kept when the
                        // Min value at its midpoint is at or below -V + tol.
                        Collection<Interval1d> intervals2 = curve.GetAllSolutions(-V, beamInterval, MinMaxPoint.CurveType.Min);
                        intervals2.Insert(0, new Interval1d(beamInterval.Lower));
                        intervals2.Add(new Interval1d(beamInterval.Upper));
                        for (int i = 1; i < intervals2.Count; i++)
                        {
                            Interval1d localInterval = new Interval1d(intervals2[i - 1].Upper, intervals2[i].Lower);
                            if (localInterval.IsEmpty) continue;
                            MinMaxPoint localValue = curve.CalculateValue(localInterval.Mid, MinMaxCurve.DiscontinuitySide.Both);
                            if (localValue.Min > -V + MinMaxPoint.tol) continue;
                            localInterval.Set(intervals2[i - 1].Lower, intervals2[i].Upper);
                            intervals.Add(localInterval);
                        }

                        break;
                    }

                #endregion
            }
            #region Molds intervals together

            // Intervals from every curve and both signs can overlap. Each pass folds an interval
            // into the first earlier one it overlaps with, using Interval1d's + operator, and then
            // removes it. Passes repeat until one pass removes nothing. For example, three
            // intervals where two overlap drop to two on the first pass, and the second pass finds
            // no overlap and stops.
            int intCount;
            do
            {
                intCount = intervals.Count;
                // Iterating i downward keeps the indices still to be visited valid after
                // RemoveAt(i).
                for (int i = intCount - 1; i > 0; i--)
                {
                    for (int j = i - 1; j >= 0; j--)
                    {
                        if (intervals[j].IsOverlap(intervals[i]))
                        {
                            intervals[j] = intervals[j] + intervals[i];
                            intervals.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            while (intCount > intervals.Count);

            #endregion

            return intervals;
        }

        /// <summary>
        /// Create deep clone of project data
        /// </summary>
        /// <returns>deep copy of project data</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ProjectData CloneProjectData(ProjectData data)
        {
            // Each part is cloned separately through XML serialization, and a null result stops
            // the clone with an exception naming that part.
            ProjectData tempData = new ProjectData();

            tempData.General = BraveRex.Data.DeepCloner.XMLClone(data.General);
            if (tempData.General == null)
            {
                throw new Exception("General is null");
            }

            tempData.Element = BraveRex.Data.DeepCloner.XMLClone(data.Element);
            if (tempData.Element == null)
            {
                throw new Exception("Element is null");
            }

            // IsClone is raised on the source only while Issue is serialized, so the copy carries
            // true, and it is then reset on the source.
            data.Issue.IsClone = true;
            tempData.Issue = BraveRex.Data.DeepCloner.XMLClone(data.Issue);
            data.Issue.IsClone = false;
            if (tempData.Issue == null)
            {
                throw new Exception("Issue is null");
            }

            // The returned project is marked as a clone as a whole as well as through its Issue.
            tempData.IsClone = true;
            return tempData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalcReinforcementBeam(ProjectData data)
        {
            // Stops before any work when CheckVKN(808) returns false.
            if (!CheckVKN(808))
            {
                return;
            }

            ProjectData tempData = null;
            ReinforcementBundle reinforcement = data.Issue.Reinforcement;

            // ReinforcementType is a flag set, so either or both passes can run. An exception is
            // thrown when neither flag is set.
            bool calcBM = reinforcement.ReinforcementType.HasFlag(Data.Core.ReinforcementDesignType.BendingMoment);
            bool calcVF = reinforcement.ReinforcementType.HasFlag(Data.Core.ReinforcementDesignType.VerticalForce);

            if (!calcBM && !calcVF)
            {
                throw new Exception(Properties.Resources.NoDefinedEnvelope);
            }

            // A single clone serves every pass below, so settings one pass writes into tempData
            // are still there for the next.
            tempData = CloneProjectData(data);

            if (calcBM)
            {
                if (reinforcement.ReinforcementType == Data.Core.ReinforcementDesignType.BendingMoment && !reinforcement.IsVFCalculated)
                {
                    warningCollector.AddError("Calculation of reinforcement for bending moment.", null);
                }
                // calcVF is passed as isVFReady, which CalculateCurveExtension receives when the
                // moment curve is shifted.
                CalcReinforcementBendingMoment(data, tempData, calcVF);
            }

            if (calcVF)
            {
                CalcReinforcementVerticalForce(data, tempData);
            }

            // Main bars run last, after the vertical-force pass, because CalcReinforcementMainBars
            // reads bundle.IsVFCalculated to decide whether to add the stirrup row.
            if (calcBM)
            {
                CalcReinforcementMainBars(data, tempData);
            }

            data.Issue.IsCalculated = true;
        }

        /// <summary>
        /// Calculates the reinforcement for bending moment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalcReinforcementBendingMoment(ProjectData data)
        {
            // With tempData null, the overload below makes its own clone, and isVFReady stays
            // null.
            CalcReinforcementBendingMoment(data, null);
        }

        /// <summary>
        /// Calculates the reinforcement for bending moment.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="tempData">The temporary data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalcReinforcementBendingMoment(ProjectData data, ProjectData tempData, bool? isVFReady = null)
        {
            // Returns without calculating when CheckVKN(812) is true.
            if (CheckVKN(812))
            {
                return;
            }

            // Section, material and concrete-equivalent data are refreshed on the original
            // project, and the characteristic sections are updated, before the clone is set up.
            GetSectionData(data.Element.ShapeData);
            GetMaterialsData(data);
            data.Element.MainProject.Issue.Analysis.Current.ConcreteEquivalent = ComputeConcreteEquivalent(data);
            UpdateBendingMomentCharacteristicSections(data.Issue.Reinforcement);
            ReinforcementBundle bundle = data.Issue.Reinforcement;
            BendingMomentData bm = bundle.BendingMoment;
            // A clone passed in from CalcReinforcementBeam is reused; otherwise a new one is made
            // here.
            tempData = tempData ?? CloneProjectData(data);

            IssueData issue = tempData.Issue;
            // The clone is turned into a section design for simple bending, so
            // DesignCalcSimpleBending below designs one cross-section per call.
            tempData.Element.Calculation.Reinforcement = CalculationData.ReinforcementType.Beam;
            issue.CalcGroup = Data.Core.CalculationGroup.Section;
            issue.CalcType = Data.Core.CalculationType.Design;
            issue.Design.LoadType = LoadsType.SimpleBending;
            AllCalcTypeData stuffCase = issue.Design.SimpleBending;
            stuffCase.IncludeMinimumReinforcement = bm.IncludeMinimumReinforcement;
            stuffCase.LongTermParticipation = bm.LongTermParticipation;
            stuffCase.UseCrackRestriction = bm.UseCrackRestriction;
            // The number of stirrup arms comes from the shear design once it has been calculated,
            // and is 2 otherwise.
            stuffCase.Shear.NumberOfArms = (uint)(bundle.IsVFCalculated ? bundle.VerticalForce.Shear.NumberOfArms : 2);

            // With ShiftMomentCurve off, no extension is applied to the moment search.
            double extension = bm.ShiftMomentCurve ? CalculateCurveExtension(data.Element.ShapeData, bundle, isVFReady) : 0;

            BraveRex.Data.Material.SteelClass steelType = data.Element.MainBarsMaterial.SelectedClone.SteelType;
            double fyk = Units.ValueToMega(Fck);

            RedistributionCoefficients redistributionCoefficients = data.General.CurrentCoefficients.RedistributionCoefficients;
            double normalK1 = redistributionCoefficients.K1;
            double normalK3 = redistributionCoefficients.K3;
            double normalK6 = NationalAnnexContext.GetAnnex().Get_k6_ForRedistributionFactor(Fck);
            // The effective depth uses the larger of the two covers, e.g. H = 0.50 with covers
            // 0.04 and 0.05 gives d = 0.45.
            double d = H - System.Math.Max(BottomCover, TopCover);

            warningCollector.StartGroup();
            foreach (ReinforcementSection section in bm.SectionList.Items)
            {
                // Load cases are cleared for each section, so each design sees only that section's
                // ULS and SLS cases.
                stuffCase.LoadCases.Cases.Items.Clear();

                // Flags are reset first, so a section that skips the redistribution check does not
                // keep results from an earlier run.
                section.Condition1 = false;
                section.Condition2 = false;
                section.Condition3 = false;
                section.Condition4 = false;

                double xPos = section.Position;

                Interval1d mM = CalculateMinMaxBendingMoment(bundle, xPos, LoadCaseType.ULS, extension);

                // No ULS envelope at this position is treated as zero moment rather than NaN.
                if (mM.IsNull)
                {
                    mM.Set(0);
                }

                section.M1 = mM.Upper;
                section.M2 = mM.Lower;

                if (!double.IsNaN(section.M1) && !double.IsNaN(section.M2))
                {
                    var loadCase = new LoadCase(LoadCaseType.ULS);
                    loadCase.Load.Mmax = section.M1;
                    loadCase.Load.Mmin = section.M2;
                    stuffCase.LoadCases.Add(loadCase, LoadsType.SimpleBending);

                    var mk = CalculateMinMaxBendingMoment(bundle, xPos, LoadCaseType.SLS, extension);
                    // With no SLS envelope, a zero SLS case is still added and Mk1/Mk2 are set to
                    // 0.
                    if (mk.IsNull)
                    {
                        section.Mk1 = 0;
                        section.Mk2 = 0;
                        if (!double.IsNaN(section.M1) && !double.IsNaN(section.M2))
                        {
                            var loadCase1 = new LoadCase(LoadCaseType.SLS);
                            loadCase1.Load.Mmax = section.Mk1;
                            loadCase1.Load.Mmin = section.Mk2;
                            stuffCase.LoadCases.Add(loadCase1, LoadsType.SimpleBending, true);
                        }
                    }
                    else if (!(System.Math.Abs(mk.Upper) < 0.000001d) || !(System.Math.Abs(mk.Lower) < 0.000001d))
                    {
                        var loadCase1 = new LoadCase(LoadCaseType.SLS);
                        section.Mk1 = mk.Upper;
                        section.Mk2 = mk.Lower;
                        loadCase1.Load.Mmax = mk.Upper;
                        loadCase1.Load.Mmin = mk.Lower;
                        stuffCase.LoadCases.Add(loadCase1, LoadsType.SimpleBending, true);
                    }

                    DesignCalcSimpleBending(tempData, false);

                    // The design result lives on the shared clone and is overwritten for the next
                    // section, so Area and Result are deep-copied onto the section.
                    section.Area = BraveRex.Data.DeepCloner.XMLClone(stuffCase.Case.Area);
                    section.Result = BraveRex.Data.DeepCloner.XMLClone(stuffCase.Case.Result);

                    // The redistribution limits are checked only for sections marked with the
                    // CharEnding reason, and only when the check is enabled.
                    if (bundle.BendingMoment.CheckRedistributionFactor && section.HasReason(ReinforcementSection.Reason.CharEnding))
                    {
                        // Section index 0 uses factor A, and every other index uses factor C.
                        double m500 = (double)(section.Index == 0 ? bm.MomentFactorA : bm.MomentFactorC);
                        double xx = section.Result.CompressionZoneHeight; // height of compression zone for this section
                        double epsc2 = section.Result.StrainsInConcrete; // eps(c2) for this section
                        double f_ck = data.Element.ConcreteMaterial.SelectedClone.Resistance;

                        double k5 = NationalAnnexContext.GetAnnex().Get_k5_ForRedistributionFactor(epsc2, f_ck);
                        var k2 = NationalAnnexContext.GetAnnex().Get_k2_ForRedistributionFactor(epsc2);

                        // When the value is at most 50, K1 is used; otherwise K3 is used. Either
                        // way the ratio is compared with K + k2·x/d. For example, K1 = 0.44, k2 =
                        // 1.25, x = 0.10 and d = 0.45 give a limit of 0.44 + 0.278 = 0.718, and
                        // Condition1 is set when m500 is below that limit minus zeroAccuracy.
                        if (fyk < 50 + zeroAccuracy)
                        {
                            section.Condition1 = m500 < normalK1 + k2 * xx / d - zeroAccuracy;
                        }
                        else
                        {
                            section.Condition2 = m500 < normalK3 + k2 * xx / d - zeroAccuracy;
                        }

                        // Ductility classes B and C use the k5 limit; class A and every other class
                        // use k6 (EN 1992-1-1, 5.5(4)).
                        switch (steelType)
                        {
                            case BraveRex.Data.Material.SteelClass.B:
                            case BraveRex.Data.Material.SteelClass.C:
                                section.Condition3 = m500 < k5 - zeroAccuracy; // k5
                                break;
                            case BraveRex.Data.Material.SteelClass.A:
                            default:
                                section.Condition4 = m500 < normalK6 - zeroAccuracy; // k6
                                break;
                        }
                    }
                }
            }
            // The warning group opened before the loop is closed, and the bending pass is then
            // marked as done on the bundle.
            warningCollector.FinishGroup();
            bundle.IsBMCalculated = true;
        }

        /// <summary>
        /// Calculates the reinforcement for main bars.
        /// </summary>
        /// <param name="data">The data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalcReinforcementMainBars(ProjectData data)
        {
            // Passing null for tempData forwards the call with no prepared clone.
            CalcReinforcementMainBars(data, null);
        }

        /// <summary>
        /// Calculates the reinforcement for main bars.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="tempData">The temporary data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalcReinforcementMainBars(ProjectData data, ProjectData tempData)
        {
            // Stops when CheckVKN(816) returns false.
            if (!CheckVKN(816))
            {
                return;
            }

            ReinforcementBundle bundle = data.Issue.Reinforcement;
            // The main-bar steel resistance, converted with ValueToMega, is passed to both the
            // area calculation and BuildMainRods.
            double d = (double)Units.ValueToMega(bundle.Element.MainBarsMaterial.SelectedClone.Resistance);
            AreaSet A = CalcReinforcementMainBars1(data, d, true, tempData);

            MainRodDataCollection MRDC = new MainRodDataCollection();

            string Mate = data.Element.MainBarsMaterial.SelectedClone.ToString();

            double barDiameter = data.Element.MainBarsThickness.SelectedClone;

            // BuildMainRods fills MRDC from the computed area set.
            BuildMainRods(A, MRDC, Mate, barDiameter, d);

            var structuralBars = new List<MainRodData>();
            // Rods are ordered by type and then by diameter, and copied into a list first, so
            // clearing MRDC does not lose them.
            foreach (var mainRodData in MRDC.Items.OrderBy(item => item.Type).ThenBy(item => item.Diameter).ToList())
            {
                structuralBars.Add(mainRodData);
            }

            int N = structuralBars.Count;
            MRDC.Items.Clear();  // clear previous reinforcement rods

            for (int i = 0; i < N; i++)
            {
                // Numbers are reassigned from 1 in the sorted order.
                structuralBars[i].Number = i + 1;
                MRDC.Items.Add(structuralBars[i]);
            }

            if (bundle.IsVFCalculated)
            {
                // The stirrup count is the sum of Number over all shear zones, and the stirrup row
                // is numbered N + 1, right after the bars.
                int numShear = 0;
                foreach (ReinforcementZone reinforcementZone in bundle.VerticalForce.ZoneList.Items)
                {
                    numShear += reinforcementZone.Number;
                }

                Mate = data.Element.StirrupsMaterial.SelectedClone.ToString();
                double stirrupDiameter = data.Element.StirrupsThickness.SelectedClone;

                MainRodData shrdRod = new MainRodData(N + 1, MainRodType.Stirrups, Mate, stirrupDiameter, numShear);
                MRDC.Items.Add(shrdRod);
            }

            // The old collection is emptied and then replaced, and IsRDCalculated is set only
            // after the new rods are in place.
            bundle.ReinforcementDraw.MainRodDataCollection.Items.Clear();
            bundle.ReinforcementDraw.MainRodDataCollection = MRDC;
            bundle.IsRDCalculated = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DivideRods(List<MainRodData> rodsToDiv, MainRodDataCollection a,
            double BarDiameter)
        {
            // Returns without changing the collection when CheckVKN(820) is true.
            if (CheckVKN(820))
            {
                return;
            }
            // Each listed rod is removed from the collection. Two entries are then added, each
            // built from the rod's start and end positions reduced by its left and right anchorage
            // lengths, together with the rod's type, grade and diameter.
            for (int porocIndex = 0; porocIndex < rodsToDiv.Count(); porocIndex++)
            {
                MainRodData porocToBeDevidedIntoEqualParts = rodsToDiv[porocIndex];
                a.Items.Remove(porocToBeDevidedIntoEqualParts);

                double firstLengthPorocToBeDev = porocToBeDevidedIntoEqualParts.StartXPosition -
                                       porocToBeDevidedIntoEqualParts.Left_Lbd;

                double secondLengthPorocToBeDev = porocToBeDevidedIntoEqualParts.EndXPosition -
                                        porocToBeDevidedIntoEqualParts.Right_Lbd;
                a.Add(porocToBeDevidedIntoEqualParts.Type,
                    firstLengthPorocToBeDev,
                    secondLengthPorocToBeDev,
                    porocToBeDevidedIntoEqualParts.Left_Lbd,
                    porocToBeDevidedIntoEqualParts.Right_Lbd,
                    BarDiameter,
                    porocToBeDevidedIntoEqualParts.SteelGrade,
                    porocToBeDevidedIntoEqualParts.Diameter);

                double step1 = porocToBeDevidedIntoEqualParts.StartXPosition -
                               porocToBeDevidedIntoEqualParts.Left_Lbd;

                double step2 = porocToBeDevidedIntoEqualParts.EndXPosition -
                               porocToBeDevidedIntoEqualParts.Right_Lbd;
                a.Add(porocToBeDevidedIntoEqualParts.Type,
                    step1,
                    step2,
                    porocToBeDevidedIntoEqualParts.Left_Lbd,
                    porocToBeDevidedIntoEqualParts.Right_Lbd,
                    BarDiameter,
                    porocToBeDevidedIntoEqualParts.SteelGrade,
                    porocToBeDevidedIntoEqualParts.Diameter);
            }
        }

        // The protection guard under this file's name for it.
        private static bool CheckVKN(int offset) { return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(offset); }
    }
}
