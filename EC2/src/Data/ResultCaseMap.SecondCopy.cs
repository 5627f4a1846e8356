using BraveRex.Data;
using Fem.Lab.Data;

namespace EC2.Data
{
    /// <summary>
    /// Výběr zobrazovaných výsledků konstrukce.
    /// </summary>
    public class ResultCaseMap : EnumToValueMap<ResultCase>
    {
        #region Members

        /// <summary>
        /// Hodnoty popisků konstant
        /// </summary>
        public static ResultCaseMap Names;

        #endregion

        #region Methods

        /// <summary>
        /// Names is declared here and hides the base member, so reading ResultCaseMap.Names
        /// triggers this constructor.
        /// </summary>
        static ResultCaseMap()
        {
            Names = new ResultCaseMap();
        }

        #endregion
    }
}
