using System.Collections.Generic;
using System.Windows.Data;
using System.Runtime.CompilerServices;

using System.Windows.Controls;
using BraveRex.Kombinator.Interfaces;
using System.Windows;



namespace BraveRex.Kombinator.Controls
{
    public class CombinationsTableControl : DataGrid
    {
        // Using a DependencyProperty as the backing store for LoadCases.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LoadCasesProperty =
            DependencyProperty.Register("LoadCases", typeof(IEnumerable<ILoadCase>), typeof(CombinationsTableControl), new PropertyMetadata(null, new PropertyChangedCallback(OnLoadCasesChanged)));

        /// <summary>
        /// This will be used to generate the individual columns
        /// </summary>
        public IEnumerable<ILoadCase> LoadCases
        {
            get { return (IEnumerable<ILoadCase>)GetValue(LoadCasesProperty); }
            set { SetValue(LoadCasesProperty, value); }
        }


        /// <summary>
        /// Automatically creates column defintions for a given set of loadcases
        /// </summary>
        private static void OnLoadCasesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var currentControl = d as CombinationsTableControl;
            IEnumerable<ILoadCase> loadCases = e.NewValue as IEnumerable<ILoadCase>;

            // A null or non-enumerable new value leaves the existing columns in place.
            if (loadCases != null)
            {
                // Old columns are cleared first so that a changed set of load cases never appends
                // duplicate columns.
                currentControl.Columns.Clear();

                //First column is name
                var column = new DataGridTextColumn();
                column.Width = new DataGridLength(175);
                column.Header = "";
                column.IsReadOnly = true;
                column.Binding = new Binding("ExtendedName");
                currentControl.Columns.Add(column);

                // The index is counted here because IEnumerable has no indexer.
                int index = 0;
                //generate as many columns as load cases
                foreach (var loadcase in loadCases)
                {
                    column = new DataGridTextColumn();
                    column.Header = loadcase.ExtendedName;
                    column.IsReadOnly = true;
                    column.Width = new DataGridLength(44);
                    // Column i binds to FinalFactors[i], so the order of the load cases must match
                    // the factor order. A combination with fewer factors than load cases leaves
                    // those cells empty.
                    column.Binding = new Binding("FinalFactors[" + index + "]");
                    currentControl.Columns.Add(column);
                    index++;
                }
            }
        }
    }
}
