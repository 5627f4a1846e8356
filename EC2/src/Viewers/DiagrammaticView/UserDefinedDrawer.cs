using System.Drawing;
using System.Windows.Media;
using BraveRex.Extensions;
using EC2.Viewers.ViewerDV.Base;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;

namespace EC2.Viewers.DiagrammaticView
{
    /// <summary>
    /// Shape drawer for user-defined shapes that suppresses the default
    /// outline, reinforcement and dimension geometries.
    /// </summary>
    public class UserDefinedDrawer : ShapeDrawer
    {
        /// <summary>
        /// Initializes the outline parameters.
        /// </summary>
        protected override void InitializeOutline()
        {
            // Null leaves no default outline geometry for this shape.
            Geometries[ShapeSkins.SkinName.Contour] = null;
        }

        /// <summary>
        /// Initializes the reinforcement parameters.
        /// </summary>
        protected override void InitializeReinforcement()
        {
            // Both bar directions are nulled so no default reinforcement geometry remains.
            Geometries[ShapeSkins.SkinName.Rod] = null;
            Geometries[ShapeSkins.SkinName.Hatch] = null;
        }

        /// <summary>
        /// Initializes the rods and pens.
        /// </summary>
        protected override void InitializeRodsPens()
        {
            // An empty pen list leaves no default rod pens.
            PenList.Clear();
        }

        /// <summary>
        /// Initializes the labels parameters.
        /// </summary>
        protected override void InitializeLabels()
        {
            // Label lookups are still assigned, though these geometries are null.
            Labels[ShapeSkins.SkinName.Contour] = LabelList.GetLabelsLookup();
            Labels[ShapeSkins.SkinName.Rod] = LabelList.GetLabelsLookup();
            Labels[ShapeSkins.SkinName.Hatch] = LabelList.GetLabelsLookup();
        }

        /// <summary>
        /// Initializes the dimension parameters.
        /// </summary>
        protected override void InitializeDimensions()
        {
            Geometries[ShapeSkins.SkinName.Dimensions] = null;
            // Dimension geometry is removed, yet labels still come from dimensionDrawer.
            Labels[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Labels;
        }

        /// <summary>
        /// Editing the outline parameters.
        /// </summary>
        protected override void EditOutline()
        {
        }
        /// <summary>
        /// These empty overrides replace the base editing steps, so editing changes nothing here.
        /// </summary>
        protected override void EditReinforcement()
        {
        }
        protected override void EditRodsPens()
        {
        }
        protected override void EditLabels()
        {
        }
        protected override void EditDimensions()
        {
        }
    }
}
