/*
 * Extension methods that refill or empty a DynamicDataDisplay ObservableDataSource. Each edit to
 * the underlying collection happens between SuspendUpdate and ResumeUpdate, so the source reports
 * the change once rather than once per point.
 */
namespace EC2.Utils.Extensions
{
    public static class ObservableDataSourceExtensions
    {
        public static void ReplaceAllPointsBy<T>(this Microsoft.Research.DynamicDataDisplay.DataSources.ObservableDataSource<T> observableDataSource, System.Collections.Generic.IEnumerable<T> children)
        {
            // A null sequence leaves the existing points untouched, while an empty sequence clears
            // them all.
            if (children == null)
            {
                return;
            }
            observableDataSource.SuspendUpdate();
            observableDataSource.Collection.Clear();
            foreach (T current in children)
            {
                observableDataSource.Collection.Add(current);
            }
            observableDataSource.ResumeUpdate();
        }

        public static void Clear<T>(this Microsoft.Research.DynamicDataDisplay.DataSources.ObservableDataSource<T> observableDataSource)
        {
            observableDataSource.SuspendUpdate();
            observableDataSource.Collection.Clear();
            observableDataSource.ResumeUpdate();
        }
    }
}
