/*
 * Separates design cases from simple cases, as a load case reports through CaseExType.
 */
namespace BraveRex.Kombinator.Interfaces
{
    public enum LoadCaseExType
    {
        DesignCase,

        SimpleCase
    }
}
