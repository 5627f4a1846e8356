/*
 * Code-behind for a WPF user control bound to ProjectData. It tests whether a deflection type's
 * name appears in a delimited list, and opens a modal selector window that shares the control's
 * data context. When a textbox's focus changes, it converts the text back through the binding's
 * converter, and if the result is NaN it restores the source value.
 */
using EC2.Data;
using EC2.Windows;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EC2.Forms
{
    /// <summary>
    /// Логика взаимодействия для DeflectionDataForm.xaml
    /// </summary>
    public partial class DeflectionDataForm : UserControl
    {
        public DeflectionDataForm()
        {
            InitializeComponent();
        }
        public static bool IsSchemeExist(DeflectionType type, string deflectionList, char[] splitters)
        {
            // Empty entries are dropped, so repeated splitters add no blanks. For example, "A;;B"
            // split on ';' gives A and B, so type B returns true.
            string[] vs = deflectionList.Split(splitters, StringSplitOptions.RemoveEmptyEntries);
            for (int i = vs.Length - 1; i >= 0; --i)
                if (vs[i] == type.ToString())
                    return true;
            return false;
        }
        private void WindowStaticScheme(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(this.DataContext is ProjectData data))
            {
                return;
            }
            // Pushes the focused control's pending text to the source first, so the dialog sees
            // the current values.
            BraveRex.FocusedControl.UpdateBindingSource();

            DeflectionSelectorWindow deflectionSelectorWindow;
            deflectionSelectorWindow = new DeflectionSelectorWindow(App.mainWindow);
            deflectionSelectorWindow.DataContext = this.DataContext;
            var dialogValue = deflectionSelectorWindow.ShowDialog();
            if (dialogValue.HasValue)
            {
                dialogValue.Value.ToString();
            }
        }
        
        private void OnDataSupportNumberTextboxFocusChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var ctrl = sender as TextBox;
            if (ctrl == null)
                return;

            var binding = ctrl.GetBindingExpression(TextBox.TextProperty);
            if (binding == null) return;

            var parentBinding = binding.ParentBinding;
            if (parentBinding == null) return;

            if (parentBinding.Converter != null)
            {
                // ConvertBack gets a null parameter and culture, and its result must be a boxed
                // double for this cast.
                var value = (double)parentBinding.Converter.ConvertBack(ctrl.Text, typeof(double), null, null);
                // NaN marks text that failed to convert, so the textbox is reloaded from the bound
                // source.
                if (double.IsNaN(value))
                {
                    binding.UpdateTarget();
                }
            }
        }
        private void OnTextBoxLoaded(object sender, RoutedEventArgs e)
        {
       
        }
    }
}
