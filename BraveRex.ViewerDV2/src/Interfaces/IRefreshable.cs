/*
 * Declares a render step that receives the elapsed time in milliseconds.
 */
namespace BraveRex.ViewerDV2.Interfaces
{
    interface IRefreshable
    {
        void Render(int elapsedMilliseconds);
    }
}
