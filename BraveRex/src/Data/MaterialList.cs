using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace BraveRex.Data
{
	/// <summary>
	/// Keeps every attached Selector pointed at the same logical item while Items changes. Both
	/// event subscriptions are made in SetMembers, so a derived class has to call it from its
	/// constructors.
	/// </summary>
	[Serializable]
	public class MultiSelectableCollection<T> : BaseData
	where T : BaseData, new()
	{
		#region Initialization
		public MultiSelectableCollection() : this(false, -1) { }
		public MultiSelectableCollection(bool useClone) : this(useClone, -1) { }
		public MultiSelectableCollection(int maxInsertions) : this(false, maxInsertions) { }
		public MultiSelectableCollection(bool useClone, int maxInsertions)
		{
			this.items = new ObservableCollection<T>();
			this.selectors = new SelectorList<T>();
			SetMembers(useClone, maxInsertions);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void SetMembers(
			bool useClone
			, int maxInsertions)
		{
			// subscribe to collection change events
			this.Items.CollectionChanged += this.Items_CollectionChanged;
			this.Selectors.CollectionChanged += this.Selectors_CollectionChanged;

			this.useClone = useClone;
			this.maxInsertions = maxInsertions;
		}

		#endregion //Initialization
		#region Properties

		private ObservableCollection<T> items;
		public ObservableCollection<T> Items
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.items;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.items = value;
			}
		}

		private SelectorList<T> selectors;
		[XmlIgnore]
		public SelectorList<T> Selectors
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.selectors;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// if value is null or equal to backing field ...
				if (value == null || value == this.selectors) return;

				// ... unsubscribe from collection change events
				this.selectors.CollectionChanged -= this.Selectors_CollectionChanged;

				// then detach selector controls (if any) from the old data context
				Selector<T> temp;
				foreach (Selector<T> selector in this.selectors)
				{
					temp = selector;
					this.OnSelectorDetached(temp);
				}

				// assign backing field to property
				this.selectors = value;

				// cycle bindings of selector controls (if any) to associate them with the new data context
				foreach (Selector<T> selector in this.selectors)
				{
					temp = selector;
					this.OnSelectorAttached(temp);
				}

				// subscribe to collection change events
				this.selectors.CollectionChanged += this.Selectors_CollectionChanged;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnSelectorDetached(Selector<T> selector)
		{
			if (selector == null) return;

			selector.ItemsRetriever -= this.Selector_ItemsRetriever;
			// Clearing the view source stops the control from showing a list it no longer belongs
			// to.
			selector.View.Source = null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnSelectorAttached(Selector<T> selector)
		{
			if (selector == null) return;

			// allow selector to request collection
			selector.ItemsRetriever += this.Selector_ItemsRetriever;

			// assign collection to selector
			selector.View.Source = this.items;

			// select equivalent in our list (if not already done)
            if (this.useClone && selector.SelectedClone == null)
            {
                // Assigning Index to itself makes the selector resolve its clone against the newly
                // attached list.
                selector.Index = selector.Index;
            }
		}
		#endregion //Properties
		#region Methods

		#region Sorting and insertion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Sort()
		{
			this.Sort(Comparer<T>.Default);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Sort(IComparer<T> comparer)
		{
			int[] indexRemap, origin;
			indexRemap = new int[this.items.Count];
			origin = new int[this.items.Count];
			for (int i = indexRemap.Length - 1; i >= 0; i--)
			{
				indexRemap[i] = i;
				origin[i] = i;
			}

			#region insertion sort algorithm
			// overall, the insertion sort is a relatively easy sort to implement and requires no additional memory
			// the input list of n elements is logically split into two parts, a sorted and an unsorted part
			// each step of the algorithm removes successive element and inserts it in the correct position in the sorted list
			// in our list on the left lies the sorted set, and on the right the unsorted set
			// the algorithm continues until no elements remain unsorted

			// storage variables
			T item;
			int index, k;

			// check all element ...
			for (int i = 1; i < this.items.Count; i++)
			{
				item = this.items[i];
				index = i;
				// Only a positive compare result shifts an element. Equal elements keep their
				// order.
				for (k = index; k > 0 && comparer.Compare(this.items[k - 1], item) > 0; k--)
				{
					this.items[k] = this.items[k - 1];
					origin[k] = origin[k - 1];

					// Each element shifted one slot right records its new position under its old
					// index, so selections can follow it.
					indexRemap[origin[k]] = k;
				}
                if (!Object.ReferenceEquals(this.items[k], item))
				{
					this.items[k] = item;
				}

				// store new spot
				origin[k] = i;
				indexRemap[i] = k;
			}
			#endregion //insertion sort algorithm

			// remap selectors selections
			foreach (Selector<T> selector in this.selectors)
			{
				// Runs after all moves, so each selector's old index is read through the finished
				// remap.
				selector.Index = indexRemap[selector.Index];
			}
		}

		/// <summary>Inserts a new item in the collection, respecting the order where applicable.</summary>
		/// <param name="newItem">The item to be inserted.</param>
		/// <param name="index">The index at which the new item has been placed.  If the item was existing it's current index is returned.</param>
		/// <returns>True if the collection's contents changed; otherwise false.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Insert(T newItem, out int index)
		{
			return this.Insert(newItem, Comparer<T>.Default, out index);
		}
		/// <summary>Inserts a new item in the collection, respecting the order where applicable.</summary>
		/// <param name="newItem">The item to be inserted.</param>
		/// <param name="comparer">The manager that will be used to define order.</param>
		/// <param name="index">The index at which the new item has been placed.  If the item was existing it's current index is returned.</param>
		/// <returns>True if the collection's contents changed; otherwise false.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Insert(T newItem, IComparer<T> comparer, out int index)
		{
			int insertionAt = -1;
			for (index = 0; index < this.Items.Count; index++)
			{
				// The scan always covers the whole list. A match anywhere returns false, and index
				// then holds the match's position.
				switch (Math.Sign(comparer.Compare(this.Items[index], newItem)))
				{
					case 0:
						return false;
					case 1:
						// Remembers the first element that compares as greater. The new item goes
						// in front of it. For example, inserting 4 into 1, 3, 5 puts it at 2.
						if (insertionAt < 0) insertionAt = index;
						break;
				}
			}

			// If nothing is greater, index equals Count after the loop, and the item is appended.
			if (insertionAt >= 0) index = insertionAt;
			// Raises Add on Items, so attached selectors shift their positions.
			this.Items.Insert(index, newItem);
            return true;
		}
		#endregion //Sorting and insertion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Contains(T item)
		{
			return this.Contains(item, Comparer<T>.Default);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Contains(T item, IComparer<T> comparer)
		{
			return this.IndexOf(item, comparer) >= 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int IndexOf(T item)
		{
			return this.IndexOf(item, Comparer<T>.Default);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int IndexOf(T item, IComparer<T> comparer)
		{
			// Scans from the end, so when there are duplicates the last match is returned.
			for (int i = this.Items.Count - 1; i >= 0; i--)
			{
				if (comparer.Compare(this.Items[i], item) == 0) return i;
			}
			return -1;
		}

		private bool useClone;
		public bool UseClone
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.useClone;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.useClone = value;
			}
		}

		private int maxInsertions;
		public int MaxInsertions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.maxInsertions;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.maxInsertions = value;

				// if value is negative or not below the item count there is nothing to trim
				if (value < 0 || value >= this.items.Count) return;

				// ... otherwise remove the surplus items
				for (int k = this.items.Count - 1; k >= value; k--)
				{
					this.items.RemoveAt(k);
				}
			}
		}
		#endregion //Methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Selector_ItemsRetriever(object sender, MultiSelectEventArgs<T> e)
		{
            // Hands the whole collection, not just Items, to the requesting selector.
            e.Items = this;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			foreach (Selector<T> selector in this.selectors)
			{
				this.Items_CollectionChanged(selector, e);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Items_CollectionChanged(Selector<T> selector, NotifyCollectionChangedEventArgs e)
		{
			int index = selector.Index;
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Replace:
					selector.Index = index;
					break;
				case NotifyCollectionChangedAction.Add:
					// An insertion at or before the selected position pushes the selection along.
					// For example, index 4 plus 2 items added at 3 gives 6.
					if (!(index < e.NewStartingIndex)) index += e.NewItems.Count;
					break;
				case NotifyCollectionChangedAction.Remove:
					// Removal after the selection leaves its position unchanged, so only a redraw
					// is needed.
					if (index < e.OldStartingIndex)
					{
						selector.Refresh();
						return;
					}
					else if (index < e.OldStartingIndex + e.OldItems.Count)
					{
						// When the selected item itself is removed, the selection falls back to
						// the item just before the removed range, or to 0 at the start. For
						// example, removing 2 items at 3 while index 4 is selected gives 2.
						index = e.OldStartingIndex == 0 ? 0 : e.OldStartingIndex - 1;
					}
					else
					{
						// Removal before the selection shifts it down by the removed count. For
						// example, index 5 with 2 items removed at 1 gives 3.
						index -= e.OldItems.Count;
					}
					break;
				case NotifyCollectionChangedAction.Move:
					// A selected item inside the moved block travels with the block. For example,
					// moving 1 item from 2 to 5 turns index 2 into 5.
					if (index >= e.OldStartingIndex && index < e.OldStartingIndex + e.OldItems.Count)
					{
						index -= e.OldStartingIndex;
						index += e.NewStartingIndex;
					}
					else if (e.NewStartingIndex > e.OldStartingIndex
						? (index >= e.OldStartingIndex + e.OldItems.Count && index < e.NewStartingIndex + e.NewItems.Count)
						: (index >= e.NewStartingIndex && index < e.OldStartingIndex))
					{
						// A selection between the old and new positions is displaced by the moved
						// block toward its old side.
						if (e.NewStartingIndex > e.OldStartingIndex)
						{
							index -= e.NewItems.Count;
						}
						else
						{
							index += e.NewItems.Count;
						}
					}
					break;
				case NotifyCollectionChangedAction.Reset:
					T item = default(T);
					if (e.OldItems != null && e.OldItems.Count > 0)
					{
						item = e.OldItems[index] as T;
					}
					if (item != null)
					{
                        index = e.NewItems.IndexOf(item);
					}
					// A Reset with no usable old item, or with an empty or null new list, leaves
					// the selection at 0. A position past the end is clamped to the last item.
					if (index < 0 || e.NewItems == null || e.NewItems.Count == 0)
					{
						index = 0;
					}
					else if (index >= e.NewItems.Count)
					{
						index = e.NewItems.Count - 1;
					}
					break;
			}
			selector.Index = index;
			selector.Refresh();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Selectors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Remove:
				case NotifyCollectionChangedAction.Replace:
				case NotifyCollectionChangedAction.Reset:
					break;
				// Move only reorders controls and changes no attachment, so it is ignored here.
				default:
					return;
			}

			if (e.OldItems != null)
			{
				// Old selectors are detached before new ones are attached. On Replace this means
				// the same control can be attached again without a duplicate handler.
				for (int i = e.OldItems.Count - 1; i >= 0; i--)
				{
					this.OnSelectorDetached(e.OldItems[i] as Selector<T>);
				}
			}

			if (e.NewItems != null)
			{
				for (int i = e.NewItems.Count - 1; i >= 0; i--)
				{
					this.OnSelectorAttached(e.NewItems[i] as Selector<T>);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshAllViews()
		{
			// refresh controls
			foreach (Selector<T> selector in this.selectors)
			{
				selector.Refresh();
			}
		}

		[Serializable()]
		public class SelectorList<S> : ObservableCollection<Selector<S>>
		where S : BaseData, new()
		{
			// Removing one by one raises Remove for each selector, so each one is detached.
			protected override void ClearItems()
			{
				for (int i = this.Count - 1; i >= 0; i--)
				{
					this.RemoveAt(i);
				}
			}
		}
	}

	[Serializable()]
	public partial class MaterialList : MultiSelectableCollection<Material>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MaterialList() : base()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MaterialList(bool useClone) : base(useClone)
		{
		}
	}
}
