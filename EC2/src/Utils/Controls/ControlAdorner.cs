/*
 * Adorner that hosts one Control as its single visual child over the adorned element. Setting
 * Child swaps that visual child. Measuring passes the constraint straight to the child, and
 * arranging stretches the child from the top-left corner to the full final size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;

namespace EC2.Utils.Controls
{
    internal class ControlAdorner : System.Windows.Documents.Adorner
    {
        private Control m_Child;

        #region Constructors

        public ControlAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
        }

        #endregion
        #region Protected Methods

        protected override int VisualChildrenCount
        {
            get
            {
                // Reports one child even while Child is null, so Child must be set before layout
                // or visual-tree walks reach this adorner.
                return 1;
            }
        }

        #endregion
        #region Protected Methods

        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            return m_Child;
        }

        #endregion
        #region Properties

        public Control Child
        {
            get
            {
                return m_Child;
            }
            set
            {
                if (m_Child != null)
                {
                    // The old control is detached first because a WPF visual can have only one
                    // parent.
                    RemoveVisualChild(m_Child);
                }
                m_Child = value;
                if (m_Child != null)
                {
                    AddVisualChild(m_Child);
                }
            }
        }

        #endregion
        #region Protected Methods

        protected override Size MeasureOverride(Size constraint)
        {
            // Requires Child to be set; the adorner asks for exactly the size the child wants.
            m_Child.Measure(constraint);
            return m_Child.DesiredSize;
        }

        #endregion
        #region Protected Methods

        protected override Size ArrangeOverride(Size finalSize)
        {
            m_Child.Arrange(new Rect(new Point(0, 0), finalSize));
            // Returns the child's actual size rather than finalSize, so the adorner's render size
            // follows the child.
            return new Size(m_Child.ActualWidth, m_Child.ActualHeight);
        }

        #endregion
    }
}
