/*
 * Converts between a steel stress and a crack-restriction parameter (bar diameter or bar spacing)
 * for serviceability crack control, in both directions. The analysis direction turns a stress in
 * Pa into a parameter in m, using exact-match table lookups on a stress rounded up to a step in
 * StressSteps, or fitted sixth-degree polynomials of the unrounded stress. The design direction
 * starts from an element, reads its crack-width limit Wmax and either the selected main bar
 * diameter divided by a factor or the bar spacing, and writes the parameter used into a result
 * cell. It then maps crack width and parameter to a stress in Pa through table switches,
 * piecewise-linear helpers, or polynomial curves blended linearly between neighbouring crack-width
 * levels. Each direction throws ArgumentException with the NoSupportedCrackWidthMethod resource
 * when no branch yields a nonzero value.
 */
using System;
using System.Linq;
using EC2.Data;
using EC2.Properties;
using BraveRex.Data;

namespace EC2.Math
{
    /// <summary>
    /// Class with utility methods for calculation
    /// </summary>
    public class CalculatorHelper
    {
        /// <summary>
        /// Stress steps in MPa that VolCalcParameter rounds a stress up to; the table switches
        /// below match only when the chosen step equals one of the listed case values (160, 200, …,
        /// 450).
        /// </summary>
        private static double[] StressSteps;
        private static double[] SecondaryTableValues;
        private static double[] TertiaryTableValues;

