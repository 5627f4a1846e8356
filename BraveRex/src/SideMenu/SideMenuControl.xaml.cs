/*
 * Hosts a vertical stack of SideMenuGroup controls, keeps one SideMenuItem selected across all of
 * them, and shows that item's page for the current project index in a target Frame. A selection
 * can come in through SelectedItem, InsertMenuGroup or the enum-typed dependency properties.
 * ChangeSelectedItem and ChangeProject raise vetoable events before ApplySelectedItem and
 * ApplyProject commit the change, and then ShowSelectedPage navigates. An item's position in a
 * group maps to an enum value by its position in Enum.GetValues, which keeps ProjectType and the
 * group-type properties in step with ProjectIndex and the selected item. Groups are addressed by
 * their position in mainControlStack, so insertion order decides which group is first, second and
 * so on.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace BraveRex.SideMenu
{
	/// <summary>
	/// Interaction logic for SideMenuControl.xaml
	/// </summary>
	public partial class SideMenuControl : UserControl
	{
		#region Enums

		/// <summary>
		/// Controls how the first group relates to the project. TypeNone unlinks it. TypeMenu makes
		/// selecting one of its items change ProjectIndex and raise ProjectChanging and
		/// ProjectChanged. TypePage updates the header and the sub-item visibility without changing
		/// ProjectIndex.
		/// </summary>
		public enum ProjectSelection
		{
            TypeNone,
			TypePage,
			TypeMenu
		}

		#endregion Enums

		#region Fields

		/// <summary>
		/// The one item currently marked IsSelected across all groups, or null before anything is
		/// selected.
		/// </summary>
		private SideMenuItem selectedItem = null;
		/// <summary>
		/// The last item whose own page was shown. ShowSelectedPage falls back to its page when the
		/// selected item has none for the current project index.
		/// </summary>
		private SideMenuItem lastShownItem = null;
		private Frame targetFrame = null;
		/// <summary>
		/// Defaults to TypeMenu, so selections in the first group change the project unless this is
		/// set otherwise.
		/// </summary>
		private ProjectSelection projectSelector = ProjectSelection.TypeMenu;
		public bool haveSimpleHeader = false;

		/// <summary>
		/// Registered without a default value, so ProjectIndex starts at 0 like any int dependency
		/// property. It shares ProjectTypeChanged with ProjectType, and the callback tells the two
		/// apart by e.Property.
		/// </summary>
		public static readonly DependencyProperty ProjectIndexProperty =
			DependencyProperty.Register(nameof(ProjectIndex), typeof(int), typeof(SideMenuControl), new PropertyMetadata(new PropertyChangedCallback(ProjectTypeChanged)));

		public static readonly DependencyProperty ProjectTypeProperty =
			DependencyProperty.Register(nameof(ProjectType), typeof(Enum), typeof(SideMenuControl), new PropertyMetadata(new PropertyChangedCallback(ProjectTypeChanged)));

		/// <summary>
		/// Holds the AssosiatedType of the group that owns the selected item. The numbered
		/// group-type properties below hold the enum value picked inside their own group.
		/// </summary>
		public static readonly DependencyProperty GroupTypeProperty =
			DependencyProperty.Register(nameof(GroupType), typeof(Enum), typeof(SideMenuControl), new PropertyMetadata(new PropertyChangedCallback(GroupTypeChanged)));

		/// <summary>
		/// All group-type properties share GroupTypeChanged, which tells them apart by e.Property.
		/// </summary>
		public static readonly DependencyProperty SecondGroupTypeProperty =
			DependencyProperty.Register(nameof(SecondGroupType), typeof(Enum), typeof(SideMenuControl), new PropertyMetadata(new PropertyChangedCallback(GroupTypeChanged)));

		public static readonly DependencyProperty ThirdGroupTypeProperty =
			DependencyProperty.Register(nameof(ThirdGroupType), typeof(Enum), typeof(SideMenuControl), new PropertyMetadata(new PropertyChangedCallback(GroupTypeChanged)));

		public static readonly DependencyProperty FourthGroupTypeProperty =
			DependencyProperty.Register(nameof(FourthGroupType), typeof(Enum), typeof(SideMenuControl), new PropertyMetadata(new PropertyChangedCallback(GroupTypeChanged)));

		public static readonly DependencyProperty FifthGroupTypeProperty =
			DependencyProperty.Register(nameof(FifthGroupType), typeof(Enum), typeof(SideMenuControl), new PropertyMetadata(new PropertyChangedCallback(GroupTypeChanged)));

		public static readonly DependencyProperty SixGroupTypeProperty =
			DependencyProperty.Register(nameof(SixGroupType), typeof(Enum), typeof(SideMenuControl), new PropertyMetadata(new PropertyChangedCallback(GroupTypeChanged)));

		public static readonly DependencyProperty SevenGroupTypeProperty =
			DependencyProperty.Register(nameof(SevenGroupType), typeof(Enum), typeof(SideMenuControl), new PropertyMetadata(new PropertyChangedCallback(GroupTypeChanged)));

		#endregion Fields

		#region Events

		/// <summary>
		/// Raised before a selection is applied. A handler can set SkipChanges to cancel the
		/// change.
		/// </summary>
		public event EventHandler<SideMenuEventArgs> ItemChanging;
		public event EventHandler<EventArgs> ItemChanged;

		public event EventHandler<ProjectTypeEventArgs> ProjectChanging;
		public event EventHandler<ProjectTypeEventArgs> ProjectChanged;

        /// <summary>
        /// Raised on every ShowSelectedPage call that has a target frame, with the previous and new
        /// page, even when the new page is null and no navigation follows.
        /// </summary>
        public event EventHandler<AttachedPageEventArgs> PageChanged;

		#endregion Events

		public SideMenuControl()
		{
			InitializeComponent();
		}

		#region Properties for Binding

        public bool HaveSimpleHeader
        {
            get { return haveSimpleHeader; }
            set { haveSimpleHeader = value; }
        }

		/// <summary>
		/// Changing the mode immediately re-runs NavigateToProject, so the selection, header and
		/// group visibility are recomputed for the current ProjectIndex.
		/// </summary>
		public ProjectSelection ProjectSelector
		{
			get
			{
				return projectSelector;
			}
			set
			{
				projectSelector = value;

				// Leaving TypePage makes the first group's sub-items visible again, undoing any
				// collapsing done in page mode.
				if (projectSelector != ProjectSelection.TypePage)
				{
					SideMenuGroup firstGroup = FirstGroup;

					if (firstGroup != null)
					{
						firstGroup.SetSubItemsVisibility(Visibility.Visible, null, -1);
					}
				}

				NavigateToProject(ProjectIndex);
			}
		}

		public int ProjectIndex
		{
			get { return (int)GetValue(ProjectIndexProperty); }
			set { SetValue(ProjectIndexProperty, value); }
		}

		public Enum ProjectType
		{
			get { return (Enum)GetValue(ProjectTypeProperty); }
			set { SetValue(ProjectTypeProperty, value); }
		}

		/// <summary>
		/// Handles both ProjectType and ProjectIndex. A new ProjectType is turned into its position
		/// in the enum and written to ProjectIndex, which re-enters this callback and navigates. A
		/// new ProjectIndex navigates directly.
		/// </summary>
		public static void ProjectTypeChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
		{
			SideMenuControl obj = element as SideMenuControl;

			if (obj == null)
			{
				return;
			}

			if (e.Property == ProjectTypeProperty)
			{
				int newTypeIndex = GetEnumIndex((Enum)e.NewValue);

				// A null enum value, or one that is not defined, gives -1 and leaves everything
				// unchanged.
				if (newTypeIndex < 0)
				{
					return;
				}

				// WPF only calls the callback when the value really changes, so an unchanged index
				// causes no navigation.
				obj.ProjectIndex = newTypeIndex;

				// The steps below collapse sub-items and apply only in TypePage mode.
				if (obj.projectSelector != ProjectSelection.TypePage)
				{
					return;
				}

				SideMenuGroup firstGroup = obj.FirstGroup;

				if (firstGroup != null)
				{
					firstGroup.SetSubItemsVisibility(Visibility.Collapsed, newTypeIndex, GetEnumValueCount((Enum)e.NewValue));
				}

				// Only for application type AppType.EC7FD are the second and third groups'
				// sub-items also collapsed for the new index.
				if (Workspace.GetApplicationType() != AppType.EC7FD)
				{
					return;
				}

				obj.SecondGroup.SetSubItemsVisibilityForSecondGroup(Visibility.Collapsed, newTypeIndex);
				obj.ThirdGroup.SetSubItemsVisibilityForThirdGroup(Visibility.Collapsed, newTypeIndex);
			}
			else if (e.Property == ProjectIndexProperty)
			{
				obj.NavigateToProject((int)e.NewValue);
			}
		}

		public Enum GroupType
		{
			get { return (Enum)GetValue(GroupTypeProperty); }
			set { SetValue(GroupTypeProperty, value); }
		}

		public Enum SecondGroupType
		{
			get { return (Enum)GetValue(SecondGroupTypeProperty); }
			set { SetValue(SecondGroupTypeProperty, value); }
		}

		public Enum ThirdGroupType
		{
			get { return (Enum)GetValue(ThirdGroupTypeProperty); }
			set { SetValue(ThirdGroupTypeProperty, value); }
		}

		public Enum FourthGroupType
		{
			get { return (Enum)GetValue(FourthGroupTypeProperty); }
			set { SetValue(FourthGroupTypeProperty, value); }
		}

		public Enum FifthGroupType
		{
			get { return (Enum)GetValue(FifthGroupTypeProperty); }
			set { SetValue(FifthGroupTypeProperty, value); }
		}

        public Enum SixGroupType
        {
            get { return (Enum)GetValue(SixGroupTypeProperty); }
            set { SetValue(SixGroupTypeProperty, value); }
        }
		
		public Enum SevenGroupType
		{
			get { return (Enum)GetValue(SevenGroupTypeProperty); }
			set { SetValue(SevenGroupTypeProperty, value); }
		}
		
		/// <summary>
		/// Acts only while an item is selected and belongs to a group. A numbered group-type change
		/// selects the matching item only when the current selection is already in that group. A
		/// GroupType change switches the selection to the group whose AssosiatedType equals the new
		/// value, picking the item given by that group's own type property.
		/// </summary>
		public static void GroupTypeChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
		{
			SideMenuControl obj = element as SideMenuControl;

			if (obj == null || obj.selectedItem == null)
			{
				return;
			}

			SideMenuGroup group = obj.selectedItem.ParentGroup;

			if (group == null)
			{
				return;
			}

			Enum newType = e.NewValue as Enum;

			if (newType == null)
			{
				return;
			}

			if (e.Property == SecondGroupTypeProperty)
			{
				if (group == obj.SecondGroup)
				{
					obj.SelectGroupItem(group, newType);
				}
			}
			else if (e.Property == ThirdGroupTypeProperty)
			{
				if (group == obj.ThirdGroup)
				{
					obj.SelectGroupItem(group, newType);
				}
			}
			else if (e.Property == FourthGroupTypeProperty)
			{
				if (group == obj.FourthGroup)
				{
					obj.SelectGroupItem(group, newType);
				}
			}
			else if (e.Property == FifthGroupTypeProperty)
			{
				if (group == obj.FifthGroup)
				{
					obj.SelectGroupItem(group, newType);
				}
			}
			else if (e.Property == SixGroupTypeProperty)
			{
				if (group == obj.SixGroup)
				{
					obj.SelectGroupItem(group, newType);
				}
			}
			else if (e.Property == SevenGroupTypeProperty)
			{
				if (group == obj.SevenGroup)
				{
					obj.SelectGroupItem(group, newType);
				}
			}
			else if (e.Property == GroupTypeProperty)
			{
				// When the current group has no AssosiatedType, a GroupType change is ignored.
				if (group.AssosiatedType == null)
				{
					return;
				}

				// The first group's item is chosen by ProjectType, because that group has no
				// group-type property of its own.
				if (newType.Equals(obj.FirstGroup.AssosiatedType))
				{
					obj.SelectGroupItem(obj.FirstGroup, obj.ProjectType);
				}
				else if (newType.Equals(obj.SecondGroup.AssosiatedType))
				{
					obj.SelectGroupItem(obj.SecondGroup, obj.SecondGroupType);
				}
				else if (newType.Equals(obj.ThirdGroup.AssosiatedType))
				{
					obj.SelectGroupItem(obj.ThirdGroup, obj.ThirdGroupType);
				}
				else if (newType.Equals(obj.FourthGroup.AssosiatedType))
				{
					obj.SelectGroupItem(obj.FourthGroup, obj.FourthGroupType);
				}
				else if (newType.Equals(obj.FifthGroup.AssosiatedType))
				{
					obj.SelectGroupItem(obj.FifthGroup, obj.FifthGroupType);
				}
				else if (newType.Equals(obj.SixGroup.AssosiatedType))
				{
					obj.SelectGroupItem(obj.SixGroup, obj.SixGroupType);
				}
				else if (newType.Equals(obj.SevenGroup.AssosiatedType))
				{
					obj.SelectGroupItem(obj.SevenGroup, obj.SevenGroupType);
				}
			}
		}

		/// <summary>
		/// Selects the item whose position in menuGroup equals the enum value's position in its
		/// type. For example, the second value of the enum selects menuGroup[1]. Unlike
		/// ChangeSelectedItem, it raises no ItemChanging, so the change cannot be vetoed. It
		/// returns false when nothing changed.
		/// </summary>
		private bool SelectGroupItem(SideMenuGroup menuGroup, Enum projectTypeValue)
		{
			if (menuGroup == null)
			{
				return false;
			}

			int itemIndex = GetEnumIndex(projectTypeValue);

			if (itemIndex < 0)
			{
				return false;
			}

			SideMenuItem item = menuGroup[itemIndex];

			if (item == null || item == this.selectedItem)
			{
				return false;
			}

			if (this.selectedItem != null)
			{
				this.selectedItem.IsSelected = false;
			}

			this.selectedItem = item;
			this.selectedItem.IsSelected = true;

			EventHandler<EventArgs> handler = this.ItemChanged;
			handler?.Invoke(this, new EventArgs());

			ShowSelectedPage();

			return true;
        }

		#endregion Properties for Binding

		#region Navigation

		/// <summary>
		/// Switching frames empties the old frame's Content before the selected page is shown in
		/// the new one.
		/// </summary>
		public Frame TargetFrame
		{
			get { return this.targetFrame; }
			set
			{
				if (this.targetFrame != null)
				{
					this.targetFrame.Content = null;
				}

				this.targetFrame = value;

				ShowSelectedPage();
			}
		}

		public Page AttachedPage
		{
			get { return this.targetFrame == null ? null : this.targetFrame.Content as Page; }
		}

        /// <summary>
        /// Items that belong to another SideMenuControl are ignored. Other items go through
        /// ChangeSelectedItem, so ItemChanging can still veto them.
        /// </summary>
        public SideMenuItem SelectedItem
        {
            get { return this.selectedItem; }

            set
            {
                if (value.ParentMenu != this)
                {
                    return;
                }

                ChangeSelectedItem(value);
            }
        }

		/// <summary>
		/// Runs whenever ProjectIndex changes. If the selection is in the first group, it moves the
		/// selection to that group's item at projectIndex. It then shows the page, updates the
		/// header, syncs ProjectType, and sets the visibility of every other group and its items
		/// for the new index.
		/// </summary>
		private void NavigateToProject(int projectIndex)
		{
			SideMenuGroup group;

			if (this.selectedItem == null)
			{
				group = null;
			}
			else
			{
				group = this.selectedItem.ParentGroup;
			}

			// The selection follows the project only when it is already in the first group. A
			// selection in another group keeps its item and just shows that item's page for the
			// new index.
			if (this.projectSelector != ProjectSelection.TypeNone && group == this.FirstGroup)
			{
				SideMenuItem item = group == null ? null : group[projectIndex];

				if (item != this.selectedItem)
				{
					if (this.selectedItem != null)
					{
						this.selectedItem.IsSelected = false;
					}

					this.selectedItem = item;
					this.selectedItem.IsSelected = true;

					EventHandler<EventArgs> handler = this.ItemChanged;
					handler?.Invoke(this, new EventArgs());
				}
			}

			ShowSelectedPage();
			UpdateFirstGroupHeader(projectIndex);

			// Keeps ProjectType in step with the index. For an enum with values A, B and C, index
			// 2 gives C. An index past the end, or a null ProjectType, leaves ProjectType
			// unchanged.
			Enum projectType = GetEnumValueByIndex(this.ProjectIndex, this.ProjectType);

			if (projectType != null)
			{
				this.ProjectType = projectType;
			}

			if (this.ProjectSelector == ProjectSelection.TypeNone)
			{
				return;
			}

			// In TypeNone mode group visibility is not tied to the project index, so this loop is
			// skipped.
			foreach (UIElement element in this.mainControlStack.Children)
			{
				SideMenuGroup menuGroup = element as SideMenuGroup;

				if (menuGroup == null || menuGroup == this.FirstGroup)
				{
					continue;
				}

				menuGroup.Visibility = menuGroup.GetVisibilityByProjectIndex(projectIndex);

				foreach (UIElement child in menuGroup.panel.Children)
				{
					SideMenuItem item = child as SideMenuItem;

					if (item != null)
					{
						item.Visibility = item.GetVisibilityByProjectIndex(projectIndex);
					}
				}
			}
		}

        /// <summary>
        /// Picks the selected item's page for ProjectIndex, or the last shown item's page when the
        /// selected item has none. It raises PageChanged, optionally calls a named method on the
        /// page through reflection, and then navigates the frame.
        /// </summary>
        private void ShowSelectedPage()
        {
			if (this.targetFrame == null)
			{
				return;
			}

			Page previousPage = this.targetFrame.Content as Page;
			Page selectedPage = this.selectedItem == null ? null : this.selectedItem.Pages[this.ProjectIndex];
			Page page = selectedPage;

			// The fallback keeps the previous content on screen when the new selection has no page
			// for this project.
			if (page == null && this.lastShownItem != null)
			{
				page = this.lastShownItem.Pages[this.ProjectIndex];
			}

			EventHandler<AttachedPageEventArgs> handler = this.PageChanged;
			handler?.Invoke(this, new AttachedPageEventArgs(previousPage, page));

			if (page == null)
			{
				return;
			}

			// lastShownItem is updated only when the page came from the selected item itself, not
			// from the fallback.
			if (selectedPage != null)
			{
				this.lastShownItem = this.selectedItem;
			}

			NavigationBaseData navData = this.selectedItem == null ? null : this.selectedItem.NavData[this.ProjectIndex];

			if (navData != null && !string.IsNullOrEmpty(navData.NavigationMethod))
			{
				// NavData.NavigationMethod names a public instance method on the page type. It is
				// looked up with GetMethod and called with the NavigationBaseData as its single
				// argument before navigation, and nothing is called when no such method exists.
				MethodInfo method = page.GetType().GetMethod(navData.NavigationMethod);

				if (method != null)
				{
					method.Invoke(page, new object[] { navData });
				}
			}

			this.targetFrame.Navigate(page);

			FocusedControl.FocusedElement = this.SelectedItem;
        }

		#endregion Navigation

		#region Groups

		public SideMenuGroup FirstGroup
		{
			get { return GetGroupByIndex(0); }
		}

		public SideMenuGroup SecondGroup
		{
			get { return GetGroupByIndex(1); }
		}

		public SideMenuGroup ThirdGroup
		{
			get { return GetGroupByIndex(2); }
		}

		public SideMenuGroup FourthGroup
		{
			get { return GetGroupByIndex(3); }
		}

		public SideMenuGroup FifthGroup
		{
			get { return GetGroupByIndex(4); }
		}

        public SideMenuGroup SixGroup
        {
            get { return GetGroupByIndex(5); }
        }

		public SideMenuGroup SevenGroup
		{
			get { return GetGroupByIndex(6); }
		}

		/// <summary>
		/// Returns null for an index out of range or a child that is not a SideMenuGroup, so
		/// callers must handle missing groups.
		/// </summary>
		public SideMenuGroup GetGroupByIndex(int index)
		{
			SideMenuGroup group;

			if ((index >= 0) && (index < this.mainControlStack.Children.Count))
			{
				group = this.mainControlStack.Children[index] as SideMenuGroup;
			}
			else
			{
				group = null;
			}

			return group;
		}

		#endregion Groups

		#region Title

		public object Title
		{
			get { return this.title.Content; }
			set { this.title.Content = value; }
        }

        #endregion Title

        #region MenuItem Handling

        /// <summary>
        /// Appends a group to the stack and gives names to the group, its header and any unnamed
        /// items. It then applies project-index visibility and takes over the group's preselected
        /// item, if any, through ChangeSelectedItem.
        /// </summary>
        public void InsertMenuGroup(SideMenuGroup menuGroup, string menuGroupName = null)
        {
            if (menuGroup == null)
            {
                return;
            }

            bool isFirstGroup = this.mainControlStack.Children.Count == 0;

            if (isFirstGroup)
            {
                menuGroup.SeparatorVisibility = Visibility.Collapsed;
            }

            if (menuGroupName != null)
            {
                menuGroup.Name = "Group" + menuGroupName;
            }
            else
            {
                // Without a name the group is numbered by its position, so the third inserted
                // group becomes "Group2".
                menuGroup.Name = "Group" + this.mainControlStack.Children.Count;
            }

            // The header is always numbered by position, even when menuGroupName is given.
            menuGroup.Header.Name = "GroupHeader" + this.mainControlStack.Children.Count;

			// Walks the group indexer upward until it returns null. An unnamed item at position 1
			// of "Group2" becomes "Group2Item1".
			int i = 0;
			SideMenuItem menuItem = menuGroup[i];

			while (menuItem != null)
			{
				if (string.IsNullOrEmpty(menuItem.Name))
				{
					menuItem.Name = menuGroup.Name + "Item" + i;
				}

				i++;
				menuItem = menuGroup[i];
			}

            this.mainControlStack.Children.Add(menuGroup);

            // In project mode the first group is not filtered by project index, so only the other
            // groups are.
            if (this.ProjectSelector == ProjectSelection.TypeNone || !isFirstGroup)
            {
                menuGroup.Visibility = menuGroup.GetVisibilityByProjectIndex(this.ProjectIndex);

                foreach (UIElement element in menuGroup.panel.Children)
                {
                    SideMenuItem item = element as SideMenuItem;

                    if (item != null)
                    {
                        item.Visibility = item.GetVisibilityByProjectIndex(this.ProjectIndex);
                    }
                }
            }

            SideMenuItem groupSelectedItem = menuGroup.SelectedItem;

            if (groupSelectedItem == null)
            {
                return;
            }

            // The preselected item goes through the vetoable path, so ItemChanging, project
            // changes and ItemChanged may fire during insertion.
            ChangeSelectedItem(groupSelectedItem);
        }

        #endregion MenuItem Handling

        #region Public Helper Methods

		/// <summary>
		/// Finds the group by the string form of its AssosiatedType, which is the enum member's
		/// name, and shows or collapses it. An unknown name does nothing.
		/// </summary>
		public void SideMenuGroupVisibilite(string groupAsosiatedType, bool isVisibilite)
		{
            SideMenuGroup group = this.FindGroupByAssociatedType(groupAsosiatedType);
		
            if (group == null)
			{
				return;
			}

			group.Visibility = ToVisibility(isVisibilite);
        }

		/// <summary>
		/// Shows or collapses the items at the given positions in the group's panel. Positions out
		/// of range, or children that are not SideMenuItems, are skipped one at a time without
		/// stopping the rest.
		/// </summary>
		public void SideMenuItemVisibilite(string groupAsosiatedType, int[] sideMenuItemIndex, bool isVisibilite)
		{
            SideMenuGroup searchGroup = this.FindGroupByAssociatedType(groupAsosiatedType);

            if (searchGroup == null)
            {
                return;
            }

            int countOfSideMenuItems = searchGroup.panel.Children.Count;

            if (sideMenuItemIndex == null || sideMenuItemIndex.Length <= 0)
            {
                return;
            }

			for (int index = 0; index < sideMenuItemIndex.Length; index++)
			{
				int tmp = sideMenuItemIndex[index];
                
                if (tmp < 0 || tmp >= countOfSideMenuItems)
                {
                    continue;
                }

                SideMenuItem item = searchGroup.panel.Children[tmp] as SideMenuItem;

                if (item == null)
                {
                    continue;
                }

                item.Visibility = ToVisibility(isVisibilite);
            }
        }

        #endregion Public Helper Methods

        #region Private Helper Methods

		/// <summary>
		/// Returns the first group in stack order whose AssosiatedType.ToString() equals the
		/// argument. Groups without an AssosiatedType are skipped.
		/// </summary>
		private SideMenuGroup FindGroupByAssociatedType(string associatedType)
		{
			if (this.mainControlStack == null)
			{
				return null;
			}

			foreach (object element in this.mainControlStack.Children)
			{
				SideMenuGroup group = element as SideMenuGroup;

				if (group == null || group.AssosiatedType == null)
				{
					continue;
				}

				if (group.AssosiatedType.ToString() == associatedType)
				{
					return group;
				}
			}

			return null;
		}

		private Visibility ToVisibility(bool isVisible)
		{
			return isVisible ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Raises ItemChanging with the old and new item. If any handler sets SkipChanges, nothing
		/// is applied and false is returned.
		/// </summary>
		private bool ChangeSelectedItem(SideMenuItem newItem)
		{
			if (this.ItemChanging != null)
			{
				SideMenuEventArgs e = new SideMenuEventArgs(this.selectedItem, newItem);
				this.ItemChanging(this, e);

				if (e.SkipChanges)
				{
					return false;
				}
			}

			return this.ApplySelectedItem(newItem);
		}

		/// <summary>
		/// Commits a selection. A first-group item may change the project first, an item in groups
		/// two to seven updates that group's type property and GroupType, and then the selection,
		/// the ItemChanged event and the page are updated. It returns false only when the project
		/// change was vetoed.
		/// </summary>
		private bool ApplySelectedItem(SideMenuItem newItem)
		{
			if (newItem == null)
			{
				// A null item is treated as success and changes nothing.
				return true;
			}

			SideMenuGroup menuGroup = newItem.ParentGroup;

			if (this.projectSelector != ProjectSelection.TypeNone && menuGroup == this.FirstGroup)
			{
				int itemIndex = menuGroup[newItem];
				int projectTypeCount = GetEnumValueCount(this.ProjectType);

				// A project change happens only for items within the ProjectType enum's range, or
				// always when that count is unknown (-1). With a three-value enum, item index 4 is
				// selected without changing the project.
				if (projectTypeCount < 0 || itemIndex < projectTypeCount)
				{
					if (!this.ChangeProject(itemIndex))
					{
						return false;
					}

					// The header is refreshed only for a real change. When the old item was also
					// in the first group, the ProjectIndex callback has already selected newItem
					// and updated the header.
					if (newItem != this.selectedItem)
					{
						this.UpdateFirstGroupHeader(itemIndex);
					}
				}
			}

			// Setting the group-type property can re-enter GroupTypeChanged, but SelectGroupItem
			// there acts only when the current selection is already in this group.
			if (menuGroup == this.SecondGroup)
			{
				Enum groupType = GetEnumValueByIndex(menuGroup[newItem], this.SecondGroupType);

				if (groupType != null)
				{
					this.SecondGroupType = groupType;

					if (menuGroup.AssosiatedType != null)
					{
						this.GroupType = menuGroup.AssosiatedType;
					}
				}
			}
			else if (menuGroup == this.ThirdGroup)
			{
				Enum groupType = GetEnumValueByIndex(menuGroup[newItem], this.ThirdGroupType);

				if (groupType != null)
				{
					this.ThirdGroupType = groupType;

					if (menuGroup.AssosiatedType != null)
					{
						this.GroupType = menuGroup.AssosiatedType;
					}
				}
			}
			else if (menuGroup == this.FourthGroup)
			{
				Enum groupType = GetEnumValueByIndex(menuGroup[newItem], this.FourthGroupType);

				if (groupType != null)
				{
					this.FourthGroupType = groupType;

					if (menuGroup.AssosiatedType != null)
					{
						this.GroupType = menuGroup.AssosiatedType;
					}
				}
			}
			else if (menuGroup == this.FifthGroup)
			{
				Enum groupType = GetEnumValueByIndex(menuGroup[newItem], this.FifthGroupType);

				if (groupType != null)
				{
					this.FifthGroupType = groupType;

					if (menuGroup.AssosiatedType != null)
					{
						this.GroupType = menuGroup.AssosiatedType;
					}
				}
			}
			else if (menuGroup == this.SixGroup)
			{
				Enum groupType = GetEnumValueByIndex(menuGroup[newItem], this.SixGroupType);

				if (groupType != null)
				{
					this.SixGroupType = groupType;

					if (menuGroup.AssosiatedType != null)
					{
						this.GroupType = menuGroup.AssosiatedType;
					}
				}
			}
			else if (menuGroup == this.SevenGroup)
			{
				Enum groupType = GetEnumValueByIndex(menuGroup[newItem], this.SevenGroupType);

				if (groupType != null)
				{
					this.SevenGroupType = groupType;

					if (menuGroup.AssosiatedType != null)
					{
						this.GroupType = menuGroup.AssosiatedType;
					}
				}
			}

			// Reselecting the current item, or an item already selected by the ProjectIndex
			// callback, raises no ItemChanged and does not navigate again.
			if (newItem == this.selectedItem)
			{
				return true;
			}

			if (this.selectedItem != null)
			{
				this.selectedItem.IsSelected = false;
			}

			this.selectedItem = newItem;
			this.selectedItem.IsSelected = true;

			EventHandler<EventArgs> handler = this.ItemChanged;
			handler?.Invoke(this, new EventArgs());

			this.ShowSelectedPage();

			return true;
		}

		/// <summary>
		/// Only TypeMenu mode changes the project. Other modes report success without touching
		/// ProjectIndex. ProjectChanging carries the old and new index and enum values, and
		/// SkipChanges vetoes the change.
		/// </summary>
		private bool ChangeProject(int projectIndex)
		{
			if (this.projectSelector != ProjectSelection.TypeMenu)
			{
				return true;
			}

			if (this.ProjectChanging != null)
			{
				Enum value = GetEnumValueByIndex(this.ProjectIndex, this.ProjectType);
				Enum value2 = GetEnumValueByIndex(projectIndex, this.ProjectType);
				ProjectTypeEventArgs e = new ProjectTypeEventArgs(this.ProjectIndex, projectIndex, value, value2);
				this.ProjectChanging(this, e);

				if (e.SkipChanges)
				{
					return false;
				}
			}

			return this.ApplyProject(projectIndex);
        }

		/// <summary>
		/// Setting ProjectIndex triggers NavigateToProject through the property callback before
		/// ProjectType is synced and ProjectChanged is raised. The previous index and type are
		/// captured first so the event can report them.
		/// </summary>
		private bool ApplyProject(int projectIndex)
		{
			int previousProjectIndex = this.ProjectIndex;
			Enum previousProjectType = this.ProjectType;
			this.ProjectIndex = projectIndex;

			Enum newProjectType = GetEnumValueByIndex(this.ProjectIndex, this.ProjectType);

			if (newProjectType != null)
			{
				this.ProjectType = newProjectType;
			}

			if (this.ProjectChanged != null)
			{
				ProjectTypeEventArgs e = new ProjectTypeEventArgs(previousProjectIndex, this.ProjectIndex, previousProjectType, this.ProjectType);
				this.ProjectChanged(this, e);
			}

			return true;
        }

		/// <summary>
		/// Returns false in TypeNone mode, or when there is no first group or no item at
		/// projectIndex. Otherwise it may collapse sub-items in TypePage mode and copies the item's
		/// description, or its Label when the description is empty, and its ImagePath into the
		/// group header.
		/// </summary>
		private bool UpdateFirstGroupHeader(int projectIndex)
		{
			if (this.projectSelector == ProjectSelection.TypeNone)
			{
				return false;
			}

			SideMenuGroup firstGroup = this.FirstGroup;

			if (firstGroup == null)
			{
				return false;
			}

			SideMenuItem item = firstGroup[projectIndex];

			if (item == null)
			{
				return false;
			}

			if (this.projectSelector == ProjectSelection.TypePage)
			{
				firstGroup.SetSubItemsVisibility(Visibility.Collapsed, item, GetEnumValueCount(this.ProjectType));
			}

			if (!this.HaveSimpleHeader)
			{
				SideMenuItem header = firstGroup.Header;
				header.SubLabel = string.IsNullOrEmpty(item.TypeDescription) ? item.Label : item.TypeDescription;
				header.ImagePath = item.ImagePath;
			}

			return true;
		}

		/// <summary>
		/// Returns the enum value at the given position among the values of enumValue's type, using
		/// only the type of enumValue. For example, (1, C) with values A, B and C gives B. It
		/// returns null for a negative or too-large index, or when enumValue is null or undefined.
		/// </summary>
		private static Enum GetEnumValueByIndex(int index, Enum enumValue)
		{
			if (index < 0 || enumValue == null)
			{
				return null;
			}

			Type enumType = enumValue.GetType();

			if (!Enum.IsDefined(enumType, enumValue))
			{
				return null;
			}

			Array values = Enum.GetValues(enumType);

			if (index >= values.Length)
			{
				return null;
			}

			return values.GetValue(index) as Enum;
		}

		/// <summary>
		/// The inverse of GetEnumValueByIndex, giving the position in Enum.GetValues order, or -1
		/// for a null or undefined value.
		/// </summary>
		private static int GetEnumIndex(Enum enumValue)
		{
			if (enumValue == null)
			{
				return -1;
			}

			if (!Enum.IsDefined(enumValue.GetType(), enumValue))
			{
				return -1;
			}

			return Array.IndexOf(Enum.GetValues(enumValue.GetType()), enumValue);
		}

		/// <summary>
		/// The number of values in the enum type, or -1 for a null or undefined value, which
		/// callers treat as an unknown count.
		/// </summary>
		private static int GetEnumValueCount(Enum enumValue)
		{
			if (enumValue == null || !Enum.IsDefined(enumValue.GetType(), enumValue))
			{
				return -1;
			}

			return Enum.GetValues(enumValue.GetType()).Length;
		}

        #endregion Private Helper Methods
    }
}
