// Plain stand-in for the outside licence library's validator (BraveRex.Systems.LicenseValidator),
// called by the Licence menu (App.LicenseMenuExecute). No licence server or store is rebuilt: it always
// refuses. No key, setting, date or class passes it.
namespace BraveRex.Systems
{
    public sealed class LicenseValidator
    {
        public static readonly LicenseValidator Current = new LicenseValidator();

        public static string Message
        {
            get { return "No licence is available: the licence service is not part of this build."; }
        }

        public bool Validate(string version, string product, bool interactive, string key)
        {
            return false;
        }
    }
}
