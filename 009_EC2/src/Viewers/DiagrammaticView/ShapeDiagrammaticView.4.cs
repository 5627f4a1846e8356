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
		/// <summary>
		/// NoInlining keeps the static constructor a separate method; default values are computed
		/// here once per application domain, before the first instance exists.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static ShapeDiagrammaticView()
		{
			// The renderer, guideline, pen and text lookups have no default value and no change
			// callback, so setting them does not redraw the control by itself.
			OutlineRenderersProperty = DependencyProperty.Register("OutlineRenderers",
				typeof (ILookup<string, System.Windows.Media.Geometry>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			OutlineGuidelinesProperty = DependencyProperty.Register("OutlineGuidelines",
				typeof (IDictionary<string, GuidelineSet>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ReinforcementRenderersProperty = DependencyProperty.Register("ReinforcementRenderers",
				typeof (ILookup<string, System.Windows.Media.Geometry>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			ReinforcementGuidelinesProperty = DependencyProperty.Register("ReinforcementGuidelines",
				typeof (IDictionary<string, GuidelineSet>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			HatchRenderersProperty = DependencyProperty.Register("HatchRenderers",
				typeof (ILookup<string, System.Windows.Media.Geometry>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			StrokePensProperty = DependencyProperty.Register("StrokePens",
				typeof (ILookup<string, Pen>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			TextsProperty = DependencyProperty.Register("Texts",
				typeof (ILookup<string, LabelDescription>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			DimensionRenderersProperty = DependencyProperty.Register("DimensionRenderers",
				typeof (ILookup<string, System.Windows.Media.Geometry>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			DimensionGuidelinesProperty = DependencyProperty.Register("DimensionGuidelines",
				typeof (IDictionary<string, GuidelineSet>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			DimensionsProperty = DependencyProperty.Register("Dimensions",
				typeof (ILookup<string, LabelDescription>), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			// GuidelinesX uses the default for double, which is 0.
			GuidelinesXProperty = DependencyProperty.Register("GuidelinesX",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata());
			// Section and CalcGroup share StructChanged and AffectsRender, so changing either the
			// shape data or the calculation group re-runs the same structure update and
			// invalidates rendering.
			SectionProperty = DependencyProperty.Register("Section",
				typeof (ShapeData), typeof (ShapeDiagrammaticView),
				new FrameworkPropertyMetadata(default(ShapeData),
					FrameworkPropertyMetadataOptions.AffectsRender, StructChanged));
			// CalcGroup defaults to CalculationGroup.Section, so the structure is drawn for that
			// group until a binding or setter picks another.
			CalcGroupProperty = DependencyProperty.Register("CalcGroup",
				typeof (CalculationGroup), typeof (ShapeDiagrammaticView),
				new FrameworkPropertyMetadata(CalculationGroup.Section,
					FrameworkPropertyMetadataOptions.AffectsRender, StructChanged));
			SectionStrokeProperty = DependencyProperty.Register("SectionStroke",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(SectionStrokeDefaultValue(), SectionStrokeChanged,
					CoerceSectionStroke));
			SectionStrokeThiknessProperty = DependencyProperty.Register("SectionStrokeThickness",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(1.0, SectionStrokeThiknessChanged,
					CoerceSectionStrokeThikness));
			// SectionFill defaults to null, so the outline is unfilled until a brush is supplied.
			SectionFillProperty = DependencyProperty.Register("SectionFill",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(default(Brush), SectionFillChanged,
					CoerceSectionFill));
			ReinforcementStrokeProperty = DependencyProperty.Register("ReinforcementStroke",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(ReinforcementStrokeDefaultValue(), ReinforcementStrokeChanged,
					CoerceReinforcementStroke));
			// ShearHatch takes its default from ReinforcementStrokeDefaultValue, so unstyled
			// hatching matches the reinforcement stroke.
			ShearHatchProperty = DependencyProperty.Register("ShearHatch",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(ReinforcementStrokeDefaultValue(), ShearHatchChanged, CoerceShearHatch));
			CornerRadiusProperty = DependencyProperty.Register("CornerRadius",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(.01, CornerRadiusChanged,
					CoerceCornerRadiusProperty));
			// The default RodsData instance is created once and stored in the metadata, so every
			// control that never sets Rods shares that one object.
			RodsProperty = DependencyProperty.Register("Rods",
				typeof (RodsData), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(new RodsData(), OnRodsChanged, CoerceRodsProperty));
			// DefaultRodThickness, unlike the other lengths, has no coerce callback, so any
			// double, including negative values, is stored as given.
			DefaultRodThicknessProperty = DependencyProperty.Register("DefaultRodThickness",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(0.0d, DefaultRodThicknessChanged));
			StirrupsThicknessProperty = DependencyProperty.Register("StirrupsThickness",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(0.0d, StirrupsThicknessChanged, CoerceStirrupsThickness));
			DimensionStrokeProperty = DependencyProperty.Register("DimensionStroke",
				typeof (Brush), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(DimensionStrokeDefaultValue(), DimensionStrokeChanged,
					CoerceDimensionStroke));
			DimensionStrokeThiknessProperty = DependencyProperty.Register("DimensionStrokeThickness",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(1.0, DimensionStrokeThiknessChanged,
					CoerceDimensionStrokeThikness));
			// Both paddings derive from DefaultLabelSpacing: dimension padding is four thirds of
			// it and label padding one third, so dimension padding is four times label padding; a
			// spacing of 12 gives 16 and 4.
			DimensionPaddingProperty = DependencyProperty.Register("DimensionPadding",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(DefaultLabelSpacing()*4/3, DimensionPaddingChanged,
					CoerceDimensionPadding));
			// Protuberance defaults to half the system message font size, so it scales with the
			// user's font settings.
			DimensionProtuberanceProperty = DependencyProperty.Register("DimensionProtuberance",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(SystemFonts.MessageFontSize/2, DimensionProtuberanceChanged,
					CoerceLengthPropertyProtuberance));
			LabelPaddingProperty = DependencyProperty.Register("LabelPadding",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(DefaultLabelSpacing()/3, LabelPaddingChanged,
					CoerceLabelPadding));
			// PixelScale starts at 1000 and passes through CoercePixelScaleProperty before it is
			// stored.
			PixelScaleProperty = DependencyProperty.Register("PixelScale",
				typeof (double), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(1000.0, PixelScaleChanged,
					CoercePixelScaleProperty));
			CommandProperty = DependencyProperty.Register("Command",
				typeof (ICommand), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(null, CommandChanged));
			// Read-only registration: CommandParameter can be set only through
			// CommandParameterPropertyKey, so outside code cannot assign it; the public
			// CommandParameterProperty below is taken from this key.
			CommandParameterPropertyKey = DependencyProperty.RegisterReadOnly("CommandParameter",
				typeof (object), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(null, CommandParameterChanged));
			CommandParameterProperty = CommandParameterPropertyKey.DependencyProperty;
			CommandTargetProperty = DependencyProperty.Register("CommandTarget",
				typeof (IInputElement), typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(null, CommandTargetChanged));
			// Click bubbles, so ancestors can handle dimension clicks through DimensionEventArgs.
			ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble,
				typeof (EventHandler<DimensionEventArgs>), typeof (ShapeDiagrammaticView));
			// Points the default style lookup at this type, so the theme template for
			// ShapeDiagrammaticView is used instead of the base class template.
			DefaultStyleKeyProperty.OverrideMetadata(typeof (ShapeDiagrammaticView),
				new FrameworkPropertyMetadata(typeof (ShapeDiagrammaticView)));
			// These overrides add this class's handlers to properties inherited from the base view
			// without registering them again.
			AnimationDurationProperty.OverrideMetadata(typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(AnimationDurationChanged));
			DrawersProperty.OverrideMetadata(typeof (ShapeDiagrammaticView),
				new UIPropertyMetadata(DrawersChanged));
		}
	}
}
