using System;
using System.Collections.Generic;
using System.Linq;

namespace BraveRex.Data.Personalization {
	/// <summary>
	/// Describes an item placement change event
	/// </summary>
	public class ItemChangedEventArgs : EventArgs {

		#region private members

		private Location mOldPlacement;
		private Location mNewPlacement;
		private Alignment mOldAlign;
		private Alignment mNewAlign;
		private int mOldPosition;
		private int mNewPosition;
		/// <summary>
		/// Item exposes this field read-only and has no setter.
		/// </summary>
		private object mObject;
		private string mName;

		#endregion

		#region public properties

		/// <summary>
		/// The personalization name
		/// </summary>
		public string Name {
			get {
				return mName;
			}
			// Name is the only member that can change after construction.
			set {
				mName = value;
			}
		}
		/// <summary>
		/// The controlled element
		/// </summary>
		public object Item {
			get {
				return mObject;
			}
		}
		/// <summary>
		/// The item's placement prior to the personalization
		/// </summary>
		public Location OldPlacement {
			get {
				return mOldPlacement;
			}
		}
		/// <summary>
		/// The item's new placement
		/// </summary>
		public Location NewPlacement {
			get {
				return mNewPlacement;
			}
		}
		/// <summary>
		/// The item's old alignment
		/// </summary>
		public Alignment OldAlign {
			get {
				return mOldAlign;
			}
		}
		/// <summary>
		/// The item's new alignment
		/// </summary>
		public Alignment NewAlign {
			get {
				return mNewAlign;
			}
		}
		/// <summary>
		/// The item's old position
		/// </summary>
		public int OldPosition {
			get {
				return mOldPosition;
			}
		}
		/// <summary>
		/// The item's new position
		/// </summary>
		public int NewPosition {
			get {
				return mNewPosition;
			}
		}
		/// <summary>
		/// Whether or not the item is changing its location (position or placement) and should be
		/// cleared from the UI so it can be moved
		/// </summary>
		public bool IsPositionChanged {
			get {
				// True only when no element is attached and at least one of placement, alignment
				// or position differs. Because each constructor copies the two values it is not
				// given into both old and new, those values always compare equal, so only the pair
				// passed as old and new can make this true.
				return mObject == null && (mNewPlacement != mOldPlacement || mNewAlign != mOldAlign || mNewPosition != mOldPosition);
			}
		}

		#endregion

		#region constructor

		/// <summary>
		/// Initializes the ItemChangedEventArgs class with placement data
		/// </summary>
		/// <param name="oldPlacement">The original placement</param>
		/// <param name="newPlacement">The new placement</param>
		/// <param name="align">The alignment, if applicable</param>
		public ItemChangedEventArgs(Location oldPlacement, Location newPlacement, Alignment align, int position) {
			mOldPlacement = oldPlacement;
			mNewPlacement = newPlacement;
			// Both alignments take the same value, so a placement-only change never reports an
			// alignment difference.
			mNewAlign = mOldAlign = align;
			// With position 3, OldPosition and NewPosition are both 3, so position alone never
			// triggers IsPositionChanged here.
			mOldPosition = mNewPosition = position;
		}

		/// <summary>
		/// Initializes the ItemChangedEventArgs class with alignment data
		/// </summary>
		/// <param name="oldAlign">The original alignment</param>
		/// <param name="newAlign">The new alignment</param>
		/// <param name="placement">The placement, if applicable</param>
		public ItemChangedEventArgs(Alignment oldAlign, Alignment newAlign, Location placement, int position) {
			mOldAlign = oldAlign;
			mNewAlign = newAlign;
			// Placement is copied into both sides, so only the alignment pair can differ in this
			// constructor.
			mOldPlacement = mNewPlacement = placement;
			mOldPosition = mNewPosition = position;
		}

		/// <summary>
		/// Initializes the ItemChangedEventArgs class with placement and position data
		/// </summary>
		/// <param name="oldPosition">The original position</param>
		/// <param name="newPosition">The new position</param>
		/// <param name="placement">The placement, if applicable</param>
		/// <param name="align">The alignment, if applicable</param>
		public ItemChangedEventArgs(int oldPosition, int newPosition, Location placement, Alignment align) {
			// This constructor is the only one that records a position move. For example, 2 then 5
			// gives a changed position while placement and alignment stay equal.
			mOldPosition = oldPosition;
			mNewPosition = newPosition;
			mNewPlacement = mOldPlacement = placement;
			mNewAlign = mOldAlign = align;
		}

		/// <summary>
		/// Initializes the ItemChangedEventArgs class with a changed element; placement, alignment
		/// and position stay as they are.
		/// </summary>
		public ItemChangedEventArgs(object item, Location placement, Alignment align, int position) {
			mObject = item;
			mOldPlacement = mNewPlacement = placement;
			mOldAlign = mNewAlign = align;
			mOldPosition = mNewPosition = position;
		}

		#endregion
	}
	/// <summary>
	/// Describes a list of personalization
	/// </summary>
	public class PersonalizationList : SortedList<int, KeyValuePair<string, PersonalizationItem>> {
	}
}
