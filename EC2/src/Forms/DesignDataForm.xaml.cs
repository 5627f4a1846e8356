/*
 * Editing form for a project's design data, with its DataContext expected to be an
 * EC2.Data.ProjectData. For each load type, the form keeps which load case type a new case gets in
 * a dependency property. Commands add, remove or clear load cases on the project's current design.
 * Pasted clipboard rows are written into the current case's load fields, and each row is added
 * through AddLoadCase. Tab handlers size the tab headers and move ViewSelector next to a
 * Separator. ViewSelector_SelectionChanged stores that Separator in selectedSeparator, and
 * tab_LayoutUpdated_1 reads it on every layout pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;



namespace EC2.Forms
{
    /// <summary>
    /// Interaction logic for DesignDataForm.xaml
    /// </summary>
    ///<summary>
    ///Dane projektowe - podstawowe właściwości obliczeń
    ///</summary>
    public partial class DesignDataForm : UserControl
    {
        /// <summary>
        /// Origin point in the selected separator's own coordinates; tab_LayoutUpdated_1 translates
        /// it into this control's space to find where the separator sits.
        /// </summary>
        private static Point AnchorCursorPosition = new Point(0, 0);

        /// <summary>
        /// First Separator found in the selected tab's panel, set by ViewSelector_SelectionChanged.
        /// It stays null until a tab with a Panel as content is selected, and while it is null
        /// tab_LayoutUpdated_1 does nothing.
        /// </summary>
        private Separator selectedSeparator;

        #region Parameters
        /// <summary>
        /// Load case type given to a case added while the design's load type is AxialForce; the SB,
        /// AB and BB properties below play the same part for SimpleBending, AxialForceWithBending
        /// and AxialForceWithBiaxialBending. All four, and IsSLSLoadActive, share the
        /// LoadTypeChanged callback.
        /// </summary>
        public static readonly DependencyProperty LoadTypeAFProperty = DependencyProperty.Register("LoadTypeAF", typeof(EC2.Data.LoadCaseType),
            typeof(DesignDataForm), new PropertyMetadata(new PropertyChangedCallback(LoadTypeChanged)));

        public static readonly DependencyProperty LoadTypeSBProperty = DependencyProperty.Register("LoadTypeSB", typeof(EC2.Data.LoadCaseType),
            typeof(DesignDataForm), new PropertyMetadata(new PropertyChangedCallback(LoadTypeChanged)));

        public static readonly DependencyProperty LoadTypeABProperty = DependencyProperty.Register("LoadTypeAB", typeof(EC2.Data.LoadCaseType),
            typeof(DesignDataForm), new PropertyMetadata(new PropertyChangedCallback(LoadTypeChanged)));

        public static readonly DependencyProperty LoadTypeBBProperty = DependencyProperty.Register("LoadTypeBB", typeof(EC2.Data.LoadCaseType),
            typeof(DesignDataForm), new PropertyMetadata(new PropertyChangedCallback(LoadTypeChanged)));

        /// <summary>
        /// Defaults to true; HideSLSForCircBB turns it off only while the AFWithBB tab is selected.
        /// </summary>
        public static readonly DependencyProperty IsSLSLoadActiveProperty = DependencyProperty.Register("IsSLSLoadActive", typeof(bool), typeof(DesignDataForm), new PropertyMetadata(true, new PropertyChangedCallback(LoadTypeChanged)));

        public EC2.Data.LoadCaseType LoadTypeAF
        {
            get { return (EC2.Data.LoadCaseType)GetValue(LoadTypeAFProperty); }
            set { SetValue(LoadTypeAFProperty, value); }
        }

        public EC2.Data.LoadCaseType LoadTypeSB
        {
            get { return (EC2.Data.LoadCaseType)GetValue(LoadTypeSBProperty); }
            set { SetValue(LoadTypeSBProperty, value); }
        }

        public EC2.Data.LoadCaseType LoadTypeAB
        {
            get { return (EC2.Data.LoadCaseType)GetValue(LoadTypeABProperty); }
            set { SetValue(LoadTypeABProperty, value); }
        }

        public EC2.Data.LoadCaseType LoadTypeBB
        {
            get { return (EC2.Data.LoadCaseType)GetValue(LoadTypeBBProperty); }
            set { SetValue(LoadTypeBBProperty, value); }
        }

        public bool IsSLSLoadActive
        {
            get { return (bool)GetValue(IsSLSLoadActiveProperty); }
            set { SetValue(IsSLSLoadActiveProperty, value); }
        }

        #endregion

        ///<summary>
        ///Domyślny konstruktor
        ///</summary>
        public DesignDataForm()
        {
            // Runs before InitializeComponent, so it acts on the control before any of its XAML
            // content is created.
            DataRuler.DataRuler.SetDataRules(this);

            InitializeComponent();

            // All four load types start at SLS; HideSLSForCircBB may later force the BB one to
            // ULS.
            LoadTypeAF = LoadTypeSB = LoadTypeBB = LoadTypeAB = EC2.Data.LoadCaseType.SLS;

            // HideSLSForCircBB reads AFWithBB.IsSelected, so it waits until the control is loaded
            // and a tab selection exists.
            this.Loaded += new RoutedEventHandler(DesignDataForm_Loaded);
        }

        private void DesignDataForm_Loaded(Object o, RoutedEventArgs e)
        {
            HideSLSForCircBB();
        }

        private void DesignDataForm_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Every tab header in the sending TabControl is shrunk to zero size; only the selected
        /// item's content remains visible.
        /// </summary>
        private void tab_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (TabItem i in (sender as TabControl).Items)
            { 
                i.Width = 0;
                i.Height = 0;
            }
        }

        private void AddLoadCaseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Pushes the value still being typed in the focused control into its source, so the
            // load fields are current before AddLoadCase reads them.
            BraveRex.FocusedControl.UpdateBindingSource();

            var project = DataContext as EC2.Data.ProjectData;
            if (project == null)
                return;

            AddLoadCase(project);
        }

        /// <summary>
        /// Picks the case type from the property that matches the design's load type, falling back
        /// to ULS for any other LoadsType. For example, SimpleBending with LoadTypeSB = SLS adds an
        /// SLS case. Paste handlers call this after writing the load fields of CurrentCase.
        /// </summary>
        private void AddLoadCase(EC2.Data.ProjectData project)
        {
            var sc = project.Issue.Design.Current;
            EC2.Data.LoadsType loadType = project.Issue.Design.LoadType;

            EC2.Data.LoadCaseType load1 = EC2.Data.LoadCaseType.ULS;

	        switch (loadType)
	        {
                case EC2.Data.LoadsType.AxialForce:                                    
                    load1 = LoadTypeAF;
                    break;
       
                case EC2.Data.LoadsType.SimpleBending:
                    load1 = LoadTypeSB;
                    break;

                case EC2.Data.LoadsType.AxialForceWithBending:                                   
                    load1 = LoadTypeAB;            
                    break;

                case EC2.Data.LoadsType.AxialForceWithBiaxialBending:                    
                    load1 = LoadTypeBB;
			        break;
	        }

            // A case equal to sc.Case with the same type is refused with a message and nothing is
            // added.
            if (sc.LoadCases.Contains(sc.Case, load1, -1))
            {
                MessageBox.Show(App.mainWindow, EC2.Properties.Resources.CantAddSameLoadCase, EC2.Properties.Resources.SameLoadCase, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Add returning false means the case was not added; the message treats this as an
            // empty load case.
            if (!sc.LoadCases.Add(sc.Case, loadType, load1, true))
                MessageBox.Show(App.mainWindow, EC2.Properties.Resources.CantAddEmptyLoadCase, EC2.Properties.Resources.EmptyLoadCase, MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        private void RemoveLoadCaseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BraveRex.FocusedControl.UpdateBindingSource();

            var project = DataContext as EC2.Data.ProjectData;
            if (project == null)
                return;

            // The command comes from a control inside a grid row, so the visual tree is walked
            // upward from the clicked element to the DataGridRow; outside a row nothing happens.
            var element = (DependencyObject)e.OriginalSource;
            while (element != null && !(element is DataGridRow))
                element = VisualTreeHelper.GetParent(element);

            if (element == null)
                return;

            var row = element as DataGridRow;
            var loadCase = row.Item as EC2.Data.LoadCase;
            if (loadCase == null)
                return;

            // A second walk from the row up to its DataGrid cancels any open edit, so a pending
            // cell edit is dropped instead of being committed while its item is removed.
            element = row;
            while (element != null && !(element is DataGrid))
                element = VisualTreeHelper.GetParent(element);

            if (element is DataGrid)
                (element as DataGrid).CancelEdit();

            // Flushes the focused control again after the edit is cancelled, before the case is
            // removed from the current design.
            BraveRex.FocusedControl.UpdateBindingSource();
            project.Issue.Design.Current.LoadCases.Remove(loadCase);
        }

        private void ClearLoadCasesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BraveRex.FocusedControl.UpdateBindingSource();

            var project = DataContext as EC2.Data.ProjectData;
            if (project == null)
                return;

            project.Issue.Design.Current.LoadCases.Clear();
        }

        /// <summary>
        /// Leaving a text box whose text converts to NaN puts back the bound value, so the invalid
        /// text is not left on screen.
        /// </summary>
        private void TextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
                UpdateTargetIfNotNumber(textBox);
        }

        /// <summary>
        /// Same NaN check when a grid cell's text editor finishes editing.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var textBox = e.EditingElement as TextBox;
            if (textBox != null)
                UpdateTargetIfNotNumber(textBox);
        }

        /// <summary>
        /// Moving to another cell starts editing it at once, so a single click or arrow key gives
        /// an editable cell.
        /// </summary>
        private void DataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            var dataGrid = sender as DataGrid;
            dataGrid.BeginEdit();
        }

        /// <summary>
        /// Runs the binding's own converter back on the raw text. NaN means the text is not a
        /// number, and UpdateTarget then overwrites the text with the source value. Without a
        /// binding or converter the text is left alone.
        /// </summary>
        private void UpdateTargetIfNotNumber(TextBox textBox)
        {
            var expression = textBox.GetBindingExpression(TextBox.TextProperty);
            if (expression == null)
                return;

            var binding = expression.ParentBinding;
            if (binding == null || binding.Converter == null)
                return;

            double value = (double)binding.Converter.ConvertBack(textBox.Text, typeof(double), null, null);
            if (double.IsNaN(value))
                expression.UpdateTarget();
        }

        /// <summary>
        /// With the AFWithBB tab selected, the biaxial case type is forced to ULS and SLS is
        /// switched off. Any other tab switches SLS back on, but LoadTypeBB stays ULS until changed
        /// elsewhere.
        /// </summary>
        public void HideSLSForCircBB()
        {

            if (AFWithBB.IsSelected)
            {
                LoadTypeBB = EC2.Data.LoadCaseType.ULS;
                IsSLSLoadActive = false;
            }
            else
            {
                IsSLSLoadActive = true;
            }
        }

        /// <summary>
        /// Depth-first, pre-order search that returns obj itself when it matches, otherwise the
        /// first match in child order. Returns null for a null obj or when nothing matches.
        /// </summary>
        public static T FindInVisualTreeDown<T>(DependencyObject obj) where T : class
        {
            if (obj == null)
                return null;
            if (obj is T)
                return obj as T;
            int childCount = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < childCount; i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                T result = FindInVisualTreeDown<T>(child);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// On each layout pass, ViewSelector's left margin is set to the separator's right edge in
        /// this control's coordinates. For example, a separator at x = 120 with width 4 gives a
        /// margin of 124.
        /// </summary>
        private void tab_LayoutUpdated_1(object sender, EventArgs e)
        {
            if (selectedSeparator != null)
            {
                Point AnchorTabPosition = selectedSeparator.TranslatePoint(AnchorCursorPosition, this);
                var marg = ViewSelector.Margin;
                marg.Left = AnchorTabPosition.X + selectedSeparator.ActualWidth;
                ViewSelector.Margin = marg;
            }
        }

        /// <summary>
        /// Returns early when the element is not a DesignDataForm or the property is not one of the
        /// four load-type properties, so IsSLSLoadActive changes take the early return.
        /// </summary>
        public static void LoadTypeChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var that = element as DesignDataForm;

            if (that == null ||
                e.Property != LoadTypeAFProperty &&
                e.Property != LoadTypeABProperty &&
                e.Property != LoadTypeBBProperty &&
                e.Property != LoadTypeSBProperty)
                return;
        } 

        /// <summary>
        /// Records the first Separator inside the newly selected tab's panel for the layout
        /// handler. SLS availability is re-evaluated only when a project is bound.
        /// </summary>
        private void ViewSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var tab = sender as TabControl;

            if (tab == null)
                return;
          

            var tabitem = tab.SelectedItem as TabItem;
            if (tabitem == null)
                return;

            var panel = tabitem.Content as Panel;

            if (panel == null)
                return;

            // If the panel has no Separator, this stores null and the ViewSelector margin stops
            // being updated.
            selectedSeparator = FindInVisualTreeDown<Separator>(panel);

            var project = this.DataContext as EC2.Data.ProjectData;
            if (project == null)
                return;

            HideSLSForCircBB();
        }

        /// <summary>
        /// Opens the buckling selector on the Y buckling data of the AFWithBending design; without
        /// a project it does nothing.
        /// </summary>
        private void AddLoadCaseULSWithBending_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var project = this.DataContext as EC2.Data.ProjectData;
            EC2.Data.BucklingData data;
            if (project != null)
            {
                data = project.Issue.Design.AFWithBending.BucklingY;
                ShowBucklingSelector(data);
            }
        }

        /// <summary>
        /// Same selector, but on the Y buckling data of the AFWithBABending design.
        /// </summary>
        private void AddLoadCaseULSWithBendingY_OnForLibreOffice(object sender, ExecutedRoutedEventArgs e)
        {
            var project = this.DataContext as EC2.Data.ProjectData;
            if (project != null)
            {
                var data = project.Issue.Design.AFWithBABending.BucklingY;
                ShowBucklingSelector(data);
            }
        }

        /// <summary>
        /// Same selector, but on the Z buckling data of the AFWithBABending design.
        /// </summary>
        private void AddLoadCaseULSWithBendingZ_OnForLibreOffice(object sender, ExecutedRoutedEventArgs e)
        {
            var project = this.DataContext as EC2.Data.ProjectData;
            if (project != null)
            {
                var data = project.Issue.Design.AFWithBABending.BucklingZ;
                ShowBucklingSelector(data);
            }
        }

        /// <summary>
        /// Flushes pending input, then shows a modal BucklingSelectorWindow owned by the main
        /// window, bound to the project and editing the given buckling data.
        /// </summary>
        private void ShowBucklingSelector(EC2.Data.BucklingData data)
        {
            var project = DataContext as EC2.Data.ProjectData;
            if (project != null)
            {
                BraveRex.FocusedControl.UpdateBindingSource();
                var buckingSelectorWindow = new EC2.Windows.BucklingSelectorWindow(App.mainWindow);
                buckingSelectorWindow.DataContext = project;
                buckingSelectorWindow.Data = data;
                buckingSelectorWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Parses tab-separated clipboard text into load cases, one row per line, according to the
        /// design's load type.
        /// </summary>
        private void PasteManyULSFromTable_Executed(object sender, RoutedEventArgs e)
        {
            var project = DataContext as EC2.Data.ProjectData;
            if (project != null)
            {
                string text = null;
                var type = project.Issue.Design.LoadType;

                try
                {
                    if (Clipboard.ContainsText(TextDataFormat.Text))
                    {
                        text = Clipboard.GetText(TextDataFormat.Text);
                        // Rows are split on '\n' only; a trailing '\r' is removed later by Trim.
                        var rows = text.Split(new char[] { '\n' });
                        int rowCounter = 0;

                        foreach (string row in rows)
                        {
                            rowCounter++;
                            // The segment after the last '\n' is never processed. For
                            // "1,5\t2\n3\t4\n" the rows are "1,5\t2", "3\t4" and "", and only the
                            // first two are used.
                            if (rowCounter >= rows.Length)
                                break;

                            var columnArray = row.Split(new char[] { '\t' });
                            bool wrongColumnCount = false;

                            // For AxialForce and SimpleBending, each cell of a row becomes its own
                            // case.
                            if (type == EC2.Data.LoadsType.AxialForce || type == EC2.Data.LoadsType.SimpleBending)
                            {
                                PasteSingleLoads(project, type, columnArray);
                            }
                            else if (type == EC2.Data.LoadsType.AxialForceWithBending)
                            {
                                // A row without exactly two columns shows a message and stops the
                                // paste; cases from earlier rows stay.
                                wrongColumnCount = PasteBendingWithAxialForceLoads(project, type, columnArray);
                                if (wrongColumnCount)
                                {
                                    MessageBox.Show(EC2.Properties.Resources.MustBeTwoColumn);
                                    break;
                                }
                            }
                            else if (type == EC2.Data.LoadsType.AxialForceWithBiaxialBending)
                            {
                                // The biaxial case needs exactly three columns: My, Mz, then N.
                                wrongColumnCount = PasteBiaxialBendingLoads(project, columnArray);
                                if (wrongColumnCount)
                                {
                                    MessageBox.Show(EC2.Properties.Resources.MustBeThreeColumn);
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from parsing, such as an empty cell or too many separators, end
                    // the paste here. Cases already added stay.
                    MessageBox.Show(ex.Message, EC2.Properties.Resources.WrongFormatForLoad, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                }

            }
        }

        /// <summary>
        /// Returns true only for a wrong column count. A NaN value skips the row silently and
        /// returns false. Otherwise it writes My, Mz and N into CurrentCase.Load, and AddLoadCase
        /// reads them from there.
        /// </summary>
        private bool PasteBiaxialBendingLoads(EC2.Data.ProjectData project, string[] columnNames)
        {
            if (columnNames.Length != 3)
                return true;

            string columnName1 = columnNames[0].ToString().Trim();
            string columnName2 = columnNames[1].ToString().Trim();
            string columnName3 = columnNames[2].ToString().Trim();

            // An empty cell after trimming throws, and the paste handler reports it as a wrong
            // load format.
            if (string.IsNullOrEmpty(columnName1) || columnName1 == "" ||
                string.IsNullOrEmpty(columnName2) || columnName2 == "" ||
                string.IsNullOrEmpty(columnName3) || columnName3 == "")
                throw new Exception(EC2.Properties.Resources.WrongFormatForLoad);

            columnName1 = removeWhiteSpacesAndDotSeparators(columnName1);
            columnName2 = removeWhiteSpacesAndDotSeparators(columnName2);
            columnName3 = removeWhiteSpacesAndDotSeparators(columnName3);

            var converter = new BraveRex.Converters.UnitsConverter();
            double bendingMomentY = (double)converter.ConvertBack(columnName1, typeof(double), null, null);
            double bendingMomentZ = (double)converter.ConvertBack(columnName2, typeof(double), null, null);
            double axialForceWithMoment = (double)converter.ConvertBack(columnName3, typeof(double), null, null);

            if (double.IsNaN(bendingMomentY) || double.IsNaN(bendingMomentZ) || double.IsNaN(axialForceWithMoment))
                return false;

            project.Issue.Design.AFWithBABending.CurrentCase.Load.My = (BraveRex.Data.DataCell)bendingMomentY;
            project.Issue.Design.AFWithBABending.CurrentCase.Load.Mz = (BraveRex.Data.DataCell)bendingMomentZ;
            project.Issue.Design.AFWithBABending.CurrentCase.Load.N = (BraveRex.Data.DataCell)axialForceWithMoment;

            AddLoadCase(project);
            BraveRex.FocusedControl.UpdateBindingSource();

            return false;
        }

        /// <summary>
        /// Column order is moment first, then axial force. Like the biaxial version, it returns
        /// true only when the column count is not two, and a NaN value skips the row.
        /// </summary>
        private bool PasteBendingWithAxialForceLoads(EC2.Data.ProjectData project, EC2.Data.LoadsType type, string[] columnNames)
        {
            if (columnNames.Length != 2)
                return true;

            string columnName1 = columnNames[0].ToString().Trim();
            string columnName2 = columnNames[1].ToString().Trim();

            if (string.IsNullOrEmpty(columnName1) || columnName1 == "" ||
                string.IsNullOrEmpty(columnName2) || columnName2 == "")
                throw new Exception(EC2.Properties.Resources.WrongFormatForLoad);

            columnName1 = removeWhiteSpacesAndDotSeparators(columnName1);
            columnName2 = removeWhiteSpacesAndDotSeparators(columnName2);

            var converter = new BraveRex.Converters.UnitsConverter();
            double simpleMoment = (double)converter.ConvertBack(columnName1, typeof(double), null, null);
            double axialForceWithMoment = (double)converter.ConvertBack(columnName2, typeof(double), null, null);

            if (double.IsNaN(simpleMoment) || double.IsNaN(axialForceWithMoment))
                return false;

            if (type != EC2.Data.LoadsType.AxialForceWithBending)
                return false;

            project.Issue.Design.AFWithBending.CurrentCase.Load.N = (BraveRex.Data.DataCell)axialForceWithMoment;
            project.Issue.Design.AFWithBending.CurrentCase.Load.M = (BraveRex.Data.DataCell)simpleMoment;

            AddLoadCase(project);
            BraveRex.FocusedControl.UpdateBindingSource();

            return false;
        }

        /// <summary>
        /// Each cell becomes a separate case. For example, "10\t20" under AxialForce adds N = 10
        /// and then N = 20. The first empty or NaN cell ends the row, dropping the cells after it.
        /// </summary>
        private void PasteSingleLoads(EC2.Data.ProjectData project, EC2.Data.LoadsType type, string[] columnArray)
        {
            for (int i = 0; i < columnArray.Length; i++)
            {
                string columnName = columnArray[i].Trim();

                if (string.IsNullOrEmpty(columnName))
                    return;

                if (columnName == "")
                    return;

                columnName = removeWhiteSpacesAndDotSeparators(columnName);

                var converter = new BraveRex.Converters.UnitsConverter();
                double value = (double)converter.ConvertBack(columnName, typeof(double), null, null);
                if (double.IsNaN(value))
                    return;

                if (type == EC2.Data.LoadsType.AxialForce)
                    project.Issue.Design.AxialForce.CurrentCase.Load.N = (BraveRex.Data.DataCell)value;
                else
                    project.Issue.Design.SimpleBending.CurrentCase.Load.M = (BraveRex.Data.DataCell)value;

                // The load field is overwritten and then added for each cell, so every case takes
                // the value of its own cell.
                AddLoadCase(project);
                BraveRex.FocusedControl.UpdateBindingSource();
            }
        }

        /// <summary>
        /// Counts ',' and '.' characters. Zero or one returns the input unchanged, and more than
        /// two throws. With exactly two, the first one is treated as a thousands separator and
        /// removed: "1.234,5" becomes "1234,5" and "1,234.5" becomes "1234.5". Whitespace is not
        /// removed here; callers trim the cells beforehand.
        /// </summary>
        private string removeWhiteSpacesAndDotSeparators(string incomeString)
        {
            char[] charArray = null;
            string stringWithCommaSeparator = "";
            int separatorsCounter = 0;
            bool isFirstSeparator;
            int limit1 = 1;
            int limit2 = 2;

            if (incomeString == null)
                return "";

            charArray = incomeString.ToCharArray();

            foreach (char currentChar in charArray)
            {
                if (currentChar.Equals(',') || currentChar.Equals('.'))
                    separatorsCounter++;
            }

            if (separatorsCounter <= limit1)
                return incomeString;

            if (separatorsCounter != limit2)
                throw new Exception(EC2.Properties.Resources.TooManySeparators);

            isFirstSeparator = true;

            foreach (char currentChar in charArray)
            {
                if ((currentChar.Equals(',') || currentChar.Equals('.')) && isFirstSeparator)
                {
                    isFirstSeparator = false;
                    continue;
                }

                stringWithCommaSeparator += currentChar;
            }

            return stringWithCommaSeparator;
        }

        /// <summary>
        /// Flushes pending input and shows a modal crack restriction parameters window bound to the
        /// project; without a project it does nothing.
        /// </summary>
        private void CrackRestrictionForDesignAF_Click(object sender, ExecutedRoutedEventArgs e)
        {
            var project = DataContext as EC2.Data.ProjectData;
            if (project == null)
                return;
            BraveRex.FocusedControl.UpdateBindingSource();
            var newWin = new EC2.Windows.CrackRestrictionParametersWindow(App.mainWindow);
            newWin.DataContext = project;
            newWin.ShowDialog();
        }

        /// <summary>
        /// Sets every tab item of the sending TabControl to the widest current ActualWidth. For
        /// example, widths 80, 120 and 95 all become 120.
        /// </summary>
        private void DesignDataForm_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var grid = sender as TabControl;
            if (grid == null)
                return;

            double maxWidth = 0;
            foreach (TabItem tabItem in grid.Items)
            {
                if (maxWidth > tabItem.ActualWidth)
                    continue;
                maxWidth = tabItem.ActualWidth;
            }

            foreach (TabItem subTabItem in grid.Items)
            {
                subTabItem.Width = maxWidth;
            }
        }
    }
}
