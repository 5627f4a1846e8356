/*
 * Gives composite shapes static helpers that build dimension objects and record them in a set the
 * caller supplies. The generic helpers take a factory delegate. The variants that have an
 * initializeLabel parameter first create a LabelShapePart named after the dimension, add it to a
 * label container and let the caller initialize it. The variants that take an ILabel use a label
 * the caller already has. The non-generic CreateDimension and CreateDirectDimension methods only
 * call a Dimension or DirectDimension constructor, and their signatures fit those delegate
 * parameters. A thin black pen is kept for dimensions and is handed out only as clones.
 */
using System;
using System.Collections.Generic;
using BraveRex.Controls.Primitives;
using System.Windows;
using System.Windows.Media;
using System.Diagnostics.CodeAnalysis;

namespace BraveRex.Controls
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Does not adhere to excessive coupling")]
    public abstract class CompositeDimensionableShape : CompositeScalableShape
    {
        protected readonly DimensionDrawer dimensionDrawer;
        /// <summary>
        /// Template pen for dimension lines; callers reach it through DimensionPen rather than
        /// using this instance directly.
        /// </summary>
        private readonly Pen dimensionPen = new Pen(Brushes.Black, DrawingConstants.DefaultThinLineThickness);

        private const double DefaultDimensionPadding = 4;
        private const double DefaultDimensionDrawSize = 20;
        private const double DefaultPinPointDrawSize = 0.0;

        protected Pen DimensionPen
        {
            // Clone returns a modifiable copy, so a caller can change the brush or thickness of
            // the returned pen without altering the template that later callers receive.
            get { return dimensionPen.Clone(); }
        }

        /// <summary>
        /// Steps run in a fixed order: create the label, register it, initialize it, then build the
        /// dimension through the factory with the optional orientation and add it to the set. The
        /// dimension and its label get the same name string.
        /// </summary>
        protected static T CreateDimension<T>(
            Func<string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
            Action<LabelShapePart> initializeLabel,
            ISet<DimensionBase> dimensions,
            ShapePartContainer<LabelShapePart> labels,
            string name,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation = null)
            where T : DimensionBase
        {
            var label = new LabelShapePart(name);
            // The label joins the container before initializeLabel runs, so the callback sees a
            // label that is already registered; a null callback leaves the label as constructed.
            labels.Add(label);

            if (initializeLabel != null)
                initializeLabel(label);

            var dimension = createDimension(name, label, pinPoint1, pinPoint2, orientation);
            // ISet.Add ignores an element the set already holds and returns false. The new
            // dimension is returned either way, so a duplicate comes back to the caller without
            // being tracked.
            dimensions.Add(dimension);

            return dimension;
        }

        /// <summary>
        /// Same label steps as CreateDimension, but the factory's bool argument is always true,
        /// which fills the isRotateable parameter of the matching factory methods below.
        /// </summary>
        protected static T CreateRotateableDimension<T>(
            Func<string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
            Action<LabelShapePart> initializeLabel,
            ISet<DimensionBase> dimensions,
            ShapePartContainer<LabelShapePart> labels,
            string name,
            PinPoint pinPoint1,
            PinPoint pinPoint2)
            where T : DimensionBase
        {
            var label = new LabelShapePart(name);
            labels.Add(label);

            if (initializeLabel != null)
                initializeLabel(label);

            var dimension = createDimension(name, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dimension);

            return dimension;
        }

        /// <summary>
        /// For factories that also take a display text separate from the name; text is passed
        /// through unchanged while the label is still named after name.
        /// </summary>
        protected static T CreateDimension<T>(
            Func<string, string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
            Action<LabelShapePart> initializeLabel,
            ISet<DimensionBase> dimensions,
            ShapePartContainer<LabelShapePart> labels,
            string name,
            string text,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation = null)
            where T : DimensionBase
        {
            var label = new LabelShapePart(name);
            labels.Add(label);

            if (initializeLabel != null)
                initializeLabel(label);

            var dimension = createDimension(name, text, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dimension);

            return dimension;
        }

        /// <summary>
        /// Widest label-creating overload: orientation, isRotateable and isDirect are all required
        /// and forwarded unchanged, matching the eight-argument CreateDirectDimension.
        /// </summary>
        protected static T CreateDimension<T>(
            Func<string, string, ILabel, PinPoint, PinPoint, Vector?, bool, bool, T> createDimension,
            Action<LabelShapePart> initializeLabel,
            ISet<DimensionBase> dimensions,
            ShapePartContainer<LabelShapePart> labels,
            string name,
            string text,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation,
            bool isRotateable,
            bool isDirect)
            where T : DimensionBase
        {
            var label = new LabelShapePart(name);
            labels.Add(label);

            if (initializeLabel != null)
                initializeLabel(label);

            var dimension = createDimension(name, text, label, pinPoint1, pinPoint2, orientation, isRotateable, isDirect);
            dimensions.Add(dimension);

            return dimension;
        }

        /// <summary>
        /// From here on no label is created: the caller's ILabel goes straight to the factory, no
        /// label container is touched, and only the dimension is added to the set.
        /// </summary>
        protected static T CreateRotateableDimension<T>(
            Func<string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
            ISet<DimensionBase> dimensions,
            string name,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2)
            where T : DimensionBase
        {
            var dimension = createDimension(name, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dimension);

            return dimension;
        }

        protected static T CreateDimension<T>(
            Func<string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
            ISet<DimensionBase> dimensions,
            string name,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation = null)
            where T : DimensionBase
        {
            var dimension = createDimension(name, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dimension);

            return dimension;
        }

        /// <summary>
        /// Parameter order differs from the factory's: this method takes label before text, but the
        /// factory receives text before label.
        /// </summary>
        protected static T CreateRotateableDimension<T>(
            Func<string, string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
            ISet<DimensionBase> dimensions,
            string name,
            ILabel label,
            string text,
            PinPoint pinPoint1,
            PinPoint pinPoint2)
            where T : DimensionBase
        {
            var dimension = createDimension(name, text, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dimension);
            return dimension;
        }

        protected static T CreateDimension<T>(
            Func<string, string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
            ISet<DimensionBase> dimensions,
            string name,
            ILabel label,
            string text,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation = null)
            where T : DimensionBase
        {
            var dimension = createDimension(name, text, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dimension);

            return dimension;
        }

        /// <summary>
        /// Each factory method only forwards its arguments to a constructor. Its signature fits one
        /// of the delegate parameters above, e.g. a Func&lt;string, ILabel, PinPoint, PinPoint,
        /// Vector?, Dimension&gt; is satisfied by the Vector? overload of CreateDimension.
        /// </summary>
        protected static Dimension CreateDimension(
            string name,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            bool isRotateable)
        {
            return new Dimension(name, label, pinPoint1, pinPoint2, isRotateable);
        }

        protected static DirectDimension CreateDirectDimension(
            string name,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            bool isRotateable)
        {
            return new DirectDimension(name, label, pinPoint1, pinPoint2, isRotateable);
        }

        protected static Dimension CreateDimension(
            string name,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation)
        {
            return new Dimension(name, label, pinPoint1, pinPoint2, orientation);
        }

        protected static DirectDimension CreateDirectDimension(
            string name,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation)
        {
            return new DirectDimension(name, label, pinPoint1, pinPoint2, orientation);
        }

        protected static Dimension CreateDimension(
            string name,
            string text,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation)
        {
            return new Dimension(
                name,
                text,
                label,
                pinPoint1,
                pinPoint2,
                orientation);
        }

        protected static DirectDimension CreateDirectDimension(
            string name,
            string text,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation)
        {
            return new DirectDimension(
                name,
                text,
                label,
                pinPoint1,
                pinPoint2,
                orientation);
        }

        /// <summary>
        /// This is the only factory method here that takes isDirect; it forwards both flags to the
        /// DirectDimension constructor.
        /// </summary>
        protected static DirectDimension CreateDirectDimension(
            string name,
            string text,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            Vector? orientation,
            bool isRotateable,
            bool isDirect)
        {
            return new DirectDimension(
                name,
                text,
                label,
                pinPoint1,
                pinPoint2,
                orientation,
                isRotateable,
                isDirect);
        }

        /// <summary>
        /// Takes text and isRotateable but no orientation, so it fits a Func&lt;string, string,
        /// ILabel, PinPoint, PinPoint, bool, Dimension&gt;, the delegate shape that the rotateable
        /// helper with a text parameter expects.
        /// </summary>
        protected static Dimension CreateDimension(
            string name,
            string text,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            bool isRotateable)
        {
            return new Dimension(
                name,
                text,
                label,
                pinPoint1,
                pinPoint2,
                isRotateable);
        }

        protected static DirectDimension CreateDirectDimension(
            string name,
            string text,
            ILabel label,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            bool isRotateable)
        {
            return new DirectDimension(name, text, label, pinPoint1, pinPoint2, isRotateable);
        }
    }
}
