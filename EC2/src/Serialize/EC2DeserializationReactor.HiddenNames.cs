/*
 * Upgrades project data read from older XML versions into the current data model. While the
 * XmlSerializer runs, UnknownElement gets each element it could not map. Depending on the object
 * being filled and the version it reports as read, the value goes straight into the matching
 * current property or is parked in three fields: a list of four beam cases, four moment values and
 * four shear values, all created together by EnsureOldData. After the whole project is read,
 * AfterDeserialization uses those parked values to rebuild envelope curves or beam cases. It then
 * applies version-based fixes to load cases, self weight, section area and steel materials, so the
 * parked values only matter if UnknownElement ran earlier on the same instance.
 */
using System.Xml.Serialization;
using BraveRex.Data;
using BraveRex.Serialize;
using EC2.Data;
using System.Runtime.CompilerServices;
using System;
using System.Globalization;
using EC2.Math;
using DataCell = BraveRex.Data.DataCell;


namespace EC2.Serialize
{
    /// <summary>
    /// Holds state between the element-by-element callbacks and the final pass, so one instance
    /// must serve a single deserialization from start to finish.
    /// </summary>
    public class EC2DeserializationReactor : DeserializationReactor
    {
        /// <summary>
        /// Four beam cases filled from old moment, load-coefficient and offset elements: indices 0
        /// and 1 are ULS, 2 and 3 are SLS (see EnsureOldData). Non-null here is the signal that
        /// AfterDeserialization must migrate the reinforcement envelope.
        /// </summary>
        private BeamCaseList _oldBeamCases;
        /// <summary>
        /// Middle moment values per case, indexed like _oldBeamCases; used as the value at the
        /// offset position when curves are rebuilt.
        /// </summary>
        private double[] _oldMomentsB;
        /// <summary>
        /// Old shear values; their meaning by index depends on the scheme used when the curves are
        /// rebuilt (ends of the beam, or segments either side of the offset).
        /// </summary>
        private double[] _oldShearForces;

