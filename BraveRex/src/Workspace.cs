using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace BraveRex
{
    public static class Workspace
    {
        public enum SubFolderType
        {
            Common,
            AppDataRoot,
            Projects,
            Templates,
            Materials,
            Profiles,
            BoltsAnchors,
            Help
        }

        #region ************************************** SUCCESION OF FOLDER (AppDataFolder + "ObvaTor" + "{SubFolderType}")

        #region ************************************** FIELDS

        static readonly Dictionary<AppType, string> ApplicationSubfolders;

        public static readonly string CompanySubfolder = @"ObvaTor";   // <ObvaTor>
        public static readonly string CommonAssemblyName = @"Common";   // <Common> (for Resources)

        public static readonly string EC2AssemblyName = @"EC2";         // <EC2>  (SubFolder for AppData <Projects> (except Save) and <Templates>)
        public static readonly string EC3SEAssemblyName = @"EC3";       // <EC3>  (SubFolder for AppData <Projects> (except Save) and <Templates>)
        public static readonly string EC3AssemblyName = @"EC3";         // <EC3>  (SubFolder for AppData <Materials>)
        public static readonly string EC7AssemblyName = @"EC7";         // <EC7>  (SubFolder for AppData <Projects> (except Save) and <Templates>)
        public static readonly string HelpExtension = ".help"; // The filename extension of Help files
        public static readonly string DataFileExtension = ".db"; // The filename extension of the material and profile databases

        public static readonly string WhiteSpace = " ";
        public static readonly string Underscore = "_";
        public static readonly string Dot = ".";
        public static readonly string Comma = ",";

        public static bool IsEC2DemoMode = false;
        public static bool IsEC3DemoMode = false;
        public static bool IsEC7DemoMode = false;

        static readonly string DefaultIconSubKey = "DefaultIcon";
        static readonly string IconValueFormat = "{0}, {1}";
        static readonly string ShellSubKey = "shell";
        static readonly string CommandValueFormat = "\"{0}\" \"%1\"";

        #endregion

        #region ************************************** STATIC CONSTRUCTOR

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Workspace()
        {
            // *** Static CTOR ***

            #region ****** EC2, EC3SE, EC3SC & EC7

            String lVersionSubFolder = "_" + Workspace.GetApplicationYear();

            // Overwrites the field initializer, so every reader sees the year-suffixed name, e.g.
            // "Common_2021", never plain "Common". The constructor runs after all field
            // initializers, so the plain values above are already set when they are used here.
            CommonAssemblyName = @"Common" + lVersionSubFolder; // ... for resources

            ApplicationSubfolders = new Dictionary<AppType, String>();
            // EC3SE and EC3SC both map to "EC3" plus the year, so these two products share one
            // data folder tree.
            ApplicationSubfolders.Add(AppType.EC2RC, EC2AssemblyName + lVersionSubFolder);
            ApplicationSubfolders.Add(AppType.EC3SE, EC3SEAssemblyName + lVersionSubFolder);
            ApplicationSubfolders.Add(AppType.EC3SC, EC3AssemblyName + lVersionSubFolder);
            ApplicationSubfolders.Add(AppType.EC7FD, EC7AssemblyName + lVersionSubFolder);

            #endregion
        }

        #endregion

        #region ************************************** METHODS

        /// <summary>
        /// Gets the appropriate sub folder to store data of the current binary
        ///	specfied by <paramref name="subFolderType"/>.
        ///	Warning! Writing and removing files might require elevated permissions
        /// (i.e. running your application as Administrator/Runas using Vista or IIS7).
        /// </summary>
        /// <param name="subFolderType">Specifies the type of sub folder</param>
        /// <returns>The specified folder, e.g.
        /// ObvaTor\{Common}
        /// ObvaTor\{Application}
        /// ObvaTor\{Application}\Projects
        /// ObvaTor\{Application}\Templates
        /// ObvaTor\{Application}\Materials
        /// ObvaTor\{Application}\Profiles
        /// ObvaTor\{Application}\BoltsAnchors
        /// {Application path}\Help</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDataFolder(SubFolderType subFolderType)
        {
            String lRootFolder;
            String strSubfolder1;
            String strSubfolder2;
            String strSubfolder3;

            // DATA ROOT Folder (r)
            lRootFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            // LEVEL 1 Folder (1)
            strSubfolder1 = CompanySubfolder;
            // eg. ObvaTor

            // LEVEL 2 Folder (2)
            switch (subFolderType)
            {
                case SubFolderType.Common:
                    strSubfolder2 = CommonAssemblyName;
                    strSubfolder3 = String.Empty;
                    break;
                case SubFolderType.Materials:
                case SubFolderType.Profiles:
                case SubFolderType.BoltsAnchors:
                    strSubfolder2 = Workspace.GetApplicationSubfolder();
                    strSubfolder3 = subFolderType.ToString();
                    break;
                case SubFolderType.Projects:
                case SubFolderType.Templates:
                    strSubfolder2 = Workspace.GetApplicationSubfolder();
                    strSubfolder3 = subFolderType.ToString();
                    break;
                case SubFolderType.Help:
                    // Help is the only folder taken from the executable's directory rather than
                    // CommonApplicationData. With the empty levels 1 and 2 the result is
                    // "{Application path}\Help".
                    lRootFolder = Workspace.GetAppPath();
                    strSubfolder1 = String.Empty;
                    strSubfolder2 = String.Empty;
                    strSubfolder3 = subFolderType.ToString();
                    break;
                case SubFolderType.AppDataRoot:
                    strSubfolder2 = Workspace.GetApplicationSubfolder();
                    strSubfolder3 = String.Empty;
                    break;
                default:
                    // Reached only by a value cast from outside the declared SubFolderType
                    // members.
                    throw new NotImplementedException();
            }

            //--------------------------------

            String result = Path.Combine(Path.Combine(Path.Combine(lRootFolder, strSubfolder1), strSubfolder2), strSubfolder3);

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetApplicationName()
        {
            Assembly lassembly = Assembly.GetEntryAssembly();
            return (lassembly != null) ? lassembly.GetName().Name : String.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetApplicationYear()
        {
            // Throws when there is no entry assembly (for example when hosted from unmanaged code)
            // or when it has no AssemblyTitle attribute.
            String lSubFolder = ((AssemblyTitleAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
 
            lSubFolder = lSubFolder.Trim();
            // Takes the last four characters of the trimmed entry assembly title as the version
            // year, e.g. a title "Design Tools 2021" gives "2021". A title shorter than four
            // characters makes Substring throw, and so does the static constructor, which leaves
            // the whole class unusable.
            return lSubFolder.Substring(lSubFolder.Length - 4);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AppType GetApplicationType()
        {
            String lAppName = GetApplicationName();

            // Matches the enum member name exactly and case-sensitively against the entry assembly
            // name. An assembly must therefore be named e.g. "EC2RC" to be recognised.
            foreach (AppType appType in Enum.GetValues(typeof(AppType)))
                if (appType.ToString() == lAppName)
                    return appType;

            return AppType.Unknown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetApplicationSubfolder()
        {
            var appType = Workspace.GetApplicationType();
            try
            {
                // Any AppType not added in the static constructor, Unknown included, throws
                // KeyNotFoundException. The catch then falls back to the entry assembly name, and
                // that name can be empty when there is no entry assembly.
                return ApplicationSubfolders[appType];
            }
            catch
            {
                return GetApplicationName();
            }
        }

        /// <summary>
        /// Gets the path of all Application files (but Materials and Profiles)
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetAppPath()
        {
            // Throws when there is no entry assembly, unlike GetApplicationName, which returns an
            // empty string in that case.
            String lResult = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            return lResult;
        }

        /// <summary>
        /// Gets the filename extension of the SQLite databases in the data folders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetDataFileExtension()
        {
            return DataFileExtension;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHelpFullName()
        {
            // The help file name is the AppType name with the ".help" extension, e.g.
            // "EC7FD.help". It is then localized to the UI culture inside the Help folder.
            return Culture.GetLocalizedFileName(Workspace.GetDataFolder(SubFolderType.Help), Path.ChangeExtension(GetApplicationType().ToString(), HelpExtension), CultureType.UICulture);
        }

        /// <summary>
        /// Registers the file type of an application.
        ///	Warning! Saving the registration values might require elevated permissions
        /// (i.e. running your application as Administrator/Runas using Vista or IIS7).
        /// </summary>
        /// <param name="extension">File extension, e.g. ".txt", "txt"</param>
        /// <param name="progId">File type identifier (ProgID)</param>
        /// <param name="description">Description of the file type</param>
        /// <param name="executeable">Path and filename of the executeable</param>
        /// <param name="iconFile">Path and filename (.exe or .dll) of the icon to associate by default to the file</param>
        /// <param name="iconIdx">Icon index within the <paramref name="iconFile"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Register(string extension, string progId, string description, string executeable, string iconFile, int iconIdx)
        {
            if (String.IsNullOrEmpty(extension))
                return;
            // Accepts both "txt" and ".txt". The registry key always gets a leading dot.
            if (extension[0] != '.')
                extension = Dot + extension;

            try
            {
                // The extension key is created only when it is absent, so an existing association
                // to another ProgID is kept. The ProgID key below is written every time.
                using (var rkey = Registry.ClassesRoot.OpenSubKey(extension))
                    if (rkey == null)
                        using (var key = Registry.ClassesRoot.CreateSubKey(extension))
                            key.SetValue(String.Empty, progId);

                using (var rkey = Registry.ClassesRoot.OpenSubKey(progId))
                using (var key = Registry.ClassesRoot.CreateSubKey(progId))
                {
                    key.SetValue(String.Empty, description);
                    using (var icon = key.CreateSubKey(DefaultIconSubKey))
                        icon.SetValue(String.Empty, String.Format(IconValueFormat, iconFile, iconIdx));
                    using (var shell = key.CreateSubKey(ShellSubKey + @"\open\command"))
                        shell.SetValue(String.Empty, String.Format(CommandValueFormat, executeable));
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #endregion
    }
}
