/*
 * Supplies a freezable collection for point-collection key frames and a key frame that eases its
 * segment by mapping key-frame progress through a KeySpline.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace BraveRex.Media.Animation
{
    public class PointCollectionKeyFrameCollection : FreezableCollection<PointCollectionKeyFrame> { protected override Freezable CreateInstanceCore() => new PointCollectionKeyFrameCollection(); }

    public class SplinePointCollectionKeyFrame : NonDiscretePointCollectionKeyFrame
    {
        /// <summary>
        /// The default control points (0,0) and (1,1) lie on the diagonal, so progress passes
        /// through unchanged, e.g. 0.25 stays 0.25.
        /// </summary>
        public static DependencyProperty KeySplineProperty = DependencyProperty.Register(nameof(KeySpline), typeof(KeySpline), typeof(SplinePointCollectionKeyFrame), new(new KeySpline(0, 0, 1, 1)));

        public KeySpline KeySpline { get => (KeySpline)GetValue(KeySplineProperty); set => SetValue(KeySplineProperty, value); }

        protected override Freezable CreateInstanceCore() => new SplinePointCollectionKeyFrame();

        protected override double GetProgress(double keyFrameProgress) => KeySpline.GetSplineProgress(keyFrameProgress);
    }
}
