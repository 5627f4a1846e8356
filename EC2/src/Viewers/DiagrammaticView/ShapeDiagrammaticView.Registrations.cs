/*
 * Registers every dependency property, the read-only CommandParameter key, the bubbling Click
 * routed event and the metadata overrides for ShapeDiagrammaticView once, when the type is first
 * used. The cached drawing data (geometry lookups, guideline sets, pens and label descriptions)
 * gets bare metadata with no callbacks. The styling and layout properties get change callbacks,
 * and most also get coerce callbacks, which run before a value is stored. Section and CalcGroup
 * both go through OnDataPropertyChanged. Inherited base properties only gain extra change
 * callbacks for this type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using C = System.Windows.Media.Color;
using BraveRex.OldControls;
using BraveRex.OldControls.Primitives;
using EC2.Data;
using EC2.Data.Core;


namespace EC2.Viewers.DiagrammaticView
{
	public partial class ShapeDiagrammaticView : BraveRex.OldControls.DiagrammaticView, ICommandSource
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static ShapeDiagrammaticView()
		{
			// Bindings, styles and GetValue by name use the registered string, "OutlineRenderers",
			// not the field name. The same holds for each registration below. Empty
			// UIPropertyMetadata gives no default, so these reference-typed properties read null
			// until something sets them.
			ElementSectionOutlineProperty = DependencyProperty.Register("OutlineRenderers",
				typeof (ILookup<string, System.Windows.Media.Geometry>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ElementSectionPropertyGuidelinesProperty = DependencyProperty.Register("OutlineGuidelines",
				typeof (IDictionary<string, GuidelineSet>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ElementSectionPropertyLinesProperty = DependencyProperty.Register("ReinforcementRenderers",
				typeof (ILookup<string, System.Windows.Media.Geometry>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ElementShearHatchGuidelinesProperty = DependencyProperty.Register("ReinforcementGuidelines",
				typeof (IDictionary<string, GuidelineSet>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ElementShearHatchProperty = DependencyProperty.Register("HatchRenderers",
				typeof (ILookup<string, System.Windows.Media.Geometry>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			// The pen lookup for strokes is registered as "StrokePens" under the
			// ElementReinforcementProperty field.
			ElementReinforcementProperty = DependencyProperty.Register("StrokePens",
				typeof (ILookup<string, Pen>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ElementSectionPropertyLabelsProperty = DependencyProperty.Register("Texts",
				typeof (ILookup<string, LabelDescription>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ElementDimensionLinesProperty = DependencyProperty.Register("DimensionRenderers",
				typeof (ILookup<string, System.Windows.Media.Geometry>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ElementDimensionGuidelinesProperty = DependencyProperty.Register("DimensionGuidelines",
				typeof (IDictionary<string, GuidelineSet>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ElementDimensionLabelsProperty = DependencyProperty.Register("Dimensions",
				typeof (ILookup<string, LabelDescription>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			// Registered as "GuidelinesX" and typed double with no explicit default, so it reads
			// 0.0 until it is set.
			ElementScaleProperty = DependencyProperty.Register("GuidelinesX",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			// Section and CalcGroup share OnDataPropertyChanged and AffectsRender, so changing either the
			// shape data or the calculation group re-runs the same structure update and
			// invalidates rendering.
			SectionProperty = DependencyProperty.Register("Section",
				typeof (ShapeSettings), typeof (ShapeDiagrammaticView),
				new FrameworkPropertyMetadata(default(ShapeSettings),
					FrameworkPropertyMetadataOptions.AffectsRender, OnDataPropertyChanged));
			// An unset CalcGroup reads CalculationGroup.Section, not the enum's zero value.
			CalcGroupProperty = DependencyProperty.Register("CalcGroup",
				typeof (CalculationGroup), typeof (ShapeDiagrammaticView),
				new FrameworkPropertyMetadata(CalculationGroup.Section,
					FrameworkPropertyMetadataOptions.AffectsRender, OnDataPropertyChanged));
			// SectionStrokeDefaultValue() runs once, here, and its Brush becomes the default
			// shared by every instance that does not set SectionStroke.
			SectionStrokeProperty = DependencyProperty.Register("SectionStroke",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(SectionStrokeDefaultValue(), SectionStrokeChangedCallback,
					CoerceSectionStrokeCallback));
			// Registered as "SectionStrokeThickness" with a default of 1.0. The coerce callback
			// can adjust any value before it is stored.
			SectionStrokeThiknessProperty = DependencyProperty.Register("SectionStrokeThickness",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(1.0, SectionStrokeThiknessChangedCallback,
					CoerceSectionStrokeThiknessCallback));
			// The default fill is null, so the section interior has no brush until SectionFill is
			// set.
			SectionFillProperty = DependencyProperty.Register("SectionFill",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(default(Brush), SectionFillChangedCallback,
					CoerceSectionFillCallback));
			ReinforcementStrokeProperty = DependencyProperty.Register("ReinforcementStroke",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(ReinforcementStrokeDefaultValue(), ReinforcementStrokeChangedCallback,
					CoerceReinforcementStrokeCallback));
			// ShearHatch takes its default from ReinforcementStrokeDefaultValue(), the same
			// factory ReinforcementStroke uses.
			ShearHatchProperty = DependencyProperty.Register("ShearHatch",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(ReinforcementStrokeDefaultValue(), ShearHatchChangedCallback, CoerceShearHatchCallback));
			// An unset CornerRadius reads 0.01 before any coercion.
			CornerRadiusProperty = DependencyProperty.Register("CornerRadius",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(.01, CornerRadiusChangedCallback,
					CoerceCornerRadiusCallback));
			// This RodsData instance is built once and becomes the default for every control that
			// leaves Rods unset.
			RodsProperty = DependencyProperty.Register("Rods",
				typeof (RodsData), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(new RodsData(), RodsChangedCallback, CoerceRodsCallback));
			// DefaultRodThickness has a change callback but no coerce callback, unlike
			// StirrupsThickness below.
			DefaultRodThicknessProperty = DependencyProperty.Register("DefaultRodThickness",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(0.0d, DefaultRodThicknessChangedCallback));
			StirrupsThicknessProperty = DependencyProperty.Register("StirrupsThickness",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(0.0d, StirrupsThicknessChangedCallback, CoerceStirrupsThicknessCallback));
			DimensionStrokeProperty = DependencyProperty.Register("DimensionStroke",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(DimensionStrokeDefaultValue(), OnDimensionStrokeChangedCallback,
					OnCoerceDimensionStrokeCallback));
			DimensionStrokeThiknessProperty = DependencyProperty.Register("DimensionStrokeThickness",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(1.0, OnDimensionStrokeThiknessChangedCallback,
					OnCoerceDimensionStrokeThiknessCallback));
			// The default is four thirds of DefaultLabelSpacing(). If that returned 12,
			// DimensionPadding would default to 16 and LabelPadding to 4.
			DimensionPaddingProperty = DependencyProperty.Register("DimensionPadding",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(DefaultLabelSpacing()*4/3, OnDimensionPaddingChangedCallback,
					OnCoerceDimensionPaddingCallback));
			// SystemFonts.MessageFontSize is read once at type setup, so a later system font
			// change does not alter this default. A 12-unit font would give 6.
			DimensionProtuberanceProperty = DependencyProperty.Register("DimensionProtuberance",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(SystemFonts.MessageFontSize/2, OnDimensionProtuberanceChangedCallback,
					OnCoerceDimensionProtuberanceCallback));
			LabelPaddingProperty = DependencyProperty.Register("LabelPadding",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(DefaultLabelSpacing()/3, OnLabelPaddingChangedCallback,
					OnCoerceLabelPaddingCallback));
			// PixelScale starts at 1000 and passes through OnCoercePixelScaleCallback before it is
			// stored.
			PixelScaleProperty = DependencyProperty.Register("PixelScale",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(1000.0, OnPixelScaleChangedCallback,
					OnCoercePixelScaleCallback));
			// Command, CommandParameter and CommandTarget are the three members ICommandSource
			// requires.
			CommandProperty = DependencyProperty.Register("Command",
				typeof (ICommand), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(null, OnCommandChangedCallback));
			// Only code holding CommandParameterPropertyKey can set this value, through SetValue
			// with the key. Outside callers can only read it.
			CommandParameterPropertyKey = DependencyProperty.RegisterReadOnly("CommandParameter",
				typeof (object), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(null, OnCommandParameterChangedCallback));
			// The public identifier comes from the key, so it can only be taken once the key is
			// registered.
			CommandParameterProperty = CommandParameterPropertyKey.DependencyProperty;
			CommandTargetProperty = DependencyProperty.Register("CommandTarget",
				typeof (IInputElement), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(null, OnCommandTargetChangedCallback));
			// Click bubbles up the element tree, and its handlers receive DimensionEventArgs.
			ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble,
				typeof (EventHandler<DimensionEventArgs>), typeof (ShapeDiagrammaticView));
			// Theme style lookup then uses this type as its key instead of the base class.
			DefaultStyleKeyProperty.OverrideMetadata(typeof (ShapeDiagrammaticView),
				new FrameworkPropertyMetadata(typeof (ShapeDiagrammaticView)));
			// AnimationDuration and Drawers are inherited properties. WPF merges these overrides
			// with the base metadata, combining the base change callbacks with the new ones for
			// this type.
			AnimationDurationProperty.OverrideMetadata(typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(OnAnimationDurationChangedCallback));
			DrawersProperty.OverrideMetadata(typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(OnDrawersPropertyChanged));
		}
	}
}
