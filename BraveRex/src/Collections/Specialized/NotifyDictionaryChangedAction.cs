namespace BraveRex.Collections.Specialized
{
    /// <summary>
    /// The kind of change a keyed collection reports.
    /// </summary>
    public enum NotifyDictionaryChangedAction
    {
        Add,
        Remove,
        Replace,
        Reset
    }

    /// <summary>
    /// Messages of the argument checks in NotifyDictionaryChangedEventArgs.
    /// </summary>
    internal static class Res
    {
        internal static string General_ReasonMissingValue(string name)
        {
            return string.Format("The value '{0}' is missing.", name);
        }

        internal static string General_ReasonExtraneousValue(string name)
        {
            return string.Format("The value '{0}' is not expected for this action.", name);
        }

        internal static string General_ActionParamMismatch(string action, string expected)
        {
            return string.Format("The action '{0}' does not fit these parameters; expected '{1}'.", action, expected);
        }
    }
}
