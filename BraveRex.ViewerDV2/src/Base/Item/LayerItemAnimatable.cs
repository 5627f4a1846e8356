/*
 * Base for animated items. Render(int) adds the elapsed time and steps at most one frame once
 * speedInMilliseconds has built up, wrapping at frames. Render() redraws the current frame without
 * advancing it.
 */
using BraveRex.ViewerDV2.Interfaces;

namespace BraveRex.ViewerDV2.Base.Item
{
    public abstract class LayerItemAnimatable : LayerItem, IRefreshable
    {
        protected int speedInMilliseconds;
        protected int frames;
        int animationFrame;
        int timePassedInMilliseconds;

        protected abstract void RenderFrame(int frame);

        public void Render(int elapsedMilliseconds)
        {
            timePassedInMilliseconds += elapsedMilliseconds;

            if (timePassedInMilliseconds >= speedInMilliseconds)
            {
                // Subtracting keeps leftover time; with speed 100 and 250 ms elapsed, one frame
                // advances and 150 ms remain.
                timePassedInMilliseconds -= speedInMilliseconds;

                // frames must be positive; 0 throws on the modulo.
                animationFrame = (animationFrame + 1) % frames;
                RenderFrame(animationFrame);
            }
        }

        public override void Render()
        {
            RenderFrame(animationFrame);
        }
    }
}
