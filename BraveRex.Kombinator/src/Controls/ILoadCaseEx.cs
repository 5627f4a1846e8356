using BraveRex.Kombinator.Interfaces;

namespace BraveRex.Kombinator.Controls
{
    /// <summary>
    /// ILoadCase interface extensions.
    /// </summary>
    internal static class ILoadCaseEx
    {
        /// <summary>
        /// Indicates if the load case is permanent.
        /// </summary>
        public static bool IsPermanent(this ILoadCase loadCase)
        {
            // DeadLoad, Prestress, SoilPressures and Accidental count as permanent, and every
            // other nature does not. A null load case throws here.
            if ( loadCase.CaseNature == LoadCaseNature.DeadLoad)
            {
                return true;
            }
            if ( loadCase.CaseNature == LoadCaseNature.Prestress )
            {
                return true;
            }
            if ( loadCase.CaseNature == LoadCaseNature.SoilPressures )
            {
                return true;
            }
            if ( loadCase.CaseNature == LoadCaseNature.Accidental )
            {
                return true;
            }
            return false;
        }
    }
}
