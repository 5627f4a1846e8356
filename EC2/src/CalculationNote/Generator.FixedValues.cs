/*
 * Builds the replacement strings for the fixed placement values of a calculation note, and checks
 * each clamp or edge distance with CnomToD12CorrectnessConverter against the element's cover and
 * bar settings. A failed check adds a warning and colors that entry. The entries are then
 * reformatted through the number converter and merged into the caller's replacer. Helpers dump a
 * replacer to a text file and color a value that falls outside its Min/Max range.
 */
using BraveRex;
using BraveRex.Converters;
using BraveRex.Data;
using BraveRex.Reporting;
using EC2.Converters;
using EC2.Data;
using System;
using System.Collections.Generic;
using System.IO;

namespace EC2.CalculationNote
{
    public static partial class Generator
    {
        /// <summary>
        /// Only one branch runs: the clamp branch names the replacer "HighValue" and checks two
        /// distances, and the edge branch names it "LowValue" and checks one. Each failed check
        /// adds a warning and sets the entry's color to 16711680; a passing entry keeps color 0.
        /// </summary>
        private static void AddFixedValues(IssueData issueData, out StringReplacer propSr, DoubleDataToStringConverter converter)
        {
            ElementData element = issueData.Element;
            propSr = new BraveRex.Reporting.StringReplacer();
            int color = 0;
            var cnomConverter = new CnomToD12CorrectnessConverter();

            // Slot 0 holds the distance under test and is overwritten before every check, while
            // slots 1 to 4 stay the same for all checks.
            var delims = new object[5];
            delims[0] = 0d;
            delims[1] = issueData.Element.ConcreteCover.Cmin;
            delims[2] = issueData.Element.ConcreteCover.DeltaCdev;
            delims[3] = ((Selector<BarThickness>)element.BarThicknessSettings).SelectedClone;
            delims[4] = ((Selector<BarThickness>)element.StirrupThicknessSettings).SelectedClone;

            if (element.ShapeData.HasClamps)
            {
                propSr.Name = "HighValue";
                StringReplacer unitsSr = new BraveRex.Reporting.StringReplacer();

                delims[0] = element.ShapeData.DistanceToClamps;
                if (!(bool)cnomConverter.Convert(delims, typeof(bool), null, null))
                {
                    unitsSr.AddWarning("DistanceToClampsWarning", propSr);
                    color = 16711680;
                }
                unitsSr.AddReplacementString("DistanceToClamps", element.ShapeData.DistanceToClamps.ToString(), color);
                // Resetting here stops a failed DistanceToClamps check from also coloring
                // DistanceBetweenAxes.
                color = 0;

                delims[0] = element.ShapeData.DistanceBetweenAxes;
                if (!(bool)cnomConverter.Convert(delims, typeof(bool), null, null))
                {
                    unitsSr.AddWarning("DistanceBetweenAxesWarning", propSr);
                    color = 16711680;
                }
                unitsSr.AddReplacementString("DistanceBetweenAxes", element.ShapeData.DistanceBetweenAxes.ToString(), color);

                // Warnings and colors are set on the raw ToString text first, and only the listed
                // keys are then passed to the converter.
                UpdateDoubleStrings(unitsSr, converter, new string[] { "DistanceToClamps", "DistanceBetweenAxes" });
                propSr.AddReplacementStringFrom(unitsSr);
            }
            else
            {
                propSr.Name = "LowValue";
                StringReplacer unitsSr = new BraveRex.Reporting.StringReplacer();

                delims[0] = element.ShapeData.EdgeDistance;
                if (!(bool)cnomConverter.Convert(delims, typeof(bool), null, null))
                {
                    unitsSr.AddWarning("DistanceToEdgeWarning", propSr);
                    color = 16711680;
                }
                unitsSr.AddReplacementString("DistanceToEdge", ((ShapeSettings)element.ShapeData).DistanceToEdge.ToString(), color);

                UpdateDoubleStrings(unitsSr, converter, new string[] { "DistanceToEdge" });
                propSr.AddReplacementStringFrom(unitsSr);
            }
        }

        /// <summary>
        /// Entries whose key is not in varList, or whose text is empty or the literal "Нет", keep
        /// their text unchanged.
        /// </summary>
        private static void UpdateDoubleStrings(StringReplacer sr, DoubleDataToStringConverter converter, IEnumerable<string> varList)
        {
            foreach (var kv in sr)
            {
                if (string.IsNullOrEmpty(kv.Second.Text) || kv.Second.Text == "Нет")
                    continue;
                int ind = varList.IndexOf(kv.First);
                if (ind >= 0)
                    kv.Second.Text = (string)converter.Convert(kv.Second.Text);
            }
        }

        /// <summary>
        /// Each entry is written as three lines: key, separator, text. FileMode.Create overwrites
        /// any earlier file, and nothing is written when FGEPDNCIFDCLBDDALOOANNIOEKKACIPHPLND is
        /// false.
        /// </summary>
        private static void ExportFixedValuesAsTxt(StringReplacer rep)
        {
            if (!FGEPDNCIFDCLBDDALOOANNIOEKKACIPHPLND)
                return;

            string fileName = System.IO.Path.Combine(Workspace.MySubFolder(Workspace.SubFolderType.Temp), ADOGENNBPMMNMGLMKCGGKDGOLEJCCBAJAENK);

            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                StreamWriter sw = new System.IO.StreamWriter(fs);
                foreach (var kv in rep)
                {
                    sw.WriteLine(kv.First);
                    sw.WriteLine("=======================================");
                    sw.WriteLine(kv.Second.Text);
                }
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// OkColor and ErrorColor are added with empty text, so they carry only a color.
        /// </summary>
        private static void UpdateFoundWarnings(StringReplacer propSr)
        {
            propSr.AddReplacementString("OkColor", string.Empty, 65280);
            propSr.AddReplacementString("ErrorColor", string.Empty, 16711680);

            // "Value" stays in the replacer, while the "CheckedValue" fallback is removed from it.
            ColoredString value = propSr["Value"];
            if (value == null)
                value = propSr.Remove("CheckedValue");
            ColoredString minValue = propSr.Remove("MinValue");
            ColoredString maxValue = propSr.Remove("MaxValue");
            propSr.Remove("MinValueText");
            propSr.Remove("MaxValueText");

            // The range keys are already removed at this point, so they are gone even when no
            // comparison runs.
            if (value == null || string.IsNullOrEmpty(value.Text))
                return;
            if (minValue == null || string.IsNullOrEmpty(minValue.Text))
                return;

            // Both bounds are inclusive. With min 20 and max 40, a value of 45 gets colored, while
            // 20 or 40 keeps its color.
            if (maxValue != null && !string.IsNullOrEmpty(maxValue.Text))
            {
                // The texts are parsed in the current UI culture, so they must use that culture's
                // number format.
                double doubleValue = value.Text.ToDoubleCultured(Culture.CurrentUICulture);
                double minDouble = minValue.Text.ToDoubleCultured(Culture.CurrentUICulture);
                double maxDouble = maxValue.Text.ToDoubleCultured(Culture.CurrentUICulture);
                if (doubleValue < minDouble || doubleValue > maxDouble)
                    value.Color = 16711680;
            }
            else
            {
                // With no max, only the lower bound applies: a value of 15 against a min of 20
                // gets colored.
                double doubleValue = value.Text.ToDoubleCultured(Culture.CurrentUICulture);
                double minDouble = minValue.Text.ToDoubleCultured(Culture.CurrentUICulture);
                if (doubleValue < minDouble)
                    value.Color = 16711680;
            }
        }
    }
}
