using System;
using System.Collections.Generic;
using System.Windows;
using BraveRex.Extensions;
using Xunit;

namespace EC2.Tests.BraveRexControls
{
    // The extension rules that the zoom limits, the dimension layout and the geometry helpers of
    // BraveRex.Controls rest on. These load without PresentationCore.
    public class ExtensionTests
    {
        [Fact]
        public void ClampTakesItsBoundsInEitherOrder()
        {
            // Bounds may come as (min, max) or (max, min): 15 clamped to 0..10 or to 10..0 is 10,
            // and -3 is 0.
            Assert.Equal(10d, 15d.Clamp(0, 10));
            Assert.Equal(10d, 15d.Clamp(10, 0));
            Assert.Equal(0d, (-3d).Clamp(10, 0));
            Assert.Equal(4d, 4d.Clamp(10, 0));
            // AtMost then AtLeast act as a clamp: 7 capped at 2, then floored at 1, gives 2.
            Assert.Equal(2d, 7d.AtMost(2).AtLeast(1));
        }

        [Fact]
        public void RoundUpAndDownGoToTheNextMultipleOnEitherSideOfZero()
        {
            // RoundUp goes toward positive infinity and RoundDown toward negative: -7 gives -5 up
            // and -10 down, and an exact multiple stays.
            Assert.Equal(10, 7.RoundUp(5));
            Assert.Equal(-5, (-7).RoundUp(5));
            Assert.Equal(5, 7.RoundDown(5));
            Assert.Equal(-10, (-7).RoundDown(5));
            Assert.Equal(15, 15.RoundUp(5));
        }

        [Fact]
        public void RectsIntersectWhenTheyOverlapOrTouchButNeverWhenOneIsEmpty()
        {
            var rect = new Rect(0, 0, 10, 10);
            Assert.True(rect.Intersects(new Rect(5, 5, 10, 10)));
            // A rect that only touches an edge, or has zero height inside, still counts;
            // Rect.Empty never does, on either side.
            Assert.True(rect.Intersects(new Rect(10, 0, 5, 5)));
            Assert.True(rect.Intersects(new Rect(2, 5, 4, 0)));
            Assert.False(rect.Intersects(new Rect(11, 0, 5, 5)));
            Assert.False(rect.Intersects(Rect.Empty));
            Assert.False(Rect.Empty.Intersects(rect));
        }

        [Fact]
        public void VectorsLengthenKeepTheirDirectionAndRound()
        {
            // (3, 4) has length 5, so lengthening to 10 doubles it; a zero vector normalises to
            // zero.
            Assert.Equal(new Vector(6, 8), new Vector(3, 4).Lenghten(10));
            Assert.Equal(new Vector(0, -1), new Vector(0, -7).Normalise());
            Assert.Equal(new Vector(0, 0), new Vector(0, 0).Normalise());
            Assert.Equal(new Vector(0.33, -1), new Vector(1d / 3, -0.999999).Round(2));
        }

        [Fact]
        public void LinkedListSearchesStartPastTheGivenNode()
        {
            var list = new LinkedList<string>(new[] { "a", "b", null, "a", "b" });
            var first = list.First;
            // The search starts after the given node, so from the first "a" the next is the fourth
            // node; null matches a null value, and a null start makes FindPrevious begin at the
            // end.
            Assert.Same(first.Next.Next.Next, list.FindNext(first, "a"));
            Assert.Same(first.Next.Next, list.FindNext(first, null));
            Assert.Null(list.FindNext(list.Last, "b"));
            Assert.Same(first.Next, list.FindPrevious(list.Last, "b"));
            Assert.Same(list.Last, list.FindPrevious(null, "b"));
        }
    }
}
