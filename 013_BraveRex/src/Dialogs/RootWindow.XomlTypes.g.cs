#pragma warning disable 1591

namespace BraveRex.Dialogs {
    
    
    /// <summary>
    /// RootWindow
    /// </summary>
    public class RootWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        #line 27 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        public event BraveRex.Dialogs.RootWindow.DataContextChooser dataContextChooser;
        
        #line default
        #line hidden
        
        private bool newDataContextLogic;
        
        
        #line 82 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal BraveRex.Dialogs.RootWindow mainWindow;
        
        #line default
        #line hidden
        
        
        #line 296 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.Menu MainMenu;
        
        #line default
        #line hidden
        
        
        #line 302 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem FileMenu;
        
        #line default
        #line hidden
        
        
        #line 306 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem NewMenu;
        
        #line default
        #line hidden
        
        
        #line 309 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem OpenMenu;
        
        #line default
        #line hidden
        
        
        #line 312 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem SaveMenu;
        
        #line default
        #line hidden
        
        
        #line 315 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem SaveAsMenu;
        
        #line default
        #line hidden
        
        
        #line 318 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem ExitMenu;
        
        #line default
        #line hidden
        
        
        #line 324 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem LanguageMenu;
        
        #line default
        #line hidden
        
        
        #line 327 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem LanguageSettingsMenu;
        
        #line default
        #line hidden
        
        
        #line 330 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem CoefficientsSettingsMenu;
        
        #line default
        #line hidden
        
        
        #line 333 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem UnitsSettingsMenu;
        
        #line default
        #line hidden
        
        
        #line 336 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem CombinationFactors;
        
        #line default
        #line hidden
        
        
        #line 341 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem HelpMainMenu;
        
        #line default
        #line hidden
        
        
        #line 344 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem LicenseMenu;
        
        #line default
        #line hidden
        
        
        #line 347 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem UpdatesMenu;
        
        #line default
        #line hidden
        
        
        #line 350 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.MenuItem AboutMenu;
        
        #line default
        #line hidden
        
        
        #line 355 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.Label tbUpdateNotification;
        
        #line default
        #line hidden
        
        
        #line 362 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.Border leftBorder;
        
        #line default
        #line hidden
        
        
        #line 364 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal BraveRex.SideMenu.SideMenuControl sideMenu;
        
        #line default
        #line hidden
        
        
        #line 373 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.Border rightBorder;
        
