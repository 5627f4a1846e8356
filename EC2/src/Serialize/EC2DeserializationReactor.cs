/*
 * Upgrades project data read from older file versions into the current model. During XML
 * deserialization, UnknownElement receives elements that the current classes no longer declare. It
 * dispatches on the runtime type of the object being filled and on that object's read version, and
 * either writes values straight into the object or parks beam moments, forces, offsets and
 * coefficients in this reactor's legacy fields. Once the object graph is complete,
 * AfterDeserialization walks the issues, prunes and reshapes load cases, turns the parked values
 * into beam cases or envelope curves, and patches section and material values for old versions.
 * The legacy fields are filled only during UnknownElement calls, so the same instance must handle
 * a whole file's callbacks before AfterDeserialization runs.
 */
using System;
using System.Xml.Serialization;
using BraveRex.Serialize;
using EC2.Data;
using EC2.Math;
using System.Globalization;
using BraveRex.Data;
using DataCell = BraveRex.Data.DataCell;
using Material = BraveRex.Data.Material;

namespace EC2.Serialize
{
    /// <summary>
    /// Reactor that the serializer calls back for unknown elements and after loading; it carries
    /// old-format beam values from the first kind of call to the second.
    /// </summary>
    public class EC2DeserializationReactor : DeserializationReactor
    {
            /// <summary>
            /// Four parked beam cases created by EnsureLegacyBeamCases: indexes 0 and 1 are ULS
            /// cases numbered 1 and 2, and indexes 2 and 3 are SLS cases numbered 1 and 2. Null
            /// means the file had no old-format beam elements, and AfterDeserialization then skips
            /// the old-file conversion.
            /// </summary>
            private BeamCaseList legacyBeamCases;
            /// <summary>
            /// B moments that share the four indexes of legacyBeamCases; they become the B argument
            /// of each BeamCurve, and the middle point at offset in the point scheme.
            /// </summary>
            private double[] legacyMomentsB;
            /// <summary>
            /// Four vertical forces: indexes 0 and 1 form the pair at the start of the span, and 2
            /// and 3 the pair at the end, or across offset..length in the point scheme.
            /// </summary>
            private double[] legacyVerticalForces;

