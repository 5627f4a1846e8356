/*
 * Blends each point linearly from the incoming collection to this frame's Value. Subclasses decide
 * how the raw key-frame progress is eased into the blend factor. Results go into one of two
 * base-class buffers that take turns on successive calls.
 */
using System;
using System.Windows;
using System.Windows.Media;
namespace BraveRex.Media.Animation
{
    public abstract class NonDiscretePointCollectionKeyFrame : PointCollectionKeyFrame
    {
        /// <summary>
        /// Maps raw keyFrameProgress to the weight given to Value, where 0 means all baseValue and
        /// 1 means all Value.
        /// </summary>
        protected abstract double GetProgress(double keyFrameProgress);
        protected override PointCollection InterpolateValueCore(PointCollection baseValue, double keyFrameProgress)
        {
            var pointCollection = flip ? ptsDst1 : ptsDst2;
            flip = !flip;
            pointCollection.Clear();
            // Only indices present in both collections are blended, so the output has as many
            // points as the shorter input.
            var num = Math.Min(baseValue.Count, Value.Count);
            var progress = GetProgress(keyFrameProgress);
            for (int i = 0; i < num; i++)
            {
                // With progress 0.25, base (0,0) and Value (4,8), the result is (1,2).
                pointCollection.Add(new Point((1.0 - progress) * baseValue[i].X + progress * Value[i].X,(1.0 - progress) * baseValue[i].Y + progress * Value[i].Y));
            }
            return pointCollection;
        }
    }
}
