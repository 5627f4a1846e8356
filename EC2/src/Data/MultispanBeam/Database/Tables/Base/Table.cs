/*
 * Holds an observable list of rows and an id counter, and relays the list's change events and each
 * row's property-change events through its own two events. The Items setter moves these
 * subscriptions from the old list to the new one. The collection handler keeps row subscriptions
 * in step with adds and removals and renumbers RowNumber from 1 after each change. Insert assigns
 * the next id before adding the row. Lookups by id, row number or index return the default value
 * when nothing matches.
 */
namespace EC2.Data.MultispanBeam.Database.Tables.Base
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using EC2.Data.MultispanBeam.Database.Rows.Base;

    public class Table<T> : IView<T> where T: Row
    {
        /// <summary>
        /// Last id handed out; Insert increments it first, so a fresh table gives its first row id
        /// 1, and deleting rows never lowers it, so ids are not reused.
        /// </summary>
        private int idCounter;
        /// <summary>
        /// Built on the first read of View around the list held at that moment; replacing Items
        /// later does not rebuild it.
        /// </summary>
        private View<T> view;
        /// <summary>
        /// Prvky v databázové tabulce.
        /// </summary>
        protected ObservableCollection<T> items;

        public event NotifyCollectionChangedEventHandler ItemsChanged;

        public event PropertyChangedEventHandler ItemPropertyChanged;

        public int IdCounter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return idCounter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != idCounter)
                {
                    idCounter = value;
                }
            }
        }

        [XmlIgnore]
        public View<T> View
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (view == null)
                {
                    view = new View<T>(items);
                }
                return view;
            }
        }

        public ObservableCollection<T> Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return items;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The old list and its rows are unhooked first, so a replaced list no longer
                // forwards events into this table.
                if (items != null)
                {
                    items.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnItemsCollectionChanged);
                    foreach (T item in items)
                    {
                        item.PropertyChanged -= new PropertyChangedEventHandler(OnItemPropertyChanged);
                    }
                }
                items = value;
                // A null list is accepted and leaves nothing subscribed, which is the state
                // Table(false) starts in.
                if (items != null)
                {
                    items.CollectionChanged += new NotifyCollectionChangedEventHandler(OnItemsCollectionChanged);
                    foreach (T item in items)
                    {
                        item.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (T item in e.NewItems)
                {
                    item.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);
                }
            }
            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                {
                    item.PropertyChanged -= new PropertyChangedEventHandler(OnItemPropertyChanged);
                }
            }
            // RowNumber is kept as the 1-based position after every change; removing the first of
            // three rows renumbers the other two as 1 and 2.
            for (int i = 0; i < items.Count; i++)
            {
                items[i].RowNumber = i + 1;
            }
            if (ItemsChanged != null)
            {
                ItemsChanged(sender, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ItemPropertyChanged != null)
            {
                ItemPropertyChanged(sender, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Table() : this(true)
        {
        }

        /// <summary>
        /// With create false the rows list is left for the loader to set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Table(bool create)
        {
            if (create)
            {
                Items = new ObservableCollection<T>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T Select(int id)
        {
            // FirstOrDefault gives null when no row has this id and the first match if several do.
            return System.Linq.Enumerable.FirstOrDefault<T>(items.Where(delegate(T o) { return o.Id == id; }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T SelectById(int id)
        {
            return Select(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T SelectByRowNumber(int rowNumber)
        {
            return System.Linq.Enumerable.FirstOrDefault<T>(items.Where(delegate(T o) { return o.RowNumber == rowNumber; }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T SelectByIndex(int index)
        {
            // Out-of-range indexes return the default value instead of throwing.
            if (index > -1 && index < items.Count)
            {
                return items[index];
            }
            return default(T);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Insert(T item)
        {
            int num;
            // The counter moves before the key is set; with a counter of 5 the row gets key 6 and
            // 6 is returned. The key is set before Add, so ItemsChanged listeners already see it.
            idCounter=num=idCounter+1;

            item.PrimaryKey = num;
            items.Add(item);
            return idCounter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Insert(T item, int index)
        {
            int num;
            // The counter is raised before items.Insert, so an index outside 0..Count throws and
            // leaves that id unused.
            idCounter = num = idCounter + 1;
            item.PrimaryKey = num;
            items.Insert(index, item);
            return idCounter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Delete(T item)
        {
            return items.Remove(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete(IEnumerable list)
        {
            // The rows are copied first, because list may be the items collection itself and
            // removing from a collection while enumerating it would throw.
            List<T> toDelete = new List<T>();
            foreach (T item in list)
            {
                toDelete.Add(item);
            }
            foreach (T item in toDelete)
            {
                // Rows not in the table are skipped, because Remove just returns false for them.
                Delete(item);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteByIndex(int index)
        {
            items.RemoveAt(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteByRowNumber(int rowNumber)
        {
            // Row numbers are 1-based positions kept by the renumbering loop, so row number 3
            // removes index 2.
            items.RemoveAt(rowNumber - 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MoveItemUp(int itemIndex)
        {
            // The first row, or a negative index, cannot move up. A successful Move raises
            // CollectionChanged, which renumbers the rows.
            if (itemIndex <= 0)
            {
                return false;
            }
            items.Move(itemIndex, itemIndex - 1);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MoveItemDown(int itemIndex)
        {
            // The last row cannot move down, and an empty table always returns false here.
            if (itemIndex >= items.Count - 1)
            {
                return false;
            }
            items.Move(itemIndex, itemIndex + 1);
            return true;
        }
    }
}
