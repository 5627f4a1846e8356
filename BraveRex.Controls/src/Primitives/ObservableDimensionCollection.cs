using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using BraveRex.Common;

namespace BraveRex.Controls.Primitives
{
    /// <summary>
    /// Implements a collection of <see cref="DimensionBase"/> objects that fires
    /// the <see cref="CollectionChanged"/> event whenever the collection changes.
    /// </summary>
    public class ObservableDimensionCollection : ICollection<DimensionBase>,
                                                 ISet<DimensionBase>,
                                                 INotifyCollectionChanged
    {
        /// <summary>
        /// A reference to a method that will be called after the collection changes.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// A reference to a set of objects.
        /// </summary>
        /// <remarks>
        /// Functionally, this is hack to access the set functions of <see cref="HashSet{T}"/>
        /// because they are not visible in the <see cref="ICollection{T}"/> interface.
        /// </remarks>
        private readonly HashSet<DimensionBase> _items;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableDimensionCollection"/>
        /// class.
        /// </summary>
        public ObservableDimensionCollection()
        {
            // Items are kept unique under DimensionBaseComparer rather than reference equality, so
            // adding an item the comparer matches returns false and raises no event.
            _items = new HashSet<DimensionBase>(new DimensionBaseComparer());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableDimensionCollection"/>
        /// class that contains the elements in a collection.
        /// </summary>
        /// <param name="collection">
        /// The collection whose elements are copied to the new set.
        /// </param>
        public ObservableDimensionCollection(IEnumerable<DimensionBase> collection)
        {
            // Items the comparer matches collapse to one. No event is raised here because no
            // handler can be attached yet.
            _items = new HashSet<DimensionBase>(collection, new DimensionBaseComparer());
        }

        /// <summary>
        /// Notifies listeners that a collection has changed.
        /// </summary>
        /// <param name="e">
        /// Event arguments related to the collection change.
        /// </param>
        protected virtual void OnCollectionChanged(
            NotifyCollectionChangedEventArgs e)
        {
            // The event field is null when nothing is subscribed, and invoking it then would
            // throw.
            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }

        public bool Add(DimensionBase item)
        {
            // Rejecting null here means this method never passes a null into the set.
            if (item == null)
                throw new ArgumentNullException();

            var result = _items.Add(item);

            // The event fires only when the set actually grew, so re-adding a present item is
            // silent.
            if (result)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                    NotifyCollectionChangedAction.Add,
                    item)
                );

            return result;
        }

        /// <summary>
        /// One Add event covers the items the batch added and fires if at least one item was new.
        /// </summary>
        public bool AddRange(params DimensionBase[] items)
        {
            var added = new List<DimensionBase>();

            for (var i = 0; i < items.Length; i++)
            {
                // Items already present (or repeated in the batch) are not added and not reported.
                if (_items.Add(items[i]))
                    added.Add(items[i]);
            }

            var result = added.Count > 0;

            if (result)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                    NotifyCollectionChangedAction.Add,
                    added)
                );

            return result;
        }

        public void ExceptWith(IEnumerable<DimensionBase> other)
        {
            // Comparing counts is how the method tells whether anything was removed. Reset is used
            // because the removed items are not tracked one by one.
            var originalCount = Count;

            _items.ExceptWith(other);

            if (originalCount != Count)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                    NotifyCollectionChangedAction.Reset)
                );
        }

        public void IntersectWith(IEnumerable<DimensionBase> other)
        {
            var originalCount = Count;

            // As with ExceptWith, the count change shows whether anything was removed, and the
            // event is Reset.
            _items.IntersectWith(other);

            if (originalCount != Count)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                    NotifyCollectionChangedAction.Reset)
                );
        }

        public bool IsProperSubsetOf(IEnumerable<DimensionBase> other)
        {
            return _items.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<DimensionBase> other)
        {
            return _items.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<DimensionBase> other)
        {
            return _items.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<DimensionBase> other)
        {
            return _items.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<DimensionBase> other)
        {
            return _items.Overlaps(other);
        }

        public bool SetEquals(IEnumerable<DimensionBase> other)
        {
            return _items.SetEquals(other);
        }

        public void SymmetricExceptWith(IEnumerable<DimensionBase> other)
        {
            var old = new HashSet<DimensionBase>(_items, _items.Comparer);
            _items.SymmetricExceptWith(other);
            if (!_items.SetEquals(old))
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void UnionWith(IEnumerable<DimensionBase> other)
        {
            // Nulls are rejected before the union, so none can be added here.
            if (other.Any(o => o == null))
                throw new ArgumentNullException();

            // Reset fires only when the union added at least one item.
            var originalCount = Count;

            _items.UnionWith(other);

            if (originalCount != Count)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                    NotifyCollectionChangedAction.Reset)
                );
        }

        void ICollection<DimensionBase>.Add(DimensionBase item)
        {
            Add(item);
        }

        public void Clear()
        {
            _items.Clear();

            // Reset is raised even if the set was already empty.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Reset)
            );
        }

        public bool Contains(DimensionBase item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(DimensionBase[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of items contained in the set.
        /// </summary>
        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether this set is read-only.
        /// </summary>
        /// <returns>
        /// Always returns <c>false</c>.
        /// </returns>
        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(DimensionBase item)
        {
            var result = _items.Remove(item);

            // The event fires only when the item was present, so removing an absent item is
            // silent.
            if (result)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                    NotifyCollectionChangedAction.Remove,
                    item)
                );

            return result;
        }

        public IEnumerator<DimensionBase> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
