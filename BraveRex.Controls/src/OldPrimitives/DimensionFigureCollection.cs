/*
 * Wraps a private List<DimensionFigure> and exposes it through the generic and non-generic list
 * and collection interfaces, with each member forwarding straight to that list. The public generic
 * members carry the list's own behavior, including its exceptions for out-of-range indexes. The
 * explicit non-generic IList members convert incoming objects with an as-cast, except IList.Add,
 * which hands the object to the list's own non-generic Add. The nested Enumerator struct walks the
 * collection by index through the public indexer, while GetEnumerator returns the inner list's
 * enumerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Runtime.CompilerServices;

namespace BraveRex.Controls.Primitives
{
    public class DimensionFigureCollection : IList<DimensionFigure>, ICollection, IList, IEnumerable, IEnumerable<DimensionFigure>, ICollection<DimensionFigure>
    {
        /// <summary>
        /// Sole storage for the collection; it is assigned only in the constructors, and every
        /// other member reads or changes it.
        /// </summary>
        private List<DimensionFigure> items;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DimensionFigureCollection()
        {
            this.items = new List<DimensionFigure>();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DimensionFigureCollection(IEnumerable<DimensionFigure> collection)
        {
            // Copies the sequence's elements into a new list, so later changes to the source do
            // not appear here; a null sequence makes List throw ArgumentNullException.
            this.items = new List<DimensionFigure>(collection);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DimensionFigureCollection(int capacity)
        {
            // Capacity only presizes storage: Count still starts at 0, and a negative capacity
            // makes List throw.
            this.items = new List<DimensionFigure>(capacity);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(DimensionFigure item)
        {
            return this.items.IndexOf(item);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, DimensionFigure item)
        {
            this.items.Insert(index, item);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index)
        {
            this.items.RemoveAt(index);
        }

        public DimensionFigure this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.items[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.items[index] = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(DimensionFigure item)
        {
            this.items.Add(item);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            this.items.Clear();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(DimensionFigure item)
        {
            return this.items.Contains(item);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(DimensionFigure[] array, int arrayIndex)
        {
            this.items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.items.Count;
            }
        }

        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The collection is always writable through the generic interfaces.
                return false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(DimensionFigure item)
        {
            return this.items.Remove(item);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<DimensionFigure> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IList.Add(object value)
        {
            // This goes through List's non-generic Add, which throws ArgumentException for a value
            // that is not a DimensionFigure, while null is accepted because the element type is a
            // class.
            return ((IList)this.items).Add(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Clear()
        {
            this.items.Clear();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IList.Contains(object value)
        {
            // The as-cast turns a value of any other type into null, so this then reports whether
            // the list holds a null entry.
            return this.items.Contains(value as DimensionFigure);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        int IList.IndexOf(object value)
        {
            // A value of another type becomes null, so the result is the index of the first null
            // entry, or -1 if there is none.
            return this.items.IndexOf(value as DimensionFigure);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Insert(int index, object value)
        {
            // A value of another type becomes null and is inserted as a null entry rather than
            // rejected.
            this.items.Insert(index, value as DimensionFigure);
        }

        bool IList.IsFixedSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // List reports false here, matching the generic IsReadOnly above.
                return ((IList)this.items).IsFixedSize;
            }
        }

        bool IList.IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ((IList)this.items).IsReadOnly;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Remove(object value)
        {
            // A value of another type becomes null, so the first null entry, if any, is removed.
            this.items.Remove(value as DimensionFigure);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.RemoveAt(int index)
        {
            this.items.RemoveAt(index);
        }

        object IList.this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.items[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A value of another type is stored as null at that index.
                this.items[index] = value as DimensionFigure;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)this.items).CopyTo(array, index);
        }

        int ICollection.Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.items.Count;
            }
        }

        bool ICollection.IsSynchronized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ((ICollection)this.items).IsSynchronized;
            }
        }

        object ICollection.SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // SyncRoot is the inner list's object, so locking on it guards the same storage
                // every member touches.
                return ((ICollection)this.items).SyncRoot;
            }
        }

        /// <summary>
        /// Index-based enumerator over the collection; it holds the collection, the next index to
        /// read and the last item returned.
        /// </summary>
        public struct Enumerator : IEnumerator<DimensionFigure>, IDisposable, IEnumerator
        {
            private DimensionFigure current;
            private readonly DimensionFigureCollection collection;
            private int index;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Enumerator(DimensionFigureCollection list)
            {
                this.collection = list;
                this.index = 0;
                // Current is null until the first successful MoveNext.
                this.current = null;
            }

            public DimensionFigure Current
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this.current;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Dispose()
            {
            }

            object IEnumerator.Current
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this.current;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool MoveNext()
            {
                // Each step reads through the collection's indexer, so changes made during
                // enumeration are not detected; removing an earlier item shifts the rest left and
                // one item is skipped.
                if (this.index < this.collection.Count)
                {
                    this.current = this.collection[this.index];
                    this.index++;
                    return true;
                }
                // Parks the index past the end: with 2 items, calls return true, true, then set
                // index to 3 and return false, and later calls keep returning false while Count
                // stays at 2 or below.
                this.index = this.collection.Count + 1;
                this.current = null;
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Reset()
            {
                // Restarts at the first item; Current is null again until the next MoveNext.
                this.index = 0;
                this.current = null;
            }
        }
    }
}
