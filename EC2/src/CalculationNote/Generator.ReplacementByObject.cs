/*
 * Fills a StringReplacer with report placeholders of the form $(NAME), each method reading one
 * part of an IssueData (section, element, decks, project, buckling or crack checks) and
 * registering text under fixed keys. AddElement builds on AddSection and then hands off by
 * calculation type, but only when the section's first calculation group is Section.
 * AddCrackDescription can also register whole replacers as engines for nested placeholders. The
 * methods share no fields, and all of their output goes into the replacer passed in.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Runtime.CompilerServices;

using EC2.Data.Core;
using EC2.Data;
using EC2.Properties;

using BraveRex.Math;
using BraveRex.Data;
using BraveRex.Reporting;
using EC2.Data.Localization;


namespace EC2.CalculationNote
{
  /// <summary>
  /// Provides methods for the EN1992 report.
  /// </summary>
  public static partial class Generator
  {
    #region Replacement by object

    /// <summary>
    /// Add section string.
    /// </summary>
    /// <param name="data">The issue data.</param>
    /// <param name="replacer">The string replacer.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddSection(IssueData data, StringReplacer replacer)
    {
      // The long name comes from the shape data, while $(SECTION) wraps the section description as
      // hyperlink text.
      replacer.AddReplacementString("$(SECTION_LONGNAME)", data.Section.ShapeData.LongName);
      replacer.AddReplacementString("$(SECTION)", Graphic.GetHyperLinkText(data.Section.GetDescription()));
    }

    /// <summary>
    /// Add element string.
    /// </summary>
    /// <param name="data">The issue data.</param>
    /// <param name="replacer">The string replacer.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddElement(IssueData data, StringReplacer replacer)
    {
      // Section placeholders are added for every element, before any of the early returns below.
      AddSection(data, replacer);

      CalculationGroup firstCalc;
      firstCalc = data.Section.GetFirstCalc();
      // Only a section whose first calculation group is Section goes on. Reinforcement, and any
      // other group, stop here with just the section strings added.
      if (firstCalc == CalculationGroup.Reinforcement)
        return;
      if (firstCalc != CalculationGroup.Section)
        return;

      // Calculation types other than these three add nothing further.
      switch (data.CalcType)
      {
        case CalculationType.Analysis:
          AddAnalysis(data, replacer);
          break;
        case CalculationType.Design:
          AddDesign(data, replacer);
          break;
        case CalculationType.Deflection:
          AddDeflection(data, replacer);
          break;
      }
    }

    /// <summary>
    /// Add decks string.
    /// </summary>
    /// <param name="data">The issue data.</param>
    /// <param name="replacer">The string replacer.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddDecks(IssueData data, StringReplacer replacer)
    {
      ElementData element = data.Element;
      replacer.AddReplacementString("$(DECKS)", element.Decks.Name);

      // The map is built with the project's culture, so the bar spacing statement is looked up in
      // the project's language, keyed by section type.
      SectionDescriptionMap sectionMap = new SectionDescriptionMap(Project.Instance.CultureInfo);
      replacer.AddReplacementString("$(BAR_SPACING_STATEMENT)", sectionMap[element.Section.Type]);

      // The concrete, reinforcement and material names are each the selected clone's ToString
      // text.
      replacer.AddReplacementString("$(CONCRETE)", element.Decks.Concrete.SelectedClone.ToString());
      replacer.AddReplacementString("$(REINFORCEMENT)", element.Decks.Reinforcement.SelectedClone.ToString());
      replacer.AddReplacementString("$(MATERIAL)", element.Decks.Material.SelectedClone.ToString());

      // For example, a concrete value of 30, a distributed thickness of 0.25 and a bar diameter
      // factor of 2 give 30 × 0.25 / 2 = 3.75. These double ToString calls use the current thread
      // culture, not the project culture used for the map above.
      replacer.AddReplacementString("$(CONCRETE_CONTENT)", ((double)element.Decks.Concrete.SelectedClone.Value * Graphic.GetDbl(element.Calculation.DistributedThickness) / Graphic.GetDbl(element.Calculation.BarDiameterFactor)).ToString());
      // Material and rebar contents share the same divisor, ForceSectionalContent; for example, a
      // value of 12 over a content of 4 gives 3.
      replacer.AddReplacementString("$(MATERIAL_CONTENT)", (Graphic.GetDbl(element.Decks.Material.SelectedClone.Value) / Graphic.GetDbl(element.Calculation.ForceSectionalContent)).ToString());
      replacer.AddReplacementString("$(REBAR_CONTENT)", (Graphic.GetDbl(element.Decks.Reinforcement.SelectedClone.Value) / Graphic.GetDbl(element.Calculation.ForceSectionalContent)).ToString());

      // When no main bar is selected, $(MAIN_BAR) is not added, and $(BAR_DIAMETER) is registered
      // with a null value instead.
      if (element.Decks.MainBar.SelectedClone != null)
      {
        replacer.AddReplacementString("$(MAIN_BAR)", ((double)element.Decks.MainBar.SelectedClone).ToString());
      }
      else
      {
        replacer.AddReplacementString("$(BAR_DIAMETER)", null);
      }

      // $(BAR) is added only when a bar is selected; there is no fallback key.
      if (element.Decks.Bar.SelectedClone != null)
      {
        replacer.AddReplacementString("$(BAR)", ((double)element.Decks.Bar.SelectedClone).ToString());
      }
    }

    /// <summary>
    /// Add project string.
    /// </summary>
    /// <param name="data">The issue data.</param>
    /// <param name="replacer">The string replacer.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddProject(IssueData data, StringReplacer replacer)
    {
      // Both the issue's own name and the owning project's name are read from the issue data.
      replacer.AddReplacementString("$(ISSUE)", data.Name);
      replacer.AddReplacementString("$(PROJECT)", data.MainProject.General.ProjectName);
    }

    /// <summary>
    /// Add buckling string.
    /// </summary>
    /// <param name="data">The issue data.</param>
    /// <param name="replacer">The string replacer.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddBuckling(IssueData data, StringReplacer replacer)
    {
      // The current calculation-type data supplies the buckling and slenderness values, while its
      // Load, cast to LoadCase, supplies the moments and the second-order results.
      AllCalcTypeData current = (AllCalcTypeData)data.Current.Current;
      LoadCase load = (LoadCase)current.Load;

      replacer.AddReplacementString("$(BUCKLING_LENGTH)", ((double)((BucklingData)current.Buckling).Length).ToString());
      replacer.AddReplacementString("$(SLENDERNESS_Y)", ((double)current.BucklingY.Slenderness).ToString());
      // The first-order axial force is read from current.Case, not from the load case used for the
      // moments.
      replacer.AddReplacementString("$(N_ED)", ((double)current.Case.Result.FirstOrder.AxialForce).ToString());
      replacer.AddReplacementString("$(M_ED_Y)", ((double)load.Result.FirstOrder.MomentY).ToString());
      replacer.AddReplacementString("$(M_ED_Z)", ((double)load.Result.FirstOrder.MomentZ).ToString());
      replacer.AddReplacementString("$(LIMIT_SLENDERNESS_Z)", ((double)current.BucklingZ.LimitSlenderness).ToString());
      replacer.AddReplacementString("$(SLENDERNESS_Z)", ((double)current.BucklingZ.Slenderness).ToString());
      // The second-order values come from the same load case. The last one is read through
      // DataCell.Value instead of a double cast.
      replacer.AddReplacementString("$(N_ED_2)", ((double)load.Result.SecondOrder.AxialForce).ToString());
      replacer.AddReplacementString("$(M_ED_Y_2)", ((double)load.Result.SecondOrder.MomentY).ToString());
      replacer.AddReplacementString("$(M_ED_Z_2)", ((DataCell)load.Result.SecondOrder.MomentZ).Value.ToString());
    }

    /// <summary>
    /// Add crack description.
    /// </summary>
    /// <param name="data">The issue data.</param>
    /// <param name="replacer">The string replacer specific for SLS Checking.</param>
    /// <param name="minReinforcementReplacer">The string replacer specific for minimum reinforcement area calc.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddCrackDescription(IssueData data, StringReplacer replacer, StringReplacer minReinforcementReplacer)
    {
      // Any standard not matched below leaves the text empty.
      string standard = string.Empty;
      switch (data.Element.Calculation.CrackCalculationStandard)
      {
        case CalculationData.CrackCalculationStandardType.EN1992_1_1:
          standard = "EN1992_1_1";
          break;
        case CalculationData.CrackCalculationStandardType.EN1992_3:
          standard = "EN1992_3";
          break;
      }

      CalculationData calculation = (CalculationData)data.Element.Calculation;
      replacer.AddReplacementString("$(CALC_STANDARD)", standard);

      string description = string.Empty;
      AllCalcTypeData current = (AllCalcTypeData)data.Current.Current;
      // The restriction parameter comes from the current calculation-type data, not from the
      // element calculation. For example, Table_7_3 gives the localized word for Table followed by
      // 7.3, and an unmatched value leaves the description empty.
      switch (current.CrackRestrictionParameter)
      {
        case CalculationData.CrackRestrictionParameterType.Table_7_2:
          description = string.Format("{0} 7.2", EC2.Properties.Resources.Table);
          break;
        case CalculationData.CrackRestrictionParameterType.Table_7_3:
          description = string.Format("{0} 7.3", EC2.Properties.Resources.Table);
          break;
        case CalculationData.CrackRestrictionParameterType.Diagram_7_103N:
          description = string.Format("{0} 7.103N", EC2.Properties.Resources.Diagram);
          break;
        case CalculationData.CrackRestrictionParameterType.Diagram_7_104N:
          description = string.Format("{0} 7.104N", EC2.Properties.Resources.Diagram);
          break;
      }
      replacer.AddReplacementString("$(DESCRIPTION)", description);

      // Past the standard and the description, only EN1992-3 with a non-User tightness adds more
      // keys.
      if (calculation.CrackCalculationStandard != CalculationData.CrackCalculationStandardType.EN1992_3)
        return;
      if (calculation.TightnessType == CalculationData.WaterProofType.User)
        return;

      // The tightness class is written as the enum's numeric byte value.
      replacer.AddReplacementString("$(TIGHTNESS_CLASS)", ((byte)calculation.TightnessType).ToString());
      // The construction standard is matched by substring on its text form, and the minimum
      // reinforcement replacer is attached only for tightness class one.
      if (calculation.TightnessType == CalculationData.WaterProofType.one
        && calculation.ConstructionStandard.ToString().Contains("EN 1992-3"))
      {
        replacer.AddReplacementEngine("$(MIN_REINFORCEMENT_AREA)", minReinforcementReplacer);
      }
      // $(SLS_CHECK) is bound to this same replacer and is registered for every tightness that
      // reaches this point.
      replacer.AddReplacementEngine("$(SLS_CHECK)", replacer);
    }

    #endregion
  }
}
