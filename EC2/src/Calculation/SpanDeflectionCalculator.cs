using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EC2.Data;

namespace EC2.Calculation
{
    using Math = System.Math;
    /// <summary>
    /// Provádí výpočet průhybů vnitřních a vnějších polí svislého zatížení.
    /// </summary>
    public class SpanDeflectionCalculator
    {
        /// <summary>
        /// Provádí výpočet průhybů vnitřních a vnějších polí svislého zatížení.
        /// </summary>
        /// <param name="displacementDiagrams">Diagramy průhybů od jednotlivých zatěžovacích stavů.</param>
        /// <param name="spans">Pole nosníku.</param>
        /// <returns>Seznam průhybů.</returns>
        public static List<SpanDeflection> Calculate(List<List<Point>> displacementDiagrams, IList<Data.MultispanBeam.Database.Rows.BarRow> spans)
        {
            List<SpanDeflection> deflections = new List<SpanDeflection>(displacementDiagrams.Count);
            for (int i = 0; i < spans.Count; i++)
            {
                bool firstSpan = i == 0;
                bool lastSpan = i == spans.Count - 1;

                deflections.Add(new SpanDeflection());

                SpanDeflection deflection = deflections[i];
                deflection.SpanNumber = spans[i].RowNumber;
                deflection.SpanLength = spans[i].Length; // délka pole
                // For example, 6000 gives 6000/250 = 24 for an interior span and 6000/150 = 40 for
                // a cantilever.
                deflection.AllowableDeflectionFactor = 250; // povolený průhyb pole je 1/250

                // Only an outer end is checked for a cantilever. With a single span, both checks
                // apply to the same span, and either end being a cantilever gives 1/150.
                if (firstSpan && spans[i].LeftSupport.Type == Data.MultispanBeam.Database.Rows.SupportType.Cantilever)
                    deflection.AllowableDeflectionFactor = 150; // povolený průhyb pro konzoly je 1/150

                if (lastSpan && spans[i].RightSupport.Type == Data.MultispanBeam.Database.Rows.SupportType.Cantilever)
                    deflection.AllowableDeflectionFactor = 150; // povolený průhyb pro konzoly je 1/150

                // maximální povolený průhyb
                deflection.MaxDeflection = 1 / deflection.AllowableDeflectionFactor * (spans[i].RightSupport.AxialPoint.X - spans[i].LeftSupport.AxialPoint.X);
            }

            // Each load case is scanned separately. A span keeps the largest deflection seen in
            // any case, so the result is an envelope over all cases.
            for (int d = 0; d < displacementDiagrams.Count; d++)
            {
                // p is not reset between spans, so points are consumed left to right. Each point
                // belongs to the first span whose right end reaches it, which assumes the diagram
                // points are sorted by X.
                int p = 0;

                for (int i = 0; i < spans.Count; i++)
                {
                    SpanDeflection deflection = deflections[i];
                    // maximum průhybů pro aktuální pole
                    double maximum = 0;
                    // souřadnice pravého konce pole
                    double right = spans[i].RightSupport.AxialPoint.X - spans[0].LeftSupport.Width / 2;

                    while (p < displacementDiagrams[d].Count && displacementDiagrams[d][p].X <= right)
                    {
                        // The sign is ignored, so upward and downward deflections count equally.
                        maximum = Math.Max(maximum, Math.Abs(displacementDiagrams[d][p].Y));
                        p++;
                    }

                    deflection.Deflection = Math.Max(maximum, deflection.Deflection);
                    deflection.Usage = deflection.Deflection / deflection.MaxDeflection;

                    // Warning is only ever set, never cleared, so one load case over the limit
                    // flags the span.
                    if (deflection.Usage > 1)
                        deflection.Warning = true;
                }
            }

            return deflections;
        }
    }
}
