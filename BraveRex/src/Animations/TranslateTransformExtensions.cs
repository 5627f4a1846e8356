/*
 * Extension method that moves a TranslateTransform to a target X and Y, animating both axes over
 * the duration when it has a time span and otherwise jumping there at once.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BraveRex.Animations
{
    static class TranslateTransformExtensions
    {
        public static void AnimateTo(this TranslateTransform items, double x, double y, Duration duration)
        {
            if (duration.HasTimeSpan)
            {
                items.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(x, duration));
                items.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(y, duration));
            }
            else
            {
                // Clears any running animation first, because an active animation would otherwise
                // keep overriding the local value set next.
                items.BeginAnimation(TranslateTransform.XProperty, null);
                items.X = x;
                items.BeginAnimation(TranslateTransform.YProperty, null);
                items.Y = y;
            }
        }
    }
}
