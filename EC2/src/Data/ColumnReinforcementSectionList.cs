/*
 * Keeps an ordered set of column reinforcement sections, each with a position along the column, an
 * index and a set of reasons, and merges new requests into existing sections where positions or
 * indices clash. The three-argument AddSection does the real work, and the other methods are batch
 * or validating wrappers around it. While a batch runs, the gate flag is switched off so that
 * ListChanged fires once, after the batch, instead of once per section. Removing sections that
 * have no reason also shifts the remaining indices down.
 */
using System;
using BraveRex.Data;
using EC2.Math;
using BraveRex.Converters;

namespace EC2.Data
{
    public class ColumnReinforcementSectionList : MultiSelectableCollection<ColumnReinforcementSection>
    {
        #region variable_member

        /// <summary>
        /// Gate for ListChanged: when false, the per-call notifications are suppressed. Batch
        /// methods save it, clear it, and restore it before raising one event themselves.
        /// </summary>
        private bool _aborted;

        /// <summary>
        /// Starts at 1 and is overwritten by AddSections before its step-size check, so a rejected
        /// division request still changes it.
        /// </summary>
        public int UserDivisionNumber;

        #endregion // variable_member

        #region event_member

        /// <summary>
        /// Raised after any add or remove call when the gate is set, with no detail on what
        /// changed.
        /// </summary>
        public event EventHandler<EventArgs> ListChanged;

        #endregion // event_member

        #region member

        public ColumnReinforcementSectionList()
            : base()
        {
            _aborted = true;
            UserDivisionNumber = 1;
            AddSection(0, 0);
            AddSection(double.MaxValue, 0);
        }

        /// <summary>
        /// Returns the newly created section, or null when the request was merged into an existing
        /// section or only moved one. Callers count additions by testing for non-null.
        /// </summary>
        public ColumnReinforcementSection AddSection(ColumnReinforcementSection.Reason reason,
                                                     int index,
                                                     double position)
        {
            int freeIndex = -1;
            int samePosition = -1;
            int sameIndex = -1;
            double maxThickness = 0;

            // A single backward pass collects the thickest rod seen and the last match (lowest
            // position in the list) for both position and index. Positions count as equal within
            // 1e-7.
            for (int j = Items.Count - 1; j >= 0; j--)
            {
                var item = Items[j];
                if (item.Area.Rods.RodThickness > maxThickness)
                    maxThickness = item.Area.Rods.RodThickness;
                if (System.Math.Abs(position - (double)item.Position) < 0.0000001)
                    samePosition = j;
                if (item.Index == index)
                    sameIndex = j;
            }

            // first index not used by any section
            for (int h = 0; h < int.MaxValue; h++)
            {
                freeIndex = h;
                for (int i = Items.Count - 1; i >= 0; i--)
                {
                    if (Items[i].Index == h)
                    {
                        freeIndex = -1;
                        break;
                    }
                }
                if (freeIndex >= 0)
                    break;
            }

            var minThickness = Units.MilliToValue(1.0);
            ColumnReinforcementSection section = null;

            // Characteristic reasons keep the index the caller gives. Any other section that
            // already holds that index is moved to the free index, and loses its extremum reason
            // if it is characteristic, so no two sections share it.
            if (ColumnReinforcementSection.IsCharacteristicReason(reason))
            {
                if (samePosition >= 0)
                {
                    var existing = Items[samePosition];
                    existing.AddReason(reason);
                    existing.Index = index;
                    if (sameIndex >= 0 && samePosition != sameIndex)
                    {
                        var other = Items[sameIndex];
                        if (other.IsCharacteristic)
                            other.RemoveReasons(ColumnReinforcementSection.Reason.CharExtremum);
                        other.Index = freeIndex;
                    }
                }
                else if (sameIndex < 0)
                {
                    section = new ColumnReinforcementSection(index, position, reason);
                    Items.Add(section);
                }
                else
                {
                    var other = Items[sameIndex];
                    if (other.HasReason(ColumnReinforcementSection.Reason.CharEnding) &&
                        reason == ColumnReinforcementSection.Reason.CharEnding)
                    {
                        other.Position = (DataCell)position;
                    }
                    else
                    {
                        other.Index = freeIndex;
                        section = new ColumnReinforcementSection(index, position, reason);
                        Items.Add(section);
                    }
                }
            }
            else if (samePosition < 0)
            {
                section = new ColumnReinforcementSection(freeIndex, position, reason);
                Items.Add(section);
            }
            else
            {
                Items[samePosition].AddReason(reason);
            }

            // A new section thinner than 1 mm inherits the thickest existing rod, but only if that
            // rod reaches 1 mm itself.
            if (section != null &&
                section.Area.Rods.RodThickness < minThickness &&
                maxThickness >= minThickness)
            {
                section.Area.Rods.RodThickness = maxThickness;
            }

            if (_aborted && ListChanged != null)
                ListChanged(this, new EventArgs());

            return section;
        }

