namespace BraveRex.Kombinator.Properties
{
    /// <summary>
    /// Texts of the validation errors that <see cref="Kombinator.Combinate"/> throws.
    /// </summary>
    internal static class Resources
    {
        internal const string Error_AtLeastOnePermamentLoadCaseMustBeDefined = "At least one permanent load case must be defined.";
        /// <summary>
        /// The limits are MaxPermanentLoadsNumber and MaxVariableLoadsNumber, both 13. A count
        /// equal to the limit passes.
        /// </summary>
        internal const string Error_ExceededTheMaximumAllowableNumberOfPermamentLoadCases = "Exceeded the maximum allowable number of permanent load cases.";
        internal const string Error_ExceededTheMaximumAllowableNumberOfVariableLoadCases = "Exceeded the maximum allowable number of variable load cases.";
    }
}
