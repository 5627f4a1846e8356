using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using BraveRex;
using BraveRex.Data;
using BraveRex.Reporting;
using EC2.Calculation;
using EC2.Data;
using EC2.Data.Core;
using EC2.Data.MultispanBeam;
using EC2.Utils.Extensions;
using EC2RC.Helper;

namespace EC2.CalculationNote
{
	/// <summary>
	/// The helpers CreateReplacer calls. Values are keyed by the name of the member they come from,
	/// as AddObjectValues does.
	/// </summary>
	public static partial class Generator
	{
		/// <summary>
		/// The replacer of the note being built; the deflection sheet of Generator.DeflectionSections.cs (left out) places its
		/// diagram in it.
		/// </summary>
		private static StringReplacer CurrentReplacer;

		/// <summary>
		/// Values every appendix carries; CreateAppendix copies them into each new appendix. No line of the
		/// first commit fills it, so an appendix carries the issue's values only.
		/// </summary>
		private static readonly StringReplacer AppendixSettings = new StringReplacer();

		/// <summary>
		/// The section picture, drawn in Generator.SectionImage.cs.
		/// </summary>
		static partial void AddSectionImage(StringReplacer replacer, string key, BitmapGenerator bitmapGenerator, RodsData rods, ShapeSettings shapeSettings, ElementData element, CalculationGroup calcGroup);

		/// <summary>
		/// Pictures are made only for the project's current issue: the charts and drawings show that
		/// issue's results.
		/// </summary>
		private static bool IncludeImages(IssueData issue, IssueData mainIssue)
		{
			return object.ReferenceEquals(issue, mainIssue);
		}

		/// <summary>
		/// The beam's general section picture shows the outline only: the rods differ from section to
		/// section and each section sheet draws its own.
		/// </summary>
		private static bool HideProvidedRods()
		{
			return true;
		}

		private static void SetTemplateName(StringReplacer replacer, string templateName)
		{
			replacer.PathToTemplate = templateName;
		}

		/// <summary>
		/// The title is the block's name in the report factory, so it names the issue's note.
		/// </summary>
		private static void AddTitle(StringReplacer replacer, string title)
		{
			replacer.Name = title;
		}

		private static void AddIssueValues(IssueData issue, StringReplacer replacer)
		{
			replacer.AddReplacementString(nameof(issue.Name), issue.Name);
			replacer.AddReplacementString(nameof(issue.ElementName), issue.ElementName);
		}

		private static void AddProjectValues(IssueData issue, StringReplacer replacer)
		{
			replacer.AddReplacementString(nameof(GeneralData.NationalAnnexName), issue.MainProject.General.NationalAnnexName);
		}

		private static void AddElementValues(IssueData issue, StringReplacer replacer)
		{
			ElementData element = issue.Element;
			replacer.AddReplacementString(nameof(element.ConcreteMaterial), element.ConcreteMaterial.SelectedClone.Name);
			replacer.AddReplacementString(nameof(element.MainBarsMaterial), element.MainBarsMaterial.SelectedClone.Name);
			replacer.AddReplacementString(nameof(element.StirrupsMaterial), element.StirrupsMaterial.SelectedClone.Name);
			replacer.AddReplacementString(nameof(CalculationData.AlphaCC), element.Calculation.AlphaCC.ToString());
			replacer.AddReplacementString(nameof(CalculationData.SafetyC), element.Calculation.SafetyC.ToString());
			replacer.AddReplacementString(nameof(CalculationData.SafetyS), element.Calculation.SafetyS.ToString());
		}

		private static void AddColumnValues(IssueData issue, StringReplacer replacer)
		{
			ColumnBundle column = issue.ColumnReinforcement;
			replacer.AddReplacementString(nameof(column.GeomLength), column.GeomLength.ToString());
			replacer.AddReplacementString(nameof(column.LengthIonY), column.LengthIonY.ToString());
			replacer.AddReplacementString(nameof(column.LengthIonZ), column.LengthIonZ.ToString());
		}

		private static void AddReinforcementHeader(IssueData issue, StringReplacer replacer)
		{
			AddIssueValues(issue, replacer);
			AddUnits(replacer);
		}

		private static void AddCalcTypeValues(AllCalcTypeBase calcType, StringReplacer replacer)
		{
			AddObjectValues(calcType.Current, replacer, string.Empty, true);
		}

		private static void AddCodeValues(IssueData issue, StringReplacer replacer)
		{
			Coefficients coefficients = issue.MainProject.General.CurrentCoefficients;
			AddObjectValues(coefficients.ShearCoefficients, replacer, nameof(coefficients.ShearCoefficients) + "_", false);
			AddObjectValues(coefficients.CrackCoefficients, replacer, nameof(coefficients.CrackCoefficients) + "_", false);
		}

		private static void AddUnits(StringReplacer replacer)
		{
			replacer.AddReplacementString(nameof(UnitsHelper.ForceUnit), UnitsHelper.Instance.ForceUnit);
		}

		private static void AddResultUnits(StringReplacer replacer)
		{
			AddUnits(replacer);
		}

		private static void AddCommonValues(StringReplacer replacer)
		{
			replacer.AddReplacementString(nameof(Culture.CurrentReportCulture), Culture.CurrentReportCulture.Name);
		}

		private static void AddSectionChecks(IssueData issue, ElementData element, StringReplacer sectionBlock, StringReplacer areaValues)
		{
			CopyValues(areaValues, sectionBlock);
			AddIssueValues(issue, sectionBlock);
		}

