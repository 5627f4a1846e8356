/*
 * Turns per-area bar counts into main reinforcement rods and cuts rods that run past a stock
 * length of 12. BuildMainRods walks the areas once per bar level, first with the bottom counts
 * (numRods1, elong1 laps) and then with the top counts (numRods2, elong2). It emits one rod for
 * each unbroken run of areas holding at least that many bars. A run whose length plus both laps
 * exceeds 12 goes to SplitLongRod, which lays lapped pieces with laps looked up from the areas.
 * SplitRodsOverLength replaces each rod in a collection longer than 12 with pieces built bar by
 * bar, alternating 12 and 11 lengths.
 */
using System;
using System.Linq;

using EC2.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// Adds to rods every bottom and top main rod for the areas, with each rod's start at an
        /// area's pos and its end at the last area's pos plus offset. Each lap is taken from the
        /// area where that end lies.
        /// </summary>
        private static void BuildMainRods(AreaSet areas, MainRodDataCollection rods, string steelGrade, double diameter, double offset)
        {
            if (RuntimeGuard.Check(824))
                return;

            // Set when the current run was already emitted inside the walk and no later area
            // restarts it, so the end-of-level step must not emit it a second time.
            bool pending = false;
            double start = 0d;
            double end = 0d;
            double startLap = areas[0].elong1;
            double endLap = startLap;

            if (rodCount1Selector == null)
                rodCount1Selector = new Func<AreaNums, int>(GetRodCount1);
            // The outer loop runs once per level up to this maximum, so an area holding 3 bars
            // takes part in the runs of levels 1, 2 and 3.
            int maxRods = areas.Max(rodCount1Selector);
            int count = GetAreaCount(areas);

            // Bottom bars, one run per bar level
            for (int level = 1; level <= maxRods; level++)
            {
                int first = 0;
                int search = 0;
                // Skips to the first area that holds at least this level's bar count; the run and
                // its start lap begin there.
                while (search < count && areas[search].numRods1 < level)
                    search++;
                if (search < count)
                {
                    start = areas[search].pos;
                    startLap = areas[search].elong1;
                    first = search;
                }

                int index = first;
                while (index < count)
                {
                    if (areas[index].numRods1 < level)
                    {
                        // Total length includes both laps: start 0, startLap 0.5, end 11.8 and
                        // endLap 0.5 give 12.8, which is over 12 and is split.
                        if (end + endLap - (start - startLap) > 12d)
                            start = SplitLongRod(rods, steelGrade, diameter, offset, start, end, startLap, endLap, MainRodType.MainBottom, areas);
                        else
                            AddMainRodToCollection(rods, MainRodType.MainBottom, start, end, startLap, endLap, offset, steelGrade, diameter);

                        pending = true;
                        bool found = false;
                        // Looks for the next area that holds enough bars again; if there is none,
                        // the walk stops with the run already emitted.
                        for (int next = index + 1; next < count; next++)
                        {
                            // Any area with at least this many bars restarts the run.
                            if (areas[next].numRods1 >= level)
                            {
                                found = true;
                                index = next;
                                break;
                            }
                        }

                        if (!found)
                            break;

                        // Restarts the run at that area, so a run of one area still has a length
                        // of offset and a lap on both ends.
                        start = areas[index].pos;
                        end = areas[index].pos + offset;
                        startLap = endLap = areas[index].elong1;
                        pending = false;
                        continue;
                    }

                    // While areas keep enough bars, the run grows to the current area and takes
                    // its lap as the end lap.
                    end = areas[index].pos + offset;
                    endLap = areas[index].elong1;
                    index++;
                }

                // Only the closing run of a level gets this type, assembly for levels 1 and 2 and
                // main above that; runs closed at a gap inside the walk use the main type at every
                // level.
                MainRodType bottomType = level > 2 ? MainRodType.MainBottom : MainRodType.AssemblyBottom;
                if (!pending)
                {
                    if (end + endLap - (start - startLap) > 12d)
                        start = SplitLongRod(rods, steelGrade, diameter, offset, start, end, startLap, endLap, bottomType, areas);
                    else
                        rods.Add(bottomType, start, end, startLap, endLap, offset, steelGrade, diameter);
                }
                pending = false;
            }

            if (rodCount2Selector == null)
                rodCount2Selector = new Func<AreaNums, int>(GetRodCount2);
            maxRods = areas.Max(rodCount2Selector);
            pending = false;

            // Top bars, one run per bar level
            for (int level = 1; level <= maxRods; level++)
            {
                // Mirrors the bottom pass, reading numRods2 and elong2 instead.
                int first = 0;
                int search = 0;
                while (search < count && areas[search].numRods2 < level)
                    search++;
                if (search < count)
                {
                    start = areas[search].pos;
                    startLap = areas[search].elong2;
                    first = search;
                }

                int index = first;
                while (index < count)
                {
                    if (areas[index].numRods2 < level)
                    {
                        if (end + endLap - (start - startLap) > 12d)
                            start = SplitLongRod(rods, steelGrade, diameter, offset, start, end, startLap, endLap, MainRodType.MainTop, areas);
                        else
                            AddMainRodToCollection(rods, MainRodType.MainTop, start, end, startLap, endLap, offset, steelGrade, diameter);

                        pending = true;
                        bool found = false;
                        for (int next = index + 1; next < count; next++)
                        {
                            if (areas[next].numRods2 >= level)
                            {
                                found = true;
                                index = next;
                                break;
                            }
                        }

                        if (!found)
                            break;

                        start = areas[index].pos;
                        end = areas[index].pos + offset;
                        startLap = endLap = areas[index].elong2;
                        pending = false;
                        continue;
                    }

                    end = areas[index].pos + offset;
                    endLap = areas[index].elong2;
                    index++;
                }

                MainRodType topType = level > 2 ? MainRodType.MainTop : MainRodType.AssemblyTop;
                if (!pending)
                {
                    if (end + endLap - (start - startLap) > 12d)
                        start = SplitLongRod(rods, steelGrade, diameter, offset, start, end, startLap, endLap, topType, areas);
                    else
                        AddMainRodToCollection(rods, topType, start, end, startLap, endLap, offset, steelGrade, diameter);
                }
                pending = false;
            }
        }

        /// <summary>
        /// Emits the pieces that cover a long run and returns the start of the last piece. Each
        /// full piece spans 12 less its two laps.
        /// </summary>
        private static double SplitLongRod(MainRodDataCollection rods, string steelGrade, double diameter, double offset, double start, double end, double startLap, double endLap, MainRodType type, AreaSet areas)
        {
            if (!RuntimeGuard.Check(828))
                start = 0d;
            else
                start += 12d - startLap;

            // Full pieces are laid while a 12 bar placed from start would still fall short of end.
            // With both laps at 0.5, each piece covers 11 and start moves by 11.5.
            while (start + 12d - startLap - endLap < end)
            {
                // Laps are taken again at each piece's two ends, because the lap length can change
                // from area to area.
                startLap = FindMaxLbdIntXcoord(areas, start);
                endLap = FindMaxLbdIntXcoord(areas, start + 12d - startLap - endLap);
                AddMainRodToCollection(rods, type, start, start + 12d - startLap - endLap, startLap, endLap, offset, steelGrade, diameter);
                start += 12d - startLap;
            }

            // The closing piece ends at end less both laps and takes whatever length is left.
            AddMainRodToCollection(rods, type, start, end - startLap - endLap, startLap, endLap, offset, steelGrade, diameter);
            return start;
        }

        /// <summary>
        /// Replaces each rod longer than 12 with a first piece, any intermediate pieces and a last
        /// piece, emitting each piece once for every bar in the rod.
        /// </summary>
        private static void SplitRodsOverLength(MainRodDataCollection rods, MinMaxCurve curve, double offset, ProjectData project, AreaSet areas)
        {
            if (RuntimeGuard.Check(832))
                return;

            double startLap = 0.3;
            double endLap = 0.3;
            double start = 0d;
            double end = 0d;
            double shift = 0d;
            double barLength = 0d;
            bool flip = false;
            int rodCount = 0;
            int pieces = 0;

            // Count() is evaluated on each pass, so the pieces appended during the loop fall
            // within its range.
            for (int i = 0; i < rods.Items.Count(); i++)
            {
                MainRodData rod = rods.Items[i];
                rodCount = GetRodNumber(rod);
                start = 0d;
                end = 0d;
                flip = true;

                if (!(GetRodLength(rod) > 12d))
                    continue;

                // Removing the rod and stepping i back keeps the next item from being skipped.
                rods.Items.RemoveAt(i);
                i--;
                // Pieces come from the length plus both laps, divided by 12 less 30 diameters.
                // Length 20, laps of 0.5 and a diameter of 0.02 give 21 / 11.4 = 1.84, which
                // rounds up to 2.
                pieces = ToInt32(System.Math.Ceiling((GetRodLength(rod) + GetRodLeftLbd(rod) + GetRodRightLbd(rod)) / (12d - GetRodDiameter(rod) * 30d)));

                // First piece, starting at the bottom
                end = 12d - endLap - GetRodLeftLbd(rod);
                // The first piece ends 12 less its lap and the rod's left lap from the rod start;
                // the lap at that point is looked up from the areas.
                endLap = FindMaxLbdIntXcoord(areas, end);
                startLap = GetRodLeftLbd(rod);
                // Flip alternates from bar to bar, so neighbouring bars of the same rod get
                // different lengths from CalculateReductionInDiameter.
                for (int q = 0; q < rodCount; q++)
                {
                    end = CalculateReductionInDiameter(endLap, startLap, start, end, areas, flip);
                    flip = !flip;
                    AddMainRodToCollection(rods, GetRodType(rod), 0d, end, rod.Left_Lbd, endLap, offset, rod.SteelGrade, GetRodDiameter(rod));
                }

                // Any count other than two pieces takes this path; the pieces - 2 loop then lays
                // the middle pieces.
                if (pieces != 2)
                {
                    flip = true;
                    shift = flip ? 0d : 1d;
                    barLength = flip ? 12d : 11d;

                    // Intermediate pieces
                    for (int v = 0; v < pieces - 2; v++)
                    {
                        start = 0d;
                        if (v != 0)
                        {
                            // Each later middle piece starts two end laps before the previous end,
                            // so consecutive pieces overlap.
                            start = end - 2d * endLap;
                            barLength = flip ? 12d : 11d;
                            shift = flip ? 0d : 1d;
                            startLap = FindMaxLbdIntXcoord(areas, start);
                            endLap = FindMaxLbdIntXcoord(areas, end);
                        }
                        else
                        {
                            flip = true;
                            shift = flip ? 0d : 1d;
                            endLap = FindMaxLbdIntXcoord(areas, barLength - 2d * endLap - GetRodLeftLbd(rod));
                            start = end;
                        }
                        // An 11 bar takes a shift of 1, so its end matches the end a 12 bar would
                        // reach.
                        end = start + barLength - startLap - endLap + shift;

                        double pieceStart = start;
                        for (int w = 0; w < rodCount; w++)
                        {
                            barLength = flip ? 12d : 11d;
                            shift = flip ? 0d : 1d;
                            // Alternate bars start 1 later, which moves their joints away from
                            // those of the neighbouring bars.
                            start = flip ? pieceStart : pieceStart + 1d;
                            end = CalculateReductionInDiameter(endLap, startLap, start, end, areas, flip) + shift;
                            flip = !flip;
                            AddMainRodToCollection(rods, GetRodType(rod), start + startLap, end, startLap, endLap, offset, GetRodSteelGrade(rod), GetRodDiameter(rod));
                        }
                    }

                    // Last piece, up to the rod's end
                    start = end;
                    // The last piece ends at the rod's end less its right lap and keeps the rod's
                    // own right lap.
                    end = GetRodEndXPosition(rod) - GetRodRightLbd(rod);
                    startLap = FindMaxLbdIntXcoord(areas, start);
                    endLap = GetRodRightLbd(rod);
                    double closeStart = start;
                    for (int x = 0; x < rodCount; x++)
                    {
                        barLength = flip ? 12d : 11d;
                        start = flip ? closeStart : closeStart + 1d;
                        flip = !flip;
                        AddMainRodToCollection(rods, GetRodType(rod), start + startLap, end, startLap, GetRodRightLbd(rod), offset, GetRodSteelGrade(rod), GetRodDiameter(rod));
                    }
                }
                else
                {
                    // With two pieces, the second piece of each bar starts where a 12 or 11 bar
                    // begun at the rod start would end.
                    end = GetRodEndXPosition(rod);
                    startLap = FindMaxLbdIntXcoord(areas, start);
                    for (int r = 0; r < rodCount; r++)
                    {
                        double length = flip ? 12d : 11d;
                        start = length - endLap - GetRodLeftLbd(rod);
                        end = CalculateReductionInDiameter(endLap, startLap, start, end, areas, flip);
                        AddMainRodToCollection(rods, GetRodType(rod), start, end, startLap, GetRodRightLbd(rod), offset, GetRodSteelGrade(rod), GetRodDiameter(rod));
                        flip = !flip;
                    }
                }

                // If the last emitted piece ends more than 0.05 short of the rod's end less its
                // right lap, a closing piece fills the gap up to the rod's end.
                if (GetRodEndXPosition(rods.Items[GetRodCollectionCount(rods.Items) - 1]) + 0.05 < GetRodEndXPosition(rod) - GetRodRightLbd(rod))
                {
                    start = end - 1d + endLap;
                    end = GetRodEndXPosition(rod);
                    startLap = GetRodRightLbd(rod);
                    endLap = GetRodRightLbd(rod);
                    AddMainRodToCollection(rods, rod.Type, start + startLap, end, startLap, rod.Right_Lbd, offset, GetRodSteelGrade(rod), GetRodDiameter(rod));
                }
            }
        }
    }
}
