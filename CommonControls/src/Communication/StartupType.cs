/*
 * Enumerates startup modes with explicit values, NotAvailable set apart at 999.
 */
namespace CommonControls.Communication
{
    public enum StartupType
    {
        Revit = 1,
        Standalone = 2,
        NotAvailable = 999
    }
}
