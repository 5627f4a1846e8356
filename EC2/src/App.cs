/*
 * Rebuilds the main window and every page for a given culture, and hands back the window it
 * replaces. It first detaches the old window, then sets the culture of the resources and renews
 * the shared name maps. Next it creates the pages and the window, and wires the window's events to
 * App. The project serializer is made only on the first call and is reused after that, so its
 * data, the report factory and the splash state carry over from one rebuild to the next. The
 * project data is then bound to the window and to each page. InitializeEnvironment and
 * InitializeCommands join the new window to that data.
 */
using System;
using System.Reflection;
using System.Windows;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

using BraveRex.Dialogs;
using BraveRex.Serialize;
using BraveRex.SideMenu;
using BraveRex.Reporting;

using EC2.Pages;
using EC2.Pages.IssueDetails;
using EC2.Data;

namespace EC2
{
    /// <summary>
    /// This partial class runs the entire application.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Builds a new main window with all its pages and returns the window that was shown before, if any.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RootWindow InitializeWindows(CultureInfo culture)
        {
            // The old window is kept only so it can be detached; it is returned to the caller, and
            // this method neither closes nor hides it.
            RootWindow previousWindow = mainWindow;
            if (previousWindow != null)
            {
                // Removing the same handlers that are added below stops the old window from
                // calling back into App. A new delegate still removes the old one, because C#
                // delegates compare equal when they have the same target and method.
                previousWindow.Pages.Clear();
                previousWindow.SideMenu.PageChanged -= new EventHandler<AttachedPageEventArgs>(OnPageAttached);
                previousWindow.Closing -= new CancelEventHandler(OnMainWindowClosing);
                previousWindow.DataContextChoosing -= new RootWindow.DataContextChooser(ChooseDataContext);
                // The project drops the old window here and is bound to the new one further down,
                // so it is never tied to both.
                mainProject.BoundedElement = null;
            }

            // The resource cultures are set before any map, page or window is created in this
            // call.
            EC2.Properties.Resources.Culture = culture;
            BraveRex.Properties.Resources.Culture = culture;
            CultureResources.ChangeCulture(culture);

            // Each map's static Names is replaced on every call, not only the first, so code that
            // reads these statics gets the instance made after the culture change.
            CalculationTypeMap.Names = new CalculationTypeMap();
            LoadsTypeMap.Names = new LoadsTypeMap();
            SectionTypeMap.Names = new SectionTypeMap();
            SectionDescriptionMap.Names = new SectionDescriptionMap();
            LoadCaseTypeMap.Names = new LoadCaseTypeMap();
            MainRodTypeMap.Names = new MainRodTypeMap();
            ResultCaseMap.Names = new ResultCaseMap();
            LoadCaseNatureMap.Names = new LoadCaseNatureMap();

            // Every page is created anew and none is taken from the old window; the note page is
            // the one partial exception.
            sectionSelectorPage = new SectionSelectorPage();
            beamLoadsPage = new BeamLoadsPage();
            beamBendingMomentPage = new BeamBendingMomentPage();
            beamVerticalForcePage = new BeamVerticalForcePage();
            beamDrawPage = new BeamDrawPage();

            columnInternalForcesPage = new ColumnInternalForcesPage();
            columnParametersPage = new ColumnParametersPage();
            columnLoadsPage = new ColumnLoadPage();
            columnInteractionDiagramPage = new ColumnInteractionDiagramPage();

            multispanBeamLoadsPage = new MultispanBeamLoadsPage();
            multispanBeamGeometryPage = new MultispanBeamGeometryPage();
            multispanBeamLoadsCasesPage = new MultispanBeamLoadsCasesPage();
            multispanBeamCombinationsPage = new MultispanBeamCombinationsPage();
            multispanBeamParametersPage = new MultispanBeamParametersPage();
            multispanBeamDisplacementPage = new MultispanBeamDisplacementPage();
            multispanBeamShearForcePage = new MultispanBeamShearForcePage();
            multispanBeamBendingMomentPage = new MultispanBeamBendingMomentPage();
            multispanBeamDrawPage = new MultispanBeamReinforcementPage();

            sectionAnalysisPage = new SectionAnalysisPage();
            sectionDeflectionPage = new SectionDeflectionPage();
            sectionDesignPage = new SectionDesignPage();
            sectionParametersPage = new SectionParametersPage();

            expertiseGeometryPage = new ExpertiseGeometryPage();
            expertiseRodsPage = new ExpertiseRodsPage();
            expertiseLoadsPage = new ExpertiseLoadsPage();
            expertiseParametersPage = new ExpertiseParametersPage();
            expertiseResultsPage = new ExpertiseResultsPage();

            issueSelectorPage = new IssueSelector();
            issueSelectorPage.DetailsSelector = new IssueDetailsSelector();

            personalizationPage = new PersonalizationWindow();
            // The field still holds the note page from the previous call here. That page is passed
            // to the new page's constructor before the field is overwritten.
            calcNotePage = new CalculationNotePage(calcNotePage);

            mainWindow = new RootWindow();
            mainWindow.Style = this.Resources["MainWindow"] as Style;
            mainWindow.SideMenuStyle = this.Resources["MainWindow"] as Style;
            mainWindow.BackstageStyle = this.Resources["MainWindow"] as Style;
            mainWindow.ResizeMode = ResizeMode.CanResize;
            mainWindow.Height = 777.0;
            mainWindow.Width = 1144.0;
            mainWindow.DataContextChoosing += new RootWindow.DataContextChooser(ChooseDataContext);
            // Setting Application.MainWindow makes the new window the one WPF treats as the
            // application's main window.
            base.MainWindow = mainWindow;
            mainWindow.SideMenu.PageChanged += new EventHandler<AttachedPageEventArgs>(OnPageAttached);
            mainWindow.Closing += new CancelEventHandler(OnMainWindowClosing);

            // This description is read after the culture is set. It is used by the serializer
            // constructor below and again by RegisterFileAssociation.
            ProgDesc = EC2.Properties.Resources.ProjectFileDescription;

            // On later calls the existing serializer is kept, together with its data and its
            // FileNameChanged subscription, so the handler is never attached twice.
            if (mainProject == null)
            {
                mainProject = new ProjectSerializer<ProjectData, GeneralData, ElementData, IssueData>(ProgExt, ProgDesc, this.reactor);
                mainProject.Data.ApplicationSettings = EC2.Properties.Settings.Default;
                mainProject.FileNameChanged += new EventHandler<EventArgs>(this.OnProjectNameChanged);
            }
            // The handler is run by hand so it also runs for this new window, not only when the
            // file name later changes.
            OnProjectNameChanged(null, new EventArgs());
            mainProject.BoundedElement = mainWindow;

            // A reused project already has data, so only a first start creates a new project from
            // the template.
            if (mainProject.Data == null)
            {
                // A reused project already has data, so a template is loaded only when none exists
                // yet.
                mainProject.CreateNew(ProjectTemplateName);
            }
            // The window and all pages get this same ProjectData object, so every page reads and
            // changes one shared instance.
            ProjectData data = mainProject.Data;
            mainWindow.DataContext = data;

            // This must follow the data setup above, because InitializeEnvironment calls
            // LoadSettings on mainProject.Data.
            InitializeEnvironment();
            InitializeCommands();
            CloseSplashScreen();
            // Each rebuild shows the Section group, whatever group the old window had.
            SelectCalculationGroup(EC2.Data.Core.CalculationGroup.Section);

            // The window's method is passed as the callback, and the check calls it with a bool to
            // show or hide the update notice.
            CommunicationComponents.UpdatesHelper.CheckIfNewVersionIsAvailable(CommonComponentsEC2.Configuration.Settings.Instance(), new Action<bool>(mainWindow.SetUpdateNotificationVisibility));
            mainWindow.Backstage.AssetsRoot = "http://127.0.0.1:4626/";

            // Each page gets the data here directly. ChooseDataContext does the same, but only for
            // a page at the moment the window shows it.
            sectionSelectorPage.DataContext = data;
            beamLoadsPage.DataContext = data;
            beamBendingMomentPage.DataContext = data;
            beamVerticalForcePage.DataContext = data;
            beamDrawPage.DataContext = data;

            columnInternalForcesPage.DataContext = data;
            columnParametersPage.DataContext = data;
            columnLoadsPage.DataContext = data;
            columnInteractionDiagramPage.DataContext = data;

            multispanBeamLoadsPage.DataContext = data;
            multispanBeamGeometryPage.DataContext = data;
            multispanBeamLoadsCasesPage.DataContext = data;
            multispanBeamCombinationsPage.DataContext = data;
            multispanBeamParametersPage.DataContext = data;
            multispanBeamDisplacementPage.DataContext = data;
            multispanBeamShearForcePage.DataContext = data;
            multispanBeamBendingMomentPage.DataContext = data;
            multispanBeamDrawPage.DataContext = data;

            sectionAnalysisPage.DataContext = data;
            sectionDeflectionPage.DataContext = data;
            sectionDesignPage.DataContext = data;
            sectionParametersPage.DataContext = data;

            expertiseGeometryPage.DataContext = data;
            expertiseRodsPage.DataContext = data;
            expertiseLoadsPage.DataContext = data;
            expertiseParametersPage.DataContext = data;
            expertiseResultsPage.DataContext = data;
            issueSelectorPage.DataContext = data;

            personalizationPage.DataContext = data;
            calcNotePage.DataContext = data;

            return previousWindow;
        }

