/*
 * Upgrades project data read from older files: UnknownElement is called during reading for each
 * element the current types do not recognise, and AfterDeserialization runs once the whole object
 * graph has been read. UnknownElement decides per object type, and per the version read for that
 * object, whether to map an old element onto a current property, drop it, or leave it unhandled.
 * Old beam values have no current home while reading, so they are collected in the three legacy
 * fields, which EnsureLegacyBeamCases creates together. AfterDeserialization then turns them into
 * the reinforcement bundle's curves or beam cases and applies the other version-gated fixes, so it
 * relies on UnknownElement having run first on the same instance.
 */
using System;
using System.Xml.Serialization;
using EC2.Data;
using EC2.Math;
using BraveRex.Data;
using BraveRex.Serialize;



namespace EC2.Serialize
{
    public partial class EC2DeserializationReactor : DeserializationReactor
    {
        /// <summary>
        /// Filled while the elements of an old beam file are read, consumed in AfterDeserialization.
        /// </summary>
        private BeamCaseList legacyBeamCases;
        /// <summary>
        /// Indices 0 and 1 pair with the two ULS beam cases and 2 and 3 with the two SLS cases,
        /// matching the order set up by EnsureLegacyBeamCases; these moments are placed at the
        /// offset position.
        /// </summary>
        private double[] legacyMidMoments;
        /// <summary>
        /// Filled from VFd1, VFd2, VFk1 and VFk2 in that index order; how the four values are
        /// paired into a curve depends on the reinforcement scheme in AfterDeserialization.
        /// </summary>
        private double[] legacyShearForces;

        /// <summary>
        /// The running program's version (its type and assembly version) is the one files are checked against.
        /// </summary>
        public EC2DeserializationReactor()
            : base(new VersionInfo { ApplicationVersion = new VersionInfo.Version(typeof(EC2DeserializationReactor).Assembly.GetName().Version.ToString()) })
        {
        }