        /// <summary>
        /// Runs once the project is read and performs the fixes that need the whole object graph.
        /// If the base reactor returns true, this returns true at once and skips every fix below; a
        /// root that is not ProjectData gets false and is left untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AfterDeserialization(XmlSerializer serializer, CommonData baseData)
        {
            if (base.AfterDeserialization(serializer, baseData))
                return true;

            ProjectData data = baseData as ProjectData;
            if (data == null)
                return false;

            // Walks from count down to 0, giving count + 1 passes: the pass with index == count
            // handles the current data.Issue and the rest handle each stored issue. With an empty
            // Issues list, only data.Issue is processed.
            int count = data.Issues.Count;
            for (int index = count; index >= 0; index--)
            {
                var issueData = index < count ? data.Issues[index] : data.Issue;
                if (issueData == null)
                    continue;

                // Every LoadsType gets the same treatment; only design data read at version 0 is
                // changed, and newer data is skipped.
                foreach (var loadType in (LoadsType[]) Enum.GetValues(typeof(LoadsType)))
                {
                    var calcData = (AllCalcTypeData) issueData.Design[loadType];
                    if (calcData._AllCalcTypeDataVersion._ReadedVersion > 0)
                        continue;

                    var load = (LoadCaseList) calcData.LoadCases;
                    // Iterates backwards so that RemoveAt(i) only shifts items already visited; a
                    // forward loop would skip the item after each removal.
                    for (var i = load.Cases.Items.Count - 1; i >= 0; i--)
                    {
                        var lc = load[i];
                        // Null entries are kept; only non-null cases reporting IsEmpty are
                        // removed.
                        if (lc != null && lc.IsEmpty)
                        {
                            load.Cases.Items.RemoveAt(i);
                        }
                    }
                    // For simple bending, an old SLS load kept its moment in M. It is moved to
                    // Mmax and both M and Mmin are zeroed; e.g. M = 40 becomes Mmax = 40, M = 0,
                    // Mmin = 0. ULS cases are not touched.
                    if (loadType == LoadsType.SimpleBending)
                    {
                        foreach (var loadCase in load.Cases.Items)
                        {
                            if (loadCase == null || loadCase.LoadType != LoadCaseType.SLS)
                                continue;
                            loadCase.Load.Mmax = loadCase.Load.M;
                            loadCase.Load.M = loadCase.Load.Mmin = (DataCell) 0.0;
                        }
                    }
                }
            }

            // Only the current issue's reinforcement is migrated here, not the issues in the
            // Issues list.
            var reinf = (ReinforcementBundle) data.Issue.Reinforcement;

            // Both conditions are needed: the bundle was read at version 0, and UnknownElement met
            // at least one old moment, shear or coefficient element (any of which calls
            // EnsureOldData). Without those elements there is nothing to rebuild.
            if (reinf._ReinforcementBundleVersion._ReadedVersion == 0 && _oldBeamCases != null)
            {
                if (reinf.IsGeneralScheme)
                {
                    // The general scheme gets a manual envelope drawn from the parked values; the
                    // other path (else) turns them into load-case based beam cases instead.
                    reinf.EnvelopeType = BeamEnvelopeType.Manual;

                    var momentx = (BendingMomentData) reinf.BendingMoment;
                    ReinforcementScheme scheme = reinf.ReinforcementScheme;
                    // Ten equal steps across the length, so points are sampled at 0, 0.1L, ..., L;
                    // e.g. LengthI = 5 gives step 0.5 and eleven positions.
                    double step = 0.1 * (double) reinf.LengthI;
                    double length = (double) reinf.LengthI;
                    // The offset comes from case 0 only; the offset element sets the same value on
                    // all four cases, so any index would match.
                    double offset = (double) _oldBeamCases[0].Offset;
                    // A missing factor counts as 1.0, leaving the moments as they are.
                    double factorA = momentx.MomentFactorA != null ? (double) momentx.MomentFactorA : 1.0;
                    double factorC = momentx.MomentFactorC != null ? (double) momentx.MomentFactorC : 1.0;
                    MinMaxCurve curveUls = reinf.BMCurveULS;
                    MinMaxCurve curveSls = reinf.BMCurveSLS;
                    MinMaxCurve curveVf = reinf.VFCurve;

                    // Only the two user-defined schemes add points; any other scheme leaves the
                    // three curves as they are.
                    switch (scheme)
                    {
                        case ReinforcementScheme.UniformUserDefined:
                        {
                            // The range passed to the zero and intersection helpers spans the
                            // whole beam, 0 to length.
                            var range = new Interval1d(0.0, length, true);
                            // Curves 0 and 1 are built from the ULS cases and feed the ULS
                            // envelope; curves 2 and 3 come from the SLS cases and feed the SLS
                            // envelope. Each takes the end moments MA and MC and the middle moment
                            // from _oldMomentsB.
                            var curve0 = new BeamCurve(scheme, length, offset, (double) _oldBeamCases[0].MA, _oldMomentsB[0], (double) _oldBeamCases[0].MC, factorA, factorC);
                            var curve1 = new BeamCurve(scheme, length, offset, (double) _oldBeamCases[1].MA, _oldMomentsB[1], (double) _oldBeamCases[1].MC, factorA, factorC);
                            var curve2 = new BeamCurve(scheme, length, offset, (double) _oldBeamCases[2].MA, _oldMomentsB[2], (double) _oldBeamCases[2].MC, factorA, factorC);
                            var curve3 = new BeamCurve(scheme, length, offset, (double) _oldBeamCases[3].MA, _oldMomentsB[3], (double) _oldBeamCases[3].MC, factorA, factorC);

                            // The small tolerance keeps the last sample: after repeated adding of
                            // step, the position may land just under or just over length because
                            // of rounding, and the clamp below pins an overshoot to exactly
                            // length.
                            double end = length + 1e-05;
                            for (double position = 0.0; position < end; position += step)
                            {
                                double x = position > length ? length : position;

                                // Starts as a null interval and widens to cover both curve values
                                // at x, so Upper and Lower are the envelope max and min at that
                                // point. A point is added only if at least one value widened it.
                                var ulsRange = new Interval1d();
                                ulsRange += curve0.CalculateValue(x, DiscontinuitySide.Left);
                                ulsRange += curve1.CalculateValue(x, DiscontinuitySide.Left);
                                if (!ulsRange.IsNull)
                                    curveUls.Add(new MinMaxPoint(x, ulsRange.Upper, ulsRange.Lower));

                                var slsRange = new Interval1d();
                                slsRange += curve2.CalculateValue(x, DiscontinuitySide.Left);
                                slsRange += curve3.CalculateValue(x, DiscontinuitySide.Left);
                                if (!slsRange.IsNull)
                                    curveSls.Add(new MinMaxPoint(x, slsRange.Upper, slsRange.Lower));
                            }

                            // After sampling, extra points are added where the curves cross zero
                            // or each other within the range, so those features are not lost
                            // between samples.
                            BeamCurveUtils.AddCurvesZeroesAndIntersection(curveUls, range, curve0, curve1);
                            BeamCurveUtils.AddCurvesZeroesAndIntersection(curveSls, range, curve2, curve3);

                            // Shear is treated as linear: values 0 and 1 sit at the start, values
                            // 2 and 3 at the end, and the helper adds the zero crossings and
                            // intersections of the two lines between them.
                            curveVf.Add(new MinMaxPoint(0.0, _oldShearForces[0], _oldShearForces[1]));
                            curveVf.Add(new MinMaxPoint(length, _oldShearForces[2], _oldShearForces[3]));
                            BeamCurveUtils.AddLinesZeroesAndIntersection(curveVf, range, _oldShearForces[0], _oldShearForces[1], _oldShearForces[2], _oldShearForces[3]);
                            break;
                        }
                        case ReinforcementScheme.PointUserDefined:
                        {
                            // Point loading gives a piecewise linear moment diagram: ends A and C,
                            // and the peak at the offset taken from _oldMomentsB. Each curve gets
                            // three points per limit state.
                            double ma0 = (double) _oldBeamCases[0].MA;
                            double ma1 = (double) _oldBeamCases[1].MA;
                            double ma2 = (double) _oldBeamCases[2].MA;
                            double ma3 = (double) _oldBeamCases[3].MA;
                            double mc0 = (double) _oldBeamCases[0].MC;
                            double mc1 = (double) _oldBeamCases[1].MC;
                            double mc2 = (double) _oldBeamCases[2].MC;
                            double mc3 = (double) _oldBeamCases[3].MC;

                            curveUls.Add(new MinMaxPoint(0.0, ma0, ma1));
                            curveUls.Add(new MinMaxPoint(offset, _oldMomentsB[0], _oldMomentsB[1]));
                            curveUls.Add(new MinMaxPoint(length, mc0, mc1));
                            curveSls.Add(new MinMaxPoint(0.0, ma2, ma3));
                            curveSls.Add(new MinMaxPoint(offset, _oldMomentsB[2], _oldMomentsB[3]));
                            curveSls.Add(new MinMaxPoint(length, mc2, mc3));

                            // The zero and intersection points are added separately for each
                            // straight segment, [0, offset] and then [offset, length], because the
                            // lines change slope at the offset.
                            var range = new Interval1d(0.0, offset, true);
                            BeamCurveUtils.AddLinesZeroesAndIntersection(curveUls, range, ma0, ma1, _oldMomentsB[0], _oldMomentsB[1]);
                            BeamCurveUtils.AddLinesZeroesAndIntersection(curveSls, range, ma2, ma3, _oldMomentsB[2], _oldMomentsB[3]);
                            // The same Interval1d instance is reused for the second segment; its
                            // bounds are reset rather than a new range built.
                            range.Set(offset, length, true);
                            BeamCurveUtils.AddLinesZeroesAndIntersection(curveUls, range, _oldMomentsB[0], _oldMomentsB[1], mc0, mc1);
                            BeamCurveUtils.AddLinesZeroesAndIntersection(curveSls, range, _oldMomentsB[2], _oldMomentsB[3], mc2, mc3);

                            // Shear is constant on each side of the point load. Two points at the
                            // same offset, one from each interval, give the vertical jump in the
                            // diagram.
                            var lowerShear = new Interval1d(_oldShearForces[0], _oldShearForces[1], true);
                            var upperShear = new Interval1d(_oldShearForces[2], _oldShearForces[3], true);
                            curveVf.Add(new MinMaxPoint(0.0, lowerShear.Upper, lowerShear.Lower));
                            curveVf.Add(new MinMaxPoint(offset, lowerShear.Upper, lowerShear.Lower));
                            curveVf.Add(new MinMaxPoint(offset, upperShear.Upper, upperShear.Lower));
                            curveVf.Add(new MinMaxPoint(length, upperShear.Upper, upperShear.Lower));
                            break;
                        }
                    }
                }
                else
                {
                    // In the non-general case the parked beam cases become real beam cases.
                    reinf.EnvelopeType = BeamEnvelopeType.LoadCases;

                    // Only cases reporting IsValid are copied, so any of the four may be dropped;
                    // the same instances are added, not copies.
                    foreach (var beamCase in _oldBeamCases.Cases.Items)
                    {
                        if (beamCase.IsValid)
                            reinf.BeamCases.Add(beamCase);
                    }
                    // The template case takes scheme and length from the bundle's I-values and the
                    // offset from parked case 0.
                    reinf.Case.Scheme = reinf.ReinforcementSchemeI;
                    reinf.Case.Length = reinf.LengthI;
                    reinf.Case.Offset = _oldBeamCases[0].Offset;
                }

                // Old files had no explicit end sections, so two CharEnding sections are added:
                // index 0 at position 0 and index 2 at LengthI. This matches the rule in the
                // ReinforcementSection branch of UnknownElement, where index 0 or 2 means an end.
                var sectionList = (ReinforcementSectionList) reinf.BendingMoment.SectionList;
                sectionList.AddSection(ReinforcementSection.Reason.CharEnding, 0, 0.0);
                sectionList.AddSection(ReinforcementSection.Reason.CharEnding, 2, (double) reinf.LengthI);
            }

            // Runs after the block above, so beam cases just migrated from old data also get self
            // weight and section area. Bundles read at version 0 or 1 did not store these values.
            if (reinf._ReinforcementBundleVersion._ReadedVersion <= 1)
            {
                // The self weight is taken from the selected clone of the element's concrete
                // material selector and written into the template case and every beam case.
                double selfWeight = (double) ((Selector<BraveRex.Data.Material>) data.Element.ConcreteMaterial).SelectedClone.SelfWeight;
                reinf.Case.ConcreteSelfWeight = selfWeight;
                foreach (var beamCase in reinf.BeamCases.Cases.Items)
                {
                    beamCase.ConcreteSelfWeight = selfWeight;
                }

                // The section area comes from the element's shape settings and goes to the same
                // places as the self weight.
                double area = ((ShapeSettings) data.Element.ShapeData).Area;
                reinf.Case.SectionArea = area;
                foreach (var beamCase in reinf.BeamCases.Cases.Items)
                {
                    beamCase.SectionArea = area;
                }
            }

            var steelMaterial = (MaterialList) data.General.SteelMaterials;
            // Applies only to steel materials read at version 0 of standard type. A self weight at
            // or below 77000 is raised to 77010, e.g. 76980 becomes 77010 while 77005 is kept.
            foreach (var material in steelMaterial.Items)
            {
                if (material._MaterialVersion._ReadedVersion >= 1)
                    continue;
                if (material.Type != BraveRex.Data.Material.MaterialType.Std)
                    continue;
                if ((double) material.SelfWeight > 77000.0)
                    continue;
                material.SelfWeight = (DataCell) 77010.0;
            }

            // Reached after all fixes; only the early base call can return true.
            return false;
        }

