using EC2.Data;
using BraveRex.Reporting;
using Fx = EC2.BuildingCode.CalculationNote.Strings;

namespace EC2.CalculationNote
{
    public static partial class Generator
    {
        /// <summary>
        /// Fills the minimal-area and required-area placeholders of the report text, each key being
        /// the resource string wrapped in braces.
        /// </summary>
        private static void GenerateMinMaxInterpretationForRebarArea1(AllCalcTypeBundle properties, StringReplacer StringReplacer)
        {
            // Reading MinimalReinforcementArea requires Data to be an AllCalcTypeData; any other
            // data type throws an InvalidCastException before either placeholder is filled.
            double minimalArea = ((AllCalcTypeData)properties.Data).MinimalReinforcementArea;
            string minimalAreaText = minimalArea.ToString();
            double bd = properties.Data.AreaEd;
            string areaEd = bd.ToString();
            // Both values are written with the current culture's default number format, so the
            // report shows the thread culture's decimal separator and full precision with no
            // rounding.
            StringReplacer.Add("{" + Fx.rebarReinforcementMinimalTest + "}", minimalAreaText, null);
            StringReplacer.Add("{" + Fx.rebarReinforcementTest + "}", areaEd, null);
        }
    }
}
