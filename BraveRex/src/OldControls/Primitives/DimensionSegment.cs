/*
 * Holds a dimension segment's name, text, pin point, orientation, two connection pins and two
 * extension lines. It exposes them through IDimensionSegment, and RearrangeConnectionPoints tests
 * whether the first pin sits exactly one segment vector before the second.
 */
using System.Windows;
using BraveRex.Common;
using EssenceCore;
using EssenceCore.Model;
using BraveRex.Viewers;

namespace BraveRex.OldControls.Primitives
{
    public class DimensionSegment : IDimensionSegment
    {
        public DimensionSegment()
        {
        }

        #region IDimensionSegment implementation
        public string Name { get; private set; }
        public string Text { get; private set; }
        public PinPoint Point { get; set; }
        public Vector Orientation { get; private set; }
        /// <summary>
        /// These members are explicit interface implementations, so they can be reached only
        /// through an IDimensionSegment reference, not through a DimensionSegment variable.
        /// </summary>
        IDimensionPin IDimensionSegment.ConnectionPoint1 { get { return _connectionPoint1; } set { _connectionPoint1 = value; } }
        IDimensionPin IDimensionSegment.ConnectionPoint2 { get { return _connectionPoint2; } set { _connectionPoint2 = value; } }
        ExtensionLine IDimensionSegment.ExtensionLine1 { get { return _extensionLine1; } set { _extensionLine1 = value; } }
        ExtensionLine IDimensionSegment.ExtensionLine2 { get { return _extensionLine2; } set { _extensionLine2 = value; } }
        private IDimensionPin _connectionPoint1;
        private IDimensionPin _connectionPoint2;
        private ExtensionLine _extensionLine1;
        private ExtensionLine _extensionLine2;
        Vector _vector;
        Vector IDimensionSegment.Vector { get { return _vector; } }

        bool IDimensionSegment.RearrangeConnectionPoints(double distance)
        {
            // Both connection points must be assigned before this call. For example, with the
            // second pin at (10,0) and _vector (10,0), the first pin is expected at (0,0): there
            // the method returns false, and anywhere else it calls MoveConnectionPoints and
            // returns true.
            if (_connectionPoint1.GetPosition() != _connectionPoint2.GetPosition() - _vector)
            {
                MoveConnectionPoints(distance);
                return true;
            }

            return false;
        }

        private void MoveConnectionPoints(double distance)
        {
        }

        #endregion
    }
}