        /// <summary>
        /// Returns true only when the base reactor reports it; after running its own upgrade steps
        /// it returns false.
        /// </summary>
        public override bool AfterDeserialization(XmlSerializer serializer, CommonData baseData)
        {
            // When the base handles the call, none of the upgrades below run.
            if (base.AfterDeserialization(serializer, baseData))
                return true;

            ProjectData projData = baseData as ProjectData;

            // Only a ProjectData root carries issues, a reinforcement bundle and materials to
            // upgrade.
            if (projData == null)
                return false;

            int issueCount = projData.Issues.Count;
            // Runs one extra pass: the pass with i equal to the count handles the current Issue,
            // and the rest walk the Issues list backwards, e.g. with two issues i = 2 is Issue,
            // then Issues[1], then Issues[0].
            for (int i = issueCount; i >= 0; --i)
            {
                IssueData iData = projData.Issue;

                if (i < issueCount)
                    iData = projData.Issues[i];

                // A missing current Issue or a null list entry is skipped rather than treated as
                // an error.
                if (iData == null)
                    continue;

                #region Clean up load cases

                foreach (LoadsType loadsType in Enum.GetValues(typeof(LoadsType)))
                {
                    AllCalcTypeData cData = iData.Design[loadsType];

                    // Only calculation data whose read version is 0 (or below) is cleaned; newer
                    // data is kept exactly as read.
                    if (cData._AllCalcTypeDataVersion._ReadedVersion > 0)
                        continue;

                    LoadCaseList caseList = cData.LoadCases;

                    // Walks backwards so RemoveAt does not shift the items still to be visited;
                    // null entries are left in place.
                    for (int ii = caseList.Cases.Items.Count - 1; ii >= 0; --ii)
                    {
                        LoadCase lc = caseList[ii];

                        if ((lc != null) && (lc.IsEmpty))
                            caseList.Cases.Items.RemoveAt(ii);
                    }

                    // For SimpleBending, the single moment of each SLS case becomes Mmax, and M
                    // and Mmin are both reset to zero.
                    if (loadsType == LoadsType.SimpleBending)
                    {
                        foreach (LoadCase lc in caseList.Cases.Items)
                        {
                            if (lc == null || lc.LoadType != LoadCaseType.SLS)
                                continue;

                            lc.Load.Mmax = lc.Load.M;
                            lc.Load.M = lc.Load.Mmin = (BraveRex.Data.DataCell)0.0;
                        }
                    }
                }

                #endregion
            }

            // Only the current Issue's bundle is assembled; issues in the Issues list are not
            // touched here.
            ReinforcementBundle rBundle = projData.Issue.Reinforcement;

            // Runs for a version 0 bundle only when UnknownElement saw at least one old beam
            // element; since EnsureLegacyBeamCases creates all three fields together, a non-null
            // list implies four cases and both four-entry arrays.
            if (rBundle._ReinforcementBundleVersion._ReadedVersion == 0 && legacyBeamCases != null)
            {
                #region Assemble reinforcement bundle

                // A general scheme gets a manually entered envelope built from the legacy values;
                // otherwise the legacy values become load-case beam cases.
                if (rBundle.IsGeneralScheme)
                {
                    rBundle.EnvelopeType = BeamEnvelopeType.Manual;

                    BendingMomentData bmData = rBundle.BendingMoment;
                    ReinforcementScheme scheme = rBundle.ReinforcementScheme;

                    // Sampling step of one tenth of the span, e.g. LengthI = 6.0 gives step 0.6
                    // and samples at 0, 0.6, …, 6.0.
                    double step = 0.1 * (double)rBundle.LengthI;
                    double length = (double)rBundle.LengthI;
                    // The Offset element gives all four legacy cases the same offset, so case 0
                    // stands for them all.
                    double offset = (double)legacyBeamCases[0].Offset;
                    // A missing factor counts as 1.0; the factors are only used by the uniform
                    // scheme below.
                    double factorA = (double)(bmData.MomentFactorA ?? (BraveRex.Data.DataCell)1.0);
                    double factorC = (double)(bmData.MomentFactorC ?? (BraveRex.Data.DataCell)1.0);

                    MinMaxCurve bmCurveULS = rBundle.BMCurveULS;
                    MinMaxCurve bmCurveSLS = rBundle.BMCurveSLS;
                    MinMaxCurve vfCurve = rBundle.VFCurve;

                    // Only the two user-defined schemes produce curve points; any other scheme
                    // leaves the curves as they are.
                    switch (scheme)
                    {
                        case ReinforcementScheme.PointUserDefined:
                            {
                                // Each moment curve gets three points: end moments at 0, the mid
                                // moments at the offset and the other end moments at the span
                                // length, with cases 0 and 1 for ULS and 2 and 3 for SLS.
                                bmCurveULS.Add(new MinMaxPoint(0.0, (double)legacyBeamCases[0].MA, (double)legacyBeamCases[1].MA));
                                bmCurveULS.Add(new MinMaxPoint(offset, legacyMidMoments[0], legacyMidMoments[1]));
                                bmCurveULS.Add(new MinMaxPoint(length, (double)legacyBeamCases[0].MC, (double)legacyBeamCases[1].MC));

                                bmCurveSLS.Add(new MinMaxPoint(0.0, (double)legacyBeamCases[2].MA, (double)legacyBeamCases[3].MA));
                                bmCurveSLS.Add(new MinMaxPoint(offset, legacyMidMoments[2], legacyMidMoments[3]));
                                bmCurveSLS.Add(new MinMaxPoint(length, (double)legacyBeamCases[2].MC, (double)legacyBeamCases[3].MC));

                                // The moment diagram is handled as two straight pieces, first from
                                // 0 to the offset, then, after Set, from the offset to the span
                                // length.
                                Interval1d interval = new Interval1d(0.0, offset, true);

                                // Passes the start values of both lines of a piece, then their end
                                // values.
                                BeamCurveUtils.AddLinesZeroesAndIntersection(bmCurveULS, interval, (double)legacyBeamCases[0].MA, (double)legacyBeamCases[1].MA, legacyMidMoments[0], legacyMidMoments[1]);
                                BeamCurveUtils.AddLinesZeroesAndIntersection(bmCurveSLS, interval, (double)legacyBeamCases[2].MA, (double)legacyBeamCases[3].MA, legacyMidMoments[2], legacyMidMoments[3]);

                                interval.Set(offset, length, true);

                                BeamCurveUtils.AddLinesZeroesAndIntersection(bmCurveULS, interval, legacyMidMoments[0], legacyMidMoments[1], (double)legacyBeamCases[0].MC, (double)legacyBeamCases[1].MC);
                                BeamCurveUtils.AddLinesZeroesAndIntersection(bmCurveSLS, interval, legacyMidMoments[2], legacyMidMoments[3], (double)legacyBeamCases[2].MC, (double)legacyBeamCases[3].MC);

                                // Shear is constant on each side of the offset: the left interval
                                // holds from 0 to the offset and the right one from the offset to
                                // the span, so two points at the offset make the step.
                                Interval1d leftForce = new Interval1d(legacyShearForces[0], legacyShearForces[1], true);
                                Interval1d rightForce = new Interval1d(legacyShearForces[2], legacyShearForces[3], true);

                                vfCurve.Add(new MinMaxPoint(0.0, leftForce.Upper, leftForce.Lower));
                                vfCurve.Add(new MinMaxPoint(offset, leftForce.Upper, leftForce.Lower));
                                vfCurve.Add(new MinMaxPoint(offset, rightForce.Upper, rightForce.Lower));
                                vfCurve.Add(new MinMaxPoint(length, rightForce.Upper, rightForce.Lower));
                                break;
                            }
                        case ReinforcementScheme.UniformUserDefined:
                            {
                                // The whole span, used below when adding extra points for the
                                // sampled curves and the shear line.
                                Interval1d range = new Interval1d(0.0, length, true);

                                // One curve per legacy case, each built from its end moments, mid
                                // moment, offset and the shared end factors.
                                BeamCurve ulsCurve1 = new BeamCurve(scheme, length, offset, (double)legacyBeamCases[0].MA, legacyMidMoments[0], (double)legacyBeamCases[0].MC, factorA, factorC);
                                BeamCurve ulsCurve2 = new BeamCurve(scheme, length, offset, (double)legacyBeamCases[1].MA, legacyMidMoments[1], (double)legacyBeamCases[1].MC, factorA, factorC);
                                BeamCurve slsCurve1 = new BeamCurve(scheme, length, offset, (double)legacyBeamCases[2].MA, legacyMidMoments[2], (double)legacyBeamCases[2].MC, factorA, factorC);
                                BeamCurve slsCurve2 = new BeamCurve(scheme, length, offset, (double)legacyBeamCases[3].MA, legacyMidMoments[3], (double)legacyBeamCases[3].MC, factorA, factorC);

                                // The small tolerance keeps the last sample when repeated addition
                                // of the step lands just above or below the span length.
                                double end = length + 1e-05;

                                // A zero or negative step would never move position past end, so
                                // no samples are taken then.
                                if (step > 0.0)
                                {
                                    for (double position = 0.0; position < end; position += step)
                                    {
                                        // Clamps a sample that overshoots the span to the span
                                        // length itself.
                                        double x = position > length ? length : position;

                                        // Combines both curves' values at x, taken on the left
                                        // side of any discontinuity, into one interval; a point is
                                        // added only when the result is not null. The SLS block
                                        // below uses += for the same operator.
                                        Interval1d ulsValue = new Interval1d();
                                        ulsValue = ulsValue + ulsCurve1.CalculateValue(x, DiscontinuitySide.Left);
                                        ulsValue = ulsValue + ulsCurve2.CalculateValue(x, DiscontinuitySide.Left);

                                        if (!ulsValue.IsNull)
                                            bmCurveULS.Add(new MinMaxPoint(x, ulsValue.Upper, ulsValue.Lower));

                                        Interval1d slsValue = new Interval1d();
                                        slsValue += slsCurve1.CalculateValue(x, DiscontinuitySide.Left);
                                        slsValue += slsCurve2.CalculateValue(x, DiscontinuitySide.Left);

                                        if (!slsValue.IsNull)
                                            bmCurveSLS.Add(new MinMaxPoint(x, slsValue.Upper, slsValue.Lower));
                                    }
                                }

                                // Runs even when no samples were taken, adding further points
                                // computed from each pair of curves over the whole span.
                                BeamCurveUtils.AddCurvesZeroesAndIntersection(bmCurveULS, range, ulsCurve1, ulsCurve2);
                                BeamCurveUtils.AddCurvesZeroesAndIntersection(bmCurveSLS, range, slsCurve1, slsCurve2);

                                // Here shear is one straight line over the whole span, with the
                                // first pair at 0 and the second pair at the span length, unlike
                                // the step used by the point scheme.
                                vfCurve.Add(new MinMaxPoint(0.0, legacyShearForces[0], legacyShearForces[1]));
                                vfCurve.Add(new MinMaxPoint(length, legacyShearForces[2], legacyShearForces[3]));
                                BeamCurveUtils.AddLinesZeroesAndIntersection(vfCurve, range, legacyShearForces[0], legacyShearForces[1], legacyShearForces[2], legacyShearForces[3]);
                                break;
                            }
                        default:
                            break;
                    }
                }
                else
                {
                    // Only cases that report themselves valid are added to the bundle.
                    rBundle.EnvelopeType = BeamEnvelopeType.LoadCases;

                    foreach (BeamCase bCase in legacyBeamCases.Cases.Items)
                    {
                        if (bCase.IsValid)
                            rBundle.BeamCases.Add(bCase);
                    }

                    // The bundle's own case gets the scheme, length and offset the legacy cases
                    // describe.
                    rBundle.Case.Scheme = rBundle.ReinforcementSchemeI;
                    rBundle.Case.Length = rBundle.LengthI;
                    rBundle.Case.Offset = legacyBeamCases[0].Offset;
                }

                // Both branches mark positions 0 and LengthI as end sections at indices 0 and 2,
                // the same indices that ReinforcementSection handling treats as ends.
                ReinforcementSectionList sectionList = rBundle.BendingMoment.SectionList;
                sectionList.AddSection(ReinforcementSection.Reason.CharEnding, 0, 0.0);
                sectionList.AddSection(ReinforcementSection.Reason.CharEnding, 2, (double)rBundle.LengthI);

                #endregion
            }

            // Covers version 1 bundles and version 0 bundles just assembled, so the beam cases
            // added above also receive these values.
            if (rBundle._ReinforcementBundleVersion._ReadedVersion <= 1)
            {
                #region Self weight and section area

                // Self weight comes from the selected concrete material and area from the
                // element's shape; both go to the bundle's case and to every beam case.
                double selfWeight = (double)projData.Element.ConcreteMaterial.SelectedClone.SelfWeight;

                rBundle.Case.ConcreteSelfWeight = selfWeight;
                foreach (BeamCase bCase in rBundle.BeamCases.Cases.Items)
                    bCase.ConcreteSelfWeight = selfWeight;

                double sectionArea = projData.Element.ShapeData.Area;

                rBundle.Case.SectionArea = sectionArea;
                foreach (BeamCase bCase in rBundle.BeamCases.Cases.Items)
                    bCase.SectionArea = sectionArea;

                #endregion
            }

            #region Steel self weight

            // Steel materials with read version 0 only: a reinforcement material whose self weight
            // is at or below 77000 is set to 77010, e.g. 76500 becomes 77010 while 78000 stays.
            MaterialList steelMaterials = projData.General.SteelMaterials;

            foreach (BraveRex.Data.Material material in steelMaterials.Items)
            {
                if (material._MaterialVersion._ReadedVersion >= 1)
                    continue;

                if (material.Type == BraveRex.Data.Material.MaterialType.Reinforcement && (double)material.SelfWeight <= 77000.0)
                    material.SelfWeight = (BraveRex.Data.DataCell)77010.0;
            }

            #endregion

            return false;
        }

