namespace BraveRex.Database {
    using BraveRex.Data;
    using BraveRex.Common;
    using BraveRex.Controls.Viewers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    
    
    public partial class MaterialsDialog : System.Windows.Window {
        
        public MaterialsDialog(MaterialList projectMaterials, Material.MaterialType[] filter) {
            InitializeComponent();
            if (Workspace.GetApplicationName() == "APPLICATION_NAME") {
                ucBorder.Style = (Style)Application.Current.Resources["GRID_STYLE_KEY"];
                wBorder.Style = (Style)Application.Current.Resources["BORDER_STYLE_KEY"];
            }
            DataContext = new MaterialDatabase(projectMaterials, filter);
        }
        
        public MaterialDatabase DataSource {
            get {
                return this.DataContext as MaterialDatabase;
            }
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            matlSource.Focus();
        }
        
        private void Window_Closed(object sender, System.EventArgs e) {
            if (DataSource != null) {
                DataSource.Finish();
            }
        }
        
        private void btnOk_Click(object sender, RoutedEventArgs e) {
            if (DataSource != null) {
                DataSource.AddSelected(this);
            }
        }
        
        private void btnAdd_Click(object sender, RoutedEventArgs e) {
            if (DataSource != null) {
                DataSource.AddItems(catList.SelectedItems, this);
            }
        }
        
        private void btnRemove_Click(object sender, RoutedEventArgs e) {
            if (DataSource != null) {
                DataSource.RemoveItems(selectedList.SelectedItems, this);
            }
        }
        
        private void OnItemClicked(object sender, MouseButtonEventArgs e) {
            ListBoxItem item = sender as ListBoxItem;
            if (item == null) {
                return;
            }
            if (!item.IsSelected) {
                return;
            }
            item.IsSelected = false;
            item.IsSelected = true;
        }
        
        private void OnItemLoaded(object sender, RoutedEventArgs e) {
            TabControl tabControl = sender as TabControl;
            if (tabControl == null) {
                return;
            }
            foreach (object tab in tabControl.Items) {
                FrameworkElement element = tab as FrameworkElement;
                if (element != null) {
                    element.Height = 0d;
                }
            }
        }
    }
}
