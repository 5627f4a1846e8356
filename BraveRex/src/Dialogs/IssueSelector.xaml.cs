/*
 * A WPF page that lists issues and handles the events raised by each list item's template. The
 * page's DataContext is expected to be a CommonData, which supplies the current issue and performs
 * removals. Expanding an item asks DetailsSelector for a Page type. That page is shown in a Frame
 * inside the item's panel, and collapsing the item hides it again. If the selector is unset,
 * expanding an item shows no details.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BraveRex.Data;

namespace BraveRex.Dialogs
{
    /// <summary>
    /// Interaction logic for IssueSelector.xaml
    /// </summary>
    public partial class IssueSelector : Page
    {
        public IIssueDetailsSelector m_DetailsSelector = null;

        public IssueSelector()
        {
            this.InitializeComponent();
        }

        public IIssueDetailsSelector DetailsSelector

        {

            get { return m_DetailsSelector; }

            set { m_DetailsSelector = value; }

        }

        /// <summary>
        /// Clearing and re-setting IsSelected on an item that is already selected raises the
        /// Unselected and Selected events again, so a click on the current item acts like a fresh
        /// selection.
        /// </summary>
        private void Panel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var item = sender as ListBoxItem;
            if (item == null) return;
            if (!item.IsSelected) return;
            item.IsSelected = false;
            item.IsSelected = true;
        }

        /// <summary>
        /// The item to remove is the button's parent panel's UnitBase context, or
        /// CommonData.CurrentIssue if that panel has none. Removal happens only on Yes, and the
        /// dialog defaults to No.
        /// </summary>
        private void RemoveIssueButton(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;

            if (btn == null) return;

            var panel = btn.Parent as Panel;

            if (panel == null) return;

            CommonData data = this.DataContext as CommonData;

            if (data == null) return;

            UnitBase item = panel.DataContext as UnitBase;

            if (item == null) item = data.CurrentIssue;

            if (item == null) return;

            var result = MessageBox.Show(string.Format(BraveRex.Properties.Resources.SureToRemoveIssue, item), BraveRex.Properties.Resources.RemoveIssue, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

            bool yes = (result == MessageBoxResult.Yes);

            if (!yes) return;

            data.RemoveIssue(item);
        }

        private void Border_Loaded(object sender, RoutedEventArgs e)
        {
            var border = sender as Border;

            if (border == null) return;

            // Stretches the ContentPresenter that hosts the templated Border so the item fills the
            // available width.
            ContentPresenter cp = (border.TemplatedParent as ContentPresenter);

            if (cp == null) return;

            cp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshDataContext();
        }

        /// <summary>
        /// Setting the DataContext to null and back forces every binding to re-evaluate, even
        /// though the object itself is unchanged.
        /// </summary>
        private void RefreshDataContext()
        {
            var context = this.DataContext;
            this.DataContext = null;
            this.DataContext = context;
        }

        /// <summary>
        /// The expander's parent panel must also contain a child Panel named ExpandableElement, and
        /// the first Frame inside that panel hosts the details page. If any piece is missing, the
        /// handler does nothing.
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            var exp = sender as Expander;

            if (exp == null) return;

            var panel = exp.Parent as Panel;

            if (panel == null) return;

            var data = this.DataContext as CommonData;

            if (data == null) return;

            var u = panel.DataContext as UnitBase;

            if (u == null) u = data.CurrentIssue;

            if (u == null) return;

            Panel expandable = null;

            foreach (UIElement item in panel.Children)
            {
                var child = item as Panel;

                if (child == null || child.Name != "ExpandableElement") continue;

                expandable = child;
                break;
            }

            if (expandable == null) return;

            Frame frame = null;

            foreach (UIElement item in expandable.Children)
            {
                var child = item as Frame;

                if (child == null) continue;

                frame = child;
                break;
            }

            if (frame == null) return;

            if (exp.IsExpanded)
            {
                if (m_DetailsSelector == null) return;

                Type type = m_DetailsSelector.SelectPage(u);

                // Types that do not derive from Page are ignored, so the frame keeps whatever it
                // showed before.
                if (type == null || !type.IsSubclassOf(typeof(Page))) return;

                var p = frame.Content as Page;

                // An existing page of the same type is reused. Otherwise a new page is created
                // through its parameterless constructor and the frame navigates to it.
                if (p == null || p.GetType() != type)
                {
                    p = Activator.CreateInstance(type) as Page;

                    frame.Navigate(p);
                }

                if (p != null)
                    p.DataContext = u;

                expandable.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Collapsing detaches the page from the unit by clearing its DataContext. The page
                // stays in the frame, so it can be reused the next time the item expands.
                var content = frame.Content as FrameworkElement;

                if (content != null)
                    content.DataContext = null;

                expandable.Visibility = System.Windows.Visibility.Collapsed;
            }

        }
    }
}