            /// <summary>
            /// Returns true only when the base reactor does. Otherwise it converts the data and
            /// returns false, which it also does when baseData is not a ProjectData.
            /// </summary>
            public override bool AfterDeserialization(XmlSerializer serializer, BraveRex.Data.CommonData baseData)
            {
                if (base.AfterDeserialization(serializer, baseData))
                    return true;

                ProjectData data;
                if ((data = baseData as ProjectData) == null)
                    return false;

                int count = data.Issues.Count;
                int n;

                // n runs from count down to 0, and the extra step at n == count picks data.Issue,
                // so the current issue is handled before the list, which is walked backwards.
                // Example: with 2 issues the order is data.Issue, Issues[1], Issues[0].
                for (n = count; n >= 0; --n)
                {
                    IssueData issue = n < count ? data.Issues[n] : data.Issue;

                    if (issue == null)
                        continue;

                    // Every LoadsType value is visited, so issue.Design has to return calculation
                    // data for each of them.
                    foreach (LoadsType loadsType in Enum.GetValues(typeof(LoadsType)))
                    {
                        AllCalcTypeData calc = issue.Design[loadsType];

                        // Only calculation data read at version 0 is reshaped; data saved at a
                        // later version is left as read.
                        if (calc._AllCalcTypeDataVersion._ReadedVersion > 0u)
                            continue;

                        LoadCaseList loadCases = calc.LoadCases;

                        // Walks backwards so that RemoveAt(k) shifts only items already visited;
                        // null entries are kept.
                        for (int k = loadCases.Cases.Items.Count - 1; k >= 0; k--)
                        {
                            LoadCase loadCase = loadCases[k];
                            if (loadCase != null && loadCase.IsEmpty)
                                loadCases.Cases.Items.RemoveAt(k);
                        }

                        // For simple bending, old SLS cases held their moment in M. It moves to
                        // Mmax, and both Mmin and M become zero. Example: M = 50 gives Mmax = 50,
                        // Mmin = 0, M = 0. ULS cases are left untouched.
                        if (loadsType == LoadsType.SimpleBending)
                        {
                            foreach (LoadCase loadCase in loadCases.Cases.Items)
                            {
                                if (loadCase == null || loadCase.LoadType != LoadCaseType.SLS)
                                    continue;

                                loadCase.Load.Mmax = loadCase.Load.M;
                                DataCell zero = (DataCell)0d;
                                loadCase.Load.Mmin = zero;
                                loadCase.Load.M = zero;
                            }
                        }
                    }
                }

                // The reinforcement conversion below works on data.Issue only, never on the issues
                // in data.Issues.
                ReinforcementBundle reinforcement = data.Issue.Reinforcement;

                //старые файлы: 
                if (reinforcement._ReinforcementBundleVersion._ReadedVersion <= 0u && legacyBeamCases != null)
                {
                    // The old-file block needs a bundle read at version 0 plus parked values;
                    // because legacyBeamCases is created together with both arrays, all three
                    // exist here. In the non-general scheme, the valid parked cases become real
                    // beam cases, and the main case takes the scheme, the length and the offset of
                    // case 0.
                    if (!reinforcement.IsGeneralScheme)
                    {
                        reinforcement.EnvelopeType = BeamEnvelopeType.LoadCases;

                        foreach (BeamCase aCase in legacyBeamCases.Cases.Items)
                            if (aCase.IsValid)
                                reinforcement.BeamCases.Add(aCase);

                        reinforcement.Case.Scheme = reinforcement.ReinforcementSchemeI;
                        reinforcement.Case.Length = reinforcement.LengthI;
                        reinforcement.Case.Offset = legacyBeamCases[0].Offset;
                    }
                    else
                    {
                        // In the general scheme, the parked values are turned into manual ULS, SLS
                        // and vertical-force envelope points, appended to the bundle's curves.
                        reinforcement.EnvelopeType = BeamEnvelopeType.Manual;

                        BendingMomentData bendingMoment = (BendingMomentData)reinforcement.BendingMoment;
                        ReinforcementScheme scheme = reinforcement.ReinforcementScheme;
                        // The step is a tenth of the span, which gives 11 sample positions: 0,
                        // 0.1L, ..., L.
                        double step = 0.1 * (double)reinforcement.LengthI;
                        double length = (double)reinforcement.LengthI;
                        double offset = (double)legacyBeamCases[0].Offset;
                        // A missing moment factor counts as 1.
                        double factorA = (double)(bendingMoment.MomentFactorA ?? (DataCell)1d);
                        double factorC = (double)(bendingMoment.MomentFactorC ?? (DataCell)1d);
                        MinMaxCurve ulsCurve = reinforcement.BMCurveULS;
                        MinMaxCurve slsCurve = reinforcement.BMCurveSLS;
                        MinMaxCurve forceCurve = reinforcement.VFCurve;

                        // Only the two user-defined schemes add curve points; any other scheme
                        // leaves all three curves as they are, but the sections below are still
                        // added.
                        switch (scheme)
                        {
                            case ReinforcementScheme.UniformUserDefined:
                                {
                                    Interval1d range = new Interval1d(0d, length, true);

                                    // Curves A and B of each limit state come from that state's
                                    // two cases (indexes 0 and 1 for ULS, 2 and 3 for SLS). Each
                                    // curve uses its case's A moment, its parked B moment, its C
                                    // moment and the shared factors.
                                    BeamCurve ulsCurveA = new BeamCurve(scheme, length, offset, (double)legacyBeamCases[0].MA, legacyMomentsB[0], (double)legacyBeamCases[0].MC, factorA, factorC);
                                    BeamCurve ulsCurveB = new BeamCurve(scheme, length, offset, (double)legacyBeamCases[1].MA, legacyMomentsB[1], (double)legacyBeamCases[1].MC, factorA, factorC);
                                    BeamCurve slsCurveA = new BeamCurve(scheme, length, offset, (double)legacyBeamCases[2].MA, legacyMomentsB[2], (double)legacyBeamCases[2].MC, factorA, factorC);
                                    BeamCurve slsCurveB = new BeamCurve(scheme, length, offset, (double)legacyBeamCases[3].MA, legacyMomentsB[3], (double)legacyBeamCases[3].MC, factorA, factorC);

                                    // The small tolerance keeps the last sample when repeated
                                    // additions of step land slightly above L, and point then
                                    // clamps that sample back to exactly length. Example: L = 6
                                    // and step = 0.6; ten additions may give 6.0000000001, which
                                    // is below the limit and is stored as 6.
                                    double limit = length + 1e-05;

                                    for (double position = 0d; position < limit; position += step)
                                    {
                                        double point = position > length ? length : position;

                                        // The empty interval is widened by the values of both
                                        // curves at the point, taking the left value at a
                                        // discontinuity, so Upper and Lower give the envelope of
                                        // the two curves there. A point is stored only when the
                                        // interval is not IsNull.
                                        Interval1d ulsRange = new Interval1d();
                                        ulsRange += ulsCurveA.CalculateValue(point, DiscontinuitySide.Left);
                                        ulsRange += ulsCurveB.CalculateValue(point, DiscontinuitySide.Left);

                                        if (!ulsRange.IsNull)
                                            ulsCurve.Add(new MinMaxPoint(point, ulsRange.Upper, ulsRange.Lower));

                                        Interval1d slsRange = new Interval1d();
                                        slsRange += slsCurveA.CalculateValue(point, DiscontinuitySide.Left);
                                        slsRange += slsCurveB.CalculateValue(point, DiscontinuitySide.Left);

                                        if (!slsRange.IsNull)
                                            slsCurve.Add(new MinMaxPoint(point, slsRange.Upper, slsRange.Lower));

                                        // A zero or negative length makes step non-positive, and
                                        // the loop would then never advance. The break stops it
                                        // after the single point at 0.
                                        if (step <= 0d)
                                            break;
                                    }

                                    // The tenth-span samples are passed to the helper together
                                    // with the full range and both source curves.
                                    BeamCurveUtils.AddCurvesZeroesAndIntersection(ulsCurve, range, ulsCurveA, ulsCurveB);
                                    BeamCurveUtils.AddCurvesZeroesAndIntersection(slsCurve, range, slsCurveA, slsCurveB);

                                    // Vertical forces run as one straight line per bound: values 0
                                    // and 1 at the start and values 2 and 3 at the end, with the
                                    // same four values handed to the helper over the full span.
                                    forceCurve.Add(new MinMaxPoint(0d, legacyVerticalForces[0], legacyVerticalForces[1]));
                                    forceCurve.Add(new MinMaxPoint(length, legacyVerticalForces[2], legacyVerticalForces[3]));
                                    BeamCurveUtils.AddLinesZeroesAndIntersection(forceCurve, range, legacyVerticalForces[0], legacyVerticalForces[1], legacyVerticalForces[2], legacyVerticalForces[3]);
                                }
                                break;

                            // In the point scheme, moments are piecewise linear through 0, offset
                            // and length. The ends take the case 0/1 values (or 2/3 for SLS), and
                            // the point at offset takes the parked B moments.
                            case ReinforcementScheme.PointUserDefined:
                                {
                                    ulsCurve.Add(new MinMaxPoint(0d, (double)legacyBeamCases[0].MA, (double)legacyBeamCases[1].MA));
                                    ulsCurve.Add(new MinMaxPoint(offset, legacyMomentsB[0], legacyMomentsB[1]));
                                    ulsCurve.Add(new MinMaxPoint(length, (double)legacyBeamCases[0].MC, (double)legacyBeamCases[1].MC));

                                    slsCurve.Add(new MinMaxPoint(0d, (double)legacyBeamCases[2].MA, (double)legacyBeamCases[3].MA));
                                    slsCurve.Add(new MinMaxPoint(offset, legacyMomentsB[2], legacyMomentsB[3]));
                                    slsCurve.Add(new MinMaxPoint(length, (double)legacyBeamCases[2].MC, (double)legacyBeamCases[3].MC));

                                    // The helper runs on each segment separately: first 0..offset,
                                    // then range is reused for offset..length. This matches the
                                    // two straight pieces of each curve.
                                    Interval1d range = new Interval1d(0d, offset, true);

                                    BeamCurveUtils.AddLinesZeroesAndIntersection(ulsCurve, range, (double)legacyBeamCases[0].MA, (double)legacyBeamCases[1].MA, legacyMomentsB[0], legacyMomentsB[1]);
                                    BeamCurveUtils.AddLinesZeroesAndIntersection(slsCurve, range, (double)legacyBeamCases[2].MA, (double)legacyBeamCases[3].MA, legacyMomentsB[2], legacyMomentsB[3]);

                                    range.Set(offset, length, true);

                                    BeamCurveUtils.AddLinesZeroesAndIntersection(ulsCurve, range, legacyMomentsB[0], legacyMomentsB[1], (double)legacyBeamCases[0].MC, (double)legacyBeamCases[1].MC);
                                    BeamCurveUtils.AddLinesZeroesAndIntersection(slsCurve, range, legacyMomentsB[2], legacyMomentsB[3], (double)legacyBeamCases[2].MC, (double)legacyBeamCases[3].MC);

                                    // Forces are constant on each segment: pair 0/1 on 0..offset
                                    // and pair 2/3 on offset..length. The two points at offset
                                    // form a vertical step between them.
                                    Interval1d forcesA = new Interval1d(legacyVerticalForces[0], legacyVerticalForces[1], true);
                                    Interval1d forcesB = new Interval1d(legacyVerticalForces[2], legacyVerticalForces[3], true);

                                    forceCurve.Add(new MinMaxPoint(0d, forcesA.Upper, forcesA.Lower));
                                    forceCurve.Add(new MinMaxPoint(offset, forcesA.Upper, forcesA.Lower));
                                    forceCurve.Add(new MinMaxPoint(offset, forcesB.Upper, forcesB.Lower));
                                    forceCurve.Add(new MinMaxPoint(length, forcesB.Upper, forcesB.Lower));
                                }
                                break;
                        }
                    }

                    // Both old-file branches get two CharEnding sections: index 0 at the start and
                    // index 2 at LengthI.
                    ReinforcementSectionList sections = ((BendingMomentData)reinforcement.BendingMoment).SectionList;
                    sections.AddSection(ReinforcementSection.Reason.CharEnding, 0, 0d);
                    sections.AddSection(ReinforcementSection.Reason.CharEnding, 2, (double)reinforcement.LengthI);
                }

                // Runs for bundles read at version 0 or 1, after the block above, so beam cases
                // just created from old files also receive self weight and area.
                if (reinforcement._ReinforcementBundleVersion._ReadedVersion <= 1u)
                {
                    // The concrete material's self weight and the shape's area are copied into the
                    // main case and into every beam case.
                    double MaterialSelfWeight = (double)data.Element.ConcreteMaterial.SelectedClone.SelfWeight;

                    reinforcement.Case.ConcreteSelfWeight = MaterialSelfWeight;

                    foreach (BeamCase aCase in reinforcement.BeamCases.Cases.Items)
                        aCase.ConcreteSelfWeight = MaterialSelfWeight;

                    double sectionArea = data.Element.ShapeData.Area;

                    reinforcement.Case.SectionArea = sectionArea;

                    foreach (BeamCase aCase in reinforcement.BeamCases.Cases.Items)
                        aCase.SectionArea = sectionArea;
                }

                // Only steel materials read at version 0, of type Reinforcement, with a self
                // weight of at most 77000 are changed, and they become 77010. Example: 76500
                // becomes 77010, while 78000 stays as it is.
                foreach (Material material in data.General.SteelMaterials.Items)
                {
                    if (material._MaterialVersion._ReadedVersion >= 1u)
                        continue;

                    if (material.Type != Material.MaterialType.Reinforcement)
                        continue;

                    if ((double)material.SelfWeight > 77000d)
                        continue;

                    material.SelfWeight = (DataCell)77010d;
                }

                return false;
            }

