// Plain stand-in for the outside licence library's report (Logic.Report.Report), called first by the
// Licence menu (App.LicenseMenuExecute). The licence service is not rebuilt: it creates nothing and opens
// no connection.
namespace Logic.Report
{
    public static class Report
    {
        public static void CreateReport()
        {
        }
    }
}
