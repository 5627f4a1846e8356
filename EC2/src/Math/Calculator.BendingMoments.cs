/*
 * Computes bending-moment envelopes along a reinforcement bundle's length (0 to LengthI). It does
 * this either by summing the min/max intervals of BeamCurve objects built from the bundle's beam
 * cases of one load type, or by reading a manually entered ULS or SLS MinMaxCurve. Point queries,
 * stepped sampling and extremum search all share this two-way switch on EnvelopeType. Extremums
 * found from ULS data then rebuild the characteristic sections of the bundle's section list, and
 * user divisions are rescaled when the length has changed. A column variant rebuilds a column
 * section list the same way.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using EC2.Data;
using BraveRex.Data;
using System.Collections.Generic;
using BraveRex.Converters;
using BraveRex;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// Absolute tolerance used in the step check of CalculateBendingMoments and, multiplied by
        /// 10 (1e-4), as the smallest old length that UpdateBendingMomentCharacteristicSections
        /// treats as valid.
        /// </summary>
        public static readonly double zeroAccuracy = 1e-5d;


        /// <summary>
        /// Returns the moment interval at one position. Positions outside 0..LengthI, and spans
        /// below 10 after ValueToMilli, both give the zero interval Interval1d(0).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Interval1d CalculateMinMaxBendingMoment(ReinforcementBundle bundle, double position, LoadCaseType loadType, double ext = 0)
        {
                // The interval is closed, so both the start (0) and the end (LengthI) count as
                // inside for the Contains check below.
                var range = new Interval1d(0, (double)bundle.LengthI, true);
                if (range.Length.ValueToMilli() < 10)
                    return new Interval1d(0);

                if (!range.Contains(position))
                    return new Interval1d(0);

                var diagram = new Interval1d();
                switch (bundle.EnvelopeType)
                {
                    case BeamEnvelopeType.LoadCases:
                        double startLoad = (double)bundle.BendingMoment.MomentFactorA;
                        double endLoad = (double)bundle.BendingMoment.MomentFactorC;
                        // Each matching case adds its interval at this position to the running
                        // sum, so the result is the combined envelope of all cases of the
                        // requested load type.
                        foreach (BeamCase beamCase in bundle.BeamCases.Cases.Items)
                        {
                            if (beamCase.LoadType != loadType)
                                continue;

                            var curve = new BeamCurve(beamCase, startLoad, endLoad);

                            Interval1d data = curve.CalculateExtendedMinMax(position, range, ext);
                            diagram += data;
                        }
                        break;

                    case BeamEnvelopeType.Manual:
                        // Any load type other than ULS reads the SLS curve.
                        MinMaxCurve diagramData = (loadType == LoadCaseType.ULS ? bundle.BMCurveULS : bundle.BMCurveSLS);
                        MinMaxCurve extremums = diagramData.MinMaxPointsInRange(range);
                        MinMaxPoint minMaxPoint = extremums.CalculateValue(position, MinMaxCurve.DiscontinuitySide.Both);

                        // Both sides of a discontinuity are taken, so a jump at this position
                        // widens the returned interval.
                        return extremums.CalculateValueAsInterval(position, MinMaxCurve.DiscontinuitySide.Both);
                }

                return diagram;
        }

        /// <summary>
        /// Fills the caller's extremums curve with ULS extremums over the range. SLS cases are
        /// never used here. If EnvelopeType matches neither case, the curve is left unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CalculateBendingMomentExtremums(ReinforcementBundle bundle, Interval1d range, MinMaxCurve extremums)
        {
                double startFactor;
                double endFactor;
                MinMaxCurve diagram;

                switch (bundle.EnvelopeType)
                {
                    case BeamEnvelopeType.LoadCases:
                        startFactor = (double)bundle.BendingMoment.MomentFactorA;
                        endFactor = (double)bundle.BendingMoment.MomentFactorC;
                        foreach (BeamCase beamCase in bundle.BeamCases.Cases.Items)
                        {
                            if (beamCase.LoadType != LoadCaseType.ULS)
                                continue;

                            var curve = new BeamCurve(beamCase, startFactor, endFactor);
                            curve.CalculateAllExtremums(range, extremums);
                        }
                        break;

                    case BeamEnvelopeType.Manual:
                        diagram = bundle.BMCurveULS;
                        diagram.GetAllExtremums(range, extremums);
                        break;
                }
        }

        /// <summary>
        /// Samples the envelope from 0 in steps of step and appends one point per sample to points,
        /// without clearing it first. Returns false without adding anything for a span below 10, a
        /// step below 1 (both after ValueToMilli), or a step longer than the span plus
        /// zeroAccuracy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CalculateBendingMoments(
            ReinforcementBundle bundle,
            double step,
            ObservableCollection<MinMaxPoint> points,
            LoadCaseType loadType,
            double ext = 0)
        {
            var range = new Interval1d(0, (double)bundle.LengthI, true);
            if (range.Length.ValueToMilli() < 10 || step.ValueToMilli() < 1 || step > range.Length + zeroAccuracy)
                return false;

            var bmData = bundle.BendingMoment;
            Collection<BeamCurve> curves = null;
            MinMaxCurve manualCurve = null;
            double startLoad, endLoad;

            switch (bundle.EnvelopeType)
            {
                case BeamEnvelopeType.LoadCases:
                    // A missing moment factor defaults to 1, so the case moments are then used
                    // unscaled.
                    startLoad = (double)(bmData.MomentFactorA ?? (DataCell)1d);
                    endLoad = (double)(bmData.MomentFactorC ?? (DataCell)1d);
                    // The curves are built once here rather than at each sample. Only one of
                    // curves or manualCurve ends up non-null.
                    curves = new Collection<BeamCurve>();
                    foreach (BeamCase beamCase in bundle.BeamCases.Cases.Items)
                    {
                        if (beamCase.LoadType != loadType)
                            continue;
                        curves.Add(new BeamCurve(beamCase, startLoad, endLoad));
                    }
                    break;

                case BeamEnvelopeType.Manual:
                    var diagramData = (loadType == LoadCaseType.ULS ? bundle.BMCurveULS : bundle.BMCurveSLS);
                    manualCurve = diagramData.MinMaxPointsInRange(range);
                    break;
            }

            double limit;

            limit = range.Upper + 1e-5;
            // The end is sampled only if the step lands on it. For length 1.0 and step 0.3, x
            // takes the values 0, 0.3, 0.6 and 0.9, and 1.2 stops the loop.
            for (double x = 0; x < limit; x += step)
            {
                MinMaxPoint totalData = null;
                // Clamps accumulated rounding: x = 1.000001 on a 1.0 span passes the loop test and
                // is evaluated at 1.0.
                double position = (x > range.Upper ? range.Upper : x);

                if (curves != null)
                {
                    var diagram = new Interval1d(0);
                    foreach (BeamCurve curve in curves)
                    {
                        var data = curve.CalculateExtendedMinMax(position, range, ext);
                        diagram += data;
                    }
                    totalData = new MinMaxPoint(position, diagram.Upper, diagram.Lower);
                }

                if (manualCurve != null)
                {
                    totalData = manualCurve.CalculateValue(position, MinMaxCurve.DiscontinuitySide.Both);
                }

                // If EnvelopeType matches neither case, no point is ever added, yet the method
                // still returns true.
                if (totalData != null)
                    points.Add(totalData);
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the characteristic sections of the bundle's section list and, when a usable
        /// oldLength is given, moves user divisions by the ratio of new to old length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void UpdateBendingMomentCharacteristicSections(
            ReinforcementBundle bundle, double oldLength = Double.NaN)
        {
                // Old lengths below 1e-4 are treated as unknown, so no rescaling happens. NaN
                // fails this comparison and stays NaN.
                if (oldLength < 10 * zeroAccuracy)
                {
                    oldLength = Double.NaN;
                }
                var range = new Interval1d(0, (double)bundle.LengthI, true);

                var divisions = bundle.BendingMoment.SectionList;
                // Only extremum reasons are cleared. Ending and user-division reasons survive, and
                // the ends are re-added just below.
                divisions.RemoveReasons(ReinforcementSection.Reason.CharExtremum);

                // add starting point
                divisions.AddSection(ReinforcementSection.Reason.CharEnding, 0, range.Lower);

                // add ending
                divisions.AddSection(ReinforcementSection.Reason.CharEnding, 2, range.Upper);

                MinMaxCurve extremums = new MinMaxCurve();
                CalculateBendingMomentExtremums(bundle, range, extremums);

                // add extremums
                for (int i = 0; i < extremums.Points.Items.Count; i++)
                {
                    // Index 2 is reserved for the end section, so extremums get indices 1, 3, 4, 5
                    // and so on for i = 0, 1, 2, 3.
                    int extremumsCount = i + (i == 0 ? 1 : 2);

                    divisions.AddSection(
                        ReinforcementSection.Reason.CharExtremum,
                        extremumsCount,
                        extremums[i].X);
                }

                if (!double.IsNaN(oldLength) && (oldLength > 10 * zeroAccuracy))
                {
                    // Example: an old length of 4 and a new length of 6 give a ratio of 1.5, so a
                    // user division at 2 is moved to 3.
                    var ratio = range.Length / oldLength;
                    // The new positions are collected first and added after the loop, so
                    // divisions.Items is not changed while it is being enumerated. Dictionary.Add
                    // throws if two sections map to the same position.
                    Dictionary<double, int> unlimitSections = new Dictionary<double, int>();
                    foreach (ReinforcementSection section in divisions.Items)
                    {
                        if (!section.HasReason(ReinforcementSection.Reason.UserDivision))
                        {
                            continue;
                        }
                        if (!section.HasReason(ReinforcementSection.Reason.CharEnding))
                        {
                            section.RemoveReasons(ReinforcementSection.Reason.UserDivision);
                            unlimitSections.Add((double)section.Position * ratio, section.Index);
                            continue;
                        }

                        // A user division on an end keeps its reason and is re-pinned to the new
                        // end with its fixed index: 0 at the start, 2 otherwise.
                        if (section.ComparePosition(range.Lower) != 0)
                            unlimitSections.Add(range.Upper, 2);
                        else
                            unlimitSections.Add(range.Lower, 0);
                    }

                    foreach (KeyValuePair<double, int> unlimitSection in unlimitSections)
                    {
                        divisions.AddSection(ReinforcementSection.Reason.UserDivision, unlimitSection.Value, unlimitSection.Key);
                    }
                }

                // Runs last, so sections stripped of every reason above, such as a moved user
                // division at its old position, are dropped only after the new ones exist.
                divisions.RemoveUnreasonedSections();
        }

        /// <summary>
        /// Column counterpart, built on GeomLength and the column section list. User, extremum and
        /// ending reasons are all cleared and rebuilt, not rescaled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void UpdateBendingMomentCharacteristicSectionsForColumn(ColumnBundle bundle)
        {
                Interval1d range = new Interval1d(0, bundle.GeomLength, true);

                ColumnReinforcementSectionList divisions = bundle.ColumnBendingMoment.SectionList;

                //Очистка формы, если пользователь переключился со сварных на не сварные хомуты
                divisions.RemoveReasons(ColumnReinforcementSection.Reason.UserDivision);
                divisions.RemoveReasons(ColumnReinforcementSection.Reason.CharExtremum);

                divisions.RemoveReasons(ColumnReinforcementSection.Reason.CharEnding);

                // User positions still inside the new length are kept. Those beyond the top lose
                // that reason and so are removed at the end unless another reason holds them.
                foreach (ColumnReinforcementSection section in divisions.Items)
                {
                    if (!section.HasReason(ColumnReinforcementSection.Reason.UserPosition))
                        continue;

                    if ((double)section.Position <= range.Upper)
                        continue;

                    section.RemoveReasons(ColumnReinforcementSection.Reason.UserPosition);
                }

                divisions.AddSection(
                    ColumnReinforcementSection.Reason.CharEnding,
                    0,
                    range.Lower);
                divisions.AddSection(
                    ColumnReinforcementSection.Reason.CharEnding,
                    2,
                    range.Upper);

                // Extremum sections are added only when characteristic sections are used.
                // Otherwise only the two ends and the user division at the top are set.
                if (bundle.ColumnBendingMoment.UseCharacterSections)
                {
                    MinMaxCurve extremums = new MinMaxCurve();
                    CalculateBendingMomentExtremumsForColumn(bundle, range, extremums);

                    for (int i = 0; i < extremums.Points.Items.Count; i++)
                    {
                        // Same index scheme as the beam version: 1, then 3 onwards, leaving 2 for
                        // the top end.
                        int extremumsCount = i + (i == 0 ? 1 : 2);

                        divisions.AddSection(
                            ColumnReinforcementSection.Reason.CharExtremum,
                            extremumsCount,
                            extremums[i].X);
                    }
                }

                // Placed at the top end regardless of UseCharacterSections, using the list's own
                // UserDivisionNumber.
                divisions.AddSection(divisions.UserDivisionNumber, range.Upper);

                divisions.RemoveUnreasonedSections();
        }
    }

}
