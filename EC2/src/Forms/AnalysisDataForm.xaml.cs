/*
 * A WPF form whose handlers read and edit the ProjectData set as its DataContext, and every
 * handler here that needs it returns without effect when the DataContext is not a ProjectData.
 * Combo-box selections, value changes and the analysis button all lead to Update, which recomputes
 * the rod steel area of the biaxial-bending case. Command handlers open modal buckling-selector
 * and crack-restriction windows bound to the same ProjectData. A text box whose converter turns
 * its text into NaN has its text reloaded from the bound value when it loses focus.
 */
using BraveRex.Kombinator;
using BraveRex.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using EC2.Data;
using BraveRex.Data;
using BraveRex;
using EC2.Windows;
using BraveRex.OldControls;
using System.Windows.Threading;
using EC2.Utils;

namespace EC2.Forms
{
    /// <summary>
    /// Logique d'interaction pour AnalysisDataForm.xaml
    /// </summary>
    public partial class AnalysisDataForm : UserControl
    {
        // Per-instance hook of the protection runtime; no readable form exists, so a partial method without body (no-op).
        static partial void PrepareForm(AnalysisDataForm instance);

        public AnalysisDataForm()
        {
            PrepareForm(this);
            InitializeComponent();
        }

        private void BarryAnalysis_Click(object sender, RoutedEventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Setting each tab header to zero size hides the headers while keeping the tabs, so the
        /// page can no longer be switched by clicking a header. The sender must be a TabControl
        /// whose items are all TabItem instances, or the cast fails.
        /// </summary>
        private void ToggleVisibility(object sender, RoutedEventArgs e)
        {
            foreach (TabItem item in (sender as TabControl).Items)
            {
                item.Width = 0;
                item.Height = 0;
            }
        }

        private void Control_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
                return;
            BindingExpression binding = textBox.GetBindingExpression(TextBox.TextProperty);
            if (binding == null)
                return;
            var bindingObject = binding.ParentBinding;
                // Only text boxes bound through a converter are handled, because the check below
                // relies on ConvertBack.
                if (bindingObject == null || bindingObject.Converter == null)
                        return;
                // ConvertBack is called with a null culture and parameter, and its result must be
                // a boxed double or the cast throws.
                double doubleValue = (double)bindingObject.Converter.ConvertBack(textBox.Text, typeof(double), null, null);
                // Valid numbers leave the text as typed. Only a NaN result, which the converter
                // produces for text it cannot read, reaches the refresh below.
                if (!double.IsNaN(doubleValue))
                        return;
                // Reloads the text from the bound source, so text that cannot be read is replaced
                // by the last stored value.
                binding.UpdateTarget();
        }

        #region Code behind

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Update();
        }

        private void AnalysisDataForm_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public void OpenBucklingSelectorY(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data == null) return;
            OpenBucklingSelector(data.Issue.Analysis.AFWithBending.BucklingY);
        }

        public void OpenBucklingSelectorYBiaxial(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data == null) return;
            OpenBucklingSelector(data.Issue.Analysis.AFWithBABending.BucklingY);
        }
        public void OpenBucklingSelectorZBiaxial(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data == null) return;
            OpenBucklingSelector(data.Issue.Analysis.AFWithBABending.BucklingZ);
        }

        public void OpenBucklingSelector(BucklingData bucklingData)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data == null) return;
            // Runs before the dialog is created, so any binding update it makes is done before the
            // modal window works on the same ProjectData.
            FocusedControl.UpdateBindingSource();
            BucklingSelectorWindow selecteur = new BucklingSelectorWindow(App.mainWindow);
            selecteur.DataContext = data;
            // The window is given the Y or Z buckling data of the axial-force-with-bending case
            // that the calling command chose.
            selecteur.Data = bucklingData;
            bool? result = selecteur.ShowDialog();
        }

        private void OpenCrackRestrictionWindow(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = DataContext as ProjectData;
            if (data == null) return;
            FocusedControl.UpdateBindingSource();
            CrackRestrictionParametersWindow crackRestrictionParametersWindow = new CrackRestrictionParametersWindow(App.mainWindow);
            crackRestrictionParametersWindow.DataContext = data;
            crackRestrictionParametersWindow.ShowDialog();
        }

        #endregion

        #region Calculations

        private double CircleArea(double diameter, int number)
        {
            // Total area of several equal round bars: number × π × d² / 4. For example, 4 bars of
            // diameter 12 give 4 × π × 144 / 4 ≈ 452.4.
            return number * System.Math.PI * diameter * diameter / 4;
        }



        private void Update()
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data == null) return;
            // The selected main-bar thickness is used as the diameter, and the rod count comes
            // from the biaxial case.
            double rodsArea = CircleArea((double)data.Element.MainBarsThickness.SelectedClone, data.Issue.Analysis.AFWithBABending.RodsNumber);
            data.Issue.Analysis.AFWithBABending.Case.Area.As.Value = rodsArea;
        }

        #endregion

        /// <summary>
        /// This overload handles value-changed events that carry double values, unlike the
        /// selection overload above, and it also recomputes the area.
        /// </summary>
        private void SelectionChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Update();
        }

        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Update();
        }
    }
}
