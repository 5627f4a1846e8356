/*
 * Keeps a collection view's sorting and grouping current when item properties change. When the
 * source is swapped, the old collection and its items are unhooked and the new ones hooked: the
 * collection's CollectionChanged and each item's PropertyChanged go to this class. Collection
 * changes hook newly added items. A property change refreshes the view only if that property is
 * named by a sort description or a property group description.
 */
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;

namespace CommonControls.CollectionHelpers
{
    public class AutoRefreshCollectionViewSource : CollectionViewSource
    {
        protected override void OnSourceChanged(object oldSource, object newSource)
        {
            // Detaching from the old source before attaching to the new one stops the old
            // collection and its items from still triggering refreshes of this view.
            if (oldSource != null)
                HandleCollectionChanged(oldSource, true);

            if (newSource != null)
                HandleCollectionChanged(newSource, false);

            base.OnSourceChanged(oldSource, newSource);
        }

        /// <summary>
        /// A property name must equal a sort or group PropertyName exactly. For example, a change
        /// to Price refreshes the view only when Price is sorted or grouped on.
        /// </summary>
        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            bool refresh = false;

            // Check if the current sorting properties (if any) are affected by this property change.
            foreach (var sort in SortDescriptions)
            {
                if (sort.PropertyName == args.PropertyName)
                {
                    refresh = true;
                    break;
                }
            }

            // Check if the current grouping properties (if any) are affected by this property change.
            if (!refresh)
            {
                foreach (GroupDescription group in GroupDescriptions)
                {
                    // Other kinds of group description cannot be matched by property name, so they
                    // never cause a refresh here.
                    var propertyGroup = group as PropertyGroupDescription;

                    if (propertyGroup != null && propertyGroup.PropertyName == args.PropertyName)
                    {
                        refresh = true;
                        break;
                    }
                }
            }


            if (refresh)
            {
                // Refresh rebuilds the whole view, re-applying sorting and grouping to every item.
                View.Refresh();
            }
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (args.NewItems != null)
            {
                // Subscribe to property changed event in new items
                ManagePropertyChangedHandlers(args.NewItems, subscribe: true);
            }

            // Handlers are removed from old items only for the Remove action.
            if (args.Action == NotifyCollectionChangedAction.Remove)
            {
                // Unsubscribe from property changed event in old items
                ManagePropertyChangedHandlers(args.OldItems, subscribe: false);
            }
        }

        private void ManagePropertyChangedHandlers(IEnumerable items, bool subscribe)
        {
            foreach (object item in items)
            {
                ManageItemPropertyChanged(item, subscribe);
            }
        }

        private void ManageItemPropertyChanged(object newItem, bool subscribe)
        {
            INotifyPropertyChanged notify = newItem as INotifyPropertyChanged;
            if (notify != null)
            {
                if (subscribe)
                {
                    notify.PropertyChanged += ItemPropertyChanged;
                }
                else
                {
                    notify.PropertyChanged -= ItemPropertyChanged;
                }
            }
        }

        private void HandleCollectionChanged(object newCollection, bool removeEvent)
        {
            if (removeEvent)
            {
                INotifyCollectionChanged incc = newCollection as INotifyCollectionChanged;
                if (incc != null)
                {
                    incc.CollectionChanged -= OnItemsCollectionChanged;
                }
            }
            else
            {
                INotifyCollectionChanged newCollectionChanged = newCollection as INotifyCollectionChanged;
                if (newCollectionChanged != null)
                {
                    newCollectionChanged.CollectionChanged += OnItemsCollectionChanged;
                }
            }

            // The cast requires the source to be IEnumerable; any other source throws here. Its
            // current items get handlers added or removed to match the collection subscription.
            ManagePropertyChangedHandlers((IEnumerable)newCollection, !removeEvent);
        }
    }
}
