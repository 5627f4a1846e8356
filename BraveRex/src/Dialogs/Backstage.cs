using System.Windows.Controls;

namespace BraveRex.Dialogs
{
    /// <summary>
    /// The root window's backstage panel: holds the address its assets are read from and takes the
    /// style the application gives it (RootWindow.Backstage, RootWindow.BackstageStyle).
    /// </summary>
    public class Backstage : ContentControl
    {
        /// <summary>Base address of the backstage assets.</summary>
        public string AssetsRoot { get; set; }
    }
}
