namespace EC2.Data
{
	using System;

	using BraveRex.Data;
	using BraveRex.Converters;

	/// <summary>
	/// Manages a collection of reinforcement sections.
	/// </summary>
	public partial class ReinforcementSectionList : MultiSelectableCollection<ReinforcementSection>
	{
		/// <summary>
		/// Hook for another part of this class; none implements it, so the call does nothing.
		/// </summary>
		partial void InitializeList(ReinforcementSectionList list);

		#region Public, reinforcement controls

		/// <summary>
		/// Adds a section for a reason at the position. If a section already exists at the
		/// position, the reason is added to it. A new section gets the greatest rod thickness
		/// of the existing sections.
		/// </summary>
		/// <param name="reason">The reason for having the section.</param>
		/// <param name="index">Index wanted for a characteristic section.</param>
		/// <param name="position">Position on the X axis.</param>
		/// <returns>The new section; null if no new section was created.</returns>
		public ReinforcementSection AddSection(ReinforcementSection.Reason reason, int index, double position)
		{
			// find the max rod thickness, the section at the position and the section with the index
			int atPosition = -1;
			int withIndex = -1;
			double maxThickness = 0.0;
			// Scans backwards, so when several sections match, atPosition and withIndex end at the
			// lowest list position.
			for (int n = Items.Count - 1; n >= 0; n--)
			{
				ReinforcementSection s = Items[n];
				double t = s.Area.Rods.RodThickness;
				if (t > maxThickness)
					maxThickness = t;
				// Positions closer than 1e-7 count as the same place, so a section there takes the
				// reason instead of a near duplicate being added.
				if (Math.Abs(position - (double)s.Position) < 0.0000001)
					atPosition = n;
				if (s.Index == index)
					withIndex = n;
			}

			// find the lowest index not used by any section
			int freeIndex = -1;
			// Finds the lowest index no section uses. With Count sections at most Count indices
			// are taken, so the loop stops at Count or sooner. Example: indices 0, 1, 3 give 2.
			for (int h = 0; h < int.MaxValue; h++)
			{
				freeIndex = h;
				for (int j = Items.Count - 1; j >= 0; j--)
				{
					if (Items[j].Index == h)
					{
						freeIndex = -1;
						break;
					}
				}
				if (freeIndex >= 0)
					break;
			}

			double minThickness = Units.MilliToValue(1.0);
			ReinforcementSection sec = null;

			if (ReinforcementSection.IsCharacteristicReason(reason))
			{
				if (atPosition >= 0)
				{
					// section at exact position takes the reason and the index
					ReinforcementSection existing = Items[atPosition];
					existing.AddReason(reason);
					existing.Index = index;
					// Two sections must not share the index. The other section moves to the free
					// index and, if it is characteristic, also drops CharExtremum.
					if (withIndex >= 0 && atPosition != withIndex)
					{
						ReinforcementSection other = Items[withIndex];
						if (other.IsCharacteristic)
						{
							other.RemoveReasons(ReinforcementSection.Reason.CharExtremum);
							other.Index = freeIndex;
						}
						else
						{
							other.Index = freeIndex;
						}
					}
				}
				else if (withIndex >= 0)
				{
					ReinforcementSection other = Items[withIndex];
					if (other.HasReason(ReinforcementSection.Reason.CharEnding) &&
						reason == ReinforcementSection.Reason.CharEnding)
					{
						// an ending is moved to the new position
						other.Position = (DataCell)position;
					}
					else
					{
						// the section with the index gets a free one
						other.Index = freeIndex;
						sec = new ReinforcementSection(index, position, reason);
						Items.Add(sec);
					}
				}
				else
				{
					sec = new ReinforcementSection(index, position, reason);
					Items.Add(sec);
				}
			}
			else
			{
				if (atPosition >= 0)
				{
					// found section at exact position, reasons always may be added
					Items[atPosition].AddReason(reason);
				}
				else
				{
					sec = new ReinforcementSection(freeIndex, position, reason);
					Items.Add(sec);
				}
			}

			// a new section gets the max rod thickness
			if (sec != null &&
				sec.Area.Rods.RodThickness < minThickness &&
				maxThickness >= minThickness)
			{
				sec.Area.Rods.RodThickness = maxThickness;
			}

			// dispatch change notification
			if (raiseListChanged && ListChanged != null)
			{
				ListChanged(this, new EventArgs());
			}

			return sec;
		}

		/// <summary>
		/// Divides region evenly.
		/// </summary>
		/// <param name="divisions">The number of divisions.</param>
		/// <param name="length">The length of region.</param>
		/// <returns>The number of new sections; -1 if the region cannot be divided.</returns>
		public int AddSections(int divisions, double length)
		{
			if (divisions < 2)
				return -1;

			double step = length / divisions;
			// Rejects a step shorter than 1 mm.
			if (Units.ValueToMilli(step) < 1.0)
				return -1;

			// Turns off notifications for the repeated AddSection calls, so listeners get a single
			// ListChanged at the end.
			bool notify = raiseListChanged;
			raiseListChanged = false;

			int n = 0;
			double p = 0.0;

			// The loop is inclusive, so divisions + 1 sections are placed, both ends included.
			// Example: length 6, divisions 3 gives positions 0, 2, 4 and 6 with indices 0 to 3.
			for (int i = 0; i <= divisions; i++)
			{
				// Counts only new sections. A section already at a position just gets the reason,
				// and AddSection returns null for it.
				n += (AddSection(ReinforcementSection.Reason.UserDivision, i, p) != null) ? 1 : 0;
				p += step;
			}

			raiseListChanged = notify;

			if (raiseListChanged && ListChanged != null)
			{
				ListChanged(this, new EventArgs());
			}

			return n;
		}

