/*
 * Groups side-menu items under a header inside an expander and controls which items and which
 * whole group are shown. Items live in the panel's children, and every lookup, index and
 * visibility pass counts only the SideMenuItem children, so other elements in the panel never
 * shift positions. Group visibility comes from the project indices list checked against the owning
 * menu's current project index. The owning menu is found by walking up the parent chain, so those
 * checks do nothing until the group has been placed under a SideMenuControl.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BraveRex.SideMenu
{
    /// <summary>
    /// Interaction logic for SideMenuGroup.xaml
    /// </summary>
    public partial class SideMenuGroup : UserControl
    {
        private Enum m_AssosiatedType;
        /// <summary>
        /// Starts empty; an empty list means GetVisibilityByProjectIndex keeps whatever visibility
        /// the group already has.
        /// </summary>
        private int[] m_ProjectIndices = { };

        public SideMenuGroup()
        {
            InitializeComponent();
            m_AssosiatedType = null;
        }

        public SideMenuControl ParentMenu
        {
            get
            {
                // Walks up the logical parents to the root and keeps the first SideMenuControl
                // met, so the nearest enclosing menu wins; null when the group is not inside one.
                FrameworkElement element = this.Parent as FrameworkElement;
                SideMenuControl menu = null;

                while (element != null)
                {
                    if (menu == null)
                    {
                        menu = element as SideMenuControl;
                    }

                    element = element.Parent as FrameworkElement;
                }

                return menu;
            }
        }

        public Enum AssosiatedType
        {
            get { return m_AssosiatedType; }
            set { m_AssosiatedType = value; }
        }

        public SideMenuItem Header
        {
            get { return header; }
            set { header = value; }
        }

        public System.Windows.Controls.Expander Expander
        {
            get { return expander; }
            set { expander = value; }
        }

        public bool IsExpanded
        {
            get { return expander.IsExpanded; }
            set { expander.IsExpanded = value; }
        }

        public SideMenuItem SelectedItem
        {
            get
            {
                // Returns the first selected item in panel order, or null if none is selected.
                foreach (UIElement element in panel.Children)
                {
                    SideMenuItem item = element as SideMenuItem;

                    if (item != null)
                    {
                        if (item.IsSelected)
                        {
                            return item;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gives the item's position counted among SideMenuItem children only, or -1 if it is not
        /// in this group.
        /// </summary>
        public int this[SideMenuItem item]
        {
            get
            {
                int count = 0;

                foreach (UIElement element in panel.Children)
                {
                    SideMenuItem menuItem = element as SideMenuItem;

                    if (menuItem != null)
                    {
                        if (item == menuItem)
                        {
                            return count;
                        }

                        count++;
                    }
                }

                return -1;
            }
        }

        public SideMenuItem this[int index]
        {
            get
            {
                // The index is counted down once per SideMenuItem; for index 2 the third item is
                // returned, and null comes back when the index is negative or past the end.
                foreach (UIElement element in panel.Children)
                {
                    SideMenuItem item = element as SideMenuItem;

                    if (item != null)
                    {
                        if (index-- == 0)
                        {
                            return item;
                        }
                    }
                }

                return null;
            }
        }

        public int[] ProjectIndices
        {
            get { return m_ProjectIndices; }
            set
            {
                // A null assignment is ignored, so the field is never null.
                if (value != null)
                {
                    m_ProjectIndices = value;

                    SideMenuControl menu = ParentMenu;

                    if (menu != null)
                    {
                        // Visibility is only recomputed when the group has a parent menu, the
                        // menu's selector is not TypeNone and the group is not the menu's first
                        // group.
                        if (menu.ProjectSelector != SideMenuControl.ProjectSelection.TypeNone)
                        {
                            if (!object.ReferenceEquals(this, menu.FirstGroup))
                            {
                                this.Visibility = GetVisibilityByProjectIndex(menu.ProjectIndex);
                            }
                        }
                    }
                }
            }
        }

        public Visibility GetVisibilityByProjectIndex(int projectIndex)
        {
            // With indices {2, 5}, project index 5 gives Visible and project index 3 gives
            // Collapsed; an empty list returns the current visibility unchanged.
            Visibility visibility = Visibility.Collapsed;

            if (m_ProjectIndices.Length == 0)
            {
                visibility = this.Visibility;
            }
            else
            {
                int i = m_ProjectIndices.Length - 1;

                while (i >= 0)
                {
                    if (m_ProjectIndices[i] == projectIndex)
                    {
                        visibility = Visibility.Visible;
                        break;
                    }

                    i--;
                }
            }

            return visibility;
        }

        public Visibility SeparatorVisibility
        {
            get { return this.separator.Visibility; }
            set { this.separator.Visibility = value; }
        }

        public void InsertMenuItem(SideMenuItem menuItem)
        {
            if (menuItem != null)
            {
                // An item added here is always marked as a top-level item, whatever it was before.
                menuItem.IsSubItem = false;

                // The count is taken before the add, so the name suffix is half the number of
                // children already present: with 4 children the suffix is 2.
                int itemCount = this.panel.Children.Count;

                if (!string.IsNullOrEmpty(this.Name))
                {
                    menuItem.Name = this.Name + OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(21298) + (itemCount / 2);
                }

                this.panel.Children.Add(menuItem);

                // When the new item arrives selected, the first earlier selected item found is
                // deselected; SelectedItem cannot be null here because the new item is itself
                // selected.
                if (menuItem.IsSelected)
                {
                    SideMenuItem item = this.SelectedItem;

                    if (item != menuItem)
                    {
                        item.IsSelected = false;
                    }
                }
            }
        }

        public void SetSubItemsVisibility(Visibility visibility, SideMenuItem exceptionItem, int maxItems = -1)
        {
            // The exception item gets the opposite setting: Visible becomes Collapsed, while
            // Hidden or Collapsed becomes Visible.
            Visibility fillVisibility = (visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;

            int count = 0;

            foreach (UIElement element in this.panel.Children)
            {
                SideMenuItem item = element as SideMenuItem;

                if (item != null)
                {
                    // A negative maxItems means no limit. With maxItems 2 and Collapsed, items 0
                    // and 1 are collapsed (the exception item shown) and items from 2 on are
                    // always Visible.
                    bool isMaxItemsReached = (maxItems >= 0) ? (count >= maxItems) : false;

                    if (isMaxItemsReached)
                    {
                        item.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        item.Visibility = (item == exceptionItem) ? fillVisibility : visibility;
                    }

                    count++;
                }
            }
        }

        /// <summary>
        /// Same rules as the overload above, but the exception is picked by its position among
        /// SideMenuItem children instead of by reference.
        /// </summary>
        public void SetSubItemsVisibility(Visibility visibility, int index, int maxItems = -1)
        {
            Visibility fillVisibility = (visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;

            int count = 0;

            foreach (UIElement element in panel.Children)
            {
                SideMenuItem item = element as SideMenuItem;

                if (item != null)
                {
                    if ((maxItems < 0) || (count < maxItems))
                    {
                        item.Visibility = (count == index) ? fillVisibility : visibility;
                    }
                    else
                    {
                        item.Visibility = Visibility.Visible;
                    }

                    count++;
                }
            }
        }

        public void SetSubItemsVisibilityForSecondGroup(Visibility visibility, int index)
        {
            int count = 0;

            foreach (UIElement element in panel.Children)
            {
                SideMenuItem item = element as SideMenuItem;

                if (item != null)
                {
                    // For index below 10 only the item at position 1 is collapsed; otherwise
                    // positions 2 and 4 are collapsed; every other item is made Visible.
                    if (index < 10)
                    {
                        if (count == 1)
                        {
                            item.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            item.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        if ((count == 2) || (count == 4))
                        {
                            item.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            item.Visibility = Visibility.Visible;
                        }
                    }

                    count++;
                }
            }
        }

        public void SetSubItemsVisibilityForThirdGroup(Visibility visibility, int index)
        {
            int count = 0;

            foreach (UIElement element in panel.Children)
            {
                SideMenuItem item = element as SideMenuItem;

                if (item != null)
                {
                    // For index 9 or lower every item is made Visible; above 9 the items at
                    // positions 0 and 1 are collapsed and the rest shown.
                    if (index <= 9)
                    {
                        item.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        if ((count == 0) || (count == 1))
                        {
                            item.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            item.Visibility = Visibility.Visible;
                        }
                    }

                    count++;
                }
            }
        }

        private void FrameworkElement_Loaded(object sender, RoutedEventArgs e)
        {
            // Acts only when the sender is a ContentPresenter whose templated parent is also a
            // ContentPresenter; that outer presenter is stretched to the full available width.
            ContentPresenter pr = sender as ContentPresenter;

            if (pr != null)
            {
                ContentPresenter p = pr.TemplatedParent as ContentPresenter;

                if (p != null)
                {
                    p.HorizontalAlignment = HorizontalAlignment.Stretch;
                }
            }
        }
    }
}
