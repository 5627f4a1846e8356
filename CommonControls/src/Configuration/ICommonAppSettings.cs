/*
 * Declares a settings contract that loads, reloads and saves either every value or one member,
 * plus working folder and version text.
 */
using System;

namespace CommonControls.Configuration
{
    public interface ICommonAppSettings
    {
        void Load();
        void ReLoad();
        /// <summary>
        /// The member is chosen by an expression tree, such as () =&gt; x.WorkingFolderName,
        /// instead of a string name.
        /// </summary>
        void LoadMemberOnly(System.Linq.Expressions.Expression<Func<object>> propertyNameLambda);
        void Save();
        void SaveMemberOnly(System.Linq.Expressions.Expression<Func<object>> propertyNameLambda);

        string WorkingFolderName { get; set; }

        string VersionInfo { get; set; }

        ICommonAppSettings ThisReference { get; set; }
    }
}
