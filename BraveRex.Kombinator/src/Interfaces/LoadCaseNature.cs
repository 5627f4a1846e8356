/*
 * Load natures that label coefficient rows and classify load cases; a table's GetRow takes one of
 * these and returns the row for it.
 */
namespace BraveRex.Kombinator.Interfaces
{
    public enum LoadCaseNature
    {
        DeadLoad,
        Prestress,
        LiveLoadA,
        LiveLoadB,
        LiveLoadC,
        LiveLoadD,
        LiveLoadE,
        LiveLoadF,
        LiveLoadG,
        LiveLoadH,
        Wind,
        Snow,
        SoilPressures,
        Earthquake,
        Accidental



    }
}
