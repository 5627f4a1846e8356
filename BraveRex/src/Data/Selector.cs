using BraveRex.Common;
using System;
using System.Windows.Data;
using System.Xml.Serialization;

namespace BraveRex.Data
{
    /// <summary>
    /// Generic selector class bound to a MultiSelectableCollection
    /// </summary>
    /// <typeparam name="S">Item Data-Type</typeparam>
    [Serializable]
    public class Selector<S> : BaseData where S : BaseData, new()
    {
        /// <summary>Creates the selector's view; the collection it is attached to sets the view's source</summary>
        public Selector()
        {
            m_View = new CollectionViewSource();
            m_View.Filter += View_Filter;
        }

        private int d_Index = 0;    // current selector index position (0 to N), managed by the property below
        /// <summary>Current selected index position from the master bound collection</summary>
        public int Index {
            get { return d_Index; }
            set
            {
                // Negative positions are ignored
                if (value < 0) return;

                // Get collection (store the index and get out early if null)
                var c = Collection;
                // Without a collection the value is stored unchecked; attaching later re-applies
                // it through this setter, which then validates it against the item count.
                if (c == null) { d_Index = value; return; }

                // Item count/max index (positions past the end are ignored)
                var n = c.Items.Count;
                // Out-of-range requests leave the index, the view and all events untouched, so an
                // empty collection never changes the selection.
                if (value >= n) return;

                // Current object before the change and the requested object
                S oi, ni;
                // Captured before d_Index changes, so the event can report the item that was
                // selected before the move.
                oi = ItemAt(d_Index);
                ni = ItemAt(value);
                int i = value;

                if (View.View != null)
                {
                    // Requested item is filtered out, so use the next visible item (wrapping around to the start)
                    if (!View.View.Contains(ni))
                    {
                        int j = value + 1;
                        while (j < n && !View.View.Contains(ItemAt(j))) j++;
                        // No visible item after the requested one: the scan restarts at 0 and
                        // stops at the requested position, so with every item hidden j ends equal
                        // to value and ni stays the hidden requested item.
                        if (j >= n)
                        {
                            j = 0;
                            while (j < value && !View.View.Contains(ItemAt(j))) j++;
                        }
                        i = j;
                        ni = ItemAt(i);
                    }

                    // Move the view to the item
                    if (ni != null) View.View.MoveCurrentTo(ni);
                }

                // Update index
                var oldIndex = d_Index;
                d_Index = i;
                // Reference comparison, so a move to a different index holding the same instance
                // still raises SelectionChanged but not the "Selected" property change.
                var itemChanged = oi != ni;

                // Collection changed event for when an item (or no items) are selected
                if ((itemChanged || d_Index != oldIndex) && SelectionChanged != null)
                {
                    var ev = new SelectionChangedEventArgs<S>();
                    ev.OldIndex = oldIndex;
                    ev.NewIndex = d_Index;
                    ev.OldItem = oi;
                    ev.NewItem = ni;
                    SelectionChanged(this, ev);
                }
                if (itemChanged) OnPropertyChanged("Selected");

                // Update selected clone item
                if (c.UseClone && ni != null) SelectedClone = ni;
                OnPropertyChanged("Index");
            }
        }
        /// <summary>Current selected object from the bound collection</summary>
        [XmlIgnore]
        public S Selected
        {
            get
            {
                return ItemAt(Index);
            }
            set
            {
                // Get collection (get out early if null)
                var c = Collection;
                // Without a collection the position falls back to 0; an item not found in the
                // collection leaves the selection as it is.
                if (c == null) { Index = 0; return; }

                // Find item
                for (int i = 0; i < c.Items.Count; i++)
                    if (c.Items[i] == value)
                    {
                        Index = i;
                        return;
                    }
            }
        }
        private S m_SelectedClone;  // local storage for the selected object clone
        /// <summary>Clone of the selected object from the parent collection</summary>
        public S SelectedClone
        {
            get { return m_SelectedClone; }
            set
            {
                var old = m_SelectedClone;
                // The stored value is an XML clone of the item, so edits to SelectedClone do not
                // reach the collection item; the inequality check below is therefore true for any
                // non-null assignment.
                m_SelectedClone = value == null ? value : DeepCloner.XMLClone(value);
                if (SelectionCloneChanged != null && old != m_SelectedClone)
                {
                    var ev = new SelectionChangedEventArgs<S>();
                    ev.OldItem = old;
                    ev.NewItem = m_SelectedClone;
                    SelectionCloneChanged(this, ev);
                }
                OnPropertyChanged("SelectedClone");
            }
        }
        /// <summary>Inserted item at the front of the collection (iff AllowInsert is true), always selected on insert</summary>
        [XmlIgnore]
        public S Insertion
        {
            get
            {
                // Collection
                var c = Collection;

                // Get item
                if (c == null) return null;
                // With UseClone the caller gets the detached copy rather than the item in the
                // collection.
                return c.UseClone ? SelectedClone : Selected;
            }
            set
            {
                // Collection
                var c = Collection;

                // Find item index
                if (c == null) return;
                // In clone mode a fresh copy is searched for, so IndexOf finds a match only if the
                // item type defines equality beyond reference; otherwise each assignment inserts a
                // new entry.
                var ii = c.UseClone ? DeepCloner.DeepClone(value) : value;
                var i = c.Items.IndexOf(ii);
                if (i < 0)
                {
                    // Insert item
                    c.Items.Insert(0, ii);

                    // Remove at end if needed
                    if (c.MaxInsertions > 0 && c.Items.Count > c.MaxInsertions) c.Items.RemoveAt(c.Items.Count - 1);
                }
                else
                {
                    // Move item to front
                    c.Items.Move(i, 0);
                }

                // Select item first
                Index = 0;

                // Indicate inserted object has changed
                OnPropertyChanged("Insertion");
            }
        }
        /// <summary>Data and object changed event handler for the selected object</summary>
        public event EventHandler<MultiSelectEventArgs<S>> ItemsRetriever;
        /// <summary>Collection changed event handler for when an item (or no items) are selected</summary>
        public event EventHandler<SelectionChangedEventArgs<S>> SelectionChanged;
        /// <summary>Cloned collection changed event handler for when an item (or no items) are selected</summary>
        public event EventHandler<SelectionChangedEventArgs<S>> SelectionCloneChanged;
        /// <summary>The root collection view source (custom)</summary>
        [XmlIgnore]
        public CollectionViewSource View { get { return m_View; } }
        /// <summary>Storage of CollectionViewSource instance (Custom)</summary>
        protected CollectionViewSource m_View;

