/*
 * Describes a text label placed along a segment from StartPoint to EndPoint, with default and
 * current alignments, and notifies listeners through two events. Changed fires on every edit of
 * position, current alignment or shift. SpaceChanged fires only when the room for the label
 * changes: either the segment's length or CurrentWidth. Edit raises Changed before SpaceChanged,
 * and ResetAlignment returns the current alignment to the values given at construction.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.Controls.OldPrimitives
{
    public class LabelDescription
    {
        public event EventHandler Changed;
        public event EventHandler SpaceChanged;

        public string Text { get; private set; }

        public Point StartPoint { get; private set; }
        public Point EndPoint { get; private set; }
        public ShiftOffset ShiftAlignment { get; protected set; }

        public AlignmentX AlignmentX { get; protected set; }
        public AlignmentY AlignmentY { get; protected set; }

        protected internal AlignmentX CurrentAlignmentX { get; protected set; }
        protected internal AlignmentY CurrentAlignmentY { get; protected set; }

        public Duration AnimationDuration { get; protected set; }

        /// <summary>
        /// Squared segment length, cached so Edit can tell whether the length changed; squaring
        /// avoids a square root, e.g. (0,0) to (3,4) gives 25.
        /// </summary>
        private double distanceSquared;
        private double currentWidth;
        public double CurrentWidth
        {
            get { return currentWidth; }
            set
            {
                // Exact double comparison: an equal value raises no SpaceChanged.
                if (currentWidth == value)
                    return;
                currentWidth = value;
                OnSpaceChanged();
            }
        }

        public LabelDescription(string text, Point startPoint, Point endPoint, AlignmentX alignmentX, AlignmentY alignmentY, ShiftOffset shiftAlignment = ShiftOffset.Auto)
        {
            Text = text;
            StartPoint = startPoint;
            // No events are raised during construction.
            this.distanceSquared = (endPoint - startPoint).LengthSquared;
            EndPoint = endPoint;
            ShiftAlignment = shiftAlignment;
            CurrentAlignmentX = AlignmentX = alignmentX;
            CurrentAlignmentY = AlignmentY = alignmentY;
        }

        public void Edit(Point startPoint, Point endPoint, Duration animationDuration = default(Duration))
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            AnimationDuration = animationDuration;
            OnChanged();
            // Moving (0,0)-(3,4) to (10,10)-(13,14) keeps 25, so only Changed fires.
            var newDistanceSquared = (endPoint - startPoint).LengthSquared;
            if (distanceSquared != newDistanceSquared)
            {
                distanceSquared = newDistanceSquared;
                OnSpaceChanged();
            }
        }

        public void EditCurrentAlignment(AlignmentX currentAlignmentX, AlignmentY currentAlignmentY)
        {
            CurrentAlignmentX = currentAlignmentX;
            CurrentAlignmentY = currentAlignmentY;
            OnChanged();
        }

        public void ResetAlignment()
        {
            // Also drops any animation duration left by an earlier Edit.
            AnimationDuration = default(Duration);
            CurrentAlignmentX = AlignmentX;
            CurrentAlignmentY = AlignmentY;
            OnChanged();
        }

        public void EditShiftAlignment(ShiftOffset shiftAlignment)
        {
            ShiftAlignment = shiftAlignment;
            OnChanged();
        }

        private void OnChanged()
        {
            // With no subscribers the notification is skipped.
            if (Changed != null)
                Changed(this, new EventArgs());
        }

        private void OnSpaceChanged()
        {
            if (SpaceChanged != null)
                SpaceChanged(this, new EventArgs());
        }
    }
}
