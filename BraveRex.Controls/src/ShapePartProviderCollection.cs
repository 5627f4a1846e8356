namespace BraveRex.Controls
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Media;

	using BraveRex.Controls.Primitives;

	/// <summary>
	/// Represents a collection of <see cref="ShapePartProvider"/> objects that can be individually accessed by index.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required.")]
	public class ShapePartProviderCollection : ICollection<ShapePartProvider>, IList, IList<ShapePartProvider>
	{
		readonly Visual _visualParent;
		readonly CompositeInputShape _logicalParent;
		readonly VisualCollection _visualChildren;
		/// <summary>
		/// Holds the same parts in the same order as _visualChildren. Insert, RemoveAt and the
		/// indexer all use one index for both lists, so they must stay in step.
		/// </summary>
		readonly List<ShapePartProvider> _collection;

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapePartProviderCollection"/> class with the specified visual parent and logical parent.
		/// </summary>
		/// <param name="visualParent">The visual parent of the parts in the collection.</param>
		/// <param name="logicalParent">The logical parent of the parts in the collection.</param>
		public ShapePartProviderCollection(Visual visualParent, CompositeInputShape logicalParent)
		{
			_visualParent = visualParent;
			_logicalParent = logicalParent;
			_collection = new List<ShapePartProvider>();
			ContainerVisual container = visualParent as ContainerVisual;
			// A ContainerVisual parent already owns a child list, so parts go straight into it.
			// Any other Visual gets a new VisualCollection owned by that parent, which makes the
			// parent the visual parent of every part added.
			_visualChildren = (container != null) ? container.Children : new VisualCollection(visualParent);
		}

		/// <summary>
		/// Only a UIElement parent can be asked to re-measure. A plain Visual parent gets no
		/// request.
		/// </summary>
		void InvalidateVisualParent()
		{
			UIElement uiElement = _visualParent as UIElement;
			if (uiElement != null)
				uiElement.InvalidateMeasure();
		}

		#region ICollection<ShapePartProvider> Members

		/// <summary>
		/// Adds an item to the <see cref="ShapePartProviderCollection"/>.
		/// </summary>
		/// <param name="item">The element to add to the collection.</param>
		public void Add(ShapePartProvider item)
		{
			Visual visual = item;
			_logicalParent.AddLogicalChild(visual);
			_visualChildren.Add(visual);
			_collection.Add(item);
			InvalidateVisualParent();
		}

		/// <summary>
		/// Removes all elements from the <see cref="ShapePartProviderCollection"/>.
		/// </summary>
		public void Clear()
		{
			// The visual children are copied out first so each one can still be detached as a
			// logical child after the visual list is emptied. An empty collection returns early
			// and asks for no re-measure.
			int count = _visualChildren.Count;
			if (count <= 0)
				return;
			Visual[] visualChildren = new Visual[count];
			for (int i = 0; i < visualChildren.Length; ++i)
				visualChildren[i] = _visualChildren[i];
			_visualChildren.Clear();
			for (int i = 0; i < visualChildren.Length; ++i)
				_logicalParent.RemoveLogicalChild(visualChildren[i]);
			_collection.Clear();
			InvalidateVisualParent();
		}

		/// <summary>
		/// Determines whether the <see cref="ShapePartProviderCollection"/>  contains a specific item.
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <returns>
		/// True if item is found in the collection; otherwise, false.
		/// </returns>
		public bool Contains(ShapePartProvider item)
		{
			return _collection.Contains(item);
		}

		/// <summary>
		/// Copies the elements of the <see cref="ShapePartProviderCollection"/> to an <see cref="Array"/>, starting at a particular <see cref="Array"/> index.
		/// Because the ShapePartProviderCollection itself is a collection of ShapePartProvider objects, we need to copy the internal list to the array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from <see cref="ShapePartProviderCollection"/>.
		/// The <see cref="Array"/> must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		public void CopyTo(Array array, int index)
		{
			((ICollection)_collection).CopyTo(array, index);
		}

		/// <summary>
		/// Copies the elements of the <see cref="ShapePartProviderCollection"/> to an <see cref="Array"/>, starting at a particular <see cref="Array"/> index.
		/// Because the ShapePartProviderCollection itself is a collection of ShapePartProvider objects, we need to copy the internal list to the array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from <see cref="ShapePartProviderCollection"/>.
		/// The <see cref="Array"/> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public void CopyTo(ShapePartProvider[] array, int arrayIndex)
		{
			_collection.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of elements contained in the <see cref="ShapePartProviderCollection"/>.
		/// </summary>
		public virtual int Count
		{
			get { return _collection.Count; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="ShapePartProviderCollection"/> is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the index of a particular item, if it is in the list.
		/// Because the ShapePartProviderCollection itself is a collection of ShapePartProvider objects, we need to check the internal list.
		/// </summary>
		/// <param name="item">The item to seek within the list.</param>
		/// <returns>
		/// The index value of the item if it is found in the list; otherwise, -1.
		/// </returns>
		public int IndexOf(ShapePartProvider item)
		{
			return _collection.IndexOf(item);
		}

		/// <summary>
		/// Inserts an item to the <see cref="ShapePartProviderCollection"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The object to insert into the collection.</param>
		public void Insert(int index, ShapePartProvider item)
		{
			Visual visual = item;
			_logicalParent.AddLogicalChild(visual);
			_visualChildren.Insert(index, visual);
			_collection.Insert(index, item);
			InvalidateVisualParent();
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="ShapePartProviderCollection"/>. 
		/// </summary>
		/// <param name="item">The object to remove from the collection.</param>
		/// <returns>
		/// True if item was successfully removed from the collection; otherwise, false.
		/// This method also returns false if item is not found in the original collection.
		/// </returns>
		public bool Remove(ShapePartProvider item)
		{
			Visual visual = item;
			bool removed = false;
			// Re-measure below is requested whether or not the item was found. Only the result of
			// the list removal is returned.
			_visualChildren.Remove(visual);
			_logicalParent.RemoveLogicalChild(visual);
			removed = _collection.Remove(item);
			InvalidateVisualParent();
			return removed;
		}

		/// <summary>
		/// Removes the element at the specified index of the <see cref="ShapePartProviderCollection"/>. 
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public void RemoveAt(int index)
		{
			// An invalid index throws here, before any logical child or list entry has changed.
			// The part is then read from _collection at the same index because both lists are kept
			// in step.
			_visualChildren.RemoveAt(index);
			ShapePartProvider item = _collection[index];
			Visual visual = item;
			_logicalParent.RemoveLogicalChild(visual);
			_collection.RemoveAt(index);
			InvalidateVisualParent();
		}

		#endregion

		#region ICollection Members

		/// <summary>
		/// Gets a value indicating whether access to the <see cref="ShapePartProviderCollection"/> is synchronized (thread safe).
		/// Because the ShapePartProviderCollection itself is a collection of ShapePartProvider objects, we need to check the internal list.
		/// </summary>
		public virtual bool IsSynchronized
		{
			// Reports true only when both the visual list and the part list report it.
			get { return _visualChildren.IsSynchronized && ((ICollection)_collection).IsSynchronized; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="ShapePartProviderCollection"/>.
		/// </summary>
		public virtual object SyncRoot
		{
			// Callers that lock on SyncRoot are locking the collection object itself.
			get { return this; }
		}

		#endregion

		#region IList Members

		/// <summary>
		/// Provides access to the elements of the <see cref="ShapePartProviderCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get or set.</param>
		/// <returns>The element at the specified index.</returns>
		public ShapePartProvider this[int index]
		{
			get { return _collection[index]; }
			set
			{
				ShapePartProvider removed = _collection[index];
				// Setting the part already in this slot changes nothing and asks for no
				// re-measure.
				if (!removed.Equals(value))
				{
					// The visual slot is emptied and then overwritten before the old part is
					// detached logically. The new part then takes both the visual slot and the logical link.
					_visualChildren[index] = null;
					_visualChildren[index] = value;
					_logicalParent.RemoveLogicalChild(removed);
					_logicalParent.AddLogicalChild(value);
					_collection[index] = value;
					InvalidateVisualParent();
				}
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="IEnumerator{ShapePartProvider}"/> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<ShapePartProvider> GetEnumerator()
		{
			return _collection.GetEnumerator();
		}

		[global::System.Diagnostics.Contracts.ContractAbbreviator]
		static void EnsureValueType(object value)
		{
		}

		ShapePartProvider TryGetItem(object value)
		{
			EnsureValueType(value);
			// Any value that is not a ShapePartProvider becomes null here and is passed on to the
			// typed member as null.
			return value as ShapePartProvider;
		}

		int IList.Add(object value)
		{
			Add(TryGetItem(value));
			// Add always appends, so the new item is last. For example, with three parts already
			// present, it lands at index 3 and 3 is returned.
			return Count - 1;
		}

		void IList.Clear()
		{
			Clear();
		}

		bool IList.Contains(object value)
		{
			return Contains(TryGetItem(value));
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(TryGetItem(value));
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, TryGetItem(value));
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool IList.IsReadOnly
		{
			get { return IsReadOnly; }
		}

		void IList.Remove(object value)
		{
			Remove(TryGetItem(value));
		}

		void IList.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = TryGetItem(value); }
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion
	}
}
