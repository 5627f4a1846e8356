/*
 * Builds the replacer that fills one issue's calculation-note template. Scalar placeholders, image
 * placeholders and nested dynamic blocks go into a root StringReplacer; each table row is its own
 * replacer. Data flows from issueData through a switch on the calculation group (reinforcement,
 * section, column, multispan beam or expertise) into three replacers. text is the note itself;
 * values gathers shared scalar inputs and is copied into text, attached to summary and attached to
 * text as a block; summary is appended last. Charts and section pictures are WPF visuals, rendered
 * offscreen by one BitmapGenerator and stored through ImageStore.PutImage, whose result becomes
 * the image replacement.
 */
using EC2.Calculation.Expertise;
using EC2.Chart;
using EC2.Data;
using EC2.Data.Core;
using EC2.Data.Expertise;
using EC2.Data.Expertise.Database.Rows;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Pages.DiagramImage;
using EC2.Properties;
using EC2.Viewers.DiagrammaticView;
using EC2.Viewers.ReinforcementDrawViewer;
using EC2RC.Helper;
using BraveRex;
using BraveRex.Controls;
using BraveRex.Data;
using BraveRex.Reporting;
using EncodedStrings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace EC2.CalculationNote
{
	using Math = System.Math;

	public static partial class Generator
	{
		/// <summary>
		/// Returns the filled root replacer. If any step inside the try block throws, the caller
		/// gets null, never a half-built replacer, because the catch discards text after showing
		/// the error.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringReplacer CreateReplacer(IssueData issueData)
		{
			// text is the root of the note; every section, table and picture built below ends up
			// in it as a replacement string, a replacement image or a dynamic block.
			StringReplacer text = new StringReplacer();
			// The static is pointed at this note's replacer before any helper runs, so anything
			// reading it during the build gets this replacer; the catch does not reset it, so
			// after a failure it still refers to the discarded one.
			CurrentReplacer = text;
			// This one generator, tied to the main window, renders every chart and drawing in the
			// note. It is created outside the try, so an exception from its constructor reaches
			// the caller instead of the message box.
			BitmapGenerator bitmapGenerator = new BitmapGenerator(App.mainWindow);
			try
			{
				ElementData element = issueData.Element;
				GeneralData general = issueData.MainProject.General;
				// The shear coefficients come from the project's current coefficient set and are
				// used only for the CtgFiMax value printed in each shear zone sheet.
				ShearCoefficients shearCoefficients = general.CurrentCoefficients.ShearCoefficients;
				ShapeSettings shapeSettings = element.ShapeData;
				// rodsData ends up as the rod set drawn in the note's top section picture; the
				// branches below pick it per group, and the column and multispan checks that
				// follow override what the first branch chose.
				RodsData rodsData = null;
				if (issueData.CalcGroup == CalculationGroup.Reinforcement)
				{
					// In the reinforcement group the settings are XML-cloned, so forcing
					// SimpleBending here leaves the element's own settings untouched. In every
					// other group shapeSettings is element.ShapeData itself, so the LoadsType
					// assignments further down write to the element.
					shapeSettings = DeepCloner.XMLClone<ShapeSettings>(element.ShapeData);
					shapeSettings.LoadStyle = LoadsType.SimpleBending;
					// For reinforcement the top picture uses a clone of the first bending
					// section's rods, so Items[0] requires at least one section; an empty list
					// throws and the build ends in the catch with a null result.
					rodsData = DeepCloner.XMLClone<RodsData>(issueData.Reinforcement.BendingMoment.SectionList.Items[0].Area.Rods);
					// When provided rods are hidden, every rod-number array is emptied, so the
					// section picture shows the bare outline with no bars. This acts on the clone, so the section data is unchanged.
					if (HideProvidedRods())
					{
						// The chained assignment gives all five rod-number fields the same
						// zero-length array instance.
						rodsData.RodsNumbers3 = rodsData.RodsNumbers = rodsData.RodsNumbers2 = rodsData.RodsNumbers1 = rodsData.RodsNumbers4 = new int[0];
					}
				}
				else
				{
					// This branch runs for every group except reinforcement, including column and
					// multispan, whose rods are replaced just below. So issueData.Deflection or
					// issueData.Current must be populated for those groups too, or this read
					// throws.
					CalculationType calcType = issueData.CalcType;
					if (calcType == CalculationType.Deflection)
					{
						// Deflection issues keep their rods under the deflection bundle rather
						// than under the current calculation bundle.
						rodsData = issueData.Deflection.Current.Case.Area.Rods;
					}
					else
					{
						rodsData = issueData.Current.Current.Case.Area.Rods;
					}
				}
				// This check runs after the if/else above, so for columns the column
				// reinforcement's own rod set replaces the rods that branch read.
				if (issueData.CalcGroup == CalculationGroup.Column)
				{
					shapeSettings.LoadStyle = LoadsType.AxialForceWithBiaxialBending;
					rodsData = issueData.ColumnReinforcement.Area.Rods;
				}
				if (issueData.CalcGroup == CalculationGroup.MultispanBeam)
				{
					shapeSettings.LoadStyle = LoadsType.SimpleBending;
					// A multispan beam has no single set of provided rods for the section picture.
					// It gets a fresh rod set with empty arrays, carrying only the
					// selected bar diameter.
					rodsData = new RodsData();
					rodsData.RodsNumbers3 = rodsData.RodsNumbers = rodsData.RodsNumbers2 = rodsData.RodsNumbers1 = rodsData.RodsNumbers4 = new int[0];
					// Only the bar diameter carries information here; it is taken from the
					// element's Selected main bar thickness, while the rest of the method reads
					// SelectedClone.
					rodsData.RodDiameter = element.MainBarsThickness.Selected.Value;
				}
				// The flag is computed once for the whole note. It gates the top section picture,
				// the per-section pictures and most charts below. The reinforcement drawing and
				// the column's static picture are rendered without checking it, and
				// AddExpertiseImage and ApplyImageComponents are not passed it.
				bool showReferenceDocImages = IncludeImages(issueData, issueData.MainProject.Issue);
				// Expertise issues get their pictures from AddExpertiseImage in their own case, so
				// the generic section picture is skipped for them even when images are on.
				if (showReferenceDocImages && issueData.CalcGroup != CalculationGroup.Expertise)
				{
					AddSectionImage(text, StringTable.Get(92718), bitmapGenerator, rodsData, shapeSettings, element, issueData.CalcGroup);
				}
				// The note's template is named after the issue's calculation group, as the summary's
				// is after the section type; PCDTable.TemplateName gives a heading, not a file name.
				SetTemplateName(text, issueData.CalcGroup.ToString());
				// The issue's full name becomes the note title.
				string title = issueData.FullName;
				AddTitle(text, title);
				// summary is a separate replacer whose template is chosen from the element's
				// section type; it gets the values block after the switch and is handed to
				// AddSummary as the very last step.
				StringReplacer summary = new StringReplacer();
				SetTemplateName(summary, element.Type.ToString());
				// values collects the scalar inputs shared by the whole note: shape, calculation
				// type, element, materials, code, units and common values. After the switch it is
				// copied into text, attached to summary and attached to text as a block.
				StringReplacer values = new StringReplacer();
				// Shape data is added here with the last argument false and again after the switch
				// with it true, each time under its own key.
				AddObjectValues(element.ShapeData, values, StringTable.Get(92742), false);
				AddCalcTypeValues(issueData.Current, values);
				// Several nested block replacers below also get their own AddIssueValues call,
				// alongside this one on text.
				AddIssueValues(issueData, text);
				// Each case fills only its group's tables and pictures. An unlisted group throws
				// ArgumentOutOfRangeException, which the catch turns into a message box and a null
				// result.
				switch (issueData.CalcGroup)
				{
					case CalculationGroup.Reinforcement:
						// Project and element values go into text; element values are also added
						// to values, so they reach the summary as well.
						AddProjectValues(issueData, text);
						AddElementValues(issueData, text);
						AddElementValues(issueData, values);
						// Case tables, envelope curves, diagrams, section rows, section sheets and
						// the selector restore all depend on bending having been calculated. The
						// shear part, the beam drawing and the main rod schedule below are outside
						// this check.
						if (issueData.Reinforcement.IsBMCalculated)
						{
							if (issueData.Reinforcement.EnvelopeType == BeamEnvelopeType.LoadCases)
							{
								// momentCases gathers ULS rows and serviceabilityCases gathers SLS
								// rows; each also receives issue values for its own table
								// template.
								StringReplacer momentCases = new StringReplacer();
								StringReplacer serviceabilityCases = new StringReplacer();
								AddIssueValues(issueData, momentCases);
								AddIssueValues(issueData, serviceabilityCases);
								// Each beam case becomes one row replacer holding its name,
								// moments, force and offset as text. The row is added to the ULS
								// table, the SLS table, or, when its LoadType is neither, to no
								// table at all.
								for (int i = 0; i < issueData.Reinforcement.BeamCases.Cases.Items.Count; i++)
								{
									StringReplacer caseRow = new StringReplacer();
									BeamCase beamCase = issueData.Reinforcement.BeamCases.Cases.Items[i];
									caseRow.AddReplacementString(StringTable.Get(92756), beamCase.Name);
									caseRow.AddReplacementString(StringTable.Get(92778), beamCase.MA.ToString());
									caseRow.AddReplacementString(StringTable.Get(92796), beamCase.Q.ToString());
									caseRow.AddReplacementString(StringTable.Get(92814), beamCase.MC.ToString());
									caseRow.AddReplacementString(StringTable.Get(92830), beamCase.P.ToString());
									caseRow.AddReplacementString(StringTable.Get(92846), beamCase.Offset.ToString());
									AddUnits(caseRow);
									if (beamCase.LoadType == LoadCaseType.ULS)
									{
										momentCases.AddDynamicBlock(StringTable.Get(92862), caseRow);
									}
									if (beamCase.LoadType == LoadCaseType.SLS)
									{
										serviceabilityCases.AddDynamicBlock(StringTable.Get(92892), caseRow);
									}
								}
								// Both case tables are attached even when one of them has no rows.
								text.AddDynamicBlock(StringTable.Get(92922), momentCases);
								text.AddDynamicBlock(StringTable.Get(92942), serviceabilityCases);
							}
							if (issueData.Reinforcement.EnvelopeType == BeamEnvelopeType.Manual)
							{
								// momentPoints holds the ULS curve rows; each point row carries X,
								// Max and Min as text plus units.
								StringReplacer momentPoints = new StringReplacer();
								// In the manual envelope the ULS moment, SLS moment and, optionally, shear
								// curves each become their own table of position, max and min
								// rows.
								for (int j = 0; j < issueData.Reinforcement.BMCurveULS.Points.Items.Count; j++)
								{
									StringReplacer pointRow = new StringReplacer();
									MinMaxPoint minMaxPoint = issueData.Reinforcement.BMCurveULS.Points.Items[j];
									pointRow.AddReplacementString(StringTable.Get(92962), minMaxPoint.X.ToString());
									pointRow.AddReplacementString(StringTable.Get(92986), minMaxPoint.Max.ToString());
									pointRow.AddReplacementString(StringTable.Get(93016), minMaxPoint.Min.ToString());
									AddUnits(pointRow);
									momentPoints.AddDynamicBlock(StringTable.Get(93046), pointRow);
								}
								// Each curve table is attached to text as soon as its rows are
								// built, so the ULS table precedes the SLS table.
								text.AddDynamicBlock(StringTable.Get(93088), momentPoints);
								StringReplacer axialPoints = new StringReplacer();
								for (int k = 0; k < issueData.Reinforcement.BMCurveSLS.Points.Items.Count; k++)
								{
									StringReplacer pointRow2 = new StringReplacer();
									MinMaxPoint minMaxPoint2 = issueData.Reinforcement.BMCurveSLS.Points.Items[k];
									pointRow2.AddReplacementString(StringTable.Get(93120), minMaxPoint2.X.ToString());
									pointRow2.AddReplacementString(StringTable.Get(93144), minMaxPoint2.Max.ToString());
									pointRow2.AddReplacementString(StringTable.Get(93174), minMaxPoint2.Min.ToString());
									AddUnits(pointRow2);
									axialPoints.AddDynamicBlock(StringTable.Get(93204), pointRow2);
								}
								text.AddDynamicBlock(StringTable.Get(93246), axialPoints);
								// The shear curve table is only written when shear and torsion are
								// calculated. The two moment tables are always written.
								if (issueData.Reinforcement.IsVFCalculated)
								{
									// shearPoints takes the shear curve's points in the same X,
									// Max, Min row form.
									StringReplacer shearPoints = new StringReplacer();
									for (int l = 0; l < issueData.Reinforcement.VFCurve.Points.Items.Count; l++)
									{
										StringReplacer pointRow3 = new StringReplacer();
										MinMaxPoint minMaxPoint3 = issueData.Reinforcement.VFCurve.Points.Items[l];
										pointRow3.AddReplacementString(StringTable.Get(93278), minMaxPoint3.X.ToString());
										pointRow3.AddReplacementString(StringTable.Get(93300), minMaxPoint3.Max.ToString());
										pointRow3.AddReplacementString(StringTable.Get(93328), minMaxPoint3.Min.ToString());
										AddUnits(pointRow3);
										shearPoints.AddDynamicBlock(StringTable.Get(93356), pointRow3);
									}
									text.AddDynamicBlock(StringTable.Get(93386), shearPoints);
								}
							}
							// Diagrams are chosen by a second test of the same envelope type. Load
							// cases give one ULS diagram block, a manual envelope gives one block
							// with ULS and SLS diagrams, and any other envelope type gives no
							// diagram block.
							if (issueData.Reinforcement.EnvelopeType == BeamEnvelopeType.LoadCases)
							{
								StringReplacer momentDiagram = new StringReplacer();
								BeamStressDiagram diagramImage = new BeamStressDiagram();
								diagramImage.UpdatePlot(issueData, LoadCaseType.ULS);
								if (showReferenceDocImages)
								{
									// Charts are rendered at 600 by 400 at 96 dpi. When images are
									// off, the diagram block is still attached, just without an
									// image replacement.
									byte[] diagramBytes = bitmapGenerator.GenerateBitmap(diagramImage.ChartPlotter, 600.0, 400.0, 96.0, 96.0, false);
									momentDiagram.AddReplacementImage(StringTable.Get(93406), ImageStore.PutImage(diagramBytes));
								}
								text.AddDynamicBlock(StringTable.Get(93450), momentDiagram);
							}
							// The manual envelope renders two separate plots, one for ULS and one
							// for SLS, into a single block with two image keys.
							if (issueData.Reinforcement.EnvelopeType == BeamEnvelopeType.Manual)
							{
								StringReplacer envelopeDiagrams = new StringReplacer();
								BeamStressDiagram ultimateImage = new BeamStressDiagram();
								ultimateImage.UpdatePlot(issueData, LoadCaseType.ULS);
								if (showReferenceDocImages)
								{
									byte[] ultimateBytes = bitmapGenerator.GenerateBitmap(ultimateImage.ChartPlotter, 600.0, 400.0, 96.0, 96.0, false);
									envelopeDiagrams.AddReplacementImage(StringTable.Get(93472), ImageStore.PutImage(ultimateBytes));
								}
								BeamStressDiagram serviceabilityImage = new BeamStressDiagram();
								serviceabilityImage.UpdatePlot(issueData, LoadCaseType.SLS);
								if (showReferenceDocImages)
								{
									byte[] serviceabilityBytes = bitmapGenerator.GenerateBitmap(serviceabilityImage.ChartPlotter, 600.0, 400.0, 96.0, 96.0, false);
									envelopeDiagrams.AddReplacementImage(StringTable.Get(93522), ImageStore.PutImage(serviceabilityBytes));
								}
								text.AddDynamicBlock(StringTable.Get(93572), envelopeDiagrams);
							}
							// The bending selector index is saved before the section loops and
							// written back after them, so whatever the calls inside the loops
							// leave in the selector, the index that was there before the note was
							// built is what remains.
							int selectedIndex = issueData.Reinforcement.BendingMoment.RDListSelector.Index;
							StringReplacer sectionRows = new StringReplacer();
							AddIssueValues(issueData, sectionRows);
							// The section summary table has one row per section: name, position
							// rounded to three decimals (2.34567 gives 2.346), M1, M2, the two
							// required areas, the provided rods and the bar diameter.
							for (int m = 0; m < issueData.Reinforcement.BendingMoment.SectionList.Items.Count; m++)
							{
								StringReplacer sectionRow = new StringReplacer();
								ReinforcementSection reinforcementSection = issueData.Reinforcement.BendingMoment.SectionList.Items[m];
								sectionRow.AddReplacementString(StringTable.Get(93606), reinforcementSection.Name);
								sectionRow.AddReplacementString(StringTable.Get(93638), Math.Round((double)reinforcementSection.Position.Main, 3).ToString());
								sectionRow.AddReplacementString(StringTable.Get(93672), reinforcementSection.M1.ToString());
								sectionRow.AddReplacementString(StringTable.Get(93694), reinforcementSection.M2.ToString());
								sectionRow.AddReplacementString(StringTable.Get(93716), reinforcementSection.Area.As1.ToString());
								sectionRow.AddReplacementString(StringTable.Get(93746), reinforcementSection.Area.As2.ToString());
								sectionRow.AddReplacementString(StringTable.Get(93776), reinforcementSection.Area.Rods.RodsProvided1.ToString());
								sectionRow.AddReplacementString(StringTable.Get(93808), reinforcementSection.Area.Rods.RodsProvided2.ToString());
								sectionRow.AddReplacementString(StringTable.Get(93840), reinforcementSection.Area.Rods.RodDiameter.ToString());
								AddUnits(sectionRow);
								sectionRows.AddDynamicBlock(StringTable.Get(93880), sectionRow);
							}
							text.AddDynamicBlock(StringTable.Get(93908), sectionRows);
							// A second pass over the same sections builds one full sheet per
							// section. The sheet has a diagram part with name, position, picture
							// and moments, a result part with result, area and rod values, the
							// section checks and up to four condition notes.
							for (int n = 0; n < issueData.Reinforcement.BendingMoment.SectionList.Items.Count; n++)
							{
								ReinforcementSection reinforcementSection2 = issueData.Reinforcement.BendingMoment.SectionList.Items[n];
								StringReplacer sectionBlock = new StringReplacer();
								StringReplacer diagramSr = new StringReplacer();
								StringReplacer resultSr = new StringReplacer();
								// The section name is added under two different keys of the
								// diagram part.
								diagramSr.AddReplacementString(StringTable.Get(93926), reinforcementSection2.Name);
								diagramSr.AddReplacementString(StringTable.Get(93952), reinforcementSection2.Name);
								diagramSr.AddReplacementString(StringTable.Get(93988), Math.Round(reinforcementSection2.Position.Value, 3).ToString());
								// Each section picture draws that section's own rods with the
								// shared shapeSettings, which for reinforcement is the
								// SimpleBending clone made at the top.
								if (showReferenceDocImages)
								{
									AddSectionImage(diagramSr, StringTable.Get(94022), bitmapGenerator, reinforcementSection2.Area.Rods, shapeSettings, element, issueData.CalcGroup);
								}
								StringReplacer momentSr = new StringReplacer();
								// The positive value is the larger of M1 and M2, clamped
								// at zero. For example, M1 = -5 and M2 12 gives 12; if both
								// are negative it prints 0.
								momentSr.AddReplacementString(StringTable.Get(94054), Math.Max(Math.Max((double)reinforcementSection2.M1, (double)reinforcementSection2.M2.Main), 0.0).ToString());
								// The negative value is the smaller of M1 and M2, clamped
								// at zero. For example, M1 = 4 and M2 -7 gives -7; if both are
								// positive it prints 0.
								momentSr.AddReplacementString(StringTable.Get(94072), Math.Min(Math.Min((double)reinforcementSection2.M1.Main, (double)reinforcementSection2.M2.Main), 0.0).ToString());
								// Mk1 and Mk2 are reduced the same way into one non-negative maximum
								// and one non-positive minimum.
								momentSr.AddReplacementString(StringTable.Get(94090), Math.Max(Math.Max((double)reinforcementSection2.Mk1.Main, (double)reinforcementSection2.Mk2.Main), 0.0).ToString());
								momentSr.AddReplacementString(StringTable.Get(94108), Math.Min(Math.Min((double)reinforcementSection2.Mk1.Main, (double)reinforcementSection2.Mk2.Main), 0.0).ToString());
								momentSr.AddReplacementString(StringTable.Get(94126), reinforcementSection2.Result.MaximumMoment.Value.ToString());
								AddIssueValues(issueData, momentSr);
								StringReplacer areaSr = new StringReplacer();
								// Result, area and rod values go into areaSr under three keys;
								// only the rods are added with the last argument true.
								AddObjectValues(reinforcementSection2.Result, areaSr, StringTable.Get(94146), false);
								AddObjectValues(reinforcementSection2.Area, areaSr, StringTable.Get(94158), false);
								AddObjectValues(reinforcementSection2.Area.Rods, areaSr, StringTable.Get(94170), true);
								// Ro is scaled by 1E+08 and rounded to three decimals before
								// printing; for example, Ro = 1.2345678E-08 prints 1.235.
								areaSr.AddReplacementString(StringTable.Get(94184), Math.Round(reinforcementSection2.Result.Ro.Value * 1E+08, 3).ToString());
								// Each over-reinforcement flag attaches the shared values replacer
								// under its own key, so a section may carry none, one or both
								// blocks. values is the same object that later receives materials,
								// code and units.
								if (reinforcementSection2.Result.IsOverReinforced)
								{
									areaSr.AddDynamicBlock(StringTable.Get(94218), values);
								}
								if (reinforcementSection2.Result.IsOverReinforced2)
								{
									areaSr.AddDynamicBlock(StringTable.Get(94272), values);
								}
								// Units are added to both replacers only after all their values
								// are set.
								AddUnits(momentSr);
								AddUnits(areaSr);
								// Nesting order: momentSr goes inside diagramSr, areaSr inside
								// resultSr, and both parts inside sectionBlock.
								diagramSr.AddDynamicBlock(StringTable.Get(94326), momentSr);
								resultSr.AddDynamicBlock(StringTable.Get(94368), areaSr);
								sectionBlock.AddDynamicBlock(StringTable.Get(94398), diagramSr);
								sectionBlock.AddDynamicBlock(StringTable.Get(94438), resultSr);
								// AddSectionChecks gets both the section sheet and its area
								// replacer after they are linked, so it can add to either one.
								AddSectionChecks(issueData, element, sectionBlock, areaSr);
								// One checkSr carrying the section text is shared by all four
								// condition blocks. Each true condition adds its own block, so a
								// section shows between zero and four notes.
								StringReplacer checkSr = new StringReplacer();
								checkSr.AddReplacementString(StringTable.Get(94482), reinforcementSection2.Section);
								if (reinforcementSection2.Condition1)
								{
									sectionBlock.AddDynamicBlock(StringTable.Get(94508), checkSr);
								}
								if (reinforcementSection2.Condition2)
								{
									sectionBlock.AddDynamicBlock(StringTable.Get(94532), checkSr);
								}
								if (reinforcementSection2.Condition3)
								{
									sectionBlock.AddDynamicBlock(StringTable.Get(94556), checkSr);
								}
								if (reinforcementSection2.Condition4)
								{
									sectionBlock.AddDynamicBlock(StringTable.Get(94580), checkSr);
								}
								// Section sheets are appended to text in the order of the section
								// list.
								text.AddDynamicBlock(StringTable.Get(94604), sectionBlock);
							}
							// The restore happens only inside the bending branch, matching where
							// the index was saved.
							issueData.Reinforcement.BendingMoment.RDListSelector.Index = selectedIndex;
						}
						// Shear output is independent of bending: the shear diagram, a zone
						// summary table and one sheet per zone.
						if (issueData.Reinforcement.IsVFCalculated)
						{
							StringReplacer shearDiagram = new StringReplacer();
							VerticalForceDiagramImage verticalForceDiagramImage = new VerticalForceDiagramImage();
							verticalForceDiagramImage.UpdatePlot(issueData, LoadCaseType.ULS);
							if (showReferenceDocImages)
							{
								byte[] shearBytes = bitmapGenerator.GenerateBitmap(verticalForceDiagramImage.ChartPlotter, 600.0, 400.0, 96.0, 96.0, false);
								shearDiagram.AddReplacementImage(StringTable.Get(94648), ImageStore.PutImage(shearBytes));
							}
							text.AddDynamicBlock(StringTable.Get(94676), shearDiagram);
							// zoneRows gets issue values, then one row per zone with name, length
							// rounded to three decimals and number.
							StringReplacer zoneRows = new StringReplacer();
							AddIssueValues(issueData, zoneRows);
							// Every zone row prints the element's selected stirrup diameter, so
							// all zones show the same diameter.
							foreach (ReinforcementZone zone in issueData.Reinforcement.VerticalForce.ZoneList.Items)
							{
								StringReplacer zoneRow = new StringReplacer();
								zoneRow.AddReplacementString(StringTable.Get(94698), zone.Zone);
								zoneRow.AddReplacementString(StringTable.Get(94740), Math.Round((double)zone.Length.Main, 3).ToString());
								zoneRow.AddReplacementString(StringTable.Get(94768), zone.Number.ToString());
								zoneRow.AddReplacementString(StringTable.Get(94796), element.StirrupsThickness.SelectedClone.Value.ToString());
								AddUnits(zoneRow);
								zoneRows.AddDynamicBlock(StringTable.Get(94874), zoneRow);
							}
							text.AddDynamicBlock(StringTable.Get(94902), zoneRows);
							// A second pass over the zones builds one sheet per zone, with a title
							// part holding shear values and a details part holding stirrup values.
							foreach (ReinforcementZone zone2 in issueData.Reinforcement.VerticalForce.ZoneList.Items)
							{
								StringReplacer zoneSheet = new StringReplacer();
								StringReplacer zoneTitle = new StringReplacer();
								StringReplacer zoneDetails = new StringReplacer();
								zoneTitle.AddReplacementString(StringTable.Get(94920), zone2.Zone);
								StringReplacer shearValues = new StringReplacer();
								// The shear-value header comes from AddReinforcementHeader, while
								// the stirrup values get AddIssueValues.
								AddReinforcementHeader(issueData, shearValues);
								shearValues.AddReplacementString(StringTable.Get(94940), zone2.Shear.CtgTheta.Value.ToString());
								shearValues.AddReplacementString(StringTable.Get(94958), zone2.AsI.Value.ToString());
								shearValues.AddReplacementString(StringTable.Get(94982), zone2.Ro.ToString());
								// CtgFiMax, inclination, number of arms and constant spacing come
								// from project or issue-wide settings, so they are identical in
								// every zone's sheet. Ctg theta, AsI, Ro and the zone's own
								// spacing and arms vary per zone.
								shearValues.AddReplacementString(StringTable.Get(95002), shearCoefficients.CtgFiMax.ToString());
								shearValues.AddReplacementString(StringTable.Get(95020), issueData.Reinforcement.VerticalForce.Shear.Inclination.Selected.ToString());
								shearValues.AddReplacementString(StringTable.Get(95040), issueData.Reinforcement.VerticalForce.Shear.NumberOfArms.ToString());
								shearValues.AddReplacementString(StringTable.Get(95070), StringTable.Get(95082));
								shearValues.AddReplacementString(StringTable.Get(95088), issueData.Reinforcement.VerticalForce.ConstantSpacing.Value.ToString());
								StringReplacer stirrupValues = new StringReplacer();
								AddIssueValues(issueData, stirrupValues);
								stirrupValues.AddReplacementString(StringTable.Get(95114), zone2.Shear.Spacing.Value.ToString());
								stirrupValues.AddReplacementString(StringTable.Get(95126), zone2.Shear.NumberOfArms.ToString());
								stirrupValues.AddReplacementString(StringTable.Get(95144), element.StirrupsThickness.SelectedClone.Value.ToString());
								stirrupValues.AddReplacementString(StringTable.Get(95174), zone2.Length.Value.ToString());
								stirrupValues.AddReplacementString(StringTable.Get(95232), zone2.Number.ToString());
								// zone2 is added as an object to both replacers with the last
								// argument true, each under its own key.
								AddObjectValues(zone2, stirrupValues, StringTable.Get(95264), true);
								AddObjectValues(zone2, shearValues, StringTable.Get(95276), true);
								AddUnits(shearValues);
								AddUnits(stirrupValues);
								stirrupValues.AddDynamicBlock(StringTable.Get(95288), stirrupValues);
								zoneTitle.AddDynamicBlock(StringTable.Get(95316), shearValues);
								zoneDetails.AddDynamicBlock(StringTable.Get(95350), stirrupValues);
								zoneSheet.AddDynamicBlock(StringTable.Get(95384), zoneTitle);
								zoneSheet.AddDynamicBlock(StringTable.Get(95418), zoneDetails);
								text.AddDynamicBlock(StringTable.Get(95456), zoneSheet);
							}
						}
						// The beam drawing is built for every reinforcement note, whether or not
						// images are enabled and whatever was calculated; the three calculated
						// flags are passed to the shape instead.
						ReinforcementDrawShape reinforcementDrawShape = new ReinforcementDrawShape();
						// The shape is hosted in a zoom viewer with hidden scroll bars, because
						// the render below captures the viewer as a visual.
						ZoomScrollViewer zoomScrollViewer = new ZoomScrollViewer();
						zoomScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
						zoomScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
						zoomScrollViewer.Content = reinforcementDrawShape;
						// The shape's Scale is bound by this path to a property of the viewer, so
						// the viewer sets the drawing scale.
						Binding binding = new Binding(StringTable.Get(95494));
						binding.Source = zoomScrollViewer;
						reinforcementDrawShape.SetBinding(ScalableShape.ScaleProperty, binding);
						reinforcementDrawShape.VerticalAlignment = VerticalAlignment.Top;
						// The outline and the section lines use the main brush, and stirrups use
						// the stirrup brush, at 3 and 1 unit thickness.
						reinforcementDrawShape.Stroke = MainBrush();
						reinforcementDrawShape.StrokeThickness = 3.0;
						reinforcementDrawShape.Width = 700.0;
						reinforcementDrawShape.ShearStroke = StirrupBrush();
						reinforcementDrawShape.SectionLinesStroke = MainBrush();
						reinforcementDrawShape.SectionLinesStrokeThickness = 1.0;
						// Geometry comes from the element's shape and the reinforcement data:
						// height, support positions, bottom rod distance, sections, zones, main
						// rods and the extreme stirrup position.
						reinforcementDrawShape.StirrupsThickness = element.StirrupsThickness.SelectedClone;
						reinforcementDrawShape.BeamHeight = element.ShapeData.Height;
						reinforcementDrawShape.SupportLeft = (double)issueData.Reinforcement.SupportLeft.Main;
						reinforcementDrawShape.SupportRight = (double)issueData.Reinforcement.SupportRight.Main;
						reinforcementDrawShape.DistanceToBottomRod = element.ShapeData.BottomDistanceToEdge;
						reinforcementDrawShape.BeamSections = issueData.Reinforcement.BendingMoment.SectionList.Items;
						reinforcementDrawShape.ZoneList = issueData.Reinforcement.VerticalForce.ZoneList.Items;
						reinforcementDrawShape.MainRods = issueData.Reinforcement.ReinforcementDraw.MainRodDataCollection.Items;
						reinforcementDrawShape.IsBMCalculated = issueData.Reinforcement.IsBMCalculated;
						reinforcementDrawShape.IsVFCalculated = issueData.Reinforcement.IsVFCalculated;
						reinforcementDrawShape.IsRDCalculated = issueData.Reinforcement.IsRDCalculated;
						reinforcementDrawShape.ExtremeStirrupsPosition = issueData.Reinforcement.VerticalForce.ExtremeStirrupsPosition.Value;
						// Redraw runs after every property is assigned, so the bitmap below
						// captures the completed drawing.
						reinforcementDrawShape.Redraw();
						// The viewer, not the bare shape, is rendered, at 1100 by 600 and 96 dpi.
						byte[] drawingBytes = bitmapGenerator.GenerateBitmap(zoomScrollViewer, 1100.0, 600.0, 96.0, 96.0, false);
						text.AddReplacementImage(StringTable.Get(95522), ImageStore.PutImage(drawingBytes));
						// The main rod schedule has one row per rod in the drawing's collection;
						// length is rounded to three decimals.
						StringReplacer mainRodRows = new StringReplacer();
						foreach (MainRodData mainRodData in issueData.Reinforcement.ReinforcementDraw.MainRodDataCollection.Items)
						{
							StringReplacer mainRodRow = new StringReplacer();
							mainRodRow.AddReplacementString(StringTable.Get(95552), mainRodData.Index.ToString());
							mainRodRow.AddReplacementString(StringTable.Get(95586), mainRodData.Text);
							mainRodRow.AddReplacementString(StringTable.Get(95624), mainRodData.TypeName);
							mainRodRow.AddReplacementString(StringTable.Get(95674), mainRodData.Diameter.ToString());
							mainRodRow.AddReplacementString(StringTable.Get(95720), Math.Round(mainRodData.Length, 3).ToString());
							mainRodRow.AddReplacementString(StringTable.Get(95812), mainRodData.StartXPosition.ToString());
							mainRodRow.AddReplacementString(StringTable.Get(95858), mainRodData.EndXPosition.ToString());
							mainRodRow.AddReplacementString(StringTable.Get(95916), mainRodData.Right_Lbd.ToString());
							mainRodRow.AddReplacementString(StringTable.Get(95970), mainRodData.Number.ToString());
							AddUnits(mainRodRow);
							mainRodRows.AddDynamicBlock(StringTable.Get(96012), mainRodRow);
						}
						text.AddDynamicBlock(StringTable.Get(96062), mainRodRows);
						break;
					case CalculationGroup.Section:
					{
						// The section group adds its inputs to values and its diagrams directly to
						// text.
						CalculationType calcType = issueData.CalcType;
						if (calcType == CalculationType.Deflection)
						{
							// Plain values only: the deflection data carries its scheme's WPF style,
							// which the recursive walk cannot read.
							AddObjectValues(issueData.Deflection.Current, values, StringTable.Get(96102), true);
						}
						else
						{
							// For non-deflection issues the current case's load, area and rods are
							// listed.
							AddObjectValues(issueData.Current.Current.Case.Load, values, StringTable.Get(96114), false);
							// The first SLS load case is optional. When the indexer gives null,
							// the SLS load and the long-term factor are both left out.
							LoadCase loadCase = issueData.Current.Current.LoadCases[LoadCaseType.SLS, 0];
							if (loadCase != null)
							{
								AddObjectValues(loadCase.Load, values, StringTable.Get(96126), false);
								// The long-term participation factor is formatted with a format
								// string from the table before it goes into values.
								string quasiPermanentFactor = issueData.Current.Current.LongTermParticipation.Value.ToString(StringTable.Get(96144));
								values.AddReplacementString(StringTable.Get(96156), quasiPermanentFactor);
							}
							AddObjectValues(issueData.Current.Current.Case.Area, values, StringTable.Get(96196), false);
							AddObjectValues(issueData.Current.Current.Case.Area.Rods, values, StringTable.Get(96208), true);
							// The interaction diagram is added only for rectangular sections under
							// axial force with bending. The explicit cast requires Current to be
							// an AllCalcTypeBundle; any other type throws into the catch.
							if (issueData.Current.LoadType == LoadsType.AxialForceWithBending && element.Type == SectionType.Rectangular)
							{
								AddInteractionDiagram(text, StringTable.Get(96222), false, showReferenceDocImages, bitmapGenerator, ((AllCalcTypeBundle)issueData.Current).AFWithBending.InteractionDiagramForSection, null);
							}
							// The shear and torsion diagram is added for any section type under
							// that load style.
							if (issueData.Current.LoadType == LoadsType.ShearAndTorsion)
							{
								AddTorsionShearDiagram(text, StringTable.Get(96282), showReferenceDocImages, bitmapGenerator, ((AllCalcTypeBundle)issueData.Current).ShearAndTorsion.InteractionDiagramForSection);
							}
							// Circular sections get an empty key suffix, false as the third
							// argument and the diagram points. Other types get the suffix appended
							// to the key and true.
							bool isCircular = element.Type == SectionType.Circular;
							string diagramSuffix = isCircular ? "" : StringTable.Get(96358);
							// Biaxial diagrams are added only for rectangular, circular and
							// polygonal sections; other section types get none.
							if (issueData.Current.LoadType == LoadsType.AxialForceWithBiaxialBending)
							{
								if (element.Type == SectionType.Rectangular || isCircular || element.Type == SectionType.Polygonal)
								{
									AddInteractionDiagram(text, string.Concat(StringTable.Get(96366), diagramSuffix), !isCircular, showReferenceDocImages, bitmapGenerator, ((AllCalcTypeBundle)issueData.Current).AFWithBABending.InteractionDiagramForSection, ((AllCalcTypeBundle)issueData.Current).AFWithBABending.InteractionDiagramPoints);
								}
							}
						}
						break;
					}
					case CalculationGroup.Column:
					{
						// Project and column values go into text, and element values into values.
						AddProjectValues(issueData, text);
						AddColumnValues(issueData, text);
						AddElementValues(issueData, values);
						// The slenderness block holds only the column length value plus units.
						StringReplacer slendernessSr = new StringReplacer();
						slendernessSr.AddReplacementString(StringTable.Get(96426), issueData.ColumnReinforcement.LengthIonY.ToString());
						AddUnits(slendernessSr);
						text.AddDynamicBlock(StringTable.Get(96516), slendernessSr);
						// The static picture is loaded from an absolute URI regardless of the
						// image flag. Any failure to load or convert it is swallowed, and the note
						// goes on without that picture.
						try
						{
							BitmapImage bitmapImage = new BitmapImage(new Uri(StringTable.Get(96542), UriKind.Absolute));
							byte[] imageBytes = (byte[])BitmapGenerator.ImageConverter.Convert(bitmapImage, typeof(byte[]), null, null);
							text.AddReplacementImage(StringTable.Get(96660), ImageStore.PutImage(imageBytes));
						}
						catch
						{
						}
						// The ULS and SLS column case tables follow the beam pattern; a case that
						// is neither type lands in neither table.
						StringReplacer ultimateCases = new StringReplacer();
						StringReplacer serviceabilityColumnCases = new StringReplacer();
						AddIssueValues(issueData, ultimateCases);
						AddIssueValues(issueData, serviceabilityColumnCases);
						for (int i = 0; i < issueData.ColumnReinforcement.ColumnCases.Cases.Items.Count; i++)
						{
							StringReplacer columnCaseRow = new StringReplacer();
							ColumnCase columnCase = issueData.ColumnReinforcement.ColumnCases.Cases.Items[i];
							columnCaseRow.AddReplacementString(StringTable.Get(96672), columnCase.Name);
							// All four column moments are printed negated: Ma.Main = 12.5 prints
							// -12.5, and -3 prints 3. The axial force is printed as stored.
							columnCaseRow.AddReplacementString(StringTable.Get(96694), (-(double)columnCase.Ma.Main).ToString());
							columnCaseRow.AddReplacementString(StringTable.Get(96712), (-(double)columnCase.Mc.Main).ToString());
							columnCaseRow.AddReplacementString(StringTable.Get(96730), (-(double)columnCase.Ma_z.Main).ToString());
							columnCaseRow.AddReplacementString(StringTable.Get(96774), (-(double)columnCase.Mc_z.Main).ToString());
							columnCaseRow.AddReplacementString(StringTable.Get(96878), columnCase.AxialForceN.ToString());
							AddUnits(columnCaseRow);
							if (columnCase.LoadType == LoadCaseType.ULS)
							{
								ultimateCases.AddDynamicBlock(StringTable.Get(96898), columnCaseRow);
							}
							if (columnCase.LoadType == LoadCaseType.SLS)
							{
								serviceabilityColumnCases.AddDynamicBlock(StringTable.Get(96928), columnCaseRow);
							}
						}
						text.AddDynamicBlock(StringTable.Get(96958), ultimateCases);
						text.AddDynamicBlock(StringTable.Get(96978), serviceabilityColumnCases);
						// The My chart is always configured but rendered only when images are on.
						// Both bending-moment blocks are attached either way.
						StringReplacer myCurvesImage = new StringReplacer();
						ChartPlotterForColumnBendingMomentMy chartPlotterForColumnBendingMomentMy = new ChartPlotterForColumnBendingMomentMy();
						// Charts use the report culture, so numbers in the pictures do not
						// depend on the user's regional settings.
						chartPlotterForColumnBendingMomentMy.CultureType = CultureType.ReportCulture;
						chartPlotterForColumnBendingMomentMy.EnvelopeDiagramPositive = issueData.ColumnReinforcement.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramPositiveOnY;
						chartPlotterForColumnBendingMomentMy.EnvelopeDiagramNegative = issueData.ColumnReinforcement.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramNegativeOnY;
						chartPlotterForColumnBendingMomentMy.BendingMomentDiagram = issueData.ColumnReinforcement.ColumnReinforcementDraw.BendingMomentDiagramOnY;
						chartPlotterForColumnBendingMomentMy.SectionList = issueData.ColumnReinforcement.ColumnBendingMoment.SectionList;
						if (showReferenceDocImages)
						{
							byte[] myBytes = bitmapGenerator.GenerateBitmap(chartPlotterForColumnBendingMomentMy, 300.0, 400.0, 96.0, 96.0);
							myCurvesImage.AddReplacementImage(StringTable.Get(96998), ImageStore.PutImage(myBytes));
						}
						text.AddDynamicBlock(StringTable.Get(97044), myCurvesImage);
						// Unlike the My chart, the Mz chart is created only when images are on.
						StringReplacer mzCurvesImage = new StringReplacer();
						if (showReferenceDocImages)
						{
							ChartPlotterForColumnBendingMomentMz chartPlotterForColumnBendingMomentMz = new ChartPlotterForColumnBendingMomentMz();
							chartPlotterForColumnBendingMomentMz.CultureType = CultureType.ReportCulture;
							chartPlotterForColumnBendingMomentMz.EnvelopeDiagramPositive = issueData.ColumnReinforcement.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramPositiveOnZ;
							chartPlotterForColumnBendingMomentMz.EnvelopeDiagramNegative = issueData.ColumnReinforcement.ColumnReinforcementDraw.BendingMomentEnvelopeDiagramNegativeOnZ;
							chartPlotterForColumnBendingMomentMz.BendingMomentDiagram = issueData.ColumnReinforcement.ColumnReinforcementDraw.BendingMomentDiagramOnZ;
							chartPlotterForColumnBendingMomentMz.SectionList = issueData.ColumnReinforcement.ColumnBendingMoment.SectionList;
							byte[] mzBytes = bitmapGenerator.GenerateBitmap(chartPlotterForColumnBendingMomentMz, 300.0, 400.0, 96.0, 96.0);
							mzCurvesImage.AddReplacementImage(StringTable.Get(97092), ImageStore.PutImage(mzBytes));
						}
						text.AddDynamicBlock(StringTable.Get(97138), mzCurvesImage);
						// The column selector index is saved here and written back at the end of
						// this case, the same pattern as the beam selector.
						int index = issueData.ColumnReinforcement.ColumnBendingMoment.RDListSelector.Index;
						// Rectangular columns list per-section side bar counts, M1_z, maximum
						// moment and areas with AddUnits, then the column's area summary with four
						// bar counts. Other shapes list the total bar count, M2_z and provided
						// rods with AddResultUnits.
						if (shapeSettings.SectionType == SectionType.Rectangular)
						{
							StringReplacer columnSections = new StringReplacer();
							AddIssueValues(issueData, columnSections);
							for (int j = 0; j < issueData.ColumnReinforcement.ColumnBendingMoment.SectionList.Items.Count; j++)
							{
								StringReplacer columnSectionRow = new StringReplacer();
								ColumnReinforcementSection columnReinforcementSection = issueData.ColumnReinforcement.ColumnBendingMoment.SectionList.Items[j];
								columnSectionRow.AddReplacementString(StringTable.Get(97186), columnReinforcementSection.Name);
								columnSectionRow.AddReplacementString(StringTable.Get(97218), Math.Round((double)columnReinforcementSection.Position.Main, 3).ToString());
								columnSectionRow.AddReplacementString(StringTable.Get(97252), columnReinforcementSection.Area.Rods.NumRods1.ToString());
								columnSectionRow.AddReplacementString(StringTable.Get(97274), columnReinforcementSection.Area.Rods.NumRods2.ToString());
								columnSectionRow.AddReplacementString(StringTable.Get(97296), columnReinforcementSection.M1_z.ToString());
								columnSectionRow.AddReplacementString(StringTable.Get(97322), columnReinforcementSection.Result.MaximumMoment.ToString());
								columnSectionRow.AddReplacementString(StringTable.Get(97348), columnReinforcementSection.Area.As.ToString());
								columnSectionRow.AddReplacementString(StringTable.Get(97378), columnReinforcementSection.Area.As2.ToString());
								columnSectionRow.AddReplacementString(StringTable.Get(97408), columnReinforcementSection.Area.Asmin.ToString());
								columnSectionRow.AddReplacementString(StringTable.Get(97438), columnReinforcementSection.Area.Asmax.ToString());
								columnSectionRow.AddReplacementString(StringTable.Get(97468), columnReinforcementSection.Area.Rods.RodDiameter.ToString());
								AddUnits(columnSectionRow);
								columnSections.AddDynamicBlock(StringTable.Get(97508), columnSectionRow);
							}
							text.AddDynamicBlock(StringTable.Get(97536), columnSections);
							// The column-wide totals come from ColumnReinforcement.Area, not from
							// any one section, and the diameter from the element's selected main
							// bars.
							StringReplacer shearArms = new StringReplacer();
							shearArms.AddReplacementString(StringTable.Get(97554), issueData.ColumnReinforcement.Area.As.ToString());
							shearArms.AddReplacementString(StringTable.Get(97572), issueData.ColumnReinforcement.Area.As2.ToString());
							shearArms.AddReplacementString(StringTable.Get(97590), issueData.ColumnReinforcement.Area.Asmin.ToString());
							shearArms.AddReplacementString(StringTable.Get(97608), issueData.ColumnReinforcement.Area.Asmax.ToString());
							shearArms.AddReplacementString(StringTable.Get(97626), issueData.ColumnReinforcement.Area.Rods.NumRods1.ToString());
							shearArms.AddReplacementString(StringTable.Get(97644), issueData.ColumnReinforcement.Area.Rods.NumRods2.ToString());
							shearArms.AddReplacementString(StringTable.Get(97662), issueData.ColumnReinforcement.Area.Rods.NumRods3.ToString());
							shearArms.AddReplacementString(StringTable.Get(97680), issueData.ColumnReinforcement.Area.Rods.NumRods4.ToString());
							shearArms.AddReplacementString(StringTable.Get(97698), issueData.Element.MainBarsThickness.SelectedClone.Value.ToString());
							AddUnits(shearArms);
							text.AddDynamicBlock(StringTable.Get(97716), shearArms);
						}
						else
						{
							// For non-rectangular columns the table header comes from
							// AddReinforcementHeader rather than AddIssueValues.
							StringReplacer oneSection = new StringReplacer();
							AddReinforcementHeader(issueData, oneSection);
							for (int j = 0; j < issueData.ColumnReinforcement.ColumnBendingMoment.SectionList.Items.Count; j++)
							{
								StringReplacer oneSectionRow = new StringReplacer();
								ColumnReinforcementSection columnSection = issueData.ColumnReinforcement.ColumnBendingMoment.SectionList.Items[j];
								oneSectionRow.AddReplacementString(StringTable.Get(97770), columnSection.Name);
								oneSectionRow.AddReplacementString(StringTable.Get(97802), Math.Round((double)columnSection.Position.Main, 3).ToString());
								oneSectionRow.AddReplacementString(StringTable.Get(97836), columnSection.Area.Rods.NumRods1.ToString());
								oneSectionRow.AddReplacementString(StringTable.Get(97858), columnSection.Area.Rods.NumRods2.ToString());
								oneSectionRow.AddReplacementString(StringTable.Get(97880), columnSection.Area.Rods.NumRods.ToString());
								oneSectionRow.AddReplacementString(StringTable.Get(97906), columnSection.M2_z.ToString());
								oneSectionRow.AddReplacementString(StringTable.Get(97932), columnSection.Area.Rods.RodsProvided.ToString());
								oneSectionRow.AddReplacementString(StringTable.Get(97960), columnSection.Area.Rods.RodDiameter.ToString());
								AddResultUnits(oneSectionRow);
								oneSection.AddDynamicBlock(StringTable.Get(98000), oneSectionRow);
							}
							text.AddDynamicBlock(StringTable.Get(98072), oneSection);
							StringReplacer armCount = new StringReplacer();
							armCount.AddReplacementString(StringTable.Get(98146), issueData.ColumnReinforcement.Area.Rods.RodsProvided.ToString());
							armCount.AddReplacementString(StringTable.Get(98162), issueData.ColumnReinforcement.Area.Rods.NumRods.ToString());
							armCount.AddReplacementString(StringTable.Get(98178), issueData.Element.MainBarsThickness.SelectedClone.Value.ToString());
							AddUnits(armCount);
							text.AddDynamicBlock(StringTable.Get(98196), armCount);
						}
						// Three interaction diagrams follow: N-My and N-Mz at 300 by 400, and the
						// combined one at 600 by 400. Each block is attached even when its image
						// is off.
						StringReplacer interactionDiagramMy = new StringReplacer();
						if (showReferenceDocImages)
						{
							ChartPlotterForInteractionDiagramNMy chartPlotterForInteractionDiagramNMy = new ChartPlotterForInteractionDiagramNMy();
							chartPlotterForInteractionDiagramNMy.CultureType = CultureType.ReportCulture;
							chartPlotterForInteractionDiagramNMy.Diagram = issueData.ColumnReinforcement.ColumnReinforcementDraw.InteractionDiagramNMy;
							chartPlotterForInteractionDiagramNMy.Points = issueData.ColumnReinforcement.ColumnReinforcementDraw.StrenghtIssueOnYDirection;
							byte[] nmyBytes = bitmapGenerator.GenerateBitmap(chartPlotterForInteractionDiagramNMy, 300.0, 400.0, 96.0, 96.0);
							interactionDiagramMy.AddReplacementImage(StringTable.Get(98272), ImageStore.PutImage(nmyBytes));
						}
						text.AddDynamicBlock(StringTable.Get(98336), interactionDiagramMy);
						StringReplacer interactionDiagramMz = new StringReplacer();
						if (showReferenceDocImages)
						{
							ChartPlotterForInteractionDiagramNMz chartPlotterForInteractionDiagramNMz = new ChartPlotterForInteractionDiagramNMz();
							chartPlotterForInteractionDiagramNMz.CultureType = CultureType.ReportCulture;
							chartPlotterForInteractionDiagramNMz.Diagram = issueData.ColumnReinforcement.ColumnReinforcementDraw.InteractionDiagramNMz;
							chartPlotterForInteractionDiagramNMz.Points = issueData.ColumnReinforcement.ColumnReinforcementDraw.StrenghtIssueOnZDirection;
							byte[] nmzBytes = bitmapGenerator.GenerateBitmap(chartPlotterForInteractionDiagramNMz, 300.0, 400.0, 96.0, 96.0);
							interactionDiagramMz.AddReplacementImage(StringTable.Get(98400), ImageStore.PutImage(nmzBytes));
						}
						text.AddDynamicBlock(StringTable.Get(98464), interactionDiagramMz);
						// The combined chart takes a diagram collection and the strength points
						// for both directions.
						StringReplacer interactionDiagramMyMz = new StringReplacer();
						if (showReferenceDocImages)
						{
							ChartPlotterForInteractionDiagramNMyMz chartPlotterForInteractionDiagramNMyMz = new ChartPlotterForInteractionDiagramNMyMz();
							chartPlotterForInteractionDiagramNMyMz.CultureType = CultureType.ReportCulture;
							chartPlotterForInteractionDiagramNMyMz.Diagrams = issueData.ColumnReinforcement.ColumnReinforcementDraw.InteractionDiagramNMyMz;
							chartPlotterForInteractionDiagramNMyMz.Points = issueData.ColumnReinforcement.ColumnReinforcementDraw.StrenghtIssueInBothDirection;
							byte[] nmymzBytes = bitmapGenerator.GenerateBitmap(chartPlotterForInteractionDiagramNMyMz, 600.0, 400.0, 96.0, 96.0);
							interactionDiagramMyMz.AddReplacementImage(StringTable.Get(98528), ImageStore.PutImage(nmymzBytes));
						}
						text.AddDynamicBlock(StringTable.Get(98598), interactionDiagramMyMz);
						// This restores the column selector index saved before the section tables.
						issueData.ColumnReinforcement.ColumnBendingMoment.RDListSelector.Index = index;
						break;
					}
					case CalculationGroup.MultispanBeam:
					{
						// The design cases are filtered twice with the IsUlsCase and IsSlsCase
						// predicates into separate lists.
						IEnumerable<CaseRow> cases = issueData.MultispanBeam.DesignData.Cases;
						List<CaseRow> ultimateCaseRows = cases.Where(IsUlsCase).ToList();
						IEnumerable<CaseRow> cases2 = issueData.MultispanBeam.DesignData.Cases;
						List<CaseRow> serviceabilityCaseRows = cases2.Where(IsSlsCase).ToList();
						AddProjectValues(issueData, text);
						AddElementValues(issueData, values);
						// Each flag becomes true only when its list has at least one row, and it
						// gates that limit state's envelope, combination and deflection output.
						bool hasUltimateCases = false;
						bool hasServiceabilityCases = false;
						if (serviceabilityCaseRows != null && serviceabilityCaseRows.Count() > 0)
						{
							hasServiceabilityCases = true;
						}
						if (ultimateCaseRows != null && ultimateCaseRows.Count() > 0)
						{
							hasUltimateCases = true;
						}
						// The design data is cloned once, and the clone is shared by every
						// AddEnvelopeRow call in both loops, so those calls work on the copy
						// rather than on issueData's data.
						BeamDesignData beamDesignData = DeepCloner.XMLClone<BeamDesignData>(issueData.MultispanBeam.DesignData);
						if (hasUltimateCases)
						{
							StringReplacer ultimateEnvelope = new StringReplacer();
							// One envelope row per ULS case, keyed by that row's case type.
							foreach (CaseRow caseRow in ultimateCaseRows)
							{
								StringReplacer envelopeRow = new StringReplacer();
								AddEnvelopeRow(envelopeRow, beamDesignData, element, caseRow.CaseType);
								ultimateEnvelope.AddDynamicBlock(StringTable.Get(98668), envelopeRow);
							}
							text.AddDynamicBlock(StringTable.Get(98712), ultimateEnvelope);
							// ULS combination values and the ULS envelope diagram share one block.
							StringReplacer ultimateCombinations = new StringReplacer();
							AddCombinationValues(ultimateCombinations, issueData, LoadCaseType.ULS);
							AddEnvelopeDiagram(ultimateCombinations, issueData, LoadCaseType.ULS);
							text.AddDynamicBlock(StringTable.Get(98758), ultimateCombinations);
						}
						if (hasServiceabilityCases)
						{
							StringReplacer serviceabilityEnvelope = new StringReplacer();
							foreach (CaseRow caseRow2 in serviceabilityCaseRows)
							{
								StringReplacer envelopeRow2 = new StringReplacer();
								AddEnvelopeRow(envelopeRow2, beamDesignData, element, caseRow2.CaseType);
								serviceabilityEnvelope.AddDynamicBlock(StringTable.Get(98810), envelopeRow2);
							}
							text.AddDynamicBlock(StringTable.Get(98854), serviceabilityEnvelope);
							StringReplacer serviceabilityCombinations = new StringReplacer();
							AddCombinationValues(serviceabilityCombinations, issueData, LoadCaseType.SLS);
							AddEnvelopeDiagram(serviceabilityCombinations, issueData, LoadCaseType.SLS);
							text.AddDynamicBlock(StringTable.Get(98900), serviceabilityCombinations);
							// The deflection and crack sheet exists only when there is at least
							// one SLS case.
							StringReplacer deflectionEnvelopeSheet = new StringReplacer();
							// The deflection limit text depends on whether the beam has a
							// cantilever end.
							if (!issueData.MultispanBeam.DesignData.Supports.Any(support => support.Type == SupportType.Cantilever))
							{
								deflectionEnvelopeSheet.AddReplacementString(StringTable.Get(98952), Resources.DeflectionLimitSpan);
							}
							else
							{
								deflectionEnvelopeSheet.AddReplacementString(StringTable.Get(99050), Resources.DeflectionLimitCantilever);
							}
							AddDeflectionValues(deflectionEnvelopeSheet, issueData, LoadCaseType.SLS);
							StringReplacer deflectionCases = new StringReplacer();
							AddIssueValues(issueData, deflectionCases);
							foreach (SpanDeflection spanDeflection in issueData.MultispanBeam.StaticData.DeflectionSls)
							{
								// Each span gives one row with span number, deflection, limit text
								// and usage.
								StringReplacer deflectionRow = new StringReplacer();
								deflectionRow.AddReplacementString(StringTable.Get(99148), spanDeflection.SpanNumber.ToString());
								// Math.Round with no mode rounds halves to even, so 2.5 gives 2
								// and 3.5 gives 4, before the format string is applied.
								deflectionRow.AddReplacementString(StringTable.Get(99162), Math.Round(spanDeflection.Deflection).ToString(StringTable.Get(99194)));
								// The limit cell joins span length, a table separator, the
								// allowable deflection factor, a second separator and the rounded
								// maximum deflection into one string.
								deflectionRow.AddReplacementString(StringTable.Get(99206), string.Concat(new string[]
								{
									spanDeflection.SpanLength.ToString(),
									StringTable.Get(99256),
									spanDeflection.AllowableDeflectionFactor.ToString(),
									StringTable.Get(99262),
									Math.Round(spanDeflection.MaxDeflection).ToString(StringTable.Get(99272))
								}));
								// Usage is printed as an absolute value, so -0.85 and 0.85 print
								// the same.
								deflectionRow.AddReplacementString(StringTable.Get(99284), Math.Abs(spanDeflection.Usage).ToString(StringTable.Get(99300)));
								AddUnits(deflectionRow);
								deflectionCases.AddDynamicBlock(StringTable.Get(99314), deflectionRow);
							}
							deflectionEnvelopeSheet.AddDynamicBlock(StringTable.Get(99358), deflectionCases);
							// Crack rows print the As1 stress as an absolute value and the crack
							// width rounded half to even, for positive and then negative moment.
							StringReplacer crackRows = new StringReplacer();
							AddIssueValues(issueData, crackRows);
							foreach (CrackResultsForProvidedReinforcementArea crackResult in issueData.MultispanBeam.ReinforcementData.CrackResultForProvidedReinfo)
							{
								StringReplacer crackRow = new StringReplacer();
								crackRow.AddReplacementString(StringTable.Get(99392), crackResult.Name);
								// A negative stress such as -210.4 prints as 210.4 under the
								// format string.
								crackRow.AddReplacementString(StringTable.Get(99410), Math.Abs(crackResult.ResultForPositiveMoment.StressInAs1).ToString(StringTable.Get(99422)));
								crackRow.AddReplacementString(StringTable.Get(99434), Math.Round(crackResult.ResultForPositiveMoment.CrackWidth).ToString(StringTable.Get(99464)));
								crackRow.AddReplacementString(StringTable.Get(99476), Math.Abs(crackResult.ResultForNegativeMoment.StressInAs1).ToString(StringTable.Get(99488)));
								crackRow.AddReplacementString(StringTable.Get(99500), Math.Round(crackResult.ResultForNegativeMoment.CrackWidth).ToString(StringTable.Get(99526)));
								AddResultUnits(crackRow);
								crackRows.AddDynamicBlock(StringTable.Get(99538), crackRow);
							}
							deflectionEnvelopeSheet.AddDynamicBlock(StringTable.Get(99562), crackRows);
							text.AddDynamicBlock(StringTable.Get(99602), deflectionEnvelopeSheet);
						}
						// The multispan section table lists Area.As where the single-beam table
						// lists As1, with position rounded to three decimals.
						StringReplacer beamSections = new StringReplacer();
						AddIssueValues(issueData, beamSections);
						for (int i = 0; i < issueData.MultispanBeam.ReinforcementData.SectionList.Count; i++)
						{
							StringReplacer beamSectionRow = new StringReplacer();
							ReinforcementSection beamSection = issueData.MultispanBeam.ReinforcementData.SectionList[i];
							beamSectionRow.AddReplacementString(StringTable.Get(99658), beamSection.Name);
							beamSectionRow.AddReplacementString(StringTable.Get(99690), Math.Round((double)beamSection.Position.Main, 3).ToString());
							beamSectionRow.AddReplacementString(StringTable.Get(99724), beamSection.M1.ToString());
							beamSectionRow.AddReplacementString(StringTable.Get(99746), beamSection.M2.ToString());
							beamSectionRow.AddReplacementString(StringTable.Get(99768), beamSection.Area.As.ToString());
							beamSectionRow.AddReplacementString(StringTable.Get(99798), beamSection.Area.As2.ToString());
							beamSectionRow.AddReplacementString(StringTable.Get(99828), beamSection.Area.Rods.RodsProvided1.ToString());
							beamSectionRow.AddReplacementString(StringTable.Get(99860), beamSection.Area.Rods.RodsProvided2.ToString());
							beamSectionRow.AddReplacementString(StringTable.Get(99892), beamSection.Area.Rods.RodDiameter.ToString());
							AddUnits(beamSectionRow);
							beamSections.AddDynamicBlock(StringTable.Get(99932), beamSectionRow);
						}
						text.AddDynamicBlock(StringTable.Get(99960), beamSections);
						// Combination rows, each with its extended name and final factors as text,
						// are built only when at least one combination exists.
						if (issueData.MultispanBeam.StaticData.Combinations.Count > 0)
						{
							StringReplacer combinationsSheet = new StringReplacer();
							StringReplacer combinationsTitle = new StringReplacer();
							combinationsTitle.AddReplacementString(StringTable.Get(99978), Resources.LoadCombinations);
							combinationsSheet.AddDynamicBlock(StringTable.Get(100026), combinationsTitle);
							StringReplacer combinationRows = new StringReplacer();
							for (int j = 0; j < issueData.MultispanBeam.StaticData.Combinations.Count; j++)
							{
								StringReplacer combinationRow = new StringReplacer();
								Combination combination = issueData.MultispanBeam.StaticData.Combinations[j];
								combinationRow.AddReplacementString(StringTable.Get(100072), combination.ExtendedName);
								combinationRow.AddReplacementString(StringTable.Get(100106), combination.FinalFactorsAsString);
								combinationRows.AddDynamicBlock(StringTable.Get(100152), combinationRow);
							}
							text.AddDynamicBlock(StringTable.Get(100198), combinationRows);
						}
						// The zone rows follow the single-beam layout, with the element's stirrup
						// diameter repeated on every row.
						StringReplacer beamZones = new StringReplacer();
						AddIssueValues(issueData, beamZones);
						foreach (ReinforcementZone beamZone in issueData.MultispanBeam.ReinforcementData.ZoneList)
						{
							StringReplacer beamZoneRow = new StringReplacer();
							beamZoneRow.AddReplacementString(StringTable.Get(100234), beamZone.Zone);
							beamZoneRow.AddReplacementString(StringTable.Get(100276), Math.Round((double)beamZone.Length.Main, 3).ToString());
							beamZoneRow.AddReplacementString(StringTable.Get(100304), beamZone.Number.ToString());
							beamZoneRow.AddReplacementString(StringTable.Get(100332), element.StirrupsThickness.SelectedClone.Value.ToString());
							AddUnits(beamZoneRow);
							beamZones.AddDynamicBlock(StringTable.Get(100410), beamZoneRow);
						}
						text.AddDynamicBlock(StringTable.Get(100438), beamZones);
						// The multispan drawing comes from ApplyImageComponents, not from the inline
						// drawing used for single beams.
						ApplyImageComponents(text, issueData, element);
						// The rod schedule rounds length to three decimals and shows both left and
						// right anchorage values.
						StringReplacer rodRows = new StringReplacer();
						foreach (MainRodData rod in issueData.MultispanBeam.ReinforcementData.RodList)
						{
							StringReplacer rodRow = new StringReplacer();
							rodRow.AddReplacementString(StringTable.Get(100456), rod.Number.ToString());
							rodRow.AddReplacementString(StringTable.Get(100490), rod.TypeName);
							rodRow.AddReplacementString(StringTable.Get(100528), rod.SteelGrade);
							rodRow.AddReplacementString(StringTable.Get(100578), rod.Diameter.ToString());
							rodRow.AddReplacementString(StringTable.Get(100624), Math.Round(rod.Length, 3).ToString());
							rodRow.AddReplacementString(StringTable.Get(100672), rod.Left_Lbd.ToString());
							rodRow.AddReplacementString(StringTable.Get(100716), rod.StartXPosition.ToString());
							rodRow.AddReplacementString(StringTable.Get(100762), rod.EndXPosition.ToString());
							rodRow.AddReplacementString(StringTable.Get(100820), rod.Right_Lbd.ToString());
							// rod.Number is written a second time under a different key.
							rodRow.AddReplacementString(StringTable.Get(100874), rod.Number.ToString());
							AddUnits(rodRow);
							rodRows.AddDynamicBlock(StringTable.Get(100916), rodRow);
						}
						text.AddDynamicBlock(StringTable.Get(100966), rodRows);
						break;
					}
					case CalculationGroup.Expertise:
					{
						// Project values go into text, and element values into values.
						AddProjectValues(issueData, text);
						AddElementValues(issueData, values);
						// The design data is cloned before any picture or table reads it.
						ExpertiseDesignData expertiseDesignData = DeepCloner.XMLClone<ExpertiseDesignData>(issueData.Expertise.DesignData);
						// This overview picture passes no compression area; the per-load pictures
						// below pass the compression area from their results.
						AddExpertiseImage(text, expertiseDesignData, StringTable.Get(101006), null);
						// The vertex table gives index, X and Y per vertex, and the rod table
						// after it adds the diameter.
						StringReplacer verticesRows = new StringReplacer();
						for (int i = 0; i < expertiseDesignData.Vertices.Count; i++)
						{
							StringReplacer vertexRowSr = new StringReplacer();
							VertexRow vertexRow = expertiseDesignData.Vertices[i];
							vertexRowSr.AddReplacementString(StringTable.Get(101030), vertexRow.Index.ToString());
							vertexRowSr.AddReplacementString(StringTable.Get(101038), vertexRow.X.ToString());
							vertexRowSr.AddReplacementString(StringTable.Get(101054), vertexRow.Y.ToString());
							AddUnits(vertexRowSr);
							verticesRows.AddDynamicBlock(StringTable.Get(101070), vertexRowSr);
						}
						text.AddDynamicBlock(StringTable.Get(101100), verticesRows);
						StringReplacer rodsRows = new StringReplacer();
						for (int i = 0; i < expertiseDesignData.Rods.Count; i++)
						{
							StringReplacer rodRowSr = new StringReplacer();
							RodRow rodRow = expertiseDesignData.Rods[i];
							rodRowSr.AddReplacementString(StringTable.Get(101120), rodRow.Index.ToString());
							rodRowSr.AddReplacementString(StringTable.Get(101128), rodRow.Diameter.ToString());
							rodRowSr.AddReplacementString(StringTable.Get(101148), rodRow.X.ToString());
							rodRowSr.AddReplacementString(StringTable.Get(101164), rodRow.Y.ToString());
							AddUnits(rodRowSr);
							rodsRows.AddDynamicBlock(StringTable.Get(101180), rodRowSr);
						}
						text.AddDynamicBlock(StringTable.Get(101210), rodsRows);
						// Loads and ExpertiseResults are paired by index i, so the results list
						// must line up with Loads one for one. A ULS load expects
						// ULSCalculationExpertiseResults, and every other case type is handled as
						// SLS. If the type differs, as gives null, and the next member access
						// throws into the catch.
						for (int i = 0; i < expertiseDesignData.Loads.Count; i++)
						{
							ComplexLoadRow complexLoadRow = expertiseDesignData.Loads[i];
							if (complexLoadRow.CaseType == LoadCaseType.ULS)
							{
								StringReplacer ultimateLoad = new StringReplacer();
								AddIssueValues(issueData, ultimateLoad);
								// The load label joins the ULS resource text, a separator and the
								// load's index.
								ultimateLoad.AddReplacementString(StringTable.Get(101230), string.Concat(Resources.ULS, StringTable.Get(101250), complexLoadRow.Index));
								ultimateLoad.AddReplacementString(StringTable.Get(101256), complexLoadRow.N.ToString());
								ultimateLoad.AddReplacementString(StringTable.Get(101270), complexLoadRow.My.ToString());
								ultimateLoad.AddReplacementString(StringTable.Get(101284), complexLoadRow.Mz.ToString());
								// Each ULS sheet shows the load's N, My and Mz, a picture with its
								// compression area and a per-rod table of coordinates, strain and
								// stress.
								ULSCalculationExpertiseResults ultimateResults = issueData.Expertise.ResultsData.ExpertiseResults[i] as ULSCalculationExpertiseResults;
								AddExpertiseImage(ultimateLoad, expertiseDesignData, StringTable.Get(101296), ultimateResults.CompressionArea);
								StringReplacer ultimateRods = new StringReplacer();
								for (int j = 0; j < ultimateResults.ResultsForRods.Count; j++)
								{
									StringReplacer ultimateRodRow = new StringReplacer();
									ResultsForRod resultsForRod = ultimateResults.ResultsForRods[j];
									ultimateRodRow.AddReplacementString(StringTable.Get(101324), resultsForRod.RodNumber.ToString());
									ultimateRodRow.AddReplacementString(StringTable.Get(101332), resultsForRod.Diam.ToString());
									ultimateRodRow.AddReplacementString(StringTable.Get(101352), resultsForRod.Coord.X.ToString());
									ultimateRodRow.AddReplacementString(StringTable.Get(101368), resultsForRod.Coord.Y.ToString());
									ultimateRodRow.AddReplacementString(StringTable.Get(101384), resultsForRod.Strain.ToString());
									ultimateRodRow.AddReplacementString(StringTable.Get(101402), resultsForRod.Stress.ToString());
									AddUnits(ultimateRodRow);
									ultimateRods.AddDynamicBlock(StringTable.Get(101418), ultimateRodRow);
								}
								ultimateLoad.AddDynamicBlock(StringTable.Get(101448), ultimateRods);
								AddUnits(ultimateLoad);
								text.AddDynamicBlock(StringTable.Get(101468), ultimateLoad);
							}
							else
							{
								StringReplacer serviceabilityLoad = new StringReplacer();
								AddIssueValues(issueData, serviceabilityLoad);
								serviceabilityLoad.AddReplacementString(StringTable.Get(101508), string.Concat(Resources.SLS, StringTable.Get(101528), complexLoadRow.Index));
								serviceabilityLoad.AddReplacementString(StringTable.Get(101534), complexLoadRow.N.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(101548), complexLoadRow.My.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(101562), complexLoadRow.Mz.ToString());
								// Each SLS sheet covers phase I, with section characteristics, a
								// rod table and a vertex table, then phase II, with a compression
								// picture, characteristics and a rod table but no vertex table.
								SLSCalculationExpertiseResults serviceabilityResults = issueData.Expertise.ResultsData.ExpertiseResults[i] as SLSCalculationExpertiseResults;
								serviceabilityLoad.AddReplacementString(StringTable.Get(101574), serviceabilityResults.SectionCharacteristicsForPhaseI.MomentOfIntertiaInCentral_X.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(101606), serviceabilityResults.SectionCharacteristicsForPhaseI.MomentOfIntertiaInCentral_Y.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(101638), serviceabilityResults.SectionCharacteristicsForPhaseI.MomentOfIntertiaInCentral_XY.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(101672), serviceabilityResults.SectionCharacteristicsForPhaseI.Area.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(101694), serviceabilityResults.SectionCharacteristicsForPhaseI.RotationAngleOfCoordinate.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(101758), serviceabilityResults.SectionCharacteristicsForPhaseI.COGcoordinates.X.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(101780), serviceabilityResults.SectionCharacteristicsForPhaseI.COGcoordinates.Y.ToString());
								StringReplacer phaseOneRods = new StringReplacer();
								for (int j = 0; j < serviceabilityResults.ResultsForRodsInPhaseI.Count; j++)
								{
									StringReplacer phaseOneRodRow = new StringReplacer();
									ResultsForRod phaseOneRod = serviceabilityResults.ResultsForRodsInPhaseI[j];
									phaseOneRodRow.AddReplacementString(StringTable.Get(101802), phaseOneRod.RodNumber.ToString());
									phaseOneRodRow.AddReplacementString(StringTable.Get(101810), phaseOneRod.Diam.ToString());
									phaseOneRodRow.AddReplacementString(StringTable.Get(101830), phaseOneRod.Coord.X.ToString());
									phaseOneRodRow.AddReplacementString(StringTable.Get(101846), phaseOneRod.Coord.Y.ToString());
									phaseOneRodRow.AddReplacementString(StringTable.Get(101862), phaseOneRod.Strain.ToString());
									phaseOneRodRow.AddReplacementString(StringTable.Get(101880), phaseOneRod.Stress.ToString());
									AddUnits(phaseOneRodRow);
									phaseOneRods.AddDynamicBlock(StringTable.Get(101896), phaseOneRodRow);
								}
								serviceabilityLoad.AddDynamicBlock(StringTable.Get(101926), phaseOneRods);
								// Vertex results give the coordinates and stress at each vertex in
								// phase I.
								StringReplacer phaseOneVertices = new StringReplacer();
								for (int j = 0; j < serviceabilityResults.ResultsForVerticesInPhaseI.Count; j++)
								{
									StringReplacer phaseOneVertexRow = new StringReplacer();
									ResultForVertices resultForVertices = serviceabilityResults.ResultsForVerticesInPhaseI[j];
									phaseOneVertexRow.AddReplacementString(StringTable.Get(101950), resultForVertices.VertexNumber.ToString());
									phaseOneVertexRow.AddReplacementString(StringTable.Get(101958), resultForVertices.Coord.X.ToString());
									phaseOneVertexRow.AddReplacementString(StringTable.Get(101974), resultForVertices.Coord.Y.ToString());
									phaseOneVertexRow.AddReplacementString(StringTable.Get(101990), resultForVertices.Stress.ToString());
									AddUnits(phaseOneVertexRow);
									phaseOneVertices.AddDynamicBlock(StringTable.Get(102006), phaseOneVertexRow);
								}
								serviceabilityLoad.AddDynamicBlock(StringTable.Get(102036), phaseOneVertices);
								// The phase II picture shows the phase II compression area on the
								// cloned design data.
								AddExpertiseImage(serviceabilityLoad, expertiseDesignData, StringTable.Get(102060), serviceabilityResults.CompressionAreaInPhaseII);
								serviceabilityLoad.AddReplacementString(StringTable.Get(102088), serviceabilityResults.SectionCharacteristicsForPhaseII.MomentOfIntertiaInCentral_X.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(102120), serviceabilityResults.SectionCharacteristicsForPhaseII.MomentOfIntertiaInCentral_Y.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(102152), serviceabilityResults.SectionCharacteristicsForPhaseII.MomentOfIntertiaInCentral_XY.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(102186), serviceabilityResults.SectionCharacteristicsForPhaseII.Area.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(102208), serviceabilityResults.SectionCharacteristicsForPhaseII.RotationAngleOfCoordinate.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(102272), serviceabilityResults.SectionCharacteristicsForPhaseII.COGcoordinates.X.ToString());
								serviceabilityLoad.AddReplacementString(StringTable.Get(102294), serviceabilityResults.SectionCharacteristicsForPhaseII.COGcoordinates.Y.ToString());
								StringReplacer phaseTwoRods = new StringReplacer();
								for (int j = 0; j < serviceabilityResults.ResultsForRodsInPhaseII.Count; j++)
								{
									StringReplacer phaseTwoRodRow = new StringReplacer();
									ResultsForRod phaseTwoRod = serviceabilityResults.ResultsForRodsInPhaseII[j];
									phaseTwoRodRow.AddReplacementString(StringTable.Get(102334), phaseTwoRod.RodNumber.ToString());
									phaseTwoRodRow.AddReplacementString(StringTable.Get(102342), phaseTwoRod.Diam.ToString());
									phaseTwoRodRow.AddReplacementString(StringTable.Get(102362), phaseTwoRod.Coord.X.ToString());
									phaseTwoRodRow.AddReplacementString(StringTable.Get(102378), phaseTwoRod.Coord.Y.ToString());
									phaseTwoRodRow.AddReplacementString(StringTable.Get(102394), phaseTwoRod.Strain.ToString());
									phaseTwoRodRow.AddReplacementString(StringTable.Get(102412), phaseTwoRod.Stress.ToString());
									AddUnits(phaseTwoRodRow);
									phaseTwoRods.AddDynamicBlock(StringTable.Get(102428), phaseTwoRodRow);
								}
								serviceabilityLoad.AddDynamicBlock(StringTable.Get(102458), phaseTwoRods);
								// The SLS sheet gets AddResultUnits, while the ULS sheet gets
								// AddUnits.
								AddResultUnits(serviceabilityLoad);
								text.AddDynamicBlock(StringTable.Get(102482), serviceabilityLoad);
							}
						}
						break;
					}
					default:
						throw new ArgumentOutOfRangeException("issueData");
				}
				// For every group, the flagged shape values, the three selected materials and the
				// code values go into values after the switch.
				AddObjectValues(element.ShapeData, values, StringTable.Get(102522), true);
				AddObjectValues(element.ConcreteMaterial.SelectedClone, values, StringTable.Get(102538), false);
				AddObjectValues(element.MainBarsMaterial.SelectedClone, values, StringTable.Get(102560), false);
				AddObjectValues(element.StirrupsMaterial.SelectedClone, values, StringTable.Get(102590), false);
				AddCodeValues(issueData, values);
				// The appendix is built from AppendixSettings and added to text as a block without
				// a key.
				StringReplacer appendix;
				CreateAppendix(issueData, out appendix, AppendixSettings);
				text.AddDynamicBlock(appendix);
				// Units and common values are added before the copy into text and before values is
				// attached to summary, so both include them.
				AddUnits(values);
				AddCommonValues(values);
				CopyValues(values, text);
				summary.AddDynamicBlock(values);
				// The key under which values is attached depends on whether the current load type
				// is shear and torsion. This reads issueData.Current for every group.
				if (issueData.Current.LoadType == LoadsType.ShearAndTorsion)
				{
					text.AddDynamicBlock(StringTable.Get(102622), values);
				}
				else
				{
					text.AddDynamicBlock(StringTable.Get(102642), values);
				}
				// Results are added per calculation type; any other type adds no result section.
				if (issueData.CalcType == CalculationType.Design)
				{
					AddDesignResults(issueData, element, text, values);
				}
				else if (issueData.CalcType == CalculationType.Analysis)
				{
					AddAnalysisResults(issueData, element, text, values);
				}
				else if (issueData.CalcType == CalculationType.Deflection)
				{
					AddDeflectionResults(issueData, element, text, values);
				}
				// The summary goes in last, after all result blocks.
				AddSummary(text, summary);
			}
			catch (Exception ex)
			{
				// On any exception inside the try, the partly built replacer is dropped, the
				// message is shown, and the method returns null.
				text = null;
				MessageBox.Show(ex.Message);
			}
			return text;
		}
	}
}
