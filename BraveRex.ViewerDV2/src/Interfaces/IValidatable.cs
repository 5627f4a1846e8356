/*
 * Gives an element a settable flag recording its validity.
 */
namespace BraveRex.ViewerDV2.Interfaces
{
    public interface IValidatable
    {
        bool IsValid { get; set; }
    }
}
