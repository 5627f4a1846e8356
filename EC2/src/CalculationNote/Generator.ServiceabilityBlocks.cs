/*
 * Builds the serviceability section of a calculation report. PrepareBlocks first checks that the
 * current calculation qualifies: it needs an SLS base load case or the reinforcement group, a
 * listed loads type and a summary result case. It then fills blocksSR from reportSR according to
 * crack restriction, standard and waterproofing settings. Finally it nests blocksSR into
 * placeholdersSR, and placeholdersSR into the caller's fragmentSR.
 */
namespace EC2.CalculationNote {
    using BraveRex.Reporting;
    using EC2.Data;
    using EC2.Data.Core;
    using System;

    public static partial class Generator {

        /// <summary>
        /// Every early return happens before PrepareCommonBlocks, so a calculation that does not
        /// qualify leaves both fragmentSR and reportSR untouched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PrepareBlocks(IssueData issueData, ElementData elementData, StringReplacer fragmentSR, StringReplacer reportSR) {
            // Stops before any other work when ProtectedStrings.IsValid rejects its argument.
            if (!ProtectedStrings.IsValid(3032)) {
                return;
            }

            var hasServiceabilityCase = false;
            var calculation = GetCalculation(issueData);
            var current = GetCurrent(calculation);
            if (current == null) {
                return;
            }

            // A null result, or a null Cases or Items, skips the scan and leaves
            // hasServiceabilityCase false.
            var baseCases = (BaseCaseList<LoadCase>)GetBaseLoadsCases(current);
            if (baseCases != null && baseCases.Cases != null && baseCases.Cases.Items != null) {
                foreach (var loadCase in baseCases.Cases.Items) {
                    // One SLS case is enough, so the loop breaks at the first match.
                    if (GetCaseType(loadCase) == LoadCaseType.SLS) {
                        hasServiceabilityCase = true;
                        break;
                    }
                }
            }

            // Reinforcement calculations get the section even without any SLS base case.
            if (!hasServiceabilityCase && GetCalculationGroup(issueData) == CalculationGroup.Reinforcement) {
                hasServiceabilityCase = true;
            }

            if (!hasServiceabilityCase) {
                return;
            }

            var loadsType = GetLoadsType(calculation);
            // Only these four loads types continue; every other value ends the method here.
            switch (loadsType) {
                case LoadsType.AxialForce:
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                case LoadsType.AxialForceWithBiaxialBending:
                    break;
                default:
                    return;
            }

            if (GetResultCase(current) != ResultCase.Summary) {
                return;
            }

            // The element data is cast to CalculationData, whose crack standard, construction
            // standard, classification and waterproofing settings choose the blocks below.
            var calculationData = (CalculationData)GetElementData(elementData);
            var blocksSR = new StringReplacer();
            var placeholdersSR = new StringReplacer();

            var restrictionType = GetCrackRestrictionParameterType(current);
            PrepareCommonBlocks(issueData, placeholdersSR, reportSR);

            // The result value is scaled by 1000 before formatting; for example 0.00025 becomes
            // 0.25.
            SetValueBlock(reportSR, ProtectedStrings.Get(117830), (1000d * (double)GetValue(GetResult(current))).ToString(ProtectedStrings.Get(117882)), null);

            // The two table or diagram pairs each pick one dynamic block, and other restriction
            // types add nothing at this point.
            switch (restrictionType) {
                case CalculationData.CrackRestrictionParameterType.Table_7_2:
                case CalculationData.CrackRestrictionParameterType.Diagram_7_103N:
                    blocksSR.AddDynamicBlock(ProtectedStrings.Get(117890), reportSR);
                    break;
                case CalculationData.CrackRestrictionParameterType.Table_7_3:
                case CalculationData.CrackRestrictionParameterType.Diagram_7_104N:
                    blocksSR.AddDynamicBlock(ProtectedStrings.Get(117922), reportSR);
                    break;
            }

            var isCrackEN1992_3 = calculationData.CrackCalculationStandard == CalculationData.CrackCalculationStandardType.EN1992_3;

            // The default restriction block is suppressed only when all three hold: the
            // construction standard text matches, cracks follow EN1992_3 and waterproofing is two.
            var skipDefaultRestriction = AreEqual(ToText(calculationData.ConstructionStandard), ProtectedStrings.Get(117952))
                && isCrackEN1992_3
                && GetWaterProofing(calculationData) == CalculationData.WaterProofType.two;
            if (!skipDefaultRestriction && restrictionType == CalculationData.CrackRestrictionParameterType.None) {
                AddBlock(blocksSR, ProtectedStrings.Get(117966), reportSR);
            }

            if (isCrackEN1992_3) {
                var classification = ToText(GetClassification(calculationData));
                var waterProofing = GetWaterProofing(calculationData);
                // This is true when the classification contains the first text and waterproofing
                // is one or two, or when it equals the second text and waterproofing is two.
                var waterProofApplies =
                    (ContainsText(classification, ProtectedStrings.Get(117982))
                        && (waterProofing == CalculationData.WaterProofType.one || waterProofing == CalculationData.WaterProofType.two))
                    || (AreEqual(classification, ProtectedStrings.Get(117996))
                        && waterProofing == CalculationData.WaterProofType.two);

                if (waterProofApplies) {
                    // The enum is boxed so HasFlag can test whether x_min is among the active
                    // strength criterion flags.
                    if (((Enum)GetStrengthCriterionActive(calculationData)).HasFlag(CalculationData.StrengthCriterionType.x_min)
                        && loadsType != LoadsType.None) {
                        blocksSR.AddDynamicBlock(ProtectedStrings.Get(118010), reportSR);
                    }

                    if (ContainsText(classification, ProtectedStrings.Get(118030))) {
                        AddBlock(blocksSR, ProtectedStrings.Get(118044), reportSR);
                    }
                }
            }

            if (loadsType != LoadsType.None) {
                AddBlock(blocksSR, ProtectedStrings.Get(118088), reportSR);
            }
            else {
                AddBlock(blocksSR, ProtectedStrings.Get(118064), reportSR);
            }

            // This block is added after all the conditional ones, just before blocksSR is nested
            // outward.
            AddBlock(blocksSR, ProtectedStrings.Get(118128), reportSR);
            AddBlock(placeholdersSR, ProtectedStrings.Get(118152), blocksSR);
            AddBlock(fragmentSR, ProtectedStrings.Get(118198), placeholdersSR);
        }
    }
}
