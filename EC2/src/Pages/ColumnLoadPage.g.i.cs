using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#pragma warning disable 1591

namespace EC2.Pages
{
    /// <summary>
    /// ColumnLoadPage
    /// </summary>
    public partial class ColumnLoadPage : Page, System.Windows.Markup.IComponentConnector
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated Code")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated Code")]
        public void InitializeComponent() {

            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EC2;component/src/pages/columnloadpage.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated Code")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated Code")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="Generated Code")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", MessageId="System.Windows.Markup.IComponentConnector.Connect", Justification="Generated Code")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {

            switch (connectionId)
            {
                case 1:
                ((EC2.Pages.ColumnLoadPage)(target)).Loaded += new System.Windows.RoutedEventHandler(this.Page_Loaded);
                ((EC2.Pages.ColumnLoadPage)(target)).DataContextChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.c3DV_DataContextChanged);
                return;

                case 2:
                System.Windows.Input.CommandBinding cbAddLoadCommandBinding = ((System.Windows.Input.CommandBinding) (target));
                cbAddLoadCommandBinding.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cbAddLoad_Executed);
                return;

                case 3:
                System.Windows.Input.CommandBinding cbRemoveLoadCommandBinding = ((System.Windows.Input.CommandBinding) (target));
                cbRemoveLoadCommandBinding.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cbRemoveLoad_Executed);
                return;

                case 4:
                System.Windows.Input.CommandBinding cbUpdateViewerCommandBinding = ((System.Windows.Input.CommandBinding) (target));
                cbUpdateViewerCommandBinding.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.cbUpdateViewer_Executed);
                return;

                case 5:
                this.c3DV = ((EC2.Viewers.Column3DViewer.Column3DViwer) (target));
                return;

                case 6:
                this.dgLoadsY = ((System.Windows.Controls.DataGrid) (target));
                this.dgLoadsY.CurrentCellChanged += new System.EventHandler<System.EventArgs>(this.dgLoadsYLoads_CurrentCellChanged);
                this.dgLoadsY.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.LoadCases_SelectionChanged);
                this.dgLoadsY.SelectedCellsChanged += new System.Windows.Controls.SelectedCellsChangedEventHandler(this.dgCasesManageLoadCase_SelectedCellsChanged);
                this.dgLoadsY.CellEditEnding += new System.EventHandler<System.Windows.Controls.DataGridCellEditEndingEventArgs>(this.dgLoadsY_CellEditEnding);
                this.dgLoadsY.RowEditEnding += new System.EventHandler<System.Windows.Controls.DataGridRowEditEndingEventArgs>(this.dgLoadsY_RowEditEnding);
                this.dgLoadsY.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.dgLoadsY_MouseDoubleClick);
                return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
