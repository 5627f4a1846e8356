// Stand-in for DynamicDataDisplay's IPointDataSource: a source of chart points that tells when they change.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public interface IPointDataSource
    {
        event EventHandler DataChanged;

        IEnumerable<Point> GetPoints();
    }
}