		private static void CreateAppendix(IssueData issue, out StringReplacer appendix, StringReplacer settings)
		{
			appendix = new StringReplacer();
			CopyValues(settings, appendix);
			AddIssueValues(issue, appendix);
		}

		private static void AddDesignResults(IssueData issue, ElementData element, StringReplacer text, StringReplacer values)
		{
			AddResults(issue.Design.Current.Case, text, values);
		}

		private static void AddAnalysisResults(IssueData issue, ElementData element, StringReplacer text, StringReplacer values)
		{
			AddResults(issue.Analysis.Current.Case, text, values);
		}

		private static void AddDeflectionResults(IssueData issue, ElementData element, StringReplacer text, StringReplacer values)
		{
			StringReplacer results = new StringReplacer();
			AddObjectValues(issue.Deflection.Current, results, string.Empty, true);
			CopyValues(values, results);
			text.AddDynamicBlock(results);
		}

		private static void AddResults(LoadCase loadCase, StringReplacer text, StringReplacer values)
		{
			StringReplacer results = new StringReplacer();
			AddObjectValues(loadCase.Area, results, string.Empty, false);
			AddObjectValues(loadCase.Result, results, string.Empty, false);
			CopyValues(values, results);
			text.AddDynamicBlock(results);
		}

		private static void AddSummary(StringReplacer text, StringReplacer summary)
		{
			text.AddDynamicBlock(summary);
		}

		private static Brush MainBrush()
		{
			return Brushes.Black;
		}

		private static Brush StirrupBrush()
		{
			return Brushes.Red;
		}

		private static void AddEnvelopeRow(StringReplacer row, BeamDesignData design, ElementData element, LoadCaseType caseType)
		{
			row.AddReplacementString(nameof(LoadCaseType), caseType.ToString());
			AddUnits(row);
		}

		private static void AddCombinationValues(StringReplacer replacer, IssueData issue, LoadCaseType caseType)
		{
			foreach (Combination combination in issue.MultispanBeam.StaticData.Combinations.Where(c => c.Type == caseType))
			{
				StringReplacer row = new StringReplacer();
				row.AddReplacementString(nameof(combination.ExtendedName), combination.ExtendedName);
				row.AddReplacementString(nameof(combination.FinalFactorsAsString), combination.FinalFactorsAsString);
				replacer.AddDynamicBlock(caseType.ToString(), row);
			}
		}

		private static void AddDeflectionValues(StringReplacer replacer, IssueData issue, LoadCaseType caseType)
		{
			List<SpanDeflection> deflections = caseType == LoadCaseType.SLS ? issue.MultispanBeam.StaticData.DeflectionSls : issue.MultispanBeam.StaticData.DeflectionUls;
			if (deflections.Count > 0)
				replacer.AddReplacementString(nameof(SpanDeflection.Usage), deflections.Max(d => System.Math.Abs(d.Usage)).ToString());
			AddUnits(replacer);
		}

		/// <summary>
		/// The bending-moment, shear-force and deflection envelopes of one limit state (Generator.MultispanBeamImages.cs).
		/// </summary>
		private static void AddEnvelopeDiagram(StringReplacer replacer, IssueData issue, LoadCaseType caseType)
		{
			GenerateMultiSpanbeamBendingMomentInterpretationForRebarArea1(replacer, issue, caseType);
			GenerateMultiSpanbeamShearDiagramViewerInterpretationForRebarArea1(replacer, issue, caseType);
			GenerateMultispanBeamDeflectionInterpretation(replacer, issue, caseType);
		}

		private static void CopyValues(StringReplacer rep, StringReplacer rep2)
		{
			// Entries are copied without colour, so any colour already set on rep2 for the same
			// name is not carried over from rep.
			foreach (var kv in rep)
				rep2.AddReplacementString(kv.First, kv.Second.Text, null);
		}

		private static List<string> AddObjectValues(object obj, StringReplacer stringReplacer, string prefix, bool useDoubleValues)
		{
			List<string> fixedReportVariables = new List<string>();
			var props = obj.GetType().GetProperties();
			foreach (var info in props)
			{
				// Indexed properties are skipped because GetValue with null index arguments cannot
				// read them.
				if (info.GetIndexParameters().Length > 0)
					continue;
				object val = info.GetValue(obj, null);
				if (val == null || info.PropertyType == typeof(object))
					continue;
				var name = prefix + info.Name;
				string value = null;
				double doubleValue = 0d;
				// DataCell properties always contribute their numeric Value, whichever mode is
				// used.
				if (info.PropertyType == typeof(DataCell))
					doubleValue = ((DataCell)val).Value;
				else
				{
					if (useDoubleValues)
					{
						if (info.PropertyType == typeof(double))
							doubleValue = (double)val;
						else value = val.ToString();
					}
					else
					{
						// In non-double mode, properties whose type name starts with "EC2" are
						// skipped; other non-DataCell properties are recursed into with a "Name_"
						// prefix and are not added themselves.
						if (info.PropertyType.FullName.StartsWith("EC2"))
							continue;
						var newName = prefix + info.Name + ("_");
						// Names found in the recursive call are added to stringReplacer but not to
						// the returned list.
						AddObjectValues(val, stringReplacer, newName, false);
						continue;
					}
				}

				// Non-double properties in double mode keep their ToString text; everything else
				// is written from doubleValue.
				if (value == null) value = doubleValue.ToString();
				stringReplacer.AddReplacementString(name, value, null);
				fixedReportVariables.Add(name);
			}
			return fixedReportVariables;
		}
	}
}