        /// <summary>
        /// Returns -1 when there are fewer than two divisions or the step is under 1 mm. Otherwise
        /// it returns how many new sections were created.
        /// </summary>
        public int AddSections(int divisions, double length)
        {
            double step;
            bool tmpAborted;
            if (divisions < 2)
                return -1;
            UserDivisionNumber = divisions;
            step = length / divisions;
            if (Units.ValueToMilli(step) < 1)
                return -1;
            tmpAborted = _aborted;
            _aborted = false;
            int added = 0;
            double position = 0;
            // Makes divisions + 1 calls, so 4 divisions over length 2.0 request positions 0, 0.5,
            // 1.0, 1.5 and 2.0 with indices 0 to 4. Positions are accumulated, so the last one may
            // drift slightly from length.
            for (int i = 0; i <= divisions; i++)
            {
                added += AddSection(ColumnReinforcementSection.Reason.UserDivision, i, position) == null ? 0 : 1;
                position += step;
            }
            _aborted = tmpAborted;
            if (_aborted && ListChanged != null)
                ListChanged(this, new EventArgs());
            return added;
        }

        /// <summary>
        /// Accepts only 0 &lt;= distance &lt;= length with length of at least 10 mm. Index 0
        /// matters only if the reason is characteristic.
        /// </summary>
        public bool AddSection(double distance, double length)
        {
            bool ret;
            bool tmpAborted;
            if (distance < 0 || Units.ValueToMilli(length) < 10)
                return false;
            if (distance > length)
                return false;
            tmpAborted = _aborted;
            _aborted = false;
            ret = AddSection(ColumnReinforcementSection.Reason.UserPosition, 0, distance) != null;
            _aborted = tmpAborted;
            if (_aborted && ListChanged != null)
                ListChanged(this, new EventArgs());
            return ret;
        }

        /// <summary>
        /// Counts the sections for which the per-section removal reported a change. Emptied
        /// sections stay until RemoveUnreasonedSections runs.
        /// </summary>
        public int RemoveReasons(ColumnReinforcementSection.Reason filter)
        {
            bool tmpAborted;
            int ret = 0;
            tmpAborted = _aborted;
            _aborted = false;
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                ret += Items[i].RemoveReasons(filter) ? 1 : 0;
            }
            _aborted = tmpAborted;
            if (_aborted && ListChanged != null)
                ListChanged(this, new EventArgs());
            return ret;
        }

        public int RemoveUnreasonedSections()
        {
            var aborted = _aborted;
            _aborted = false;
            var ret = 0;
            // Iterating backwards keeps RemoveAt from skipping the element that slides into the
            // freed slot.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (Items[i].CombinedReason == (int)ColumnReinforcementSection.NoReason)
                {
                    ret++;

                    var index = Items[i].Index;

                    Items.RemoveAt(i);

                    // Closes the gap in numbering: removing index 1 from 0, 1, 2, 3 renumbers 2
                    // and 3 to 1 and 2.
                    foreach (var item in Items)
                    {
                        if (item.Index >= index)
                            item.Index--;
                    }
                }
            }

            _aborted = aborted;

            if (_aborted && ListChanged != null)
                ListChanged(this, new EventArgs());

            // Runs whether or not anything was removed, and after the event.
            RefreshAllViews();

            return ret;
        }

        #endregion // member
    }
}
