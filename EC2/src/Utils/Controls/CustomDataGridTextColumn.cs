/*
 * Supplies a DataGrid template column that focuses the first TextBox inside a cell's editing
 * content and selects its text when the cell enters edit mode. A recursive search over the visual
 * tree locates that TextBox.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EC2.Utils.Controls
{
    public partial class CustomDataGridTextColumn : DataGridTemplateColumn
    {
        /// <summary>
        /// Each child is tested before its subtree is searched, so the first match in depth-first
        /// preorder wins. Returns null when no descendant has the requested type.
        /// </summary>
        private static childItem FindVisualChild<childItem>(DependencyObject a) where childItem : DependencyObject
        {
            for (int num = 0; num < VisualTreeHelper.GetChildrenCount(a); num++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(a, num);
                if (child != null && child is childItem)
                {
                    return (childItem)((object)child);
                }

                childItem child2 = FindVisualChild<childItem>(child);
                if (child2 != null)
                {
                    return child2;
                }
            }

            return default(childItem);
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            ContentPresenter presenter = editingElement as ContentPresenter;
            TextBox textBox = FindVisualChild<TextBox>(presenter);
            if (textBox != null)
            {
                textBox.Focus();
                // Selecting all the text lets the first keystroke replace the cell's whole value.
                textBox.SelectAll();
            }

            // Returns null whether or not a TextBox was found.
            return null;
        }

        // Per-instance hook of the protection runtime; no readable form exists, so a partial method without body (no-op).
        static partial void InitializeEditingTemplate(CustomDataGridTextColumn column);

        public CustomDataGridTextColumn()
        {
            InitializeEditingTemplate(this);
        }
    }
}
