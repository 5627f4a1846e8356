namespace EC2
{
    using BraveRex;
    using BraveRex.Dialogs;
    using BraveRex.Serialize;
    using BraveRex.Systems;
    using EC2.Data;
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Reflection;
    using System.Globalization;

    public partial class App : Application
    {
        /// <summary>
        /// Runs the whole session: licence check, project load, a modal main window, then saving
        /// settings once that window closes.
        /// </summary>
        private void OnStartup(object sender, StartupEventArgs e)
        {
            BraveRex.Workspace.IsEC2DemoMode = false;
            CultureInfo culture = Culture.CurrentCulture;
            ApplyCulture(culture);
            Thread.CurrentThread.CurrentUICulture = culture;
            Culture.CultureChanging += new EventHandler<CultureChangingEventArgs>(OnCultureChanging);
            // The splash image is chosen per culture; if no file exists for the current one,
            // startup continues without a splash.
            string splashScreenPath = Path.Combine(BraveRex.Workspace.GetDataFolder(BraveRex.Workspace.SubFolderType.Help), string.Format("Resources/Splash/Splash_{0}.png", Culture.CurrentCulture));
            if (File.Exists(splashScreenPath))
            {
                splashScreen = new SplashScreen(splashScreenPath);
                splashScreen.Show(false, false);
            }
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0, 4);
            if (!InstallManager.IsActivated(version, "PRODUCT_CODE_PLACEHOLDER", false, culture.Name))
            {
                Application.Current.Shutdown();
                return;
            }
            PanCommand.InputGestures.Add(new MouseGesture(MouseAction.MiddleClick));
            PanCommand.InputGestures.Add(new MouseGesture(MouseAction.WheelClick));
            RootWindow main = this.InitializeWindows(culture);
            mainProject.IsModified = false;
            // A command-line project is opened only outside demo mode; otherwise the template path
            // below is used.
            bool? ok = e.Args.Length > 0 && !BraveRex.Workspace.IsEC2DemoMode;
            if (ok.Value)
            {
                ok = mainProject.Open(e.Args[0]);
            }
            // A failed or null result from Open falls back to creating a new project from the
            // template.
            if (ok != true)
            {
                ok = mainProject.CreateNew(ProjectTemplateName);
            }
            if (ok != true)
            {
                Initialize(EC2.Data.SectionType.Rectangular);
            }
            // ShowDialog blocks here until the main window closes, so everything after it is
            // shutdown work.
            mainWindow.ShowDialog();
            if (splashScreen != null)
            {
                splashScreen.Close(new TimeSpan(0L));
            }
            if (main != null)
            {
                main.Close();
            }
            SaveCulture(CultureType.UICulture);
            SaveSettings();
            CleanUp();
        }

        /// <summary>
        /// Makes the culture the language of every element, so that bindings show numbers in it.
        /// WPF takes this only once, so a later change of language does not call it.
        /// </summary>
        private static void ApplyCulture(CultureInfo culture)
        {
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(culture.IetfLanguageTag)));
        }

        /// <summary>
        /// Stores the culture of the given type that the session ends with, when a listener kept it
        /// from being stored at its change.
        /// </summary>
        private static void SaveCulture(CultureType cultureType)
        {
            CultureInfo culture = Culture.GetNextCulture(cultureType);
            if (!culture.Equals(Culture.GetCurrentCulture(cultureType)))
            {
                Culture.SetCurrentCulture(culture, cultureType);
            }
        }

        /// <summary>
        /// Keeps the personalization of the notes for the next start.
        /// </summary>
        private static void SaveSettings()
        {
            mainProject.Data.SaveSettings();
        }

        /// <summary>
        /// Releases the project from its window once no window is left open; after a change of
        /// language the new window stays bound.
        /// </summary>
        private static void CleanUp()
        {
            if (mainWindow == null || !mainWindow.IsVisible)
            {
                mainProject.BoundedElement = null;
            }
        }
    }
}