        /// <summary>
        /// Called for each XML element the serializer could not map. Returns true when the element
        /// is consumed here and false to leave it unhandled. The object's type picks the branch,
        /// and in most branches the version read for that object decides which legacy names are
        /// recognised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool UnknownElement(XmlSerializer serializer, XmlElementEventArgs e)
        {
            if (base.UnknownElement(serializer, e))
                return true;

            // Tested with exact type equality, so subclasses of these types fall through to the
            // final false.
            Type type = e.ObjectBeingDeserialized.GetType();

            // Issue elements are handled whatever the version read and are routed into the column
            // reinforcement bundle.
            if (type == typeof(IssueData))
            {
                // The raw text is read up front for the numeric entries below, which parse it
                // directly instead of going through XmlElementExtension.
                string fItem = e.Element.InnerText;
                double value = 0.0;
                IssueData issuex = e.ObjectBeingDeserialized as IssueData;
                string elementName = e.Element.Name;
                if (elementName == null)
                    return false;

                // Each element name is compared with a name returned by
                // FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI. Boolean and integer entries are read
                // through XmlElementExtension.Deserialize.
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(65612))
                {
                    ((ColumnBundle) issuex.ColumnReinforcement).Case.ConsiderSelfWeight = XmlElementExtension.Deserialize<bool>(e.Element, null);
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(65656))
                {
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.Rods.NumRods = XmlElementExtension.Deserialize<int>(e.Element, null);
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(65704))
                {
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.Rods.NumRods1 = XmlElementExtension.Deserialize<int>(e.Element, null);
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(65754))
                {
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.Rods.NumRods2 = XmlElementExtension.Deserialize<int>(e.Element, null);
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(65804))
                {
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.Rods.NumRods3 = XmlElementExtension.Deserialize<int>(e.Element, null);
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(65854))
                {
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.Rods.NumRods4 = XmlElementExtension.Deserialize<int>(e.Element, null);
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(65904))
                {
                    // Parsed with the invariant culture and NumberStyles.Any, so a decimal point
                    // is expected whatever the user's locale. If parsing fails, TryParse leaves
                    // value at 0, which is then stored.
                    Double.TryParse(fItem, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.As = (DataCell) value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(65936))
                {
                    Double.TryParse(fItem, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.As1 = (DataCell) value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(65970))
                {
                    // As2 to As4 are set through their Value, whereas As and As1 above receive a
                    // new DataCell.
                    Double.TryParse(fItem, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.As2.Value = value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66004))
                {
                    Double.TryParse(fItem, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.As3.Value = value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66038))
                {
                    Double.TryParse(fItem, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                    ((ColumnBundle) issuex.ColumnReinforcement).Area.As4.Value = value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66072))
                {
                    Double.TryParse(fItem, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
                    ((ColumnBundle) issuex.ColumnReinforcement).GeomLength = value;
                    return true;
                }
                // The next four names are consumed and their content discarded, so they neither
                // reach the data nor stay unhandled.
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66088))
                {
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66142))
                {
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66172))
                {
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66222))
                {
                    return true;
                }
                return false;
            }

            // Any unknown element under bar thickness read at version 0 is consumed and dropped;
            // from version 1 on, it is left unhandled.
            if (type == typeof(BarThickness))
            {
                var thicknessx = (BarThickness) e.ObjectBeingDeserialized;
                if (thicknessx._BarThicknessVersion._ReadedVersion >= 1)
                    return false;
                return true;
            }

            // Before version 1, load data arrived as limit-state elements and is turned into
            // LoadCase entries here.
            if (type == typeof(AllCalcTypeData))
            {
                var allCalcTypex = (AllCalcTypeData) e.ObjectBeingDeserialized;
                if (allCalcTypex._AllCalcTypeDataVersion._ReadedVersion >= 1)
                    return false;

                string elementName = e.Element.Name;
                if (elementName == null)
                    return false;

                // This name first clears the load-case list and then adds one case, so if it comes
                // after the name below in the XML, the case added there is lost.
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66266))
                {
                    var lim = XmlElementExtension.Deserialize<EC2.Data.V2.LimitState>(e.Element, null);
                    allCalcTypex.LoadCases.Cases.Items.Clear();
                    var load = new LoadCase(lim.Type, 1);
                    load.Load = (LoadData) lim.Force;
                    load.Area = (AreaData) lim.Area;
                    allCalcTypex.LoadCases.Cases.Items.Add(load);
                    return true;
                }
                // Appends a case without clearing, so the list grows by one for each such element.
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66276))
                {
                    var limitx = XmlElementExtension.Deserialize<EC2.Data.V2.LimitState>(e.Element, null);
                    var loadC = new LoadCase(limitx.Type, 1);
                    loadC.Load = (LoadData) limitx.Force;
                    loadC.Area = (AreaData) limitx.Area;
                    allCalcTypex.LoadCases.Cases.Items.Add(loadC);
                    return true;
                }
                // Area and result elements go to the template Case, not to the list of load cases.
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66286))
                {
                    var areax = XmlElementExtension.Deserialize<AreaData>(e.Element, null);
                    allCalcTypex.Case.Area = areax;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66298))
                {
                    var resx = XmlElementExtension.Deserialize<ResultData>(e.Element, null);
                    allCalcTypex.Case.Result = resx;
                    return true;
                }
                return false;
            }

            // Version 0 stored the deflection load as a limit state, version 1 as a full LoadCase;
            // from version 2 on, nothing here applies.
            if (type == typeof(DeflectionData))
            {
                var deflectionx = (DeflectionData) e.ObjectBeingDeserialized;
                if (deflectionx._DeflectionDataVersion._ReadedVersion < 1)
                {
                    string elementName = e.Element.Name;
                    if (elementName == null)
                        return false;
                    if (elementName != OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66314))
                        return false;

                    // Only force and area are copied from the limit state into the existing Case.
                    var limStat = XmlElementExtension.Deserialize<EC2.Data.V2.LimitState>(e.Element, null);
                    deflectionx.Case.Load = (LoadData) limStat.Force;
                    deflectionx.Case.Area = (AreaData) limStat.Area;
                    return true;
                }

                if (deflectionx._DeflectionDataVersion._ReadedVersion >= 2)
                    return false;

                string caseName = e.Element.Name;
                if (caseName == null)
                    return false;
                if (caseName != OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66324))
                    return false;

                // Replaces the whole Case object rather than copying fields into it.
                var casex = XmlElementExtension.Deserialize<LoadCase>(e.Element, null);
                deflectionx.Case = casex;
                return true;
            }

            // Old moment data is parked in the reactor fields and used later by
            // AfterDeserialization.
            if (type == typeof(BendingMomentData))
            {
                var momentx = (BendingMomentData) e.ObjectBeingDeserialized;
                if (momentx._BendingMomentDataVersion._ReadedVersion >= 1)
                    return false;

                // Every unknown element here is read as a DataCell and EnsureOldData is called
                // before the name is even checked. So any such element makes _oldBeamCases
                // non-null, which turns on the reinforcement migration later.
                var funcsum = XmlElementExtension.Deserialize<BraveRex.Data.V2.DataCell>(e.Element, null);
                EnsureOldData();

                string elementName = e.Element.Name;
                if (elementName == null)
                    return false;

                // One name sets both factors A and C to the same value.
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66336))
                {
                    momentx.MomentFactorA = (DataCell) funcsum.Value;
                    momentx.MomentFactorC = (DataCell) funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66364))
                {
                    // MA goes to indices 0 to 3: 0 and 1 are the ULS cases, 2 and 3 the SLS cases.
                    _oldBeamCases[0].MA = (DataCell) funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66374))
                {
                    _oldBeamCases[1].MA = (DataCell) funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66384))
                {
                    _oldBeamCases[2].MA = (DataCell) funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66396))
                {
                    _oldBeamCases[3].MA = (DataCell) funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66408))
                {
                    // Middle moments go into the plain array, indexed like the beam cases.
                    _oldMomentsB[0] = funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66418))
                {
                    _oldMomentsB[1] = funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66428))
                {
                    _oldMomentsB[2] = funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66440))
                {
                    _oldMomentsB[3] = funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66452))
                {
                    // MC completes each case's end values; together with MA and the middle moment
                    // it defines one curve in AfterDeserialization.
                    _oldBeamCases[0].MC = (DataCell) funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66462))
                {
                    _oldBeamCases[1].MC = (DataCell) funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66472))
                {
                    _oldBeamCases[2].MC = (DataCell) funcsum.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66484))
                {
                    _oldBeamCases[3].MC = (DataCell) funcsum.Value;
                    return true;
                }
                return false;
            }

            // Old shear values are parked for the VF curve rebuilt in AfterDeserialization; as
            // with moments, any unknown element here creates the parked data.
            if (type == typeof(VerticalForceData))
            {
                VerticalForceData verticalForceData = (VerticalForceData) e.ObjectBeingDeserialized;
                if (verticalForceData._VerticalForceDataVersion._ReadedVersion >= 1)
                    return false;

                var funcupp = XmlElementExtension.Deserialize<BraveRex.Data.V2.DataCell>(e.Element, null);
                EnsureOldData();

                string elementName = e.Element.Name;
                if (elementName == null)
                    return false;

                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66496))
                {
                    // Slots 0 and 1 are the first pair and slots 2 and 3 the second pair used by
                    // AfterDeserialization, whether as start and end or as the segments before and
                    // after the offset.
                    _oldShearForces[0] = funcupp.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66506))
                {
                    _oldShearForces[1] = funcupp.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66516))
                {
                    _oldShearForces[2] = funcupp.Value;
                    return true;
                }
                if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66526))
                {
                    _oldShearForces[3] = funcupp.Value;
                    return true;
                }
                return false;
            }

            // Version 0 bundles held load coefficients and the offset; bundles before version 2
            // also held a separate moment curve element.
            if (type == typeof(ReinforcementBundle))
            {
                var reinfBundle = (ReinforcementBundle) e.ObjectBeingDeserialized;
                if (reinfBundle._ReinforcementBundleVersion._ReadedVersion < 1)
                {
                    string elementName = e.Element.Name;
                    if (elementName != null)
                    {
                        if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66536))
                        {
                            EnsureOldData();
                            // The design coefficients (d1, d2) go to the ULS cases 0 and 1, and
                            // the characteristic ones (k1, k2) to the SLS cases 2 and 3, for both
                            // Q and P.
                            var loadCoef = XmlElementExtension.Deserialize<EC2.Data.V2.LoadsCoefficients>(e.Element, null);
                            _oldBeamCases[0].Q = (DataCell) loadCoef.Qd1.Value;
                            _oldBeamCases[1].Q = (DataCell) loadCoef.Qd2.Value;
                            _oldBeamCases[2].Q = (DataCell) loadCoef.Qk1.Value;
                            _oldBeamCases[3].Q = (DataCell) loadCoef.Qk2.Value;
                            _oldBeamCases[0].P = (DataCell) loadCoef.Pd1.Value;
                            _oldBeamCases[1].P = (DataCell) loadCoef.Pd2.Value;
                            _oldBeamCases[2].P = (DataCell) loadCoef.Pk1.Value;
                            _oldBeamCases[3].P = (DataCell) loadCoef.Pk2.Value;
                            return true;
                        }
                        if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66550))
                        {
                            // Scheme and length are taken from what the bundle holds when this
                            // element is read, so they depend on the elements that came before it
                            // in the XML. The offset value is the same on all four cases.
                            var offset = XmlElementExtension.Deserialize<BraveRex.Data.V2.DataCell>(e.Element, null);
                            EnsureOldData();
                            foreach (var caseLength in _oldBeamCases.Cases.Items)
                            {
                                caseLength.Scheme = reinfBundle.ReinforcementScheme;
                                caseLength.Length = reinfBundle.Length;
                                caseLength.Offset = (DataCell) offset.Value;
                            }
                            return true;
                        }
                    }
                }

                // Version 0 elements that matched neither name above fall through to this check,
                // since 0 is also below 2.
                if (reinfBundle._ReinforcementBundleVersion._ReadedVersion >= 2)
                    return false;

                string curveName = e.Element.Name;
                if (curveName == null)
                    return false;
                if (curveName != OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66566))
                    return false;

                // The deserialized curve replaces the bundle's ULS moment curve object.
                var curvex = XmlElementExtension.Deserialize<MinMaxCurve>(e.Element, null);
                reinfBundle.BMCurveULS = curvex;
                return false;
            }

            // Section reasons were stored three ways: as boolean flags (version 0), as a flag plus
            // a single reason (version 1), and as a reason collection (version 2).
            if (type == typeof(ReinforcementSection))
            {
                var sectionx = (ReinforcementSection) e.ObjectBeingDeserialized;

                if (sectionx._ReinforcementSectionVersion._ReadedVersion < 1)
                {
                    string elementName = e.Element.Name;
                    if (elementName == null)
                        return false;

                    if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66584)
                        || elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66610))
                    {
                        // Index 0 or 2 counts as an end section and any other index as a middle
                        // one, matching the end sections added in AfterDeserialization.
                        bool characteristic = XmlElementExtension.Deserialize<bool>(e.Element, null);
                        if (characteristic)
                            sectionx.AddReason(sectionx.Index == 0 || sectionx.Index == 2 ? ReinforcementSection.Reason.CharEnding : ReinforcementSection.Reason.CharMiddle);
                        else
                            sectionx.AddReason(ReinforcementSection.Reason.UserPosition);
                        return true;
                    }
                    return false;
                }

                if (sectionx._ReinforcementSectionVersion._ReadedVersion < 2)
                {
                    string elementName = e.Element.Name;
                    if (elementName == null)
                        return false;

                    if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66646))
                    {
                        // Unlike version 0, a false flag here adds no reason.
                        bool characteristic = XmlElementExtension.Deserialize<bool>(e.Element, null);
                        if (characteristic)
                            sectionx.AddReason(sectionx.Index == 0 || sectionx.Index == 2 ? ReinforcementSection.Reason.CharEnding : ReinforcementSection.Reason.CharMiddle);
                        return true;
                    }
                    if (elementName == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66682))
                    {
                        ReinforcementSection.Reason reason = XmlElementExtension.Deserialize<ReinforcementSection.Reason>(e.Element, null);
                        sectionx.AddReason(reason);
                        return true;
                    }
                    return false;
                }

                if (sectionx._ReinforcementSectionVersion._ReadedVersion >= 3)
                    return false;

                string reasonsName = e.Element.Name;
                if (reasonsName == null)
                    return false;
                if (reasonsName != OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66718))
                    return false;

                // The second argument is a name obtained from
                // FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI, passed to XmlElementExtension.Deserialize
                // with the element; each reason in the collection is added in order.
                var reasonCollection = XmlElementExtension.Deserialize<EC2.Data.V3.ReasonCollection>(e.Element, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(66736));
                foreach (var reason in reasonCollection.Reasons)
                {
                    sectionx.AddReason(reason);
                }
                return true;
            }

            // Types not listed above are left unhandled.
            return false;
        }

        /// <summary>
        /// Creates the parked data on first use. Once the list holds exactly four cases, later
        /// calls return at once, so values already stored survive between elements.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureOldData()
        {
            if (_oldBeamCases != null && _oldBeamCases.Cases.Items.Count == 4)
                return;

            // Keeps an existing list and appends to it. The order ULS 1, ULS 2, SLS 1, SLS 2 fixes
            // the meaning of indices 0 to 3 used throughout.
            _oldBeamCases = _oldBeamCases ?? new BeamCaseList();
            _oldBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.ULS, 1));
            _oldBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.ULS, 2));
            _oldBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.SLS, 1));
            _oldBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.SLS, 2));

            // Both arrays are new and zero-filled here, so any moment or shear value not present
            // in the file stays 0.
            _oldMomentsB = new double[4];
            _oldShearForces = new double[4];
        }
    }
}
