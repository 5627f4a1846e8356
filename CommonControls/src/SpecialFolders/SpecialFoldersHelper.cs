using System;
using System.IO;

namespace CommonControls.SpecialFolders
{
    /// <summary>
    /// Paths of the data folders: the one shared by all users of the computer and, inside it, the
    /// working folder of each application.
    /// </summary>
    public static class SpecialFoldersHelper
    {
        public static string CommonFolderPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
        }

        public static string WorkingFolderPath(string workingFolderName)
        {
            return Path.Combine(CommonFolderPath, workingFolderName);
        }

        public static string GetPathInRelationToCommonFolder(string path)
        {
            return Path.Combine(CommonFolderPath, path);
        }

        public static string GetPathInRelationToWorkingFolder(string workingFolderName, string path)
        {
            return Path.Combine(WorkingFolderPath(workingFolderName), path);
        }
    }
}
