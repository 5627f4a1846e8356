/*
 * The two limit-state kinds that tables and combinations report through Type.
 */
namespace BraveRex.Kombinator.Interfaces
{
    public enum LimitStateType
    {
        ULS,
        SLS
    }
}
