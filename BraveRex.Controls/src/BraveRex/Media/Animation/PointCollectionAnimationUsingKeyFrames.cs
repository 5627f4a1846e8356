using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace BraveRex.Media.Animation
{
    ///<summary>
    /// This animation interpolates a PointCollection over a set of key frames.
    ///</summary>
    [ContentProperty("KeyFrames")]
    public class PointCollectionAnimationUsingKeyFrames : PointCollectionAnimationBase, IKeyFrameAnimation, IAddChild
    {
        #region KeyFrames

        /// <summary>
        /// KeyFrames Dependency Property
        /// </summary>
        public static DependencyProperty KeyFramesProperty =
            DependencyProperty.Register(
                "KeyFrames",
                typeof(PointCollectionKeyFrameCollection),
                typeof(PointCollectionAnimationUsingKeyFrames));

        /// <summary>
        /// Gets or sets the KeyFrames property. This dependency property indicates the key frames of the animation.
        /// </summary>
        public PointCollectionKeyFrameCollection KeyFrames
        {
            get
            {
                return (PointCollectionKeyFrameCollection)GetValue(KeyFramesProperty);
            }
            set
            {
                SetValue(KeyFramesProperty, value);
            }
        }

        #endregion

        #region IKeyFrameAnimation Members

        /// <summary>
        /// Implementation of IKeyFrameAnimation.KeyFrames which returns the collection of key frames
        /// </summary>
        IList IKeyFrameAnimation.KeyFrames
        {
            get
            {
                return (PointCollectionKeyFrameCollection)GetValue(KeyFramesProperty);
            }
            set
            {
                SetValue(KeyFramesProperty, value);
            }
        }

        #endregion

        #region Bunch of properites

        /// <summary>
        /// Represents whether the animation adds the origin value to its value.
        /// </summary>
        public bool IsAdditive
        {
            get
            {
                return (bool)GetValue(IsAdditiveProperty);
            }
            set
            {
                SetValue(IsAdditiveProperty, value);
            }
        }

        /// <summary>
        /// If this property is true, the value of the last key frame is added once for every repeat
        /// after the first one.
        /// </summary>
        public bool IsCumulative
        {
            get
            {
                return (bool)GetValue(IsCumulativeProperty);
            }
            set
            {
                SetValue(IsCumulativeProperty, value);
            }
        }

        /// <summary>
        /// This property sets an accumulation value which is added to every point once for every repeat
        /// after the first one.
        /// </summary>
        public Point AccumulationPoint
        {
            get
            {
                return (Point)GetValue(AccumulationPointProperty);
            }
            set
            {
                SetValue(AccumulationPointProperty, value);
            }
        }

         /// <summary>
        /// AccumulationPoint Dependency Property
        /// </summary>
        public static DependencyProperty AccumulationPointProperty =
            DependencyProperty.Register(
                "AccumulationPoint",
                typeof(Point),
                typeof(PointCollectionAnimationUsingKeyFrames),
                new PropertyMetadata(new Point(0, 0)));
 
        #endregion

        #region method

        /// <summary>
        /// Creates a new instance of this animation.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new PointCollectionAnimationUsingKeyFrames();
        }

        /// <summary>
        /// Add child D.P if its child type is List keyframe
        /// </summary>
        public void AddChild(object child)
        {
            // A child that is not a PointCollectionKeyFrame is passed to the collection as null.
            KeyFrames.Add(child as PointCollectionKeyFrame);
        }

        /// <summary>
        /// Called when XAML Parser fetch some text between the animation tags
        /// </summary>
        public void AddText(string childText)
        {
            // Text content between the animation tags is rejected.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Finds the longest time span key time of the keyframes as the natural duration for the animation,
        /// or one second if no keyframe has a time span key time.
        /// </summary>
        /// <returns>The measured duration.</returns>
        private TimeSpan GetMaxKeyTimeNaturalDuration()
        {
            TimeSpan duration = new TimeSpan(0);
            bool hasTimeSpanKeyTime = false;
            foreach (PointCollectionKeyFrame keyFrame in KeyFrames)
            {
                KeyTime keyTime = keyFrame.KeyTime;

                // Only TimeSpan key times count toward the natural duration; Percent and Uniform
                // frames are scaled from it instead.
                if (keyTime.Type == KeyTimeType.TimeSpan && keyTime.TimeSpan > duration)
                {
                    duration = keyTime.TimeSpan;
                    hasTimeSpanKeyTime = true;
                }
            }
            if (!hasTimeSpanKeyTime)
            {
                // With no TimeSpan key time at all, the natural duration falls back to one second.
                return TimeSpan.FromSeconds(1.0);
            }
            return duration;
        }

        /// <summary>
        /// Calculates the BeginTime of a KeyFrame given the start time, the duration of the animation and the total
        /// number of frames.
        /// </summary>
        /// <returns>The TimeSpan of the beginning of the frame.</returns>
        /// <param name="keyFrame">Keyframe to evaluate.</param>
        /// <param name="duration">Duration of the animation </param>
        /// <param name="frameCount">Total number of keyframes.</param>
        private TimeSpan CalculateKeyFrameTime(PointCollectionKeyFrame keyFrame, TimeSpan duration, int frameCount)
        {
            KeyTime keyTime = keyFrame.KeyTime;
            TimeSpan keyTimeBegin;

            switch (keyTime.Type)
            {
                case KeyTimeType.Percent:
                    // A Percent key time is a fraction of the duration, so 0.5 of 2000 ms begins
                    // at 1000 ms.
                    keyTimeBegin = TimeSpan.FromMilliseconds(keyTime.Percent * duration.TotalMilliseconds);
                    break;
                case KeyTimeType.TimeSpan:
                    keyTimeBegin = keyTime.TimeSpan;
                    break;
                case KeyTimeType.Uniform:
                case KeyTimeType.Paced:
                default:
                    // Uniform, Paced and unknown types are spaced evenly by their position in the
                    // collection, so with 2000 ms and 4 frames they begin at 500, 1000, 1500 and
                    // 2000 ms.
                    int frameIndex = ((IList)KeyFrames).IndexOf(keyFrame);
                    keyTimeBegin = TimeSpan.FromMilliseconds(duration.TotalMilliseconds * (frameIndex + 1) / frameCount);
                    break;
            }

            return keyTimeBegin;
        }

        /// <summary>
        /// Finds the keyframe with the latest begin time.
        /// </summary>
        /// <returns>The last KeyFrame.</returns>
        /// <param name="duration">Duration of the animation.</param>
        private PointCollectionKeyFrame GetLastKeyFrame(TimeSpan duration)
        {
            PointCollectionKeyFrame keyFrame = null;
            // The search starts at zero and keeps only strictly later times, so a frame beginning
            // at zero is never returned, and among equal times the first one found is kept.
            TimeSpan keyFrameKeyTime = new TimeSpan(0);

            foreach (PointCollectionKeyFrame keyFrameLocal in KeyFrames)
            {
                TimeSpan keyTimeBegin = CalculateKeyFrameTime(keyFrameLocal, duration, KeyFrames.Count);

                if (keyTimeBegin > keyFrameKeyTime)
                {
                    keyFrame = keyFrameLocal;
                    keyFrameKeyTime = keyTimeBegin;
                }
            }
            return keyFrame;
        }

        #endregion

        #region overrides

        /// <summary> 
        /// When overridden in a derived class, returns the natural Duration of the animation.
        /// </summary>
        protected override Duration GetNaturalDurationCore(Clock clock)
        {
            return new Duration(GetMaxKeyTimeNaturalDuration());
        }

        /// <summary>
        /// Finds the keyframes around the current time and computes the current value of the animation.
        /// </summary>
        protected override PointCollection GetCurrentValueCore(PointCollection defaultOriginValue, PointCollection defaultDestinationValue, AnimationClock animationClock)
        {
            // A null progress means the clock has no current value, so no value is produced.
            if (animationClock.CurrentProgress == null)
            {
                return null;
            }

            TimeSpan naturalDuration = GetMaxKeyTimeNaturalDuration();
            // An explicit Duration on the timeline overrides the natural duration derived from the
            // key frames.
            TimeSpan singleDuration = Duration.HasTimeSpan ? Duration.TimeSpan : naturalDuration;

            // Progress 0.25 over a 2000 ms duration gives a current key time of 500 ms.
            TimeSpan currentKeyTime = TimeSpan.FromMilliseconds(singleDuration.TotalMilliseconds *
                                                                animationClock.CurrentProgress.Value);
            int divideCount = KeyFrames.Count;

            PointCollectionKeyFrame fromKeyFrame = null;
            PointCollectionKeyFrame toKeyFrame = null;

            // the from frame is the latest one beginning before the current time,
            // the to frame is the earliest one beginning on or after it
            foreach (PointCollectionKeyFrame keyFrame in KeyFrames)
            {
                TimeSpan keyTimeBegin = CalculateKeyFrameTime(keyFrame, singleDuration, divideCount);

                // The strict comparison here and the inclusive one below mean a frame beginning
                // exactly at the current time becomes the to frame, which it then reaches with
                // progress 1.
                if (keyTimeBegin < currentKeyTime)
                {
                    if (fromKeyFrame == null || keyTimeBegin > CalculateKeyFrameTime(fromKeyFrame, singleDuration, divideCount))
                    {
                        fromKeyFrame = keyFrame;
                    }
                }

                if (currentKeyTime <= keyTimeBegin)
                {
                    if (toKeyFrame == null || keyTimeBegin < CalculateKeyFrameTime(toKeyFrame, singleDuration, divideCount))
                    {
                        toKeyFrame = keyFrame;
                    }
                }
            }

            PointCollectionKeyFrame frame;
            PointCollection baseValue;
            double keyFrameProgress;

            if (fromKeyFrame == null)
            {
                frame = toKeyFrame;
                baseValue = defaultOriginValue;
                // Before the first key frame, interpolation runs from the origin value; at 100 ms
                // toward a frame at 400 ms the progress is 0.25.
                double toTime = CalculateKeyFrameTime(toKeyFrame, singleDuration, divideCount).TotalMilliseconds;
                keyFrameProgress = toTime > 0 ? currentKeyTime.TotalMilliseconds / toTime : 1.0;
            }
            else if (toKeyFrame == null)
            {
                // Past the last key frame, the value is held at that frame's value with full
                // progress.
                frame = fromKeyFrame;
                baseValue = fromKeyFrame.Value;
                keyFrameProgress = 1.0;
            }
            else
            {
                frame = toKeyFrame;
                baseValue = fromKeyFrame.Value;
                double fromTime = CalculateKeyFrameTime(fromKeyFrame, singleDuration, divideCount).TotalMilliseconds;
                double toTime = CalculateKeyFrameTime(toKeyFrame, singleDuration, divideCount).TotalMilliseconds;
                // Progress is the fraction of the gap between the two frames; from 200 ms to 600
                // ms at 300 ms it is 0.25.
                keyFrameProgress = (currentKeyTime.TotalMilliseconds - fromTime) / (toTime - fromTime);
            }

            PointCollection currentValue;

            // The chosen frame interpolates from the base value toward its own value by its own
            // interpolation rule.
            currentValue = frame.InterpolateValue(baseValue, keyFrameProgress);

            if (IsAdditive)
            {
                // When the base is the origin value it is already part of the interpolated result,
                // so the origin is added only when interpolating between two key frames.
                if ((object)baseValue != (object)defaultOriginValue)
                {
                    // Only points present in both collections are offset; any extra points are
                    // left as interpolated.
                    int count = Math.Min(currentValue.Count, defaultOriginValue.Count);
                    for (int i = 0; i < count; i++)
                    {
                        Point point = currentValue[i];
                        point.X = point.X + defaultOriginValue[i].X;
                        point.Y = point.Y + defaultOriginValue[i].Y;
                        // Point is a struct, so the changed copy has to be written back into the
                        // collection.
                        currentValue[i] = point;
                    }
                }
            }

            if (IsCumulative && animationClock.CurrentIteration.HasValue)
            {
                int currentIteration = animationClock.CurrentIteration.Value;

                // Iteration 1 is the first run and adds nothing; iteration 3 adds the last frame's
                // values twice, so a last point of (10, 0) adds (20, 0).
                if (currentIteration > 1)
                {
                    // The last frame is the one with the latest begin time within the
                    // single-iteration duration.
                    PointCollection lastValue = GetLastKeyFrame(singleDuration).Value;
                    int count = Math.Min(currentValue.Count, lastValue.Count);

                    for (int i = 0; i < count; i++)
                    {
                        Point point = currentValue[i];
                        point.X = point.X + (currentIteration - 1) * lastValue[i].X;
                        point.Y = point.Y + (currentIteration - 1) * lastValue[i].Y;
                        currentValue[i] = point;
                    }
                }
            }

            // The offset is skipped when it is (0, 0) and applies to every point, regardless of
            // the key frame values.
            if (AccumulationPoint != new Point(0.0, 0.0) && animationClock.CurrentIteration.HasValue)
            {
                int currentIteration = animationClock.CurrentIteration.Value;

                if (currentIteration > 1)
                {
                    for (int i = 0; i < currentValue.Count; i++)
                    {
                        Point point = currentValue[i];
                        // Each repeat after the first adds one more offset; with (5, 5) on
                        // iteration 4 every point moves by (15, 15).
                        point.X = point.X + (currentIteration - 1) * AccumulationPoint.X;
                        point.Y = point.Y + (currentIteration - 1) * AccumulationPoint.Y;
                        currentValue[i] = point;
                    }
                }
            }
            return currentValue;
        }
        #endregion
    }
}