		/// <summary>
		/// Adds a new section at position.
		/// </summary>
		/// <param name="distance">Distance from the beginning of the column.</param>
		/// <param name="length">Length of the active area = column or beam legnth.</param>
		/// <returns>If the section is added successfully.</returns>
		public bool AddSection(double distance, double length)
		{
			// Rejects a member shorter than 10 mm.
			if (Units.ValueToMilli(length) < 10.0)
			{
				return false;
			}

			if (distance < 0.0)
			{
				return false;
			}

			if (distance > length)
			{
				return false;
			}

			bool notify = raiseListChanged;
			raiseListChanged = false;

			bool added = AddSection(ReinforcementSection.Reason.UserPosition, 0, distance) != null;

			raiseListChanged = notify;

			if (raiseListChanged && ListChanged != null)
			{
				ListChanged(this, new EventArgs());
			}

			return added;
		}

		/// <summary>
		/// Removes reasons of a secton at an index.
		/// </summary>
		/// <param name="index">Index of section.</param>
		/// <param name="filter">Filter of reasons for removal.</param>
		/// <returns>If reasons are removed.</returns>
		public bool RemoveReasonAt(
			int index,
			ReinforcementSection.Reason filter)
		{
			if (filter == ReinforcementSection.NoReason)
			{
				return false;
			}

			if (index < 0 || index >= Items.Count)
			{
				return false;
			}

			bool notify = raiseListChanged;
			raiseListChanged = false;

			bool removed = false;
			ReinforcementSection sec = Items[index];

			// characteristic endings are kept
			if (filter != ReinforcementSection.Reason.CharEnding)
			{
				removed = sec.RemoveReasons(filter);
			}

			raiseListChanged = notify;

			if (raiseListChanged && ListChanged != null)
			{
				ListChanged(this, new EventArgs());
			}

			return removed;
		}

		/// <summary>
		/// Removes reasons from all sections.
		/// </summary>
		/// <param name="filter">Filter of reasons for removal.</param>
		/// <returns>Number of sections with removed reasons.</returns>
		public int RemoveReasons(ReinforcementSection.Reason filter)
		{
			if (filter == ReinforcementSection.NoReason)
			{
				return 0;
			}

			bool notify = raiseListChanged;
			raiseListChanged = false;

			int n = 0;

			// RemoveReasonAt restores the flag to the value it found, which is false here, so the
			// inner calls raise nothing.
			for (int i = Items.Count - 1; i >= 0; i--)
			{
				n += (RemoveReasonAt(i, filter)) ? 1 : 0;
			}

			raiseListChanged = notify;

			if (raiseListChanged && ListChanged != null)
			{
				ListChanged(this, new EventArgs());
			}

			return n;
		}

		/// <summary>
		/// Removes unreasoned sections.
		/// </summary>
		/// <returns>Number of removed sections.</returns>
		public int RemoveUnreasonedSections()
		{
			bool notify = raiseListChanged;

			raiseListChanged = false;

			int n = 0;
			// Walks backwards, so RemoveAt never shifts a section that has not been visited yet.
			int i = Items.Count - 1;

			while (i >= 0)
			{
				ReinforcementSection sec = Items[i];

				if (sec.CombinedReason == (int)ReinforcementSection.NoReason)
				{
					n++;
					int removedIndex = sec.Index;
					Items.RemoveAt(i);

					// close the gap in the indices
					foreach (ReinforcementSection section in Items)
					{
						// Closes the gap left by the removed index. Example: removing index 1 from
						// 0, 1, 2 renumbers 2 to 1, which keeps the indices contiguous.
						if (section.Index >= removedIndex)
						{
							section.Index = section.Index - 1;
						}
					}
				}

				i--;
			}

			raiseListChanged = notify;

			if (raiseListChanged && ListChanged != null)
			{
				ListChanged(this, new EventArgs());
			}

			RefreshAllViews();

			return n;
		}

		#endregion

		#region Notification

		private bool raiseListChanged;

		/// <summary>
		/// Notifies about the change in the collection.
		/// </summary>
		/// <remarks>
		/// When the reinforcement sections are added, removed, or moved then this event
		/// is raised with the list as the sender.
		/// </remarks>
		public event EventHandler<System.EventArgs> ListChanged;

		#endregion

		#region Organization

		/// <summary>
		/// Initializes a new instance of the <see cref="ReinforcementSectionList" />.
		/// </summary>
		public ReinforcementSectionList()
		{
			raiseListChanged = true;
			InitializeList(this);
		}

		#endregion
	}
}
