/*
 * Keeps a square byte matrix, recording which load cases may act together, in step with a grid of
 * checkboxes with one cell per ordered pair of cases. Changes to LoadCases, collection events and
 * item PropertyChanged events resize or rewrite SimultaneityTable through CreateGrid and
 * RefreshGrid. Every new table assignment passes through SimultaneityTableChanged, which grows the
 * cell grid and redraws it in UpdateCells. A cell's IsCheckedChanged event flows back through
 * TableCellChanged, which writes both mirrored entries. Cells are only ever added, so the grid can
 * be larger than the current case list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraveRex.Kombinator.Interfaces;
namespace BraveRex.Kombinator.Controls
{
    /// <summary>
    /// Interaction logic for SimultaneityTableControl.xaml
    /// </summary>
    public partial class SimultaneityTableControl : UserControl {
        #region Fields
        /// <summary>
        /// Cell view models indexed [row][column]. CreateIfRequired keeps this square and only
        /// grows it, so it may hold more rows than LoadCases has items.
        /// </summary>
        private List<List<TableCellVM>> tableCells;
        #endregion

        #region DependencyProperties
        public IEnumerable<ILoadCase> LoadCases
        {
            get { return (IEnumerable<ILoadCase>)GetValue(LoadCasesProperty); }
            set { SetValue(LoadCasesProperty, value); }
        }
        public static readonly DependencyProperty LoadCasesProperty =
            DependencyProperty.Register(
                "LoadCases",
                typeof(IEnumerable<ILoadCase>),
                typeof(SimultaneityTableControl),
                new PropertyMetadata(null, (x, ev) => {
                    // This runs after the property already holds the new value, so inside AddItems
                    // LoadCases is the new collection. The old pass detaches handlers and compacts
                    // the table to the new count, dropping the old items' Index positions. The new
                    // pass then resizes again and attaches handlers. When the new value is null,
                    // the old pass skips CreateGrid because LoadCases is then null.
                    SimultaneityTableControl ctrl = x as SimultaneityTableControl;
                    IEnumerable<ILoadCase> oldValue = ev.OldValue as IEnumerable<ILoadCase>;
                    IEnumerable<ILoadCase> newValue = ev.NewValue as IEnumerable<ILoadCase>;
                    if (oldValue != null) {
                        if (oldValue is INotifyCollectionChanged)
                            (oldValue as INotifyCollectionChanged).CollectionChanged -= ctrl.LoadCases_CollectionChanged;
                        ctrl.AddItems(oldValue, null, false);
                    }
                    if (newValue != null) {
                        // Both header item controls share one collection, so row and column
                        // headers list the cases in the same order.
                        ctrl.icLeft.ItemsSource = newValue;
                        ctrl.icTop.ItemsSource = newValue;
                        if (newValue is INotifyCollectionChanged)
                            (newValue as INotifyCollectionChanged).CollectionChanged += ctrl.LoadCases_CollectionChanged;
                        ctrl.AddItems(null, newValue, false);
                    }
                })
            );
        public byte[][] SimultaneityTable {
            get { return (byte[][])GetValue(SimultaneityTableProperty); }
            set { SetValue(SimultaneityTableProperty, value); }
        }
        public static readonly DependencyProperty SimultaneityTableProperty =
            DependencyProperty.Register(
                "SimultaneityTable",
                typeof(byte[][]),
                typeof(SimultaneityTableControl),
                new PropertyMetadata(null, SimultaneityTableChanged)
            );
        /// <summary>
        /// Rebuilds from scratch: an all-1 table of the current size marks every pair as
        /// simultaneous, then each simple wind case clears its pairs with other wind cases.
        /// LoadCases must be set, since Count fails on null.
        /// </summary>
        public void ResetSimultaneityTable() {
            SimultaneityTable = CreateDefaultTable(LoadCases.Count());

            foreach (var item in LoadCases) {
                if (item.CaseExType != LoadCaseExType.SimpleCase)
                    continue;

                if (item.CaseNature != LoadCaseNature.Wind)
                    continue;

                RefreshGrid(item);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SimultaneityTableControl"/> class.
        /// </summary>
        public SimultaneityTableControl() {
            tableCells = new List<List<TableCellVM>>();

            InitializeComponent();

            // CreateGrid does nothing while SimultaneityTable is null. On load, a default all-1
            // table is made for the bound cases, and assigning it triggers creation of the
            // checkbox cells.
            this.Loaded += (x, ev) => {
                if (LoadCases != null)
                if (SimultaneityTable == null)
                    SimultaneityTable = CreateDefaultTable(LoadCases.Count());

            };
        }

        #region Methods
        private void LoadCases_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            IEnumerable newValues = e.NewItems;
            IEnumerable oldValues = e.OldItems;
            // Add also reapplies the wind defaults for each new case, while Remove and Replace
            // only resize and keep the surviving values. Move is rejected with
            // NotSupportedException.
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add:
                    AddItems(oldValues, newValues, true);
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    AddItems(oldValues, newValues, false);
                    break;
                // A reset names no items, so the table is resized to the cases left.
                case NotifyCollectionChangedAction.Reset:
                    CreateGrid(LoadCases.Count());
                    break;
                case NotifyCollectionChangedAction.Move:
                    throw new NotSupportedException();
                default:
                    break;
            }
        }

        /// <summary>
        /// Old items are detached and their Index values are collected as the rows and columns to
        /// drop, then the table is compacted to the current case count. New items cause a resize to
        /// the current count before they are subscribed. For a Replace both passes run, and each
        /// keeps every value because the count does not change.
        /// </summary>
        private void AddItems(IEnumerable oldItems, IEnumerable newItems, bool refresh) {
            if (oldItems != null) {
                List<int> toDelete = new List<int>();
                foreach (ILoadCase item in oldItems) {
                    if (item is INotifyPropertyChanged)
                        (item as INotifyPropertyChanged).PropertyChanged -= ItemsToAdd_PropertyChanged;
                    toDelete.Add(item.Index);
                }

                if (LoadCases != null)
                    CreateGrid(LoadCases.Count(), toDelete);
            }

            if (newItems != null) {
                CreateGrid(LoadCases.Count());
                foreach (ILoadCase item in newItems) {
                    if (item is INotifyPropertyChanged)
                        (item as INotifyPropertyChanged).PropertyChanged += ItemsToAdd_PropertyChanged;
                    if (refresh)
                        RefreshGrid(item);
                }
            }
        }

        private void ItemsToAdd_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            ILoadCase loadCase = sender as ILoadCase;
            switch (e.PropertyName) {
                // A change to CaseExType only refreshes visibility and check states; a change
                // to CaseNature also reapplies the wind defaults for that case.
                case "CaseExType":
                    UpdateCells();
                    break;
                case "CaseNature":
                    RefreshGrid(loadCase);
                    UpdateCells();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The column is the case's Index, while rows follow LoadCases order, so Index must match
        /// the case's position. Only column x.Index is written here; the mirrored entry and the
        /// byte table follow through TableCellChanged when a cell raises IsCheckedChanged. Example:
        /// with cases [wind, dead, wind] and x as the third case, cells (0,2) and (2,2) become
        /// false and (1,2) becomes true.
        /// </summary>
        private void RefreshGrid(ILoadCase x) {
            int index = 0;
            int column = x.Index;
            foreach (var item in LoadCases) {
                if (item.CaseNature == LoadCaseNature.Wind && x.CaseNature == LoadCaseNature.Wind)
                    tableCells[index][column].IsChecked = false;
                else
                    tableCells[index][column].IsChecked = true;

                index++;
            }
        }

        /// <summary>
        /// Builds a count-sized all-1 table and carries old values over. When growing, the old
        /// block is copied into the top-left corner and the new rows and columns stay 1. When
        /// shrinking, values are copied only if toDelete is given; otherwise the result is all 1s.
        /// Nothing happens while no table exists.
        /// </summary>
        void CreateGrid(int count, List<int> toDelete = null) {
            if (SimultaneityTable != null) {
                byte[][] copyTable = CreateDefaultTable(count);
                if (count >= SimultaneityTable.Length) {
                    for (int i = 0; i < SimultaneityTable.Length; i++) {
                        for (int j = 0; j < SimultaneityTable.Length; j++) {
                            copyTable[i][j] = SimultaneityTable[i][j];
                        }

                    }
                }
                // Each deleted index shifts later rows up and later columns left. Example: for a
                // 3x3 table with toDelete [1] and count 2, new[0][0]=old[0][0],
                // new[0][1]=old[0][2], new[1][0]=old[2][0] and new[1][1]=old[2][2].
                if (SimultaneityTable.Length > count && toDelete != null) {
                    int cntrColumns = 0;
                    for (int i = 0; i < SimultaneityTable.Length; i++) {
                        int cntrRows = 0;
                        if (toDelete.Contains(i)) {
                            cntrColumns++;
                            continue;
                        }
                        for (int j = 0; j < SimultaneityTable.Length; j++) {
                            if (toDelete.Contains(j)) {
                                cntrRows++;
                                continue;
                            }
                            copyTable[i - cntrColumns][j - cntrRows] = SimultaneityTable[i][j];
                        }
                    }
                }

                // Assigning runs SimultaneityTableChanged, which grows the cells and redraws them.
                SimultaneityTable = copyTable;
            }
        }

        /// <summary>
        /// A null table is ignored, which leaves the existing cells untouched. Otherwise the cells
        /// are grown to the table size before UpdateCells reads them.
        /// </summary>
        private static void SimultaneityTableChanged(DependencyObject x, DependencyPropertyChangedEventArgs ev) {
            SimultaneityTableControl ctrl = x as SimultaneityTableControl;
            byte[][] newValue = ev.NewValue as byte[][];

            if (newValue == null)
                return;

            int count = newValue.Length;
            ctrl.CreateIfRequired(count);
            ctrl.UpdateCells();
        }

        /// <summary>
        /// Existing rows first get the new columns appended, then new full rows are added. Because
        /// CreateValue appends, columns must be created in ascending order so that
        /// tableCells[row][j] is column j. Example: from 2 to 3, rows 0 and 1 get column 2, then
        /// row 2 gets columns 0 to 2.
        /// </summary>
        void CreateIfRequired(int count) {
            int oldCount = tableCells.Count;
            if (oldCount >= count)
                return;

            for (int i = 0; i < oldCount; i++) {
                for (int j = oldCount; j < count; j++) {
                    CreateValue(i, j);
                }
            }

            for (int i = oldCount; i < count; i++) {
                tableCells.Add(new List<TableCellVM>(count));
                for (int j = 0; j < count; j++) {
                    CreateValue(i, j);
                }
            }
        }

        /// <summary>
        /// Each cell pairs a styled CheckBox on the cCenter canvas with a view model whose
        /// IsCheckedChanged feeds TableCellChanged. The box is placed at the model's Left and Top.
        /// </summary>
        void CreateValue(int row, int column) {
            CheckBox item = new CheckBox { };
            item.Style = cCenter.Resources["CheckboxSmall"] as Style;

            TableCellVM vm = new TableCellVM();
            this.tableCells[row].Add(vm);

            vm.Row = row;
            vm.Column = column;
            vm.CellVisibility = Visibility.Visible;
            vm.CheckboxVisibility = Visibility.Visible;
            vm.IsCheckedChanged += TableCellChanged;

            item.DataContext = vm;
            cCenter.Children.Add(item);
            Canvas.SetLeft(item, vm.Left);
            Canvas.SetTop(item, vm.Top);
        }

        /// <summary>
        /// Everything is collapsed first, so diagonal cells, cells touching a non-simple case and
        /// leftover cells beyond the case count stay hidden. It returns early while cells do not
        /// yet exist for all cases.
        /// </summary>
        void UpdateCells() {
            HideCheckboxes();

            if (LoadCases == null)
                return;

            if (LoadCases.Count() > tableCells.Count)
                return;

            int row = 0;
            foreach (var rowCase in LoadCases) {
                int column = 0;
                foreach (var columnCase in LoadCases) {
                    if (rowCase.CaseExType == LoadCaseExType.SimpleCase && columnCase.CaseExType == LoadCaseExType.SimpleCase && row != column) {
                        TableCellVM cell = tableCells[row][column];
                        cell.CheckboxVisibility = Visibility.Visible;
                        cell.IsChecked = SimultaneityTable[row][column] != 0;
                        // IsPermament is true only when neither case is permanent. A pair
                        // involving a permanent case is shown but is always forced to checked.
                        cell.IsPermament = !rowCase.IsPermanent() && !columnCase.IsPermanent();

                        if (!cell.IsPermament)
                            cell.IsChecked = true;
                    }

                    column++;
                }

                row++;
            }
        }

        void HideCheckboxes() {
            for (int rows = 0; rows < tableCells.Count; rows++) {
                for (int columns = 0; columns < tableCells.Count; columns++) {
                    tableCells[rows][columns].CheckboxVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The mirrored cell is updated with SetIsChecked, and both entries are written so the
        /// table stays symmetric. On the diagonal, both writes hit the same entry.
        /// </summary>
        void TableCellChanged(int row, int column, bool value) {
            tableCells[column][row].SetIsChecked(value);
            SimultaneityTable[row][column] = value ? (byte)1 : (byte)0;
            SimultaneityTable[column][row] = value ? (byte)1 : (byte)0;
        }

        /// <summary>
        /// The default of 1 marks every pair as simultaneous. A count of zero gives an empty array.
        /// </summary>
        byte[][] CreateDefaultTable(int count, byte @default = 1) {
           
            byte[][] @value = new byte[count][];
            for (int i = 0; i < count; i++) {
                @value[i] = new byte[count];
                for (int j = 0; j < count; j++) {
                    @value[i][j] = @default;
                }
            }

            return value;
        }
        #endregion
    }
}
