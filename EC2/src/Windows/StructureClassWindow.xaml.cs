/*
 * Code-behind for a WPF dialog whose text boxes are bound through converters. When a box gains
 * keyboard focus, its text is run back through the binding's converter, and if that yields NaN,
 * the box is reloaded from the bound source.
 */
using EC2.Data;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace EC2.Windows
{
    /// <summary>
    /// Interaction logic for StructureClassWindow.xaml
    /// </summary>
    public partial class StructureClassWindow : Window
    {
        public StructureClassWindow()
        {
            InitializeComponent();
        }

        public StructureClassWindow(Window owner)
        {
            InitializeComponent();

            this.Owner = owner;
            this.Background = owner.Background;
        }

        void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            if (textbox == null)
                return;

            var binding = textbox.GetBindingExpression(TextBox.TextProperty);
            if (binding == null)
                return;

            var contentBinding = binding.ParentBinding;
            if (contentBinding == null)
                return;

            if (contentBinding.Converter == null)
                return;

            var result = (double)contentBinding.Converter.ConvertBack(textbox.Text, typeof(double), null, null);
            // Any number, including infinities, leaves the box as typed; only NaN leads to the
            // reload below.
            if (!double.IsNaN(result))
                return;

            // Replaces the text that converts to NaN with the source's current value.
            binding.UpdateTarget();
        }
    }
}