            /// <summary>
            /// Обработка непонятно какого элемента при десериализации.
            /// </summary>
            /// <param name="serializer">Сериализатор.</param>
            /// <param name="e">Информация для события XmlSerializer.UnknownElement.</param>
            public override bool UnknownElement(XmlSerializer serializer, XmlElementEventArgs e)
            {
                // Returns true when the element was consumed here or by the base, and false when
                // nothing matches. The object's type selects a block, and within it the read
                // version and the element name decide.
                if (base.UnknownElement(serializer, e))
                    return true;

                // The type comparison is exact, so derived types never enter these blocks.
                Type type = e.ObjectBeingDeserialized.GetType();

                if (type == typeof(IssueData))
                {
                    // The text is read for every IssueData element, but only the numeric cases use
                    // it.
                    string text = e.Element.InnerText;
                    double value = 0d;
                    IssueData issueData = e.ObjectBeingDeserialized as IssueData;

                    switch (e.Element.Name)
                    {
                        case "unreadable_65508":
                            // Bool and int values are read through Deserialize, while the numeric
                            // cases further down go through TryParse.
                            issueData.ColumnReinforcement.Case.ConsiderSelfWeight = e.Element.Deserialize<bool>(null); return true;
                        case "unreadable_65552":
                            issueData.ColumnReinforcement.Area.Rods.NumRods = e.Element.Deserialize<int>(null); return true;
                        case "unreadable_65600":
                            issueData.ColumnReinforcement.Area.Rods.NumRods1 = e.Element.Deserialize<int>(null); return true;
                        case "unreadable_65650":
                            issueData.ColumnReinforcement.Area.Rods.NumRods2 = e.Element.Deserialize<int>(null); return true;
                        case "unreadable_65700":
                            issueData.ColumnReinforcement.Area.Rods.NumRods3 = e.Element.Deserialize<int>(null); return true;
                        case "unreadable_65750":
                            issueData.ColumnReinforcement.Area.Rods.NumRods4 = e.Element.Deserialize<int>(null); return true;
                        case "unreadable_65800":
                            // Parses with the invariant culture and any number style, so "1.5e3"
                            // reads as 1500 whatever the machine's locale. If parsing fails,
                            // TryParse leaves value at 0, and that 0 is stored.
                            double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                            issueData.ColumnReinforcement.Area.As = (DataCell)value; return true;
                        case "unreadable_65832":
                            double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                            issueData.ColumnReinforcement.Area.As1 = (DataCell)value; return true;
                        case "unreadable_65866":
                            double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                            issueData.ColumnReinforcement.Area.As2.Value = value; return true;
                        case "unreadable_65900":
                            double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                            issueData.ColumnReinforcement.Area.As3.Value = value; return true;
                        case "unreadable_65934":
                            double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                            issueData.ColumnReinforcement.Area.As4.Value = value; return true;
                        case "unreadable_65968":
                            double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                            issueData.ColumnReinforcement.GeomLength = value; return true;
                        // These names are consumed without storing anything, so they no longer
                        // reach the end as unknown.
                        case "unreadable_65984":
                            return true;
                        case "unreadable_66038":
                            return true;
                        case "unreadable_66068":
                            return true;
                        case "unreadable_66118":
                            double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                            return true;
                    }
                }

                // Every unknown element of a version-0 BarThickness is swallowed.
                if (type == typeof(BarThickness))
                {
                    BarThickness bt = (BarThickness)e.ObjectBeingDeserialized;

                    if (bt._BarThicknessVersion._ReadedVersion < 1)
                        return true;
                }

                if (type == typeof(AllCalcTypeData))
                {
                    AllCalcTypeData log = (AllCalcTypeData)e.ObjectBeingDeserialized;

                    // Version-0 calculation data stored whole limit states. Each one becomes a
                    // LoadCase numbered 1, carrying the state's type, force and area.
                    // AfterDeserialization later prunes these cases and, for simple-bending SLS,
                    // reshapes them.
                    if (log._AllCalcTypeDataVersion._ReadedVersion < 1)
                        switch (e.Element.Name)
                        {
                            // This name clears the list first, so a case added earlier is dropped,
                            // including one from the next name if that name came first in the
                            // file.
                            case "unreadable_66162":
                                {
                                    EC2.Data.V2.LimitState state = e.Element.Deserialize<EC2.Data.V2.LimitState>(null);
                                    log.LoadCases.Cases.Items.Clear();
                                    LoadCase loadCase = new LoadCase(state.Type, 1u);
                                    loadCase.Load = state.Force;
                                    loadCase.Area = state.Area;
                                    log.LoadCases.Cases.Items.Add(loadCase);
                                    return true;
                                }
                            // Appends without clearing. Example: the two names in this order leave
                            // two cases.
                            case "unreadable_66172":
                                {
                                    EC2.Data.V2.LimitState state = e.Element.Deserialize<EC2.Data.V2.LimitState>(null);
                                    LoadCase loadCase = new LoadCase(state.Type, 1u);
                                    loadCase.Load = state.Force;
                                    loadCase.Area = state.Area;
                                    log.LoadCases.Cases.Items.Add(loadCase);
                                    return true;
                                }
                            case "unreadable_66182":
                                log.Case.Area = e.Element.Deserialize<AreaData>(null);
                                return true;
                            case "unreadable_66194":
                                log.Case.Result = e.Element.Deserialize<ResultData>(null);
                                return true;
                        }
                }

                if (type == typeof(DeflectionData))
                {
                    DeflectionData rd = (DeflectionData)e.ObjectBeingDeserialized;

                    // Version 0 stored the deflection load as a limit state; its force and area
                    // are copied into the existing case.
                    if (rd._DeflectionDataVersion._ReadedVersion < 1)
                    {
                        if (e.Element.Name == "unreadable_66210")
                        {
                            EC2.Data.V2.LimitState state = e.Element.Deserialize<EC2.Data.V2.LimitState>(null);
                            rd.Case.Load = state.Force;
                            rd.Case.Area = state.Area;
                            return true;
                        }
                    }
                    else if (rd._DeflectionDataVersion._ReadedVersion < 2)
                    {
                        // Version 1 stored a whole LoadCase, which replaces rd.Case.
                        if (e.Element.Name == "unreadable_66220")
                        {
                            rd.Case = e.Element.Deserialize<LoadCase>(null);
                            return true;
                        }
                    }
                }

                if (type == typeof(BendingMomentData))
                {
                    BendingMomentData bm = (BendingMomentData)e.ObjectBeingDeserialized;

                    // Every unknown element of a version-0 bending moment is read as an old
                    // DataCell before its name is checked, and the parked slots are created even
                    // when the name does not match.
                    if (bm._BendingMomentDataVersion._ReadedVersion < 1)
                    {
                        BraveRex.Data.V2.DataCell cell = e.Element.Deserialize<BraveRex.Data.V2.DataCell>(null);
                        EnsureLegacyBeamCases();

                        switch (e.Element.Name)
                        {
                            // A single old factor feeds both MomentFactorA and MomentFactorC.
                            case "unreadable_66232":
                                bm.MomentFactorA = (DataCell)cell.Value;
                                bm.MomentFactorC = (DataCell)cell.Value;
                                return true;
                            // The remaining names fill the A moments, B moments and C moments of
                            // the four parked cases, index for index.
                            case "unreadable_66260": legacyBeamCases[0].MA = (DataCell)cell.Value; return true;
                            case "unreadable_66270": legacyBeamCases[1].MA = (DataCell)cell.Value; return true;
                            case "unreadable_66280": legacyBeamCases[2].MA = (DataCell)cell.Value; return true;
                            case "unreadable_66292": legacyBeamCases[3].MA = (DataCell)cell.Value; return true;
                            case "unreadable_66304": legacyMomentsB[0] = cell.Value; return true;
                            case "unreadable_66314": legacyMomentsB[1] = cell.Value; return true;
                            case "unreadable_66324": legacyMomentsB[2] = cell.Value; return true;
                            case "unreadable_66336": legacyMomentsB[3] = cell.Value; return true;
                            case "unreadable_66348": legacyBeamCases[0].MC = (DataCell)cell.Value; return true;
                            case "unreadable_66358": legacyBeamCases[1].MC = (DataCell)cell.Value; return true;
                            case "unreadable_66368": legacyBeamCases[2].MC = (DataCell)cell.Value; return true;
                            case "unreadable_66380": legacyBeamCases[3].MC = (DataCell)cell.Value; return true;
                        }
                    }
                }

                if (type == typeof(VerticalForceData))
                {
                    VerticalForceData vf = (VerticalForceData)e.ObjectBeingDeserialized;

                    if (vf._VerticalForceDataVersion._ReadedVersion < 1)
                    {
                        // Old vertical forces go into the parked array, using the same index
                        // layout that AfterDeserialization relies on when it builds the force
                        // curve.
                        BraveRex.Data.V2.DataCell cell = e.Element.Deserialize<BraveRex.Data.V2.DataCell>(null);
                        EnsureLegacyBeamCases();

                        switch (e.Element.Name)
                        {
                            case "unreadable_66392": legacyVerticalForces[0] = cell.Value; return true;
                            case "unreadable_66402": legacyVerticalForces[1] = cell.Value; return true;
                            case "unreadable_66412": legacyVerticalForces[2] = cell.Value; return true;
                            case "unreadable_66422": legacyVerticalForces[3] = cell.Value; return true;
                        }
                    }
                }

                if (type == typeof(ReinforcementBundle))
                {
                    ReinforcementBundle rb = (ReinforcementBundle)e.ObjectBeingDeserialized;

                    if (rb._ReinforcementBundleVersion._ReadedVersion < 1)
                    {
                        string elementName = e.Element.Name;

                        // Old load coefficients are spread over the parked cases: Qd1 and Pd1 to
                        // index 0, Qd2 and Pd2 to index 1, Qk1 and Pk1 to index 2, and Qk2 and Pk2
                        // to index 3.
                        if (elementName == "unreadable_66432")
                        {
                            EnsureLegacyBeamCases();
                            EC2.Data.V2.LoadsCoefficients coefficients = e.Element.Deserialize<EC2.Data.V2.LoadsCoefficients>(null);

                            legacyBeamCases[0].Q = (DataCell)coefficients.Qd1.Value;
                            legacyBeamCases[1].Q = (DataCell)coefficients.Qd2.Value;
                            legacyBeamCases[2].Q = (DataCell)coefficients.Qk1.Value;
                            legacyBeamCases[3].Q = (DataCell)coefficients.Qk2.Value;
                            legacyBeamCases[0].P = (DataCell)coefficients.Pd1.Value;
                            legacyBeamCases[1].P = (DataCell)coefficients.Pd2.Value;
                            legacyBeamCases[2].P = (DataCell)coefficients.Pk1.Value;
                            legacyBeamCases[3].P = (DataCell)coefficients.Pk2.Value;
                            return true;
                        }

                        // The old offset is applied to all four parked cases, together with rb's
                        // scheme and length as they stand when this element is read. Only values
                        // deserialized earlier in the file are seen.
                        if (elementName == "unreadable_66446")
                        {
                            BraveRex.Data.V2.DataCell offset = e.Element.Deserialize<BraveRex.Data.V2.DataCell>(null);
                            EnsureLegacyBeamCases();

                            foreach (BeamCase aCase in legacyBeamCases.Cases.Items)
                            {
                                aCase.Scheme = rb.ReinforcementScheme;
                                aCase.Length = rb.Length;
                                aCase.Offset = (DataCell)offset.Value;
                            }
                            return true;
                        }
                    }

                    // Bundles at version 0 or 1 may carry BMCurveULS as an unknown element; it is
                    // read into rb.BMCurveULS, and false is returned.
                    if (rb._ReinforcementBundleVersion._ReadedVersion < 2)
                    {
                        if (e.Element.Name == "BMCurveULS")
                        {
                            rb.BMCurveULS = e.Element.Deserialize<MinMaxCurve>(null);
                            return false;
                        }
                    }
                }

                if (type == typeof(ReinforcementSection))
                {
                    ReinforcementSection section = (ReinforcementSection)e.ObjectBeingDeserialized;

                    if (section._ReinforcementSectionVersion._ReadedVersion < 1)
                    {
                        string elementName = e.Element.Name;

                        // Version-0 sections kept a flag under either name. True marks an ending:
                        // UserEnding at index 0 or 2, and ObstacleEnding elsewhere. False marks a
                        // user position. Example: Index 1 with true adds ObstacleEnding.
                        if (elementName == "unreadable_66480" || elementName == "unreadable_66506")
                        {
                            if (e.Element.Deserialize<bool>(null))
                                section.AddReason(section.Index == 0 || section.Index == 2 ? ReinforcementSection.Reason.UserEnding : ReinforcementSection.Reason.ObstacleEnding);
                            else
                                section.AddReason(ReinforcementSection.Reason.UserPosition);
                            return true;
                        }
                    }
                    else if (section._ReinforcementSectionVersion._ReadedVersion < 2)
                    {
                        // In version 1 the flag adds an ending only when true, and a separate
                        // element carries one explicit reason.
                        switch (e.Element.Name)
                        {
                            case "unreadable_66542":
                                if (e.Element.Deserialize<bool>(null))
                                    section.AddReason(section.Index == 0 || section.Index == 2 ? ReinforcementSection.Reason.UserEnding : ReinforcementSection.Reason.ObstacleEnding);
                                return true;
                            case "unreadable_66578":
                                section.AddReason(e.Element.Deserialize<ReinforcementSection.Reason>(null));
                                return true;
                        }
                    }
                    else if (section._ReinforcementSectionVersion._ReadedVersion < 3)
                    {
                        // Version 2 stored a reason collection under its own root name, and each
                        // reason in it is added in order.
                        if (e.Element.Name == "unreadable_66614")
                        {
                            EC2.Data.V3.ReasonCollection reasons = e.Element.Deserialize<EC2.Data.V3.ReasonCollection>("unreadable_66632");

                            foreach (ReinforcementSection.Reason reason in reasons.Reasons)
                                section.AddReason(reason);
                            return true;
                        }
                    }
                }

                // Reached when no block consumed the element.
                return false;
            }

            /// <summary>
            /// Creates the parked cases and arrays on first use; later calls return at once while
            /// the list holds exactly four cases.
            /// </summary>
            private void EnsureLegacyBeamCases()
            {
                if (legacyBeamCases != null && legacyBeamCases.Cases.Items.Count == 4)
                    return;

                // Cases are appended in the order ULS 1, ULS 2, SLS 1, SLS 2, which fixes the
                // meaning of indexes 0 to 3 everywhere above.
                legacyBeamCases = legacyBeamCases ?? new BeamCaseList();
                legacyBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.ULS, 1u));
                legacyBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.ULS, 2u));
                legacyBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.SLS, 1u));
                legacyBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.SLS, 2u));

                // The arrays start at zero, so a value missing from the file counts as 0 in the
                // curves.
                legacyMomentsB = new double[4];
                legacyVerticalForces = new double[4];
            }
        }
}