        /// <summary>
        /// Called for each XML element the serializer cannot map; returning true marks the element
        /// as consumed, false leaves it unhandled.
        /// </summary>
        public override bool UnknownElement(XmlSerializer serializer, XmlElementEventArgs e)
        {
            if (base.UnknownElement(serializer, e))
                return true;

            object obj = e.ObjectBeingDeserialized;

            // Dispatch compares exact runtime types, so a derived type matches none of the
            // branches below.
            Type type = obj.GetType();

            #region Read element with a new name

            if (type == typeof(IssueData))
            {
                #region Reading issue data

                // The text is parsed with the invariant culture; a failed TryParse leaves value at
                // 0, so an unparsable number is stored as 0.
                string text = e.Element.InnerText;
                double value = 0.0;

                IssueData iData = obj as IssueData;

                switch (e.Element.Name)
                {
                    // Issue elements are mapped regardless of the issue's read version; the old
                    // names land in ColumnReinforcement properties.
                    case "MaterialPropertiesAdjusted":
                        iData.ColumnReinforcement.Case.ConsiderSelfWeight = BraveRex.Serialize.XmlElementExtension.Deserialize<bool>(e.Element);
                        return true;

                    case "NumRodsRow":
                        iData.ColumnReinforcement.Area.Rods.NumRods = BraveRex.Serialize.XmlElementExtension.Deserialize<int>(e.Element);
                        return true;

                    case "NumRodsLeft":
                        iData.ColumnReinforcement.Area.Rods.NumRods1 = BraveRex.Serialize.XmlElementExtension.Deserialize<int>(e.Element);
                        return true;

                    case "NumRodsRight":
                        iData.ColumnReinforcement.Area.Rods.NumRods2 = BraveRex.Serialize.XmlElementExtension.Deserialize<int>(e.Element);
                        return true;

                    case "NumRodsMiddle":
                        iData.ColumnReinforcement.Area.Rods.NumRods3 = BraveRex.Serialize.XmlElementExtension.Deserialize<int>(e.Element);
                        return true;

                    case "NumRodsUser":
                        iData.ColumnReinforcement.Area.Rods.NumRods4 = BraveRex.Serialize.XmlElementExtension.Deserialize<int>(e.Element);
                        return true;

                    case "As":
                        double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
                        iData.ColumnReinforcement.Area.As = (BraveRex.Data.DataCell)value;
                        return true;

                    case "As1":
                        double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
                        iData.ColumnReinforcement.Area.As1 = (BraveRex.Data.DataCell)value;
                        return true;

                    case "As2":
                        double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
                        // As2 to As4 write into the existing cells' Value, whereas As and As1
                        // replace the cell with a new one.
                        iData.ColumnReinforcement.Area.As2.Value = value;
                        return true;

                    case "As3":
                        double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
                        iData.ColumnReinforcement.Area.As3.Value = value;
                        return true;

                    case "As4":
                        double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
                        iData.ColumnReinforcement.Area.As4.Value = value;
                        return true;

                    case "Length":
                        double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value);
                        iData.ColumnReinforcement.GeomLength = value;
                        return true;

                    // These old elements are consumed and their values dropped.
                    case "ConcreteIneffectiveHeight":
                    case "RodDiameterTop":
                    case "RodDiameterBot":
                    case "RodDiameter":
                        return true;

                    default:
                        break;
                }

                #endregion
            }
            else if (type == typeof(BarThickness))
            {
                #region Reading bar thickness data

                BarThickness bThickness = obj as BarThickness;

                // A version 0 bar thickness swallows every unknown element; from version 1 on they
                // are left unhandled.
                if (bThickness._BarThicknessVersion._ReadedVersion >= 1)
                    return false;

                return true;

                #endregion
            }
            else if (type == typeof(AllCalcTypeData))
            {
                #region Reading calculation type data

                AllCalcTypeData cData = obj as AllCalcTypeData;

                // Old load data is mapped only for version 0; later versions leave these elements
                // unhandled.
                if (cData._AllCalcTypeDataVersion._ReadedVersion >= 1)
                    return false;

                switch (e.Element.Name)
                {
                    // Only this element clears the list, so a case added earlier from the same
                    // object, e.g. from an SLimitState read before it, is dropped.
                    case "ULimitState":
                        {
                            EC2.Data.V2.LimitState limitState = BraveRex.Serialize.XmlElementExtension.Deserialize<EC2.Data.V2.LimitState>(e.Element);

                            cData.LoadCases.Cases.Items.Clear();

                            // The case type comes from the old limit state; its force and area
                            // become the case's load and area.
                            LoadCase lCase = new LoadCase(limitState.Type, 1u);
                            lCase.Load = limitState.Force;
                            lCase.Area = limitState.Area;

                            cData.LoadCases.Cases.Items.Add(lCase);
                            return true;
                        }
                    // Appends without clearing, so it sits after the case added from ULimitState
                    // when that came first.
                    case "SLimitState":
                        {
                            EC2.Data.V2.LimitState limitState = BraveRex.Serialize.XmlElementExtension.Deserialize<EC2.Data.V2.LimitState>(e.Element);

                            LoadCase lCase = new LoadCase(limitState.Type, 1u);
                            lCase.Load = limitState.Force;
                            lCase.Area = limitState.Area;

                            cData.LoadCases.Cases.Items.Add(lCase);
                            return true;
                        }
                    // Area and Result go to the data's single Case rather than to the load case
                    // list.
                    case "Area":
                        cData.Case.Area = BraveRex.Serialize.XmlElementExtension.Deserialize<AreaData>(e.Element);
                        return true;

                    case "Result":
                        cData.Case.Result = BraveRex.Serialize.XmlElementExtension.Deserialize<ResultData>(e.Element);
                        return true;

                    default:
                        break;
                }

                #endregion
            }
            else if (type == typeof(DeflectionData))
            {
                #region Reacting on DeflectionData

                DeflectionData dData = obj as DeflectionData;

                // Version 0 takes load and area from an old SLimitState; version 1 reads a whole
                // LoadCase from Case; version 2 and later map nothing.
                if (dData._DeflectionDataVersion._ReadedVersion < 1)
                {
                    switch (e.Element.Name)
                    {
                        case "SLimitState":
                            {
                                EC2.Data.V2.LimitState limitState = BraveRex.Serialize.XmlElementExtension.Deserialize<EC2.Data.V2.LimitState>(e.Element);

                                dData.Case.Load = limitState.Force;
                                dData.Case.Area = limitState.Area;
                                return true;
                            }
                        default:
                            break;
                    }
                }
                else if (dData._DeflectionDataVersion._ReadedVersion < 2)
                {
                    switch (e.Element.Name)
                    {
                        case "Case":
                            dData.Case = BraveRex.Serialize.XmlElementExtension.Deserialize<LoadCase>(e.Element);
                            return true;

                        default:
                            break;
                    }
                }

                #endregion
            }
            else if (type == typeof(BendingMomentData))
            {
                #region Reacting on BendingMomentData

                BendingMomentData bmData = obj as BendingMomentData;

                // From version 1 on, old moment elements are left unhandled.
                if (bmData._BendingMomentDataVersion._ReadedVersion >= 1)
                    return false;

                // Every unknown element is read as a cell and the legacy fields are created before
                // the name is checked, even if the name then matches nothing.
                BraveRex.Data.V2.DataCell value = BraveRex.Serialize.XmlElementExtension.Deserialize<BraveRex.Data.V2.DataCell>(e.Element);

                EnsureLegacyBeamCases();

                switch (e.Element.Name)
                {
                    // A single old factor sets both end factors to the same value.
                    case "MomFactor":
                        bmData.MomentFactorA = (BraveRex.Data.DataCell)value.Value;
                        bmData.MomentFactorC = (BraveRex.Data.DataCell)value.Value;
                        return true;

                    // The A elements go to MA of the four legacy cases, the B elements to
                    // legacyMidMoments and the C elements to MC; suffix 1 and 2 of the d names
                    // give indices 0 and 1 (ULS), those of the k names 2 and 3 (SLS).
                    case "MomAd1":
                        legacyBeamCases[0].MA = (BraveRex.Data.DataCell)value.Value;
                        return true;
                    case "MomAd2":
                        legacyBeamCases[1].MA = (BraveRex.Data.DataCell)value.Value;
                        return true;
                    case "MomAk1":
                        legacyBeamCases[2].MA = (BraveRex.Data.DataCell)value.Value;
                        return true;
                    case "MomAk2":
                        legacyBeamCases[3].MA = (BraveRex.Data.DataCell)value.Value;
                        return true;

                    case "MomBd1":
                        legacyMidMoments[0] = value.Value;
                        return true;
                    case "MomBd2":
                        legacyMidMoments[1] = value.Value;
                        return true;
                    case "MomBk1":
                        legacyMidMoments[2] = value.Value;
                        return true;
                    case "MomBk2":
                        legacyMidMoments[3] = value.Value;
                        return true;

                    case "MomCd1":
                        legacyBeamCases[0].MC = (BraveRex.Data.DataCell)value.Value;
                        return true;
                    case "MomCd2":
                        legacyBeamCases[1].MC = (BraveRex.Data.DataCell)value.Value;
                        return true;
                    case "MomCk1":
                        legacyBeamCases[2].MC = (BraveRex.Data.DataCell)value.Value;
                        return true;
                    case "MomCk2":
                        legacyBeamCases[3].MC = (BraveRex.Data.DataCell)value.Value;
                        return true;

                    default:
                        break;
                }
                #endregion
            }
            else if (type == typeof(VerticalForceData))
            {
                #region Reading VerticalForce data

                VerticalForceData vfData = obj as VerticalForceData;

                // Same pattern as the moments: version 0 only, every element read as a cell,
                // values stored for AfterDeserialization to place on the shear curve.
                if (vfData._VerticalForceDataVersion._ReadedVersion >= 1)
                    return false;

                BraveRex.Data.V2.DataCell value = BraveRex.Serialize.XmlElementExtension.Deserialize<BraveRex.Data.V2.DataCell>(e.Element);

                EnsureLegacyBeamCases();

                switch (e.Element.Name)
                {
                    case "VFd1":
                        legacyShearForces[0] = value.Value;
                        return true;
                    case "VFd2":
                        legacyShearForces[1] = value.Value;
                        return true;
                    case "VFk1":
                        legacyShearForces[2] = value.Value;
                        return true;
                    case "VFk2":
                        legacyShearForces[3] = value.Value;
                        return true;

                    default:
                        break;
                }
                #endregion
            }
            else if (type == typeof(ReinforcementBundle))
            {
                #region Reading ReinforcementBundle

                ReinforcementBundle rBundle = obj as ReinforcementBundle;

                // Version 0 bundles keep load coefficients and the offset in the legacy cases
                // until AfterDeserialization builds the bundle.
                if (rBundle._ReinforcementBundleVersion._ReadedVersion < 1)
                {
                    switch (e.Element.Name)
                    {
                        case "LoadsCoefficients":
                            {
                                EnsureLegacyBeamCases();

                                EC2.Data.V2.LoadsCoefficients coefficients = BraveRex.Serialize.XmlElementExtension.Deserialize<EC2.Data.V2.LoadsCoefficients>(e.Element);

                                // Q and P follow the same index order as the moments: d1, d2, k1,
                                // k2 map to cases 0 to 3.
                                legacyBeamCases[0].Q = (BraveRex.Data.DataCell)coefficients.Qd1.Value;
                                legacyBeamCases[1].Q = (BraveRex.Data.DataCell)coefficients.Qd2.Value;
                                legacyBeamCases[2].Q = (BraveRex.Data.DataCell)coefficients.Qk1.Value;
                                legacyBeamCases[3].Q = (BraveRex.Data.DataCell)coefficients.Qk2.Value;

                                legacyBeamCases[0].P = (BraveRex.Data.DataCell)coefficients.Pd1.Value;
                                legacyBeamCases[1].P = (BraveRex.Data.DataCell)coefficients.Pd2.Value;
                                legacyBeamCases[2].P = (BraveRex.Data.DataCell)coefficients.Pk1.Value;
                                legacyBeamCases[3].P = (BraveRex.Data.DataCell)coefficients.Pk2.Value;
                                return true;
                            }
                        case "Offset":
                            {
                                BraveRex.Data.V2.DataCell offset = BraveRex.Serialize.XmlElementExtension.Deserialize<BraveRex.Data.V2.DataCell>(e.Element);

                                EnsureLegacyBeamCases();

                                // All four cases get the same scheme, length and offset;
                                // AfterDeserialization later reads the offset from case 0.
                                foreach (BeamCase bCase in legacyBeamCases.Cases.Items)
                                {
                                    bCase.Scheme = rBundle.ReinforcementScheme;
                                    bCase.Length = rBundle.Length;
                                    bCase.Offset = (BraveRex.Data.DataCell)offset.Value;
                                }
                                return true;
                            }
                        default:
                            break;
                    }
                }

                // For versions 0 and 1 an old BMCurveULS element is read as a curve and stored on
                // the bundle.
                if (rBundle._ReinforcementBundleVersion._ReadedVersion < 2)
                {
                    switch (e.Element.Name)
                    {
                        case "BMCurveULS":
                            {
                                MinMaxCurve m = BraveRex.Serialize.XmlElementExtension.Deserialize<MinMaxCurve>(e.Element);
                                rBundle.BMCurveULS = m;
                            }
                            break;

                        default:
                            break;
                    }
                }

                #endregion
            }
            else if (type == typeof(ReinforcementSection))
            {
                #region Reading ReinforcementSection

                ReinforcementSection rSection = obj as ReinforcementSection;

                // The three version bands each map their own old element names into reasons via
                // AddReason.
                if (rSection._ReinforcementSectionVersion._ReadedVersion < 1)
                {
                    switch (e.Element.Name)
                    {
                        case "ReinforcementValidSpanSection":
                        case "ReinforcementValidSupportSection":
                            {
                                bool isValid = BraveRex.Serialize.XmlElementExtension.Deserialize<bool>(e.Element);

                                // A valid section at index 0 or 2 gets CharEnding and any other
                                // index CharExtremum, e.g. index 1 becomes CharExtremum; an
                                // invalid one gets UserPosition.
                                if (isValid)
                                    rSection.AddReason((rSection.Index == 0 || rSection.Index == 2) ? ReinforcementSection.Reason.CharEnding : ReinforcementSection.Reason.CharExtremum);
                                else
                                    rSection.AddReason(ReinforcementSection.Reason.UserPosition);

                                return true;
                            }
                        default:
                            break;
                    }
                }
                else if (rSection._ReinforcementSectionVersion._ReadedVersion < 2)
                {
                    switch (e.Element.Name)
                    {
                        case "ReinforcementValidSection":
                            {
                                bool isValid = BraveRex.Serialize.XmlElementExtension.Deserialize<bool>(e.Element);

                                // Unlike version 0, an invalid section adds no reason here.
                                if (isValid)
                                    rSection.AddReason((rSection.Index == 0 || rSection.Index == 2) ? ReinforcementSection.Reason.CharEnding : ReinforcementSection.Reason.CharExtremum);

                                return true;
                            }
                        case "Reason":
                            {
                                ReinforcementSection.Reason reason = BraveRex.Serialize.XmlElementExtension.Deserialize<ReinforcementSection.Reason>(e.Element);

                                rSection.AddReason(reason);
                                return true;
                            }
                        default:
                            break;
                    }
                }
                else if (rSection._ReinforcementSectionVersion._ReadedVersion < 3)
                {
                    switch (e.Element.Name)
                    {
                        case "Reasons":
                            {
                                // The collection is read with the root name ReasonCollection, and
                                // each reason is added one by one.
                                EC2.Data.V3.ReasonCollection reasons = BraveRex.Serialize.XmlElementExtension.Deserialize<EC2.Data.V3.ReasonCollection>(e.Element, "ReasonCollection");

                                foreach (ReinforcementSection.Reason reason in reasons.Reasons)
                                    rSection.AddReason(reason);

                                return true;
                            }
                        default:
                            break;
                    }
                }

                #endregion
            }

            #endregion

            // Elements that no branch consumed are reported as unhandled.
            return false;
        }

        /// <summary>
        /// Creates the four legacy cases in a fixed order, ULS 1, ULS 2, SLS 1, SLS 2, which every
        /// index used for the legacy fields relies on, and allocates zeroed four-entry arrays, so
        /// values missing from the file stay 0.
        /// </summary>
        private void EnsureLegacyBeamCases()
        {
            // Returns early while the list holds exactly four cases, so values stored by earlier
            // elements are kept.
            if (legacyBeamCases != null && legacyBeamCases.Cases.Items.Count == 4)
                return;

            legacyBeamCases = legacyBeamCases ?? new BeamCaseList();
            legacyBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.ULS, 1u));
            legacyBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.ULS, 2u));
            legacyBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.SLS, 1u));
            legacyBeamCases.Cases.Items.Add(new BeamCase(LoadCaseType.SLS, 2u));

            legacyMidMoments = new double[4];
            legacyShearForces = new double[4];
        }
    }
}