        /// <summary>
        /// Gets cracking restriction parameter (steel diameter or cc spacing) for the steel stress, using tables 7.2 and 7.3
        /// or fitted formulas "parameter = f( stress )" of diagrams 7.103N and 7.104N for checking analysis
        /// </summary>
        /// <param name="element">element data which contains wk_max</param>
        /// <param name="crackRestrictionParameterForAnalysis">type of parameter used for cracking restriction (diameter, cc spacing)</param>
        /// <param name="stressInPa">stress in steel in Pa</param>
        /// <returns>diameter or spacing in m</returns>
        public static double GetCrackRestrictionAnalysisParameter(ElementData element,
       CalculationData.CrackRestrictionParameterType crackRestrictionParameterForAnalysis, double stressInPa)
        {
            // Pa to MPa, the unit of both the table rows and the diagram fits; for example 250e6
            // Pa becomes 250.
            double stressInMPa = 1e-06 * stressInPa;
            // Used only by the Table_7_2 and Table_7_3 branches; the diagram branches use the
            // unrounded stressInMPa. If 250 MPa meets steps equal to the case values, it rounds up
            // to 280, the next row on the safe side.
            double tableStress = VolCalcParameter(stressInMPa, StressSteps);
            // Wmax is compared to the crack widths in metres (0.0004 is 0.4 mm) by exact double
            // equality, so only these exact literals select a branch; any other width leaves
            // parameter at 0 and ends in the exception.
            double cracking = (double)element.Calculation.Wmax;
            double parameter = 0;

            // Each branch sets parameter in millimetres; a combination with no matching case
            // leaves it at 0.
            switch (crackRestrictionParameterForAnalysis)
            {
                // Bar diameter in mm per stress row. For 0.0002 there is no 450 row, so a stress
                // rounded to 450 throws.
                case CalculationData.CrackRestrictionParameterType.Table_7_2:
                    if (cracking == 0.0004)
                    {
                        switch (tableStress)
                        {
                            case 160.00:
                                parameter = 40;
                                break;
                            case 200.00:
                                parameter = 32;
                                break;
                            case 240.00:
                                parameter = 20;
                                break;
                            case 280.00:
                                parameter = 16;
                                break;
                            case 320.00:
                                parameter = 12;
                                break;
                            case 360.00:
                                parameter = 10;
                                break;
                            case 400.00:
                                parameter = 8;
                                break;
                            case 450.00:
                                parameter = 6;
                                break;
                        }
                    }
                    else if (cracking == 0.0003)
                    {
                        switch (tableStress)
                        {
                            case 160.00:
                                parameter = 32;
                                break;
                            case 200.00:
                                parameter = 25;
                                break;
                            case 240.00:
                                parameter = 16;
                                break;
                            case 280.00:
                                parameter = 12;
                                break;
                            case 320.00:
                                parameter = 10;
                                break;
                            case 360.00:
                                parameter = 8;
                                break;
                            case 400.00:
                                parameter = 6;
                                break;
                            case 450.00:
                                parameter = 5;
                                break;
                        }
                    }
                    else if (cracking == 0.0002)
                    {
                        switch (tableStress)
                        {
                            case 160.00:
                                parameter = 25;
                                break;
                            case 200.00:
                                parameter = 16;
                                break;
                            case 240.00:
                                parameter = 12;
                                break;
                            case 280.00:
                                parameter = 8;
                                break;
                            case 320.00:
                                parameter = 6;
                                break;
                            case 360.00:
                                parameter = 5;
                                break;
                            case 400.00:
                                parameter = 4;
                                break;
                        }
                    }

                    break;

                //y = ax^6+bx^5+cx^4+dx^3+ex^2+fx+g
                // x = steel stress
                //  y = diameter
                case CalculationData.CrackRestrictionParameterType.Diagram_7_104N:
                    // Diameter in mm as a fitted polynomial of the exact stress in MPa. Only the
                    // five listed widths are fitted, and any nonzero polynomial value is returned
                    // as is.
                    if (cracking == 0.0003)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, -4.62919729318239E-13, 6.556655611180195E-10,
                            -1.982106933026404E-07, -0.0001375370061970425, 0.1154356184770965, -31.38735691731706,
                            3164.103345169965);
                    }
                    else if (cracking == 0.0002)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, 1.029179813508509E-11, -1.772450537447536E-08,
                            1.2600712131768E-05, -0.004754453614606267, 1.013643953478341, -117.8931595889087,
                            6026.403596222222);
                    }
                    else if (cracking == 0.00015)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, 1.05955302891709E-10, -1.298102606132842E-07,
                            6.598732160650631E-05, -0.01788829982606682, 2.748044688938303, -230.1419053867288,
                            8432.57305494778);
                    }
                    else if (cracking == 0.0001)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, -2.248222906972227E-10, 1.992732307545838E-07,
                            -7.163381780160197E-05, 0.01310412465244504, -1.223228094817625, 46.24684092376091,
                            81.35255632432941);
                    }
                    else if (cracking == 0.00005)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, -1.30156173545157E-08, 8.148831694045709E-06,
                            -0.002068923197254961, 0.2711876439641476, -19.19148511720774, 684.6485731998887,
                            -9299.679312300006);
                    }

                    break;
                // Same scheme as Diagram_7_104N with its own coefficient sets for the same five
                // crack widths.
                case CalculationData.CrackRestrictionParameterType.Diagram_7_103N:
                    if (cracking == 0.0003)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, 3.252624172222369E-13, -6.620619552760187E-10,
                            5.573934521164248E-07, -0.0002510271771417946, 0.06489516176084825, -9.393983477293679,
                            625.6732907819874);
                    }
                    else if (cracking == 0.0002)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, 2.168834851840552E-13, -4.702329149549548E-10,
                            4.19912230486887E-07, -0.0001984950150428063, 0.05284656098472864, -7.653674774479161,
                            490.1342202268439);
                    }
                    else if (cracking == 0.00015)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, 8.186945512630343E-13, -1.451205884525597E-09,
                            1.059419615034644E-06, -0.0004090443238113576, 0.08878274331692089, -10.45860120115782,
                            543.0107146284153);
                    }
                    else if (cracking == 0.0001)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, 2.614630828511356E-12, -3.723689625581652E-09,
                            2.190182957218573E-06, -0.0006847493060549166, 0.121255993361971, -11.75609898816833,
                            504.9242979518712);
                    }
                    else if (cracking == 0.00005)
                    {
                        parameter = RegresionCurveFormula(stressInMPa, 1.34665181493611E-10, -1.052122853218068E-07,
                            3.495844579267902E-05, -0.006333167569954131, 0.660566322685378, -37.7948869501671,
                            940.1366615352202);
                    }

                    break;
                // Bar spacing in mm per stress row. It has fewer rows than table 7.2 (up to 360
                // MPa for 0.4 and 0.3 mm, 280 MPa for 0.2 mm), so a higher stress finds no case
                // and throws.
                case CalculationData.CrackRestrictionParameterType.Table_7_3:
                    if (cracking == 0.0004)
                    {
                        switch (tableStress)
                        {
                            case 160.00:
                                parameter = 350;
                                break;
                            case 200.00:
                                parameter = 300;
                                break;
                            case 240.00:
                                parameter = 250;
                                break;
                            case 280.00:
                                parameter = 200;
                                break;
                            case 320.00:
                                parameter = 150;
                                break;
                            case 360.00:
                                parameter = 100;
                                break;
                        }
                    }
                    else if (cracking == 0.0003)
                    {
                        switch (tableStress)
                        {
                            case 160.00:
                                parameter = 300;
                                break;
                            case 200.00:
                                parameter = 250;
                                break;
                            case 240.00:
                                parameter = 200;
                                break;
                            case 280.00:
                                parameter = 150;
                                break;
                            case 320.00:
                                parameter = 100;
                                break;
                            case 360.00:
                                parameter = 50;
                                break;
                        }
                    }
                    else if (cracking == 0.0002)
                    {
                        switch (tableStress)
                        {
                            case 160.00:
                                parameter = 200;
                                break;
                            case 200.00:
                                parameter = 150;
                                break;
                            case 240.00:
                                parameter = 100;
                                break;
                            case 280.00:
                                parameter = 50;
                                break;
                        }
                    }

                    break;
            }

            //If crack restriction is not in the list, the method is not supported
            if (parameter == 0)
                throw new ArgumentException(Resources.NoSupportedCrackWidthMethod);

            // mm to m; for example Table_7_2 at 0.0003 with tableStress 280 gives 12 mm, returned
            // as 0.012.
            return 0.001 * parameter;
        }

        /// <summary>
        /// Returns the first entry of l that is not below specParam, which is the smallest such
        /// entry when l is ascending. A value above every entry comes back unchanged; it then
        /// rarely equals a switch case, so the caller throws.
        /// </summary>
        private static double VolCalcParameter(double specParam, double[] l)
        {
            for (var i = 0; i < l.Count(); i++)
            {
                if (specParam <= l[i])
                {
                    return l[i];
                }
            }
            return specParam;
        }

        /// <summary>
        /// Calculates max stress in longitudinal steel in SLS using cracking restriction and bar thickness or bar spacing
        /// </summary>
        /// <param name="element">element containing cracking restriction and main bar diameters</param>
        /// <param name="calcTypeData">bar spacing, type of parameter and result cell for the used diameter or spacing</param>
        /// <param name="factor">factor the bar diameter is divided by</param>
        /// <returns>steel stress in Pa</returns>
        public static double CalculateStressInSteelForSLS(ElementData element, AllCalcTypeData calcTypeData, double factor)
        {
            // Crack-width limit in metres, compared exactly by the overload below.
            double w_k = (double)element.Calculation.Wmax;//Max crack restriction from calcuation dialog
            CalculationData.CrackRestrictionParameterType crackRestrictionParameter = calcTypeData.CrackRestrictionParameter;

            //real parameter, input
            double parameterInMilimeters;
            // Table_7_2 and Diagram_7_103N take a bar diameter; Table_7_3 and Diagram_7_104N take
            // the bar spacing.
            bool isDiameter = crackRestrictionParameter == CalculationData.CrackRestrictionParameterType.Table_7_2 ||
                              crackRestrictionParameter == CalculationData.CrackRestrictionParameterType.Diagram_7_103N;
            if (isDiameter)
            {
                // The selected BarThickness converts to metres, so times 1000 gives mm. With no
                // selection the diameter is 0, which Table_7_2 rejects by returning 0 and
                // throwing.
                double diameter = element.MainBarsThickness.SelectedClone != null
                    ? 1000 *
                      (double)
                      ((BarThickness)
                          ((Selector<BarThickness>)
                              element.MainBarsThickness).SelectedClone)
                    : 0;
                // For example a 0.016 m bar with factor 2 gives 8 mm to look up.
                parameterInMilimeters = diameter / factor;
            }
            else
            {
                // Spacing in metres to mm; Table_7_3 then needs it to equal one of its row values
                // exactly.
                parameterInMilimeters = 1000 * (double)calcTypeData.Spacing;
            }

            ((DataCell)calcTypeData.DimensionOrSpacingResult).Value = 0.001 * parameterInMilimeters;
            // The result cell was already set to the parameter in m, so it holds the value even if
            // this call throws. Example: 16 mm, w_k 0.0003, Table_7_2 gives 240 MPa, returned as
            // 240e6 Pa.
            return CalculateStressInSteelForSLS(w_k, parameterInMilimeters,
                    crackRestrictionParameter, factor);
        }

        /// <summary>
        /// Calculates max steel stress in SLS from crack width limit and bar diameter or bar spacing
        /// </summary>
        /// <returns>steel stress in Pa</returns>
        public static double CalculateStressInSteelForSLS(double w_k, double parameterInMilimeters, CalculationData.CrackRestrictionParameterType crackRestrictionParameterForDesign, double factor)
        {
            // Stress in MPa; staying 0 means the combination is unsupported and leads to the
            // exception below.
            double stress = 0;

            switch (crackRestrictionParameterForDesign)
            {
                // Only the three exact widths are handled, through piecewise-linear helpers that
                // return 0 outside their diameter range.
                case CalculationData.CrackRestrictionParameterType.Table_7_2:
                    if (w_k == 0.0004)
                    {
                        stress = StressForTable_7_2_Wk0_0004(parameterInMilimeters);
                    }
                    else if (w_k == 0.0003)
                    {
                        stress = StressForTable_7_2_Wk0_0003(parameterInMilimeters);
                    }
                    else if (w_k == 0.0002)
                    {
                        stress = StressForTable_7_2_Wk0_0002(parameterInMilimeters);
                    }
                    break;
                // Spacing in mm must equal a row exactly; for example 175 mm matches no case and
                // throws.
                case CalculationData.CrackRestrictionParameterType.Table_7_3:
                    if (w_k == 0.0004)
                    {
                        switch (parameterInMilimeters)
                        {
                            case 350.00:
                                stress = 160;
                                break;
                            case 300.00:
                                stress = 200;
                                break;
                            case 250.00:
                                stress = 240;
                                break;
                            case 200.00:
                                stress = 280;
                                break;
                            case 150.00:
                                stress = 320;
                                break;
                            case 100.00:
                                stress = 360;
                                break;
                            // At 0.4 mm the 50 mm row repeats the 100 mm stress of 360 MPa.
                            case 50.00:
                                stress = 360;
                                break;
                        }
                    }
                    else if (w_k == 0.0003)
                    {
                        switch (parameterInMilimeters)
                        {
                            case 300.00:
                                stress = 160;
                                break;
                            case 250.00:
                                stress = 200;
                                break;
                            case 200.00:
                                stress = 240;
                                break;
                            case 150.00:
                                stress = 280;
                                break;
                            case 100.00:
                                stress = 320;
                                break;
                            case 50.00:
                                stress = 360;
                                break;
                        }
                    }
                    else if (w_k == 0.0002)
                    {
                        switch (parameterInMilimeters)
                        {
                            case 200.00:
                                stress = 160;
                                break;
                            case 150.00:
                                stress = 200;
                                break;
                            case 100.00:
                                stress = 240;
                                break;
                            case 50.00:
                                stress = 280;
                                break;
                        }
                    }
                    break;
                // Each exact width uses its own curve of stress in MPa against diameter in mm.
                // Between two adjacent widths, both curves are evaluated at the same diameter and
                // blended linearly by where w_k lies between them.
                case CalculationData.CrackRestrictionParameterType.Diagram_7_103N:
                    // Above 0.0003 no branch applies, so the stress stays 0 and throws.
                    if (w_k == 0.0003)
                    {
                        stress = RegresionCurveFormula(parameterInMilimeters, -1.730867897250338E-07, 2.281716525013639E-05,
                            -0.0007866955595579069, -0.01728976797241579, 1.764032687876832, -44.57711412863218,
                            641.5803354945688);
                    }
                    else if (w_k < 0.0003 && w_k > 0.0002)//Interpolation between 0.0002 and 0.0003
                    {
                        // For example w_k 0.00025 gives a weight of (0.00025 − 0.0002) / 0.0001 =
                        // 0.5, so the stress is the midpoint of the two curve values.
                        double wk0003 = RegresionCurveFormula(parameterInMilimeters, -1.730867897250338E-07, 2.281716525013639E-05,
                            -0.0007866955595579069, -0.01728976797241579, 1.764032687876832, -44.57711412863218,
                            641.5803354945688);
                        double wk0002 = RegresionCurveFormula(parameterInMilimeters, 1.203906415958506E-06, -0.0002067499326917004,
                            0.01396302946582562, -0.4724702358442744, 8.530998698214812, -84.20846059050943,
                            607.5476344803869);
                        // Linear blend from the lower-width curve (weight 0) to the upper-width
                        // curve (weight 1).
                        stress = wk0002 +
                                 ((w_k - 0.0002) / (0.0003 - 0.0002)) * (wk0003 - wk0002);
                    }
                    else if (w_k == 0.0002)
                    {
                        stress = RegresionCurveFormula(parameterInMilimeters, 1.203906415958506E-06, -0.0002067499326917004,
                            0.01396302946582562, -0.4724702358442744, 8.530998698214812, -84.20846059050943,
                            607.5476344803869);
                    }
                    else if (w_k < 0.0002 && w_k > 0.00015)//Interpolation between 0.00015 and 0.0002
                    {
                        double wk0002 = RegresionCurveFormula(parameterInMilimeters, 1.203906415958506E-06, -0.0002067499326917004,
                            0.01396302946582562, -0.4724702358442744, 8.530998698214812, -84.20846059050943,
                            607.5476344803869);
                        double wk00015 = RegresionCurveFormula(parameterInMilimeters, 8.004038914748183E-07, -0.0001305816582800956,
                            0.0083091917321279, -0.2630563721522641, 4.464483085820249, -44.12291937174356,
                            408.8998399444417);
                        stress = wk00015 +
                                 ((w_k - 0.00015) / (0.0002 - 0.00015)) * (wk0002 - wk00015);
                    }
                    else if (w_k == 0.00015)
                    {
                        stress = RegresionCurveFormula(parameterInMilimeters, 8.004038914748183E-07, -0.0001305816582800956,
                            0.0083091917321279, -0.2630563721522641, 4.464483085820249, -44.12291937174356,
                            408.8998399444417);
                    }
                    else if (w_k < 0.00015 && w_k > 0.0001)//Interpolation between 0.0001 and 0.00015
                    {
                        double wk00015 = RegresionCurveFormula(parameterInMilimeters, 8.004038914748183E-07, -0.0001305816582800956,
                            0.0083091917321279, -0.2630563721522641, 4.464483085820249, -44.12291937174356,
                            408.8998399444417);
                        double wk0001 = RegresionCurveFormula(parameterInMilimeters, 5.905588139191397E-07, -0.0001010541234847412,
                            0.006790225126123893, -0.2279889524525122, 4.070896512804744, -40.12463903392232,
                            332.437099973298);
                        stress = wk0001 +
                                 ((w_k - 0.0001) / (0.00015 - 0.0001)) * (wk00015 - wk0001);
                    }
                    else if (w_k == 0.0001)
                    {
                        stress = RegresionCurveFormula(parameterInMilimeters, 5.905588139191397E-07, -0.0001010541234847412,
                            0.006790225126123893, -0.2279889524525122, 4.070896512804744, -40.12463903392232,
                            332.437099973298);
                    }
                    else if (w_k < 0.0001 && w_k > 0.00005)//Interpolation between 0.00005 and 0.0001
                    {
                        double wk0001 = RegresionCurveFormula(parameterInMilimeters, 5.905588139191397E-07, -0.0001010541234847412,
                            0.006790225126123893, -0.2279889524525122, 4.070896512804744, -40.12463903392232,
                            332.437099973298);
                        double wk00005 = RegresionCurveFormula(parameterInMilimeters, 4.346871736575121E-08, -7.839247670690494E-06,
                            0.0005760675091830395, -0.0229448311163736, 0.5663463490795821, -9.518801041180847,
                            161.9489595903683);
                        stress = wk00005 +
                                 ((w_k - 0.00005) / (0.0001 - 0.00005)) * (wk0001 - wk00005);
                    }
                    else if (w_k <= 0.00005)
                    {
                        // Every width at or below 0.00005, zero and negatives included, uses the
                        // 0.00005 curve with no lower limit.
                        stress = RegresionCurveFormula(parameterInMilimeters, 4.346871736575121E-08, -7.839247670690494E-06,
                            0.0005760675091830395, -0.0229448311163736, 0.5663463490795821, -9.518801041180847,
                            161.9489595903683);
                    }
                    break;
                // Spacing-based curves with the same exact-or-interpolate pattern, but no branch
                // below 0.00005 or above 0.0003, so those widths throw.
                case CalculationData.CrackRestrictionParameterType.Diagram_7_104N:
                    if (w_k == 0.0003)
                    {
                        stress = RegresionCurveFormula(parameterInMilimeters, 2.093090827666453E-11, -2.05340226328131E-08,
                            7.869352418153271E-06, -0.001499763153207113, 0.1519181727070558, -8.727455352939689,
                            529.0297529472275);
                    }
                    else if (w_k < 0.0003 && w_k > 0.0002)//Interpolation between 0.0002 and 0.0003
                    {
                        double wk0003 = RegresionCurveFormula(parameterInMilimeters, 2.093090827666453E-11, -2.05340226328131E-08,
                            7.869352418153271E-06, -0.001499763153207113, 0.1519181727070558, -8.727455352939689,
                            529.0297529472275);
                        double wk0002 = RegresionCurveFormula(parameterInMilimeters, 1.859887024571848E-11, -1.846243702231486E-08,
                            7.125802985080248E-06, -0.001350486324321269, 0.131999007436664, -6.89186678570597,
                            381.0176183661424);
                        stress = wk0002 +
                                 ((w_k - 0.0002) / (0.0003 - 0.0002)) * (wk0003 - wk0002);
                    }
                    else if (w_k == 0.0002)
                    {
                        stress = RegresionCurveFormula(parameterInMilimeters, 1.859887024571848E-11, -1.846243702231486E-08,
                            7.125802985080248E-06, -0.001350486324321269, 0.131999007436664, -6.89186678570597,
                            381.0176183661424);
                    }
                    else if (w_k > 0.00015 && w_k < 0.0002)//Interpolation between 0.00015 and 0.0002
                    {
                        double wk0002 = RegresionCurveFormula(parameterInMilimeters, 1.859887024571848E-11, -1.846243702231486E-08,
                            7.125802985080248E-06, -0.001350486324321269, 0.131999007436664, -6.89186678570597,
                            381.0176183661424);
                        double wk00015 = RegresionCurveFormula(parameterInMilimeters, 2.834496456639374E-12, -2.985462593558476E-09,
                            1.262655675553851E-06, -0.0002769956571632642, 0.03470833018288672, -2.813144165991151,
                            272.628978541363);
                        stress = wk00015 +
                                 ((w_k - 0.00015) / (0.0002 - 0.00015)) * (wk0002 - wk00015);
                    }
                    else if (w_k == 0.00015)
                    {
                        stress = RegresionCurveFormula(parameterInMilimeters, 2.834496456639374E-12, -2.985462593558476E-09,
                            1.262655675553851E-06, -0.0002769956571632642, 0.03470833018288672, -2.813144165991151,
                            272.628978541363);
                    }
                    else if (w_k > 0.0001 && w_k < 0.00015)//Interpolation between 0.0001 and 0.00015
                    {
                        double wk00015 = RegresionCurveFormula(parameterInMilimeters, 2.834496456639374E-12, -2.985462593558476E-09,
                            1.262655675553851E-06, -0.0002769956571632642, 0.03470833018288672, -2.813144165991151,
                            272.628978541363);
                        double wk0001 = RegresionCurveFormula(parameterInMilimeters, 5.677535697497213E-12, -5.656891522780163E-09,
                            2.203919740730357E-06, -0.0004264171517976579, 0.04353804333949701, -2.535541370254511,
                            194.5188869095449);
                        stress = wk0001 +
                                 ((w_k - 0.0001) / (0.00015 - 0.0001)) * (wk00015 - wk0001);
                    }
                    else if (w_k == 0.0001)
                    {
                        stress = RegresionCurveFormula(parameterInMilimeters, 5.677535697497213E-12, -5.656891522780163E-09,
                            2.203919740730357E-06, -0.0004264171517976579, 0.04353804333949701, -2.535541370254511,
                            194.5188869095449);
                    }
                    else if (w_k > 0.00005 && w_k < 0.0001)//Interpolation between 0.00005 and 0.0001
                    {
                        double wk0001 = RegresionCurveFormula(parameterInMilimeters, 5.677535697497213E-12, -5.656891522780163E-09,
                            2.203919740730357E-06, -0.0004264171517976579, 0.04353804333949701, -2.535541370254511,
                            194.5188869095449);
                        double wk00005 = RegresionCurveFormula(parameterInMilimeters, 2.321869565581005E-11, -1.93501998755527E-08,
                            6.340552790963798E-06, -0.001035930918901185, 0.08837219243651565, -3.86069015975853,
                            144.6943807524269);
                        stress = wk00005 +
                                 ((w_k - 0.00005) / (0.0001 - 0.00005)) * (wk0001 - wk00005);
                    }
                    else if (w_k == 0.00005)
                    {
                        // The lowest fitted width; unlike Diagram_7_103N, smaller widths are not
                        // covered.
                        stress = RegresionCurveFormula(parameterInMilimeters, 2.321869565581005E-11, -1.93501998755527E-08,
                            6.340552790963798E-06, -0.001035930918901185, 0.08837219243651565, -3.86069015975853,
                            144.6943807524269);
                    }
                    break;
            }

            // Also throws if a curve or interpolation happens to give exactly 0.
            if (stress == 0)
                throw new ArgumentException(Resources.NoSupportedCrackWidthMethod);

            // MPa to Pa.
            return 1000000 * stress;
        }

        /// <summary>
        /// Steel stress in MPa for bar diameter from table 7.2 for wk = 0.4 mm, linear interpolation between table rows
        /// </summary>
        private static double StressForTable_7_2_Wk0_0004(double diameter)
        {
            // Valid diameters are 6 to 40 mm; outside that 0 is returned, which the caller turns
            // into the exception.
            if (diameter > 40.0)
                return 0;
            if (diameter < 6.0)
                return 0;
            // Each band joins two neighbouring table rows. Diameters are tested from small to
            // large, so a diameter exactly on a row boundary uses the band that starts there.
            if (diameter < 8.0)
                return LinearInterpolation(diameter, 6.0, 8.0, 450.0, 400.0);
            if (diameter >= 8.0 && diameter < 10.0)
                return LinearInterpolation(diameter, 8.0, 10.0, 400.0, 360.0);
            if (diameter >= 10.0 && diameter < 12.0)
                return LinearInterpolation(diameter, 10.0, 12.0, 360.0, 320.0);
            if (diameter >= 12.0 && diameter < 16.0)
                return LinearInterpolation(diameter, 12.0, 16.0, 320.0, 280.0);
            if (diameter >= 16.0 && diameter < 20.0)
                return LinearInterpolation(diameter, 16.0, 20.0, 280.0, 240.0);
            // For example 24 mm gives 240 + (200 − 240) / 12 × 4 ≈ 226.7 MPa.
            if (diameter >= 20.0 && diameter < 32.0)
                return LinearInterpolation(diameter, 20.0, 32.0, 240.0, 200.0);
            // Covers 32 to 40 mm inclusive; at 40 the result is 160 MPa.
            return LinearInterpolation(diameter, 32.0, 40.0, 200.0, 160.0);
        }

        /// <summary>
        /// Steel stress in MPa for bar diameter from table 7.2 for wk = 0.3 mm, linear interpolation between table rows
        /// </summary>
        private static double StressForTable_7_2_Wk0_0003(double diameter)
        {
            // Valid diameters are 5 to 32 mm; otherwise 0 is returned.
            if (diameter > 32.0)
                return 0;
            if (diameter < 5.0)
                return 0;
            if (diameter < 6.0)
                return LinearInterpolation(diameter, 5.0, 6.0, 450.0, 400.0);
            if (diameter >= 6.0 && diameter < 8.0)
                return LinearInterpolation(diameter, 6.0, 8.0, 400.0, 360.0);
            if (diameter >= 8.0 && diameter < 10.0)
                return LinearInterpolation(diameter, 8.0, 10.0, 360.0, 320.0);
            if (diameter >= 10.0 && diameter < 12.0)
                return LinearInterpolation(diameter, 10.0, 12.0, 320.0, 280.0);
            if (diameter >= 12.0 && diameter < 16.0)
                return LinearInterpolation(diameter, 12.0, 16.0, 280.0, 240.0);
            if (diameter >= 16.0 && diameter < 25.0)
                return LinearInterpolation(diameter, 16.0, 25.0, 240.0, 200.0);
            // For example 28 mm gives 200 − 40 / 7 × 3 ≈ 182.9 MPa; 32 mm gives 160.
            return LinearInterpolation(diameter, 25.0, 32.0, 200.0, 160.0);
        }

        /// <summary>
        /// Steel stress in MPa for bar diameter from table 7.2 for wk = 0.2 mm, linear interpolation between table rows
        /// </summary>
        private static double StressForTable_7_2_Wk0_0002(double diameter)
        {
            // Valid diameters are 4 to 25 mm; otherwise 0 is returned. The ordered checks need
            // only upper bounds per band.
            if (diameter > 25.0)
                return 0;
            if (diameter < 4.0)
                return 0;
            if (diameter < 5.0)
                return LinearInterpolation(diameter, 4.0, 5.0, 400.0, 360.0);
            if (diameter < 6.0)
                return LinearInterpolation(diameter, 5.0, 6.0, 360.0, 320.0);
            if (diameter < 8.0)
                return LinearInterpolation(diameter, 6.0, 8.0, 320.0, 280.0);
            if (diameter < 12.0)
                return LinearInterpolation(diameter, 8.0, 12.0, 280.0, 240.0);
            if (diameter < 16.0)
                return LinearInterpolation(diameter, 12.0, 16.0, 240.0, 200.0);
            // For example 10 mm falls in the 8–12 band instead and gives 280 − 10 × 2 = 260 MPa;
            // 25 mm here gives 160.
            return LinearInterpolation(diameter, 16.0, 25.0, 200.0, 160.0);
        }

        /// <summary>
        /// Straight line through (diam1, sigmaS1) and (diam2, sigmaS2), with no clamping, so a diam
        /// outside the interval extrapolates. The helpers always pass distinct bounds, avoiding
        /// division by zero.
        /// </summary>
        public static double LinearInterpolation(double diam, double diam1, double diam2, double sigmaS1, double sigmaS2)
        {
            // For example (7, 6, 8, 450, 400) gives 450 − 25 × 1 = 425.
            return sigmaS1 + (sigmaS2 - sigmaS1) / (diam2 - diam1) * (diam - diam1);
        }

        /// <summary>
        /// Fitted curve y = a6*x^6 + a5*x^5 + a4*x^4 + a3*x^3 + a2*x^2 + a1*x + a0
        /// </summary>
        private static double RegresionCurveFormula(double x, double a6, double a5, double a4, double a3, double a2, double a1, double a0)
        {
            // Units follow the caller: x in MPa giving mm on the analysis path, x in mm giving MPa
            // on the design path. The large constant terms are balanced by high powers of x, so
            // results hold only within the range the curve was fitted on.
            double y = a6 * System.Math.Pow(x, 6) +
                       a5 * System.Math.Pow(x, 5) +
                       a4 * System.Math.Pow(x, 4) +
                       a3 * System.Math.Pow(x, 3) +
                       a2 * System.Math.Pow(x, 2) +
                       a1 * System.Math.Pow(x, 1) +
                       a0;
            return y;
        }
    }

}
