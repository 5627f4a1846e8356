/*
 * Hosts a caller-supplied UIElement in a window. The constructors load the window's XAML by hand
 * and set the title and, optionally, the icon; the element is held until the Container's Loaded
 * handler places it.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CommonControls.Containers
{
    /// <summary>
    /// Interaction logic for WPFWindow.xaml
    /// </summary>
    public partial class WPFWindow : Window
    {
        /// <summary>
        /// Kept from construction until Container_Loaded can insert it.
        /// </summary>
        private UIElement element;

        public WPFWindow(UIElement elem, string title)
        {
            this.Initialize(elem, title, null);
        }
        public WPFWindow(UIElement elem, string title, ImageSource ico)
        {
            this.Initialize(elem, title, ico);
        }

        private void Initialize(UIElement elem, string title, ImageSource ico)
        {
            this.element = elem;
            this._contentLoaded = true;
            AssemblyName assemblyName = this.GetType().Assembly.GetName();
            // Strips the assembly name from the type's full name and turns dots into slashes, e.g.
            // "CommonControls.Containers.WPFWindow" becomes "/Containers/WPFWindow".
            string componentPath = this.GetType().FullName.Replace(assemblyName.Name, null).Replace('.', '/');
            System.Uri resourceLocater = new System.Uri(string.Format("COMPONENT_URI_FORMAT", assemblyName.Name, assemblyName.Version, componentPath), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
            this.InitializeComponent();
            this.Title = title;
            if (ico != null) this.Icon = ico;
        }

        /// <summary>
        /// Clearing before adding keeps a repeated Loaded event from adding the same element twice.
        /// </summary>
        protected void Container_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Container.Children.Clear();
            this.Container.Children.Add(element);
        }
    }
}
