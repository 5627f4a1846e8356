using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace BraveRex.Media.Animation
{
    /// <summary>
    /// Base of the animations of a PointCollection property (PolyLineSegment.Points, Polygon.Points).
    /// </summary>
    public abstract class PointCollectionAnimationBase : AnimationTimeline
    {
        public static readonly DependencyProperty IsAdditiveProperty =
            DependencyProperty.Register("IsAdditive", typeof(bool), typeof(PointCollectionAnimationBase));

        public static readonly DependencyProperty IsCumulativeProperty =
            DependencyProperty.Register("IsCumulative", typeof(bool), typeof(PointCollectionAnimationBase));

        public override Type TargetPropertyType
        {
            get { return typeof(PointCollection); }
        }

        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            return GetCurrentValue((PointCollection)defaultOriginValue, (PointCollection)defaultDestinationValue, animationClock);
        }

        public PointCollection GetCurrentValue(PointCollection defaultOriginValue, PointCollection defaultDestinationValue, AnimationClock animationClock)
        {
            return GetCurrentValueCore(defaultOriginValue, defaultDestinationValue, animationClock);
        }

        protected abstract PointCollection GetCurrentValueCore(PointCollection defaultOriginValue, PointCollection defaultDestinationValue, AnimationClock animationClock);
    }

    /// <summary>
    /// Moves each point of a PointCollection in a straight line from its current place to the
    /// point of the same index in To; points beyond the shorter collection are left out.
    /// </summary>
    public class PointCollectionAnimation : PointCollectionAnimationBase
    {
        public static readonly DependencyProperty ToProperty =
            DependencyProperty.Register("To", typeof(PointCollection), typeof(PointCollectionAnimation));

        private readonly PointCollection ptsDst1 = new PointCollection();
        private readonly PointCollection ptsDst2 = new PointCollection();
        private bool flip;

        public PointCollectionAnimation()
        {
        }

        public PointCollectionAnimation(PointCollection to, Duration duration)
        {
            To = to;
            Duration = duration;
        }

        public PointCollection To
        {
            get { return (PointCollection)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new PointCollectionAnimation();
        }

        protected override PointCollection GetCurrentValueCore(PointCollection defaultOriginValue, PointCollection defaultDestinationValue, AnimationClock animationClock)
        {
            // Two buffers take turns, so the value handed out last frame is not changed under its
            // reader.
            var result = flip ? ptsDst1 : ptsDst2;
            flip = !flip;
            result.Clear();

            var to = To ?? defaultDestinationValue;
            var progress = animationClock.CurrentProgress ?? 0d;
            var count = Math.Min(defaultOriginValue.Count, to.Count);
            for (int i = 0; i < count; i++)
            {
                var from = defaultOriginValue[i];
                result.Add(from + (to[i] - from) * progress);
            }
            return result;
        }
    }

    /// <summary>
    /// One key frame of a <see cref="PointCollectionAnimationUsingKeyFrames"/>: the value reached at
    /// its key time and how the points get there.
    /// </summary>
    public abstract class PointCollectionKeyFrame : Freezable, IKeyFrame
    {
        public static readonly DependencyProperty KeyTimeProperty =
            DependencyProperty.Register("KeyTime", typeof(KeyTime), typeof(PointCollectionKeyFrame), new PropertyMetadata(KeyTime.Uniform));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(PointCollection), typeof(PointCollectionKeyFrame));

        /// <summary>Two result buffers used in turn, and which one is next.</summary>
        protected readonly PointCollection ptsDst1 = new PointCollection();
        protected readonly PointCollection ptsDst2 = new PointCollection();
        protected bool flip;

        public KeyTime KeyTime
        {
            get { return (KeyTime)GetValue(KeyTimeProperty); }
            set { SetValue(KeyTimeProperty, value); }
        }

        public PointCollection Value
        {
            get { return (PointCollection)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        object IKeyFrame.Value
        {
            get { return Value; }
            set { Value = (PointCollection)value; }
        }

        public PointCollection InterpolateValue(PointCollection baseValue, double keyFrameProgress)
        {
            return InterpolateValueCore(baseValue, keyFrameProgress);
        }

        protected abstract PointCollection InterpolateValueCore(PointCollection baseValue, double keyFrameProgress);
    }

    /// <summary>
    /// Moves 3-D points by a progress between 0 and 1, as <see cref="Twister"/> does.
    /// </summary>
    public interface IDeformer
    {
        Point3DCollection Deform(Point3DCollection pointsSrc, double progress);
    }
}