        #line default
        #line hidden
        
        
        #line 377 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        internal System.Windows.Controls.Frame pageFrame;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        public System.Windows.Controls.Menu Menu {
            get {
                return this.MainMenu;
            }
        }
        
        public void RefreshLanguageMenu() {
        }
        
        public BraveRex.SideMenu.SideMenuControl SideMenu {
            get {
                return this.sideMenu;
            }
        }
        
        
        #line 96 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        private void mainWindow_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            this.sideMenu.TargetFrame = this.pageFrame;
        }
        
        
        #line 112 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        private void mainWindow_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e) {
            System.Windows.Controls.Page page = (this.pageFrame.Content as System.Windows.Controls.Page);
            if ((page == null)) {
                return;
            }
            if ((this.dataContextChooser == null)) {
                page.DataContext = e.NewValue;
                return;
            }
            this.dataContextChooser(page, e.NewValue);
        }
        
        
        #line 140 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        private void pageFrame_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e) {
            System.Windows.Controls.Page page = (this.pageFrame.Content as System.Windows.Controls.Page);
            if ((page == null)) {
                return;
            }
            if (this.NewDataContexLogic) {
                return;
            }
            if ((this.dataContextChooser == null)) {
                page.DataContext = this.DataContext;
                return;
            }
            this.dataContextChooser(page, this.DataContext);
        }
        
        public bool NewDataContexLogic {
            get {
                return this.newDataContextLogic;
            }
            set {
                this.newDataContextLogic = value;
            }
        }
        
        public System.Windows.Controls.Frame PageFrame {
            get {
                return this.pageFrame;
            }
        }
        
        public System.Windows.Input.ICommand NewMenuCommand {
            get {
                return this.NewMenu.Command;
            }
        }
        
        public System.Windows.Input.ICommand OpenMenuCommand {
            get {
                return this.OpenMenu.Command;
            }
        }
        
        public System.Windows.Input.ICommand SaveMenuCommand {
            get {
                return this.SaveMenu.Command;
            }
        }
        
        public System.Windows.Input.ICommand SaveAsMenuCommand {
            get {
                return this.SaveAsMenu.Command;
            }
        }
        
        public System.Windows.Input.ICommand ExitMenuCommand {
            get {
                return this.ExitMenu.Command;
            }
        }
        
        public System.Windows.Input.ICommand AboutMenuCommand {
            get {
                return this.AboutMenu.Command;
            }
        }
        
        public System.Windows.Input.ICommand LicenseMenuCommand {
            get {
                return this.LicenseMenu.Command;
            }
        }
        
        public System.Windows.Input.ICommand UpdatesMenuCommand {
            get {
                return this.UpdatesMenu.Command;
            }
        }
        
        public System.Windows.Input.ICommand CoefficientsSettingsMenuCommand {
            get {
                return this.CoefficientsSettingsMenu.Command;
            }
        }
        
        public System.Windows.Input.ICommand UnitsSettingsMenuCommand {
            get {
                return this.UnitsSettingsMenu.Command;
            }
        }
        
        public System.Windows.Visibility UnitsSettingsMenuVisibility {
            get {
                return this.UnitsSettingsMenu.Visibility;
            }
            set {
                this.UnitsSettingsMenu.Visibility = value;
            }
        }
        
        public System.Windows.Visibility CombinationFactorsVisibility {
            get {
                return this.CombinationFactors.Visibility;
            }
            set {
                this.CombinationFactors.Visibility = value;
            }
        }
        
        public System.Windows.Input.ICommand CombinationFactorsCommand {
            get {
                return this.CombinationFactors.Command;
            }
        }
        
        public void SetUpdateNotificationVisibility(bool value) {
            if (value) {
                this.Dispatcher.BeginInvoke(new System.Action(this.ShowUpdateNotification), new object[0]);
            }
            else {
                this.Dispatcher.BeginInvoke(new System.Action(this.HideUpdateNotification), new object[0]);
            }
        }
        
        private void LanguageSettingsCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            CultureSelectorDialog dlg = new CultureSelectorDialog(this);
            dlg.Owner = ((System.Windows.Window)(System.Windows.Application.Current.MainWindow));
            dlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            dlg.ShowDialog();
        }
        
        private void mainWindow_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void UpdateNotification_Click(object sender, System.Windows.RoutedEventArgs e) {
            if ((this.UpdatesMenuCommand != null)) {
                this.UpdatesMenuCommand.Execute(null);
            }
        }
        
        private void pageFrame_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e) {
            this.pageFrame.NavigationService.RemoveBackEntry();
        }
        
        private void LogoCanvas_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            System.Diagnostics.Process.Start("http://www.talvaza.com/?utm_source=BraveRexGUI");
        }
        
        public void SetStyleForMainWindow(System.Windows.Style style) {
            this.mainWindow.Style = style;
        }
        
        public void SetStyleForMainMenu(System.Windows.Style style) {
            this.MainMenu.Style = style;
        }
        
        public void SetStyleForMainLeftBorder(System.Windows.Style style) {
            this.leftBorder.Style = style;
        }
        
        public void SetStyleForMainRightBorder(System.Windows.Style style) {
            this.rightBorder.Style = style;
        }
        
        public void StartBusyIndicator() {
            try {
                if ((this.TaskbarItemInfo == null)) {
                    this.TaskbarItemInfo = new System.Windows.Shell.TaskbarItemInfo();
                }
                this.TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.Indeterminate;
            }
            catch (System.Exception) {
            }
            try {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            }
            catch (System.Exception) {
            }
        }
        
        public void StopBusyIndicator() {
            try {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (System.Exception) {
            }
            try {
                this.TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.None;
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/BraveRex;component/dialogs/rootwindow.xaml", System.UriKind.Relative);
            #line 1 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            #line default
        }
        
        /// <summary>
        /// Connect
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
            this.mainWindow = ((BraveRex.Dialogs.RootWindow)(target));
            
            #line 88 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
            this.mainWindow.Loaded += new System.Windows.RoutedEventHandler(this.mainWindow_Loaded);
            
            #line default
            #line hidden
            #line 96 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
            this.mainWindow.DataContextChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.mainWindow_DataContextChanged);
            
            #line default
            #line hidden
            #line 110 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
            this.mainWindow.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.mainWindow_PreviewMouseLeftButtonUp);
            
            #line default
            #line hidden
            return;
            case 2:
            
            #line 299 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.LanguageSettingsCommand_Executed);
            
            #line default
            #line hidden
            return;
            case 3:
            this.MainMenu = ((System.Windows.Controls.Menu)(target));
            return;
            case 4:
            this.FileMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 5:
            this.NewMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 6:
            this.OpenMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 7:
            this.SaveMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 8:
            this.SaveAsMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 9:
            this.ExitMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 10:
            this.LanguageMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 11:
            this.LanguageSettingsMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 12:
            this.CoefficientsSettingsMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 13:
            this.UnitsSettingsMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 14:
            this.CombinationFactors = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 15:
            this.HelpMainMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 16:
            this.LicenseMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 17:
            this.UpdatesMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 18:
            this.AboutMenu = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 19:
            
            #line 393 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
            ((System.Windows.Controls.Canvas)(target)).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.LogoCanvas_MouseUp);
            
            #line default
            #line hidden
            return;
            case 20:
            this.tbUpdateNotification = ((System.Windows.Controls.Label)(target));
            return;
            case 21:
            
            #line 352 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.UpdateNotification_Click);
            
            #line default
            #line hidden
            return;
            case 22:
            this.leftBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 23:
            this.sideMenu = ((BraveRex.SideMenu.SideMenuControl)(target));
            return;
            case 24:
            this.rightBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 25:
            this.pageFrame = ((System.Windows.Controls.Frame)(target));
            this.pageFrame.LoadCompleted += new System.Windows.Navigation.LoadCompletedEventHandler(this.pageFrame_LoadCompleted);
            
            #line 379 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
            this.pageFrame.Navigated += new System.Windows.Navigation.NavigatedEventHandler(this.pageFrame_Navigated);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
        
        private void ShowUpdateNotification() {
            this.tbUpdateNotification.Visibility = System.Windows.Visibility.Visible;
        }
        
        private void HideUpdateNotification() {
            this.tbUpdateNotification.Visibility = System.Windows.Visibility.Collapsed;
        }
        
        public delegate object DataContextChooser(System.Windows.Controls.Page page, object mainWindowDataContext);
    }
}

#pragma warning restore 1591
