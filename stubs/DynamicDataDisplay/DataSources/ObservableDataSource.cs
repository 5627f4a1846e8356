// Stand-in for DynamicDataDisplay's ObservableDataSource<T>: an observable list of items, mapped to
// chart points, that raises DataChanged on every change unless updates are suspended.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public class ObservableDataSource<T> : IPointDataSource
    {
        private readonly ObservableCollection<T> collection = new ObservableCollection<T>();
        private Func<T, Point> xyMapping;
        private bool updatesSuspended;
        private bool changedWhileSuspended;

        public ObservableDataSource()
        {
            collection.CollectionChanged += OnCollectionChanged;
            if (typeof(T) == typeof(Point))
                xyMapping = item => (Point)(object)item;
        }

        public ObservableDataSource(IEnumerable<T> data)
            : this()
        {
            if (data == null)
                throw new ArgumentNullException("data");
            foreach (T item in data)
                collection.Add(item);
        }

        public event EventHandler DataChanged;

        public ObservableCollection<T> Collection
        {
            get { return collection; }
        }

        public void SetXYMapping(Func<T, Point> mapping)
        {
            if (mapping == null)
                throw new ArgumentNullException("mapping");
            xyMapping = mapping;
            RaiseDataChanged();
        }

        public void SuspendUpdate()
        {
            updatesSuspended = true;
        }

        public void ResumeUpdate()
        {
            updatesSuspended = false;
            if (changedWhileSuspended)
            {
                changedWhileSuspended = false;
                RaiseDataChanged();
            }
        }

        public IEnumerable<Point> GetPoints()
        {
            if (xyMapping == null)
                throw new InvalidOperationException("No mapping from " + typeof(T).Name + " to Point is set.");
            foreach (T item in collection)
                yield return xyMapping(item);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (updatesSuspended)
                changedWhileSuspended = true;
            else
                RaiseDataChanged();
        }

        private void RaiseDataChanged()
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
