using System.Collections.Generic;

namespace CommonComponentsEC2
{
    /// <summary>
    /// The report of unhandled exceptions, as far as the settings use it: GroupReportType lists
    /// the report types whose errors it groups under this application. Nothing in the program
    /// shows the report window itself, so none is built here.
    /// </summary>
    public class UnhandledExceptionForm
    {
        private static readonly UnhandledExceptionForm instance = new UnhandledExceptionForm();

        private readonly List<string> groupReportType = new List<string>();

        public static UnhandledExceptionForm Instance()
        {
            return instance;
        }

        public List<string> GroupReportType
        {
            get { return groupReportType; }
        }
    }
}
