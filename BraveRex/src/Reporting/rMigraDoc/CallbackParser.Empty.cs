namespace BraveRex.Reporting.rMigraDoc
{
    public partial class CallbackParser
    {
    }
}
