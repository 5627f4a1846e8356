#pragma warning disable 1591

namespace BraveRex.Dialogs {
    
    
    /// <summary>
    /// RootWindow
    /// </summary>
    public partial class RootWindow : System.Windows.Window {
        
        
        #line 27 "..\..\Dialogs\RootWindow.XomlTypes.g.cs"
        public event BraveRex.Dialogs.RootWindow.DataContextChooser DataContextChoosing;
        
        #line default
        #line hidden
        
        private bool newDataContextLogic;
        
        private readonly Backstage backstage = new Backstage();
        
        private readonly System.Collections.Generic.List<System.Windows.Controls.Page> pages = new System.Collections.Generic.List<System.Windows.Controls.Page>();
        
        public RootWindow() {
            this.InitializeComponent();
        }
        
        public System.Windows.Controls.Menu Menu {
            get {
                return this.MainMenu;
            }
        }
        
        public void RefreshLanguageMenu() {
        }
        
        public Backstage Backstage {
            get {
                return this.backstage;
            }
        }
        
        public System.Windows.Style BackstageStyle {
            get {
                return this.backstage.Style;
            }
            set {
                this.backstage.Style = value;
            }
        }
        
        public System.Windows.Style SideMenuStyle {
            get {
                return this.sideMenu.Style;
            }
            set {
                this.sideMenu.Style = value;
            }
        }
        
        public System.Collections.Generic.List<System.Windows.Controls.Page> Pages {
            get {
                return this.pages;
            }
        }
        
        public System.Windows.MessageBoxResult ShowMessageBox(string text, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage image) {
            return System.Windows.MessageBox.Show(this, text, caption, button, image);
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
            if ((this.DataContextChoosing == null)) {
                page.DataContext = e.NewValue;
                return;
            }
            this.DataContextChoosing(page, e.NewValue);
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
            if ((this.DataContextChoosing == null)) {
                page.DataContext = this.DataContext;
                return;
            }
            this.DataContextChoosing(page, this.DataContext);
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
