/*
 * Nested helper types for the Calculator: a comparer that treats doubles within zeroAccuracy as
 * equal, a row record of rod counts at a position, collections of those rows, a lockable report
 * stack, and two parameter holders that build ReinforcementZone objects. The report stack gathers
 * entries through Push and hands the whole list to GetColumnReinforcement on Flush. While locked,
 * it refuses both calls unless the flush is forced.
 */
namespace EC2.Math
{
    using System;
    using System.Collections.Generic;
    using Collections = System.Collections;
    using System.Collections.ObjectModel;

    using EC2.Data;

    /// <summary>
    /// The class--class container of calculation methods.
    ///   Provides the main tools for further reading/calculations.
    /// </summary>
    public static partial class Calculator
    {             
        #region sorting

        /// <summary>
        /// Orders doubles with a tolerance band of zeroAccuracy on each side. If zeroAccuracy were
        /// 0.001, comparing 1.0005 with 1.0 would give 0, and comparing 1.002 with 1.0 would give
        /// 1.
        /// </summary>
        private class ToleranceComparer : IComparer<double>
        {  
            public int Compare(double a, double b)
            {
                if (a < b - Calculator.zeroAccuracy)
                    return -1;
                if (a > b + Calculator.zeroAccuracy)
                    return 1;

                // Reached when |a - b| <= zeroAccuracy, so a value lying exactly on the band edge
                // still counts as equal.
                return 0;
            }

        }

        #endregion

        #region ColumnAreaSet

        public partial class ColumnAreaSet : ObservableCollection<AreaNums>
        {
            public ColumnAreaSet()
            {
                // Positive infinity starts this member above every finite value.
                FDHBKPPFGLPGLNCBFOFMFFAFDBMBCJIEHNBI = double.PositiveInfinity;
            }
        }

        /// <summary>
        /// One row of the area set: a position and two rod counts. The elongations are set by none
        /// of the constructors, so they stay 0 until assigned.
        /// </summary>
        public class AreaNums
        {
            public int numRods1, numRods2;
            public double elong1, elong2;
            public double pos;

            public AreaNums() { }

            public AreaNums(double pos)
            {
                this.pos = pos;
            }

            public AreaNums(double pos, int rods1, int rods2)
            {
                this.pos = pos;
                this.numRods1 = rods1;
                this.numRods2 = rods2;
            }


            /// <summary>
            /// Negative counts count as none, so a row with counts (-1, 0) is null just as (0, 0)
            /// is.
            /// </summary>
            public bool isNull { get { return numRods1 <= 0 && numRods2 <= 0; } }

            public override string ToString()
            {
                // Prints the position and both counts but leaves out the elongations.
                return string.Format("{0}   {1}  {2}", pos, numRods1, numRods2);
            }
        }
        #endregion

        #region area set

        public class AreaSet : ObservableCollection<AreaNums>
        {
            /// <summary>
            /// Starts at infinity so that the first accepted area always becomes the minimum.
            /// </summary>
            private double _As_t_min = double.PositiveInfinity;

            public AreaSet() { }

            public double As_t_min { get { return _As_t_min; } }
            /// <summary>
            /// Keeps a running minimum of the areas offered. Adding 5 stores 5, adding 7 is
            /// ignored, adding -2 is ignored, and adding 3 stores 3. Zero is accepted because only
            /// negative values are rejected.
            /// </summary>
            public void Add_As_t_min(double As_t)
            {
                if (As_t >= _As_t_min) /*cannot be more because it is less favourable always*/
                    return;

                if (!(As_t < 0)) /*we accept only positive rods*/
                    _As_t_min = As_t;
            }
        }

        #endregion

        #region report_stack

        private struct StackElement
        {
            public string displayNameReport;
            public string additionalInfoReport;

            /// <summary>
            /// The additional info defaults to null when only a display name is given.
            /// </summary>
            public StackElement(string displayNameReport, string additionalInfoReport = null)
            {
                this.displayNameReport = displayNameReport;
                this.additionalInfoReport = additionalInfoReport;
            }
        }

        private partial class ReportStack
        {
            private List<StackElement> elements;
            /// <summary>
            /// While set, Push drops new entries and Flush runs only when forced.
            /// </summary>
            private bool isLocked;

            public void Lock()
            {
                isLocked = true;
            }

            public void Unlock()
            {
                isLocked = false;
            }

            /// <summary>
            /// Returns false, and the entry is not stored, while the stack is locked.
            /// </summary>
            public bool Push(string displayNameReport, string additionalInfoReport = null)
            {
                if (isLocked)
                    return false;

                elements.Add(new StackElement(displayNameReport, additionalInfoReport));
                return true;
            }

            /// <summary>
            /// Passes the collected elements to GetColumnReinforcement and then unlocks. The list
            /// itself is not emptied here, so the same elements are still present for a later
            /// flush.
            /// </summary>
            public bool Flush(bool force = false)
            {
                if (isLocked && !force)
                    return false;

                GetColumnReinforcement(elements);
                isLocked = false;
                return true;
            }
        }

        #endregion

        #region paralaxRals calculation

        private class ZoneParameters
        {
            public double valueA;
            public double valueB;
            public double valueC;
            public double length;
            public double valueD;
            public double spacing;
            public bool flagA;
            public bool flagB;
            public bool flagC;
            public int number;

            /// <summary>
            /// Prints length under the label "Angle" and spacing under "Height", each rounded to
            /// three decimals.
            /// </summary>
            public override string ToString()
            {
                return string.Format("Angle: {0:0.000}, Height: {1:0.000}", System.Math.Round(length, 3), System.Math.Round(spacing, 3));
            }

            /// <summary>
            /// Only length, spacing and number reach the zone. The value and flag fields are not
            /// copied.
            /// </summary>
            public ReinforcementZone CreateZone(int zoneIndex)
            {
                ReinforcementZone zone = new ReinforcementZone(zoneIndex);
                zone.Length = (BraveRex.Data.DataCell)length;
                zone.Spacing = (BraveRex.Data.DataCell)spacing;
                zone.Number = number;
                return zone;
            }
        }

        /// <summary>
        /// Holds the same fields and builds zones the same way as ZoneParameters.
        /// </summary>
        private class AlternateZoneParameters
        {
            public double valueA;
            public double valueB;
            public double valueC;
            public double length;
            public double valueD;
            public double spacing;
            public bool flagA;
            public bool flagB;
            public bool flagC;
            public int number;

            public override string ToString()
            {
                return string.Format("Angle: {0:0.000}, Height: {1:0.000}", System.Math.Round(length, 3), System.Math.Round(spacing, 3));
            }

            public ReinforcementZone CreateZone(int zoneIndex)
            {
                ReinforcementZone zone = new ReinforcementZone(zoneIndex);
                zone.Length = (BraveRex.Data.DataCell)length;
                zone.Spacing = (BraveRex.Data.DataCell)spacing;
                zone.Number = number;
                return zone;
            }
        }
        #endregion
    }
}
