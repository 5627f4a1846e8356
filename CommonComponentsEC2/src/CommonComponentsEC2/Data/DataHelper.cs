using CommonControls.SpecialFolders;

namespace CommonComponentsEC2.Data
{
    /// <summary>
    /// Trida pro poskytovani metod pro praci s daty
    /// </summary>
    public static class DataHelper
    {
        #region Vlastnosti

        /// <summary>
        /// Vrací cestu datové složky pro všechny uživatele v PC (text)
        /// </summary>
        public static string CommonFolderPath
        {
            get
            {
                return SpecialFoldersHelper.CommonFolderPath;
            }
        }

        /// <summary>
        /// Vrací název složky, kde je aplikace nainstalována
        /// </summary>
        public static string WorkingFolderName
        {
            get
            {
                // This one name drives both WorkingFolderPath and
                // GetPathInRelationToWorkingFolder, so changing it moves where configuration and
                // data are looked up.
                return "EC2";
            }
        }

        /// <summary>
        /// Vrací cestu datové složky pro aplikaci
        /// </summary>
        public static string WorkingFolderPath
        {
            get
            {
                // The folder is derived from WorkingFolderName, so it stays in step with the
                // relative paths built below.
                return SpecialFoldersHelper.WorkingFolderPath(WorkingFolderName);
            }
        }

        #endregion // Vlastnosti

        #region Metody

        /// <summary>
        /// Metoda sestavující path (text) v relaci k cestě Common (textu)
        /// </summary>
        /// <param name="path">Cesta (text) umístěná ve Common (text)</param>
        /// <returns>Cesta (text) sestavená v relaci k cestě Common (textu)</returns>
        public static string GetPathInRelationToCommonFolder(string path)
        {
            return SpecialFoldersHelper.GetPathInRelationToCommonFolder(path);
        }

        /// <summary>
        /// Metoda sestavující path (text) v relaci k cestě Working (textu)
        /// </summary>
        /// <param name="path">Cesta (text) umístěná v Working (text)</param>
        /// <returns>Cesta (text) sestavená v relaci k cestě Working (textu)</returns>
        public static string GetPathInRelationToWorkingFolder(string path)
        {
            // Always passes WorkingFolderName, so callers never choose the folder and every
            // relative path lands under the same application folder.
            return SpecialFoldersHelper.GetPathInRelationToWorkingFolder(DataHelper.WorkingFolderName, path);
        }
        #endregion // Metody
    }
}