        /// <summary>
        /// Joins the new window to the project: the report factory, the saved settings and data
        /// path, the file association and the side menu.
        /// </summary>
        private void InitializeEnvironment()
        {
            // The factory outlives the windows; the note page of each new window is given to it.
            if (reportFactory == null)
            {
                // The factory is created only when none exists, so it is shared by every window
                // built later.
                reportFactory = BraveRex.Reporting.ReportFactory.CreateMigraDocReport();
            }
            ConnectReportFactory();
            // This runs on every rebuild, and when the project is reused it runs on the same data
            // object each time.
            mainProject.Data.LoadSettings();
            RegisterFileAssociation();
            MakeSideMenu();
        }

        /// <summary>
        /// Binds the side menu and the menu commands of the new window.
        /// </summary>
        private void InitializeCommands()
        {
            CreateBindings();
        }

        /// <summary>
        /// Closes the splash once the window is built; later calls find none.
        /// </summary>
        private static void CloseSplashScreen()
        {
            if (splashScreen != null)
            {
                // A zero TimeSpan closes the WPF splash screen at once, with no fade. Clearing the
                // field makes later calls do nothing.
                splashScreen.Close(TimeSpan.Zero);
                splashScreen = null;
            }
        }

        /// <summary>
        /// Shows the side-menu group of the calculation group; the issue keeps its own group.
        /// </summary>
        public static void SelectCalculationGroup(EC2.Data.Core.CalculationGroup calculationGroup)
        {
            SideMenuShowGroup(calculationGroup);
        }

        /// <summary>
        /// Gives a page that the main window shows the window's data.
        /// </summary>
        private static object ChooseDataContext(System.Windows.Controls.Page page, object mainWindowDataContext)
        {
            // The window's data is returned unchanged, so the page and the window share the same
            // object.
            page.DataContext = mainWindowDataContext;
            return mainWindowDataContext;
        }

        /// <summary>
        /// The libraries' texts that the windows show follow the culture of the program.
        /// </summary>
        private static class CultureResources
        {
            public static void ChangeCulture(CultureInfo culture)
            {
                // Only the viewer library is set here; the other two resource classes are set in
                // InitializeWindows.
                BraveRex.ViewerDV2.Properties.Resources.Culture = culture;
            }
        }

        /// <summary>
        /// Associates the project file extension with the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterFileAssociation()
        {
            // GetEntryAssembly gives the executable that started the process, so its path is what
            // gets registered for the project extension.
            string location = Assembly.GetEntryAssembly().Location;
            BraveRex.Workspace.Register(ProgExt, ProgId, ProgDesc, location, location, 0);
        }
    }
}
