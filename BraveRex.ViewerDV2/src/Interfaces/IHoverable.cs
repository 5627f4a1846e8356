/*
 * Lets an element report whether the pointer is over it.
 */
namespace BraveRex.ViewerDV2.Interfaces
{
    public interface IHoverable
    {
        bool IsHovered { get; set; }
    }
}
