/*
 * Keeps a selection over observable lists of data objects. ProfileSelector decides which Section
 * items pass a type filter, and SelectableCollection wraps an ObservableCollection with a current
 * index. Each change to the list, the index or an insertion runs one private helper. That helper
 * clamps the index to the list, raises Selected when the chosen item shifts and, in clone mode,
 * refreshes a deep copy of the selection. Insertion puts items at the front and can cap the list
 * length.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;


using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.Windows.Automation;
using System.Collections.Specialized;

using System.Windows.Markup;
using System.Xml.Schema;


namespace BraveRex.Data
{
    [Serializable]
    public class ProfileSelector : Selector<Section>
    {
		/// <summary>
		/// Allowed Section.Type values; null or an empty array means no type restriction.
		/// </summary>
		int[] types;
		[XmlIgnore]
		public int[] Filter { 
			get { return types; } 
			set { types = value; Refresh(); } 
		}
		

		public override bool CheckFilter(object sender, object item)
		{
			Section section = item as Section;

			// Items that are not a Section are rejected; with no filter every Section passes,
			// otherwise its Type must appear in the array.
			bool ok = section != null;
			if (ok) {
				ok = true;
				if (ok && types != null && types.Length != 0) 
					ok = types.Contains(section.Type);
			}			

			return ok;
		}

		public ProfileSelector()
		{
			types = null;
			Refresh();
		}
				
    }

    [Serializable]
    public class SectionList : MultiSelectableCollection<Section>
    {
		public SectionList() : base() { }
		public SectionList(bool useClone) : base(useClone) { }
	}

    public class SelectableCollection<T> : BaseData where T : BaseData, new()  
    {
		private ObservableCollection<T> items;
		private int index = 0;
		private bool useClone = false;
		private T clone = default(T);
		/// <summary>
		/// Cap on list length after an Insertion; zero or negative leaves the length unbounded.
		/// </summary>
		private int maxInsertions = -1;

		public SelectableCollection(ObservableCollection<T> items) { Set(items, false, -1); }
		public SelectableCollection(ObservableCollection<T> items, bool useClone) { Set(items, useClone, -1); }
		public SelectableCollection(ObservableCollection<T> items, int maxInsertions) { Set(items, false, maxInsertions); }
		public SelectableCollection(ObservableCollection<T> items, bool useClone, int maxInsertions) { Set(items, useClone, maxInsertions); }

		void Set(ObservableCollection<T> items, bool useClone, int maxInsertions)
		{
			this.items = items != null ? items : new ObservableCollection<T>();
			// The handler keeps index valid whenever the list is changed from outside this class.
			this.items.CollectionChanged += new NotifyCollectionChangedEventHandler(this_CollectionChanged);
			this.useClone = useClone;
			// In clone mode the item at the starting index is deep-copied into SelectedClone at
			// once.
			if (this.useClone) 
				index = this_CollectionChanged(this.items, this.items, index, index);
			this.maxInsertions = maxInsertions;
		}

		public ObservableCollection<T> Items { get { return items; } }
		public T this[int index] { 
			get { return GetSelected(items, index); } 
			set { 
				int index2 = SetSelected(items, index, value);
				// Reassigning the current index reruns the helper, so replacing the selected item
				// raises Selected and refreshes the clone.
				if (index2 == this.index) Index = index2;
			}
		}
		public int Index {
			get { return index; } 
			set {
				// Out-of-range values are ignored, so on an empty list the index cannot be set.
				if (value < 0 || value >= items.Count) return;
				int index2 = this.index;
				index = value;
				OnPropertyChanged("Index");
				index = this_CollectionChanged(items, items, index2, index);			
			}
		}
		[XmlIgnore]
		public T Selected {
			get { return GetSelected(items, index); }
			set { 
				for (int i = 0; i < items.Count; i++) {
					// If no element matches, the selection stays unchanged.
					if (items[i] == value) {
						Index = i; 
						return;
					}
				}
			}
		}


		[XmlIgnore]
		public T Insertion
		{
			get { return useClone ? clone : Selected ; }
			set {				
				if (value == null) return; 
				T item = useClone ? DeepCloner.DeepClone(value) : value;
				int i = items.IndexOf(item);
				if (i < 0) {
				   // Insert and Move raise CollectionChanged, so the handler has already clamped
				   // index before the explicit reset to 0 below.
				   items.Insert(0, item);
					// Example: with maxInsertions 3 and three items, inserting a fourth makes
					// Count 4, so the last item is dropped.
					if (maxInsertions > 0 && items.Count > maxInsertions) 
						items.RemoveAt(items.Count - 1);
				}
				else {
					items.Move(i, 0);
				}
				Index = this_CollectionChanged(items, items, index, 0);
				OnPropertyChanged("Insertion");
			}
		}

		public T SelectedClone
		{
			get { return clone; }
			set { clone = DeepCloner.DeepClone(value); OnPropertyChanged("SelectedClone"); }
		}

		private void this_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
		{
			index = this_CollectionChanged(items, items, index, index);
		}
		/// <summary>
		/// Compares the item at oldIndex with the item at the clamped newIndex and returns the
		/// clamped index for the caller to store.
		/// </summary>
		private int this_CollectionChanged(IList oldItems, IList newItems, int oldIndex, int newIndex)
		{	
			T selected = GetSelected(oldItems, oldIndex);
			// Example: with index 5 and a list shrunk to 3 items, newIndex becomes 2; an empty
			// list gives 0, where GetSelected yields default.
			if (newItems != null && newIndex >= newItems.Count)
			{
				newIndex = newItems.Count - 1;
				if (newIndex < 0) newIndex = 0;
				OnPropertyChanged("Selected");
			}
			T value = GetSelected(newItems, newIndex);
			if (selected != value)
				OnPropertyChanged("Selected");
			if (useClone && value != null)
				SelectedClone = value;
			return newIndex;
		}
		
		public static T GetSelected(IList items, int index)
		{
			if (items == null || index < 0) return default(T);
			if (index >= items.Count) return default(T);
			// Elements that are not a T come back as null.
			return items[index] as T;
		}
		public static int SetSelected(IList items, int index, T item) 
		{
			if (items == null || index < 0) return -1;
			if (index >= items.Count) return -1;
			if (item == null) return -1;
			items[index] = item;
			return index;
		}
	}

}
