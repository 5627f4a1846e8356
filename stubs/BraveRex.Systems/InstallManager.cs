// Plain stand-in for the outside licence library's activation check (BraveRex.Systems.InstallManager),
// called once at start-up (App.OnStartup). No licence server or store is rebuilt: it always refuses, so
// the program's start stops here. No key, setting, date or class passes it.
namespace BraveRex.Systems
{
    public static class InstallManager
    {
        public static bool IsActivated(string version, string productCode, bool interactive, string culture)
        {
            return false;
        }
    }
}
