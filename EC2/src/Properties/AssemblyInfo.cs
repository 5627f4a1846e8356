using System.Reflection;
using System.Windows;

// The program's title: the shared workspace reads its last four characters as the version year of the
// data folders, and the About box shows the part before them.
[assembly: AssemblyTitle("EC2 2021")]
[assembly: AssemblyProduct("EC2")]
// The default templates of the program's own controls (the section diagram) are in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
