/*
 * Wraps a hash set of dimensions, using DimensionBaseComparer to decide equality, and raises
 * CollectionChanged when membership actually changes. Add and Remove report the single item,
 * AddRange reports the batch it added, and the bulk set operations report Reset because they can
 * change many members at once. Each mutator compares state before and after, so no event fires
 * when nothing changes; Clear is the one exception and always raises Reset. Queries such as
 * Contains and IsSubsetOf pass straight through to the backing set without raising anything.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace BraveRex.Controls.Primitives
{
    public class ObservableDimensionCollection : ICollection<DimensionBase>, ISet<DimensionBase>, INotifyCollectionChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        /// <summary>
        /// Holds every member, and all reads and writes go through it, so the comparer given at
        /// construction decides which items count as duplicates.
        /// </summary>
        private readonly HashSet<DimensionBase> _backingSet;

        public ObservableDimensionCollection(IEnumerable<DimensionBase> collection)
        {
            // The comparer collapses duplicates in the initial collection, and no event is raised
            // for them because no handler can be attached yet.
            _backingSet = new HashSet<DimensionBase>(collection, new DimensionBaseComparer());
        }

        /// <summary>
        /// Virtual so a derived class can intercept notifications; every mutator routes its event
        /// through here.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null) CollectionChanged(this, e);
        }

        public bool Add(DimensionBase item)
        {
            if (item == null) throw new System.ArgumentNullException();
            // HashSet.Add returns false for an item the comparer considers already present, and
            // then no event fires and false is returned.
            bool added = _backingSet.Add(item);
            if (added) OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            return added;
        }

        /// <summary>
        /// Unlike Add, nulls are not rejected here, and a single Add event is raised for the items
        /// the batch added.
        /// </summary>
        public bool AddRange(params DimensionBase[] items)
        {
            var added = new List<DimensionBase>();
            foreach (var item in items)
            {
                // An item repeated within one batch is added and listed once, because its second
                // Add returns false.
                if (_backingSet.Add(item)) added.Add(item);
            }
            // The event lists only the items added, not ones that were already present.
            bool addedAny = added.Count > 0;
            if (addedAny) OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added));
            return addedAny;
        }

        #region ISet<T> Implementation

        public void ExceptWith(IEnumerable<DimensionBase> other)
        {
            // ExceptWith can only remove items, so a changed count means membership changed; for
            // example {a,b} minus {b} drops the count from 2 to 1 and raises Reset.
            var oldCount = this.Count;
            _backingSet.ExceptWith(other);
            if (oldCount != this.Count)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public void IntersectWith(IEnumerable<DimensionBase> other)
        {
            // IntersectWith also only removes items, so comparing counts is enough to detect a
            // change.
            var oldCount = this.Count;
            _backingSet.IntersectWith(other);
            if (oldCount != this.Count)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public bool IsProperSubsetOf(IEnumerable<DimensionBase> other)
        {
            return _backingSet.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<DimensionBase> other)
        {
            return _backingSet.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<DimensionBase> other)
        {
            return _backingSet.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<DimensionBase> other)
        {
            return _backingSet.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<DimensionBase> other)
        {
            return _backingSet.Overlaps(other);
        }

        public bool SetEquals(IEnumerable<DimensionBase> other)
        {
            return _backingSet.SetEquals(other);
        }

        /// <summary>
        /// Raises Reset when membership changes.
        /// </summary>
        public void SymmetricExceptWith(IEnumerable<DimensionBase> other)
        {
            // A snapshot is needed because comparing counts would miss changes here: {a,b}
            // symmetric-except {b,c} gives {a,c}, still two items but different members. The copy
            // uses the same comparer, so SetEquals judges membership the same way.
            var old = new HashSet<DimensionBase>(_backingSet, _backingSet.Comparer);
            _backingSet.SymmetricExceptWith(other);
            if (!_backingSet.SetEquals(old))
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public void UnionWith(IEnumerable<DimensionBase> other)
        {
            // Nulls are rejected before the union, so none can be added here.
            if (other.Any(o => o == null)) throw new System.ArgumentNullException();

            // A union only adds items, so a larger count means new members arrived.
            var oldCount = this.Count;
            _backingSet.UnionWith(other);
            if (oldCount != this.Count)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        #endregion

        #region ICollection<DimensionBase> Implementation
        /// <summary>
        /// Discards the bool result but still rejects null and raises the event through the public
        /// Add.
        /// </summary>
        void ICollection<DimensionBase>.Add(DimensionBase item) { Add(item); }

        public void Clear()
        {
            _backingSet.Clear();
            // Reset is raised even when the set was already empty.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(DimensionBase item) { return _backingSet.Contains(item); }

        public void CopyTo(DimensionBase[] array, int arrayIndex) { _backingSet.CopyTo(array, arrayIndex); }

        public int Count { get { return _backingSet.Count; } }

        public bool IsReadOnly { get { return false; } }

        public bool Remove(DimensionBase item)
        {
            var removed = _backingSet.Remove(item);
            // Removing an absent item returns false and raises nothing.
            if (removed) OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            return removed;
        }

        /// <summary>
        /// Items come in whatever order the backing hash set yields, which is not guaranteed to
        /// match insertion order.
        /// </summary>
        public IEnumerator<DimensionBase> GetEnumerator() { return _backingSet.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return _backingSet.GetEnumerator(); }

        #endregion
    }
}