        /// <summary>Attempts to refresh the collection view. Use after attaching and/or changing the filter</summary>
        /// <returns>TRUE if the collection view was available and refreshed, otherwise FALSE</returns>
        public bool Refresh()
        {
            bool ret = false;
            // The view exists only once the selector is attached to a collection.
            if (m_View.View != null)
            {
                m_View.View.Refresh();
                ret = true;
            }
            return ret;
        }
        /// <summary>The item can be used before it is accepted into the data-grid for any custom data validation etc.</summary>
        public virtual bool CheckFilter(object sender, object item) { return true; }

        /// <summary>Simpified attach to collection</summary>
        public void AttachTo(MultiSelectableCollection<S> newCollection, bool detachIfNewEmpty = false)
        {
            var curCollection = Collection;
            if (Object.ReferenceEquals(curCollection, newCollection)) return;
            // A null new collection detaches from the current one only when detachIfNewEmpty is
            // set; otherwise the current attachment is kept.
            if (curCollection != null && (detachIfNewEmpty || newCollection != null))
            {
                curCollection.Selectors.Remove(this);
            }
            if (newCollection != null) 
            {
                newCollection.Selectors.Add(this);
            }
            // Re-applying the stored position validates it against the new collection and moves
            // its view; a position past the end is left stored unchanged.
            Index = d_Index; // Re-apply the current index position
        }
        /// <summary>Simpified attach to collection</summary>
        public void AttachTo(Selector<S> selector, bool detachIfNewEmpty = false)
        {
            // A null selector is ignored, which differs from passing a null collection to the
            // overload above.
            if (selector == null) return;
            var curCollection = Collection;
            var newCollection = selector.Collection;
            if (Object.ReferenceEquals(curCollection, newCollection)) return;
            if (curCollection != null && (detachIfNewEmpty || newCollection != null))
            {
                curCollection.Selectors.Remove(this);
            }
            if (newCollection != null)
            {
                newCollection.Selectors.Add(this);
            }
            Index = d_Index; // Re-apply the current index position
        }
        /// <summary>If the data-ctx (parent collection) has been changed (data-context data reset event), this could be populated with a Selector.Detach() call!</summary>
        public void Detach()
        {
            var curCollection = Collection;
            if (curCollection == null) return;
            curCollection.Selectors.Remove(this);
        }

        /// <summary>Helper method to access the current collection</summary>
        private S ItemAt(int ind)
        {
            var t = Collection;
            // Negative or past-the-end positions give null instead of throwing, which the Index
            // setter relies on when comparing items.
            if (t == null || ind < 0) return null;
            if (ind >= t.Items.Count) return null;
            return t.Items[ind];
        }
        /// <summary>Helper method to access the current multi-selectable collection</summary>
        private MultiSelectableCollection<S> Collection
        {
            get
            {
                // The collection is fetched from the ItemsRetriever subscribers on every access,
                // and this returns null when nobody handles the event.
                var e = new MultiSelectEventArgs<S>();
                if (ItemsRetriever != null) ItemsRetriever(this, e);
                return e.Items;
            }
        }

        /// <summary>Called to check the filter in the view</summary>
        private void View_Filter(object sender, FilterEventArgs e)
        {
            // The filter result comes from CheckFilter, which accepts every item unless
            // overridden.
            e.Accepted = CheckFilter(sender, e.Item);
        }
    }

    /// <summary>Selector for material items</summary>
    [Serializable]
    public class MaterialSelector : Selector<Material>
    {
        public MaterialSelector()
        {
        }
    }
}
