using System.Windows;
using System.Runtime.InteropServices;

using EC2.AppFramework;

using BraveRex;
using BraveRex.Common;
using BraveRex.Controls;
using BraveRex.Data;

using EC2.Pages;
using EC2.Data;

using EC2.Math;

namespace EC2
{
	/// <summary>
	/// This is an entry point to the program.
	/// </summary>
	public partial class App : Application
	{
		#region Fields

		/// First data buffer.
		internal static byte[] primaryBuffer = new byte[0];
		/// Second data buffer.
		internal static byte[] secondaryBuffer = new byte[0];

		/// Main window.
		public static BraveRex.Dialogs.RootWindow mainWindow = null;

		/// <summary>True while a project calculation runs (ProjectData.Calculate).</summary>
		public bool IsCalculating { get; set; }
		/// Main project.
		public static BraveRex.Serialize.ProjectSerializer<ProjectData, GeneralData, ElementData, IssueData> mainProject = null;

		/// Page for selecting section.
		public static SectionSelectorPage sectionSelectorPage = null;
		
		/// Page for beam loads.
		public static BeamLoadsPage beamLoadsPage = null;
		/// Page for beam bending moment.
		public static BeamBendingMomentPage beamBendingMomentPage = null;
		/// Page for beam vertical force.
		public static BeamVerticalForcePage beamVerticalForcePage = null;
		/// Page for beam drawing.
		public static BeamDrawPage beamDrawPage = null;
		
		/// Page for column internal forces.
		public static ColumnInternalForcesPage columnInternalForcesPage = null;
		/// Page for column parameters.
		public static ColumnParametersPage columnParametersPage = null;
		/// Page for column interaction diagram.
		public static ColumnInteractionDiagramPage columnInteractionDiagramPage = null;
		/// Page for column load.
		public static ColumnLoadPage columnLoadsPage = null;

		/// Page for multispan beam loads.
		public static MultispanBeamLoadsPage multispanBeamLoadsPage = null;
		/// Page for multispan beam loads cases.
		public static MultispanBeamLoadsCasesPage multispanBeamLoadsCasesPage = null;
		/// Page for multispan beam combinations.
		public static MultispanBeamCombinationsPage multispanBeamCombinationsPage = null;
		/// Page for multispan beam geometry.
		public static MultispanBeamGeometryPage multispanBeamGeometryPage = null;
		/// Page for multispan beam displacement.
		public static MultispanBeamDisplacementPage multispanBeamDisplacementPage = null;
		/// Page for multispan beam parameters.
		public static MultispanBeamParametersPage multispanBeamParametersPage = null;
		/// Page for multispan beam shear force.
		public static MultispanBeamShearForcePage multispanBeamShearForcePage = null;
		/// Page for multispan beam bending moment.
		public static MultispanBeamBendingMomentPage multispanBeamBendingMomentPage = null;
		/// Page for multispan beam drawing.
		public static MultispanBeamReinforcementPage multispanBeamDrawPage = null;

		/// Page for section parameters.
		public static SectionParametersPage sectionParametersPage = null;
		/// Page for section analysis.
		public static SectionAnalysisPage sectionAnalysisPage = null;
		/// Page for section deflection.
		public static SectionDeflectionPage sectionDeflectionPage = null;
		/// Page for section design.
		public static SectionDesignPage sectionDesignPage = null;
		
		/// Page for expertise geometry.
		public static ExpertiseGeometryPage expertiseGeometryPage = null;
		/// Page for expertise rods.
		public static ExpertiseRodsPage expertiseRodsPage = null;
		/// Page for expertise loads.
		public static ExpertiseLoadsPage expertiseLoadsPage = null;
		/// Page for expertise parameters.
		public static ExpertiseParametersPage expertiseParametersPage = null;
		/// Page for expertise results.
		public static ExpertiseResultsPage expertiseResultsPage = null;
		
		/// Page for issue selection.
		public static BraveRex.Dialogs.IssueSelector issueSelectorPage = null;
		/// Page for personalization.
		public static BraveRex.Reporting.PersonalizationWindow personalizationPage = null;
		/// Page for calculation note.
		public static BraveRex.Reporting.CalculationNotePage calcNotePage = null;

		/// Program id.
		public readonly static string ProgId = "EC2";
		/// Program extension.
		public readonly static string ProgExt = ".ec2";
		/// Program description.
		public static string ProgDesc = null;

		/// Name of the project template.
		public readonly static string ProjectTemplateName = "EC2-Projektvorlage.ec2";
		/// Factory object for creating reports.
		public static BraveRex.Reporting.ReportFactory reportFactory;
		/// Reactor that brings project files of earlier versions up to date when they are read.
		private readonly EC2.Serialize.EC2DeserializationReactor reactor = new EC2.Serialize.EC2DeserializationReactor();
		/// Command that the middle mouse button gives to the drawings to move their view.
		public static readonly System.Windows.Input.RoutedCommand PanCommand = new System.Windows.Input.RoutedCommand("Pan", typeof(App));
		/// Splash shown while the main window is built; null once it is closed.
		private static SplashScreen splashScreen = null;

		/// Application engine.
		private static AppEngine appEngine = new AppEngine();

		/// Names of the two default concrete materials of a new project.
		private static readonly string[] defaultConcreteNames;
		/// Names of the two default steel materials of a new project.
		private static readonly string[] defaultSteelNames;

		/// <summary>
		/// These readonly static strings can only be assigned by an initializer or by the static
		/// constructor of App. Any text not set there stays null for the life of the process, so
		/// callers should expect null.
		/// </summary>
		private static readonly string projectTypePath;
		/// <summary>
		/// Like the field above, this is fixed once the type is initialized, and nothing else in
		/// App can reassign it.
		/// </summary>
		private static readonly string groupTypePath;
		private static readonly string secondGroupTypePath;
		private static readonly string fourthGroupTypePath;
		private static readonly string fifthGroupTypePath;
		private static readonly string sixthGroupTypePath;
		private static readonly string thirdGroupTypePath;
		private static readonly string regKeyRoot;
		private static readonly string regKeySeparator;
		private static readonly string reinforcementImageStyleKey;
		/// <summary>
		/// This is the last of the first group of readonly texts. The side menu item fields between
		/// the groups are not readonly, so they can be replaced at run time.
		/// </summary>
		private static readonly string issuesImageStyleKey;

		/// First side menu item.
		private static BraveRex.SideMenu.SideMenuItem firstSideMenuItem = null;
		/// Second side menu item.
		private static BraveRex.SideMenu.SideMenuItem secondSideMenuItem = null;

		/// <summary>
		/// This second group of readonly texts follows the same rule: it is assigned only during
		/// type initialization and is otherwise null.
		/// </summary>
		private static readonly string calculationNoteImageStyleKey;
		private static readonly string settingsImageStyleKey;
		private static readonly string titleSeparator;

		/// <summary>
		/// This flag is static and internal, so it is shared by every App instance and by any code
		/// in the assembly. A change made anywhere is seen everywhere, and it starts as false.
		/// </summary>
		internal static bool suppressSideMenuGroupChange = false;
		/// <summary>
		/// This flag belongs to one App instance and defaults to false. Unlike the static flag
		/// above, it is not shared.
		/// </summary>
		private bool contentLoaded;
		#endregion

		/// <summary>
		/// Application engine: nothing in the program calls it.
		/// </summary>
		private sealed class AppEngine
		{
		}
	}
}
