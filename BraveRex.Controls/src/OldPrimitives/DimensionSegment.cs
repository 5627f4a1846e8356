/*
 * Implements IDimensionSegment by forwarding its explicit interface members to internal
 * properties. The Geometry, ShiftAlignment, LineStartPoint and LineEndPoint members throw
 * NotSupportedException when read through the interface.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BraveRex.Controls.Viewers.Model.Entities;
using BraveRex.Dimension;

namespace BraveRex.Controls.OldPrimitives
{
    public class DimensionSegment : IDimensionSegment
    {
        public string Name { get; private set; }
        public string Text { get; private set; }
        public PinPoint Point { get; set; }
        /// <summary>
        /// Reading this through IDimensionSegment throws.
        /// </summary>
        LineGeometry IDimensionSegment.Geometry { get { throw new NotSupportedException(); } }
        public Vector Orientation { get; private set; }

        /// <summary>
        /// The explicit members give outside code access only through the interface, while the
        /// internal properties below hold the values.
        /// </summary>
        IConnectionPoint IDimensionSegment.ConnectionPoint1 { get { return ConnectionPoint1; } set { ConnectionPoint1 = value; } }
        IConnectionPoint IDimensionSegment.ConnectionPoint2 { get { return ConnectionPoint2; } set { ConnectionPoint2 = value; } }
        ExtensionLine IDimensionSegment.ExtensionLine1 { get { return ExtensionLine1; } set { ExtensionLine1 = value; } }
        ExtensionLine IDimensionSegment.ExtensionLine2 { get { return ExtensionLine2; } set { ExtensionLine2 = value; } }

        internal IConnectionPoint ConnectionPoint1 { get; set; }
        internal IConnectionPoint ConnectionPoint2 { get; set; }
        internal ExtensionLine ExtensionLine1 { get; set; }
        internal ExtensionLine ExtensionLine2 { get; set; }
        internal Vector Vector { get; set; }

        Vector IDimensionSegment.Vector { get { return Vector; } }

        bool IDimensionSegment.RearrangeConnectionPoints(double distance)
        {
            return RearrangeConnectionPoints(distance);
        }

        /// <summary>
        /// Returns whether rearrangement ran; both connection points must be assigned first, or
        /// reading their Point throws.
        /// </summary>
        internal bool RearrangeConnectionPoints(double distance)
        {
            // Exact Point equality: with ConnectionPoint2 at (10,0) and Vector (10,0), a
            // ConnectionPoint1 at (0,0) returns false.
            if (ConnectionPoint1.Point == ConnectionPoint2.Point - Vector)
            {
                // current arrangement does not need

                return false;
            }

            rearrangeConnectionPoints(distance);

            return true;
        }

        private void rearrangeConnectionPoints(double distance)
        {
        }

        ShiftOffset IDimensionSegment.ShiftAlignment { get { throw new NotSupportedException(); } }
        Point IDimensionSegment.LineStartPoint { get { throw new NotSupportedException(); } }
        Point IDimensionSegment.LineEndPoint { get { throw new NotSupportedException(); } }

        /// <summary>
        /// The parameterless constructor leaves every property at its default, so connection points
        /// and Vector must be set before RearrangeConnectionPoints is called.
        /// </summary>
        public DimensionSegment()
        {
        }
    }
}
