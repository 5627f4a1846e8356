/*
 * Registers, once per type in a static constructor, the dependency properties that feed the beam
 * reinforcement drawing: beam size, rod and stirrup settings, zone, section and support lists,
 * calculation flags, and stroke brushes and thicknesses. Each registration pairs a default value
 * with its own change callback, declared in another part of this partial class, so every later
 * change to that value runs the callback. Only BeamLength and BeamHeight also carry framework
 * layout or render flags; for the others the callback is the only reaction set up here.
 */
namespace EC2.Viewers.ReinforcementDrawViewer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using EC2.Data;
    using EC2.Data.MultispanBeam.Database.Rows;
    using BraveRex.Controls;
    using BraveRex.Converters;
    using BraveRex.Data;
    using Math = System.Math;

    /// <summary>
    /// Dessine une poutre et son ferraillage en long (simplifié) coupée à une abscisse.
    /// </summary>
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        #region Constructors

        /// <summary>
        /// Initializes static members of the <see cref="ReinforcementDrawShape"/> class.
        /// </summary>
        static ReinforcementDrawShape()
        {
            // Defaults to 100.0; AffectsMeasure makes WPF invalidate measure whenever the length
            // changes, in addition to running OnBeamLengthPropertyChanged, so a new length can
            // lead to a new desired size.
            BeamLengthProperty = DependencyProperty.Register(
                    "BeamLength",
                    typeof(double),
                    typeof(ReinforcementDrawShape),
                    new FrameworkPropertyMetadata(
                        100.0,
                        FrameworkPropertyMetadataOptions.AffectsMeasure,
                        OnBeamLengthPropertyChanged));

            // Defaults to null, so the shear thickness has no value until one is set;
            // StirrupsThickness below follows the same pattern.
            ShearStrokeThicknessProperty = DependencyProperty.Register(
                    "ShearStrokeThickness",
                    typeof(BarThickness),
                    typeof(ReinforcementDrawShape),
                    new UIPropertyMetadata(null, OnShearStrokeThicknessPropertyChanged));

            // For list-typed properties the callback fires only when a different list instance or
            // null is assigned; adding or removing items in the same list raises nothing through
            // this registration.
            MainRodsProperty = DependencyProperty.Register(
                "MainRods",
                typeof(IList<MainRodData>),
                typeof(ReinforcementDrawShape),
                new PropertyMetadata(null, OnMainRodsPropertyChanged));

            // Defaults to 2.0, like DistanceToBottomRod; neither carries layout flags, so a change
            // is seen only through its callback.
            DistanceToTopRodProperty = DependencyProperty.Register(
                    "DistanceToTopRod",
                    typeof(double),
                    typeof(ReinforcementDrawShape),
                    new UIPropertyMetadata(2.0, OnDistanceToTopRodPropertyChanged));

            DistanceToBottomRodProperty = DependencyProperty.Register(
                    "DistanceToBottomRod",
                    typeof(double),
                    typeof(ReinforcementDrawShape),
                    new UIPropertyMetadata(2.0, OnDistanceToBottomRodPropertyChanged));

            StirrupsThicknessProperty = DependencyProperty.Register(
                    "StirrupsThickness",
                    typeof(BarThickness),
                    typeof(ReinforcementDrawShape),
                    new UIPropertyMetadata(null, OnStirrupsThicknessPropertyChanged));

            // Starts as null like every list property here, so the first assignment reaches the
            // callback with a null old value.
            ZoneListProperty = DependencyProperty.Register(
                    "ZoneList",
                    typeof(IList<ReinforcementZone>),
                    typeof(ReinforcementDrawShape),
                    new PropertyMetadata(null, OnZoneListPropertyChanged));

            // The three calculation flags all start false; IsBMCalculated uses plain
            // PropertyMetadata, which keeps the default and callback but lacks the
            // animation-prohibiting option of UIPropertyMetadata.
            IsVFCalculatedProperty = DependencyProperty.Register(
                        "IsVFCalculated",
                        typeof(bool),
                        typeof(ReinforcementDrawShape),
                        new UIPropertyMetadata(false, OnIsVFCalculatedPropertyChanged));

            IsRDCalculatedProperty = DependencyProperty.Register(
                       "IsRDCalculated",
                       typeof(bool),
                       typeof(ReinforcementDrawShape),
                       new UIPropertyMetadata(false, OnIsRDCalculatedPropertyChanged));

            IsBMCalculatedProperty = DependencyProperty.Register(
                       "IsBMCalculated",
                       typeof(bool),
                       typeof(ReinforcementDrawShape),
                       new PropertyMetadata(false, OnIsBMCalculatedPropertyChanged));

            // Defaults to 10.0 with AffectsRender: a height change invalidates the drawing so it
            // is redrawn, but unlike BeamLength it does not ask for a new measure pass.
            BeamHeightProperty = DependencyProperty.Register(
                "BeamHeight",
                typeof(double),
                typeof(ReinforcementDrawShape),
                new FrameworkPropertyMetadata(10.0, FrameworkPropertyMetadataOptions.AffectsRender, OnBeamHeightPropertyChanged));

            // Both stroke brushes default to null, so neither has a brush until one is supplied.
            SectionLinesStrokeProperty = DependencyProperty.Register(
                    "SectionLinesStroke",
                    typeof(Brush),
                    typeof(ReinforcementDrawShape),
                    new UIPropertyMetadata(null, OnSectionLinesStrokePropertyChanged));

            ShearStrokeProperty = DependencyProperty.Register(
                    "ShearStroke",
                    typeof(Brush),
                    typeof(ReinforcementDrawShape),
                    new UIPropertyMetadata(null, OnShearStrokePropertyChanged));

            // Its default is 0.0.
            ExtremeStirrupsPositionProperty = DependencyProperty.Register(
                "ExtremeStirrupsPosition",
                typeof(double),
                typeof(ReinforcementDrawShape),
                new UIPropertyMetadata(0.0, OnExtremeStirrupsPositionPropertyChanged));

            // The string names registered here are what XAML and bindings resolve; registering the
            // same name twice for this owner type throws, which the static constructor's single
            // run avoids.
            BeamSectionsProperty = DependencyProperty.Register(
                    "BeamSections",
                    typeof(IList<ReinforcementSection>),
                    typeof(ReinforcementDrawShape),
                    new PropertyMetadata(null, OnBeamSectionsPropertyChanged));

            SupportsProperty = DependencyProperty.Register(
                "Supports",
                typeof(IList<SupportRow>),
                typeof(ReinforcementDrawShape),
                new PropertyMetadata(null, OnSupportsPropertyChanged));

            // Both support values default to 0.0.
            SupportLeftProperty = DependencyProperty.Register(
                "SupportLeft",
                typeof(double),
                typeof(ReinforcementDrawShape),
                new UIPropertyMetadata(0.0, OnSupportLeftPropertyChanged));

            SupportRightProperty = DependencyProperty.Register(
                "SupportRight",
                typeof(double),
                typeof(ReinforcementDrawShape),
                new UIPropertyMetadata(0.0, OnSupportRightPropertyChanged));

            // Defaults to 1.0, the only stroke thickness given a numeric default; the bar
            // thicknesses above are BarThickness values that start as null.
            SectionLinesStrokeThicknessProperty = DependencyProperty.Register(
                "SectionLinesStrokeThickness",
                typeof(double),
                typeof(ReinforcementDrawShape),
                new UIPropertyMetadata(1.0, OnSectionLinesStrokeThicknessPropertyChanged));
        }

        #endregion
    }
}
