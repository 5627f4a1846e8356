using System.Windows.Markup;
using BraveRex.Data;
using BraveRex.Kombinator;
using BraveRex.Kombinator.Interfaces;

namespace EC2.Data
{
    /// <summary>
    /// Načítá konstanty pro převod mezi enum a jejich jmény ve formulářích.
    /// </summary>
    public class LoadCaseNatureMap : EnumToValueMap<BraveRex.Kombinator.Interfaces.LoadCaseNature>
    {
        #region Methods

        /// <summary>
        /// Names is inherited, so reading it does not run this constructor. Only using
        /// LoadCaseNatureMap itself does.
        /// </summary>
        static LoadCaseNatureMap()
        {
            Names = new LoadCaseNatureMap();
        }

        #endregion
    }
}
