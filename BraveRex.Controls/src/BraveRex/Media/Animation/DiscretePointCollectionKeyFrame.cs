/*
 * Holds the earlier value for the whole key frame and only switches to this frame's Value once
 * progress reaches 1. The points are copied into one of two buffers that take turns on successive
 * calls.
 */
using System.Windows;
using System.Windows.Media;
namespace BraveRex.Media.Animation
{
    public class DiscretePointCollectionKeyFrame : PointCollectionKeyFrame
    {
        protected override Freezable CreateInstanceCore() { return new DiscretePointCollectionKeyFrame(); }
        protected override PointCollection InterpolateValueCore(PointCollection baseValue, double keyFrameProgress)
        {
            // The base class supplies ptsDst1, ptsDst2 and flip. Toggling flip makes consecutive
            // calls fill different collections.
            var pointCollection = flip ? ptsDst1 : ptsDst2;
            flip = !flip;
            pointCollection.Clear();
            // Any progress below 1, for example 0.99, still yields a copy of baseValue.
            if (keyFrameProgress < 1d)
            {
                for (int i = 0; i < baseValue.Count; i++)
                    pointCollection.Add(baseValue[i]);
            }
            else
            {
                for (int i = 0; i < Value.Count; i++)
                    pointCollection.Add(Value[i]);
            }
            return pointCollection;
        }
    }
}
