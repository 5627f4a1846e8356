using System.Windows;

// The default templates of the old controls (ZoomViewer, DiagrammaticViewBase, SpinTextBox) are in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
