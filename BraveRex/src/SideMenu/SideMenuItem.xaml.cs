/*
 * Implements a WPF side-menu entry with an icon, a label, an optional sub-label, a completion
 * mark, a separator and a panel of nested sub-items. It finds its group and menu by walking up the
 * Parent chain, and on mouse-down it passes itself to the menu as the selected item. When a
 * selected item is hidden, it moves the menu's selection to a neighbouring visible item in the
 * same group. Per-project visibility comes from matching a list of project indices against the
 * menu's current project index. Pages and navigation data live in two small collections that are
 * created on first Add and whose indexers clamp out-of-range indices.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using BraveRex;


namespace BraveRex.SideMenu {

    public partial class SideMenuItem : UserControl {

        #region Constructor ///////////////////////////////////////////////////////////////////////

        public SideMenuItem() {
            InitializeComponent();
        }

        #endregion

        #region Properties ////////////////////////////////////////////////////////////////////////

        #region Items /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Climbs Parent links while each parent is a FrameworkElement. Returns the first
        /// SideMenuGroup found, or null if the chain ends or leaves FrameworkElement types first.
        /// </summary>
        public SideMenuGroup ParentGroup {
            get {
                FrameworkElement parent = this.Parent as FrameworkElement;

                while (parent != null && !(parent is SideMenuGroup))
                    parent = (parent.Parent as FrameworkElement);

                if (parent == null)
                    return null;
                else
                    return parent as SideMenuGroup;    
            }
        }

        /// <summary>
        /// Null whenever the item is not inside a group.
        /// </summary>
        public SideMenuControl ParentMenu {
            get {
                SideMenuGroup parentGroup = this.ParentGroup;
                if (parentGroup == null)
                    return null;

                return parentGroup.ParentMenu;
            }
        }

        #endregion

        #region Settings //////////////////////////////////////////////////////////////////////////

        bool _isSubItem = false;
        public bool IsSubItem {
            get { return _isSubItem; }
            set {
                _isSubItem = value;
                // Sub-items use a separate completed-icon style from the panel's resources, so
                // this must be set before the item is shown (AddSubItem does so).
                completedIcon.Style = (panel.Resources[this._isSubItem == true ? "SubCompletedIconStyle" : "CompletedIconStyle"] as Style);
            }
        }

        bool _isCompleted = false;
        public bool IsCompleted {
            get { return _isCompleted; }
            set {
                _isCompleted = value;
                completedIcon.Visibility = (_isCompleted == true ? Visibility.Visible : Visibility.Collapsed);
            }
        }

        bool _isSelectable = true;
        public bool IsSelectable {
            get { return _isSelectable; }
            set {
                _isSelectable = value;

                // This writes the field, not IsSelected, so the background or text colour set by
                // an earlier selection is not updated here.
                if (_isSelectable == false)
                    _isSelected = false;
            }
        }

        bool _isSelected = false;
        public bool IsSelected {
            get { return _isSelected; }
            set {
                // Selecting an unselectable item is a silent no-op. Deselecting it is also
                // ignored, so IsSelectable must be true to change the selection state either way.
                if (_isSelectable == false)
                    return;

                _isSelected = value;
                // Top-level items show selection as a light grey panel background. Sub-items show
                // it as white text instead, falling back to the system window-text colour.
                if (this.IsSubItem == false)
                    panel.Background = new SolidColorBrush((_isSelected == true ? Color.FromArgb(255, 242, 242, 242) : Colors.Transparent));
                else
                    text.Foreground = new SolidColorBrush((_isSelected == true ? Colors.White : SystemColors.WindowTextColor));
            }
        }

        /// <summary>
        /// Hides the base property. Only calls made through this type run the reselection logic
        /// below.
        /// </summary>
        public Visibility Visibility {
            get { return base.Visibility; }
            set {
                base.Visibility = value;

                // Nothing more to do when showing the item, or when hiding an item that is not
                // selected.
                if (value == Visibility.Visible || _isSelected == false)
                    return;

                SideMenuGroup group = this.ParentGroup;
                if (group == null)
                    return;

                // Searches backwards first, so hiding item 3 of a group where items 1 and 2 are
                // visible selects item 2.
                int itemIndex = group[this];

                //select previous visible item in this group
                for (int index = itemIndex - 1; index >= 0; index--) {
                    SideMenuItem visibleItem = group[index];
                    if (visibleItem != null && visibleItem.Visibility == Visibility.Visible) {
                        group.ParentMenu.SelectedItem = visibleItem;
                        return;
                    }
                }

                //select next visible item in this group
                for (int index = itemIndex + 1; ; index++) {
                    SideMenuItem visibleItem = group[index];
                    if (visibleItem == null)
                        return;

                    if (visibleItem.Visibility == Visibility.Visible) {
                        group.ParentMenu.SelectedItem = visibleItem;
                        return;
                    }
                }
            }
        }

        public Visibility SeparatorVisibility {
            get {
                return separator.Visibility;
            }
            set {
                separator.Visibility = value;
            }
        }

        int[] _projectIndices = new int[0];
        public int[] ProjectIndices {
            get {
                return _projectIndices;
            }
            set {
                // Null is ignored, so the array is never null and GetVisibilityByProjectIndex can
                // read Length safely.
                if (value == null)
                    return;

                _projectIndices = value;

                SideMenuGroup group = ParentGroup;
                SideMenuControl menu = ParentMenu;
                if (menu != null && group != null) {
                    // Visibility is left alone when the menu has no project selection or the item
                    // belongs to the menu's first group. Otherwise it goes through the custom
                    // Visibility setter, which may move the selection.
                    if (menu.ProjectSelector == SideMenuControl.ProjectSelection.TypeNone) return;
                    if (Object.ReferenceEquals(group, menu.FirstGroup)) return;

                    Visibility = GetVisibilityByProjectIndex(menu.ProjectIndex);
                }
            }
        }

        // Sichtbarkeit mittels ProjektIndex
        public Visibility GetVisibilityByProjectIndex(int projectIndex) {
            // An empty list means the item is not project-specific, so its current visibility is
            // kept.
            if (_projectIndices.Length == 0)
                return this.Visibility;

            Visibility visibility = Visibility.Collapsed;

            // Visible only if projectIndex appears in the list. For example, with indices {2, 5},
            // project 5 gives Visible and project 3 gives Collapsed.
            int index = _projectIndices.Length - 1;
            while (index >= 0) {
                if (_projectIndices[index] == projectIndex) {
                    visibility = Visibility.Visible;
                    break;
                }

                index--;
            }

            return visibility;
        }

        /// <summary>
        /// The handler is attached to MouseLeftButtonDown only while the item is enabled;
        /// panel_IsEnabledChanged attaches or detaches it when enabled state changes.
        /// </summary>
        MouseButtonEventHandler _menuElementClick;
        public MouseButtonEventHandler MenuElementClick {
            get { return _menuElementClick; }
            set {
                _menuElementClick = value;

                // A disabled item stores the handler without subscribing it; it is subscribed once
                // the enabled-changed handler reports true.
                if (IsEnabled == false)
                    return;

                this.MouseLeftButtonDown += _menuElementClick;
            }
        }

        #endregion

        #region Elements //////////////////////////////////////////////////////////////////////////

        public string ImagePath {
            get {
                if (icon == null)
                    return "";

                // Returns the Uri text of the current image, or an empty string when there is no
                // icon or image.
                return ((icon.Source) != null ? icon.Source.ToString() : "");
            }
            set {
                // A null or empty path hides the icon and leaves its previous Source in place.
                if (String.IsNullOrEmpty(value)) {
                    icon.Visibility = System.Windows.Visibility.Collapsed;
                    return;
                }

                icon.Visibility = System.Windows.Visibility.Visible;
                // RelativeOrAbsolute accepts both pack-style relative paths and full URIs.
                icon.Source = new BitmapImage(new Uri(value, UriKind.RelativeOrAbsolute));
            }
        }

        public Style ImageStyle {
            get { return icon.Style; }
            set { icon.Style = value; }
        }

        public string Label {
            get { return text.Text; }
            set { text.Text = value; }
        }
        
        public string SubLabel {
            get { return subText.Text; }
            set { 
                subText.Text = value;
                // The sub-label container collapses when the text is empty, so the item does not
                // keep blank space for it.
                subLabel.Visibility = (String.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible);
            }
        }

        string _typeDescription;
        public string TypeDescription {
            get {
                return _typeDescription;
            }
            set {
                // Only stored; assigning an equal value is skipped and nothing else reacts to it.
                if (_typeDescription == value)
                    return;

                _typeDescription = value;
            }
        }

        public Brush TextForeground {
            get { return text.Foreground; }
            set {
                // Applies to both labels. A later IsSelected change on a sub-item replaces the
                // main text brush again.
                text.Foreground = value;
                subText.Foreground = value;
            }
        }

        #endregion

        #region SubItems //////////////////////////////////////////////////////////////////////////

        public void AddSubItem(SideMenuItem subItem) {
            // IsSubItem is set before the item is added, so it gets the sub-item icon style and
            // text-colour selection.
            subItem.IsSubItem = true;
            this.panelSubItems.Children.Add(subItem);
        }

        #endregion

        #region Resource Management ///////////////////////////////////////////////////////////////

        PageCollection pages = new PageCollection();
        NavDataCollection navigationData = new NavDataCollection();

        public PageCollection Pages { get { return pages; } }
        public NavDataCollection NavData { get { return navigationData; } }

        /// <summary>
        /// The list is created on first Add. Count is -1 before that and 0 only after an Add.
        /// </summary>
        public class PageCollection {
            ObservableCollection<Page> pages = null;

            public int Count {
                get { return (pages == null ? -1 : pages.Count); }
            }

            public void Add(Page page) {
                if (pages == null)
                    pages = new ObservableCollection<Page>();

                pages.Add(page);
            }

            public Page this[int index] {
                get {
                    // Count <= 0 covers both the never-filled and the empty case, returning null.
                    if (Count <= 0)
                        return null;

                    // Out-of-range indices clamp instead of throwing: with 3 pages, index -2 gives
                    // page 0 and index 7 gives page 2.
                    if (index < 0)
                        return pages[0];

                    if (index < Count)
                        return pages[index];

                    return pages[Count - 1];
                }
            }
        }

        /// <summary>
        /// Same lazy creation, -1 Count and clamping indexer as PageCollection, holding
        /// NavigationBaseData.
        /// </summary>
        public class NavDataCollection {
            ObservableCollection<NavigationBaseData> navigationData;

            public int Count {
                get { return (navigationData == null ? -1 : navigationData.Count); }
            }

            public void Add(NavigationBaseData data) {
                if (navigationData == null)
                    navigationData = new ObservableCollection<NavigationBaseData>();

                navigationData.Add(data);
            }

            public NavigationBaseData this[int index] {
                get {
                    if (Count <= 0)
                        return null;

                    if (index < 0)
                        return navigationData[0];

                    if (index < Count)
                        return navigationData[index];

                    return navigationData[Count - 1];
                }
            }
        }

        #endregion

        #endregion 

        #region Events ////////////////////////////////////////////////////////////////////////////

        void panel_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // Adding or removing the stored click handler here keeps its subscription in step with
            // the enabled state.
            bool newValue = (bool)e.NewValue;

            if (newValue == true) {
                this.MouseLeftButtonDown += _menuElementClick;
            } else {
                this.MouseLeftButtonDown -= _menuElementClick;
            }
            
            // Disabled items dim every child of the panel to half opacity rather than relying on
            // control templates.
            foreach (UIElement element in panel.Children) {
                element.Opacity = (newValue == true ? 1.0 : 0.5);
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);

            // Reacts only to Name changes. Other properties pass through to the base handling
            // alone.
            if (e.Property.Name != "Name")
                return;

            // The item's Name is appended to each inner element's name, and each rename appends
            // again: a label named "label" becomes "labelHome" after Name "Home", then
            // "labelHomeX" after "X".
            label.Name = label.Name + this.Name;
            subLabel.Name = subLabel.Name + this.Name;
            text.Name = text.Name + this.Name;
            subText.Name = subText.Name + this.Name;
        }

        void panel_MouseDown(object sender, MouseButtonEventArgs e) {
            // Disabled or unselectable items ignore clicks, and an item outside any menu has
            // nowhere to report its selection.
            if (!this.IsEnabled || !IsSelectable)
                return;

            SideMenuControl menu = ParentMenu;
            if (menu == null)
                return;

            // Selection is routed through the menu rather than set on IsSelected directly.
            menu.SelectedItem = this;
        }

        #endregion 
    }
}
