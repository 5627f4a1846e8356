/*
 * Computes the shear and torsion resistance of a section and writes the results back into the
 * current load case and shear data. AnalysisCalcShear first calls PrepareCalculation, which fills
 * the shared static fields (section size, material strengths, coefficients) that every later
 * formula reads. It then checks the inputs, works out stirrup spacing limits, concrete-only and
 * stirrup-based shear resistance, and torsion resistance, and finally builds an interaction
 * diagram point set. CalcMomentCapacity and CalcSteelStress give a section's bending capacity
 * under axial force. ResetLoadCase and ClearShearResults blank stored results, and
 * ToPolygonalShape turns a circular shape into a polygon.
 */
using System;
using EC2.Data;
using BraveRex.Data;
 
namespace EC2.Math 
{ 
    public static partial class Calculator 
    {

        /// <summary>
        /// Момент, воспринимаемый сечением при заданной продольной силе
        /// </summary>
        private static double CalcMomentCapacity(double axialForce, double barArea, ShapeSettings shape, double height, double width, double cover, ProjectData data, bool option)
        {
            double moment = 0d;
            double depth = height - cover;
            // Negative axial force takes the table-based branch. Zero or positive force uses the
            // simple lever-arm formula in the else branch.
            if (axialForce < 0d)
            {
                double relativeForce = (-axialForce + barArea * Fyd - barArea * Fyd)
                    / (depth * width * Fcd);
                // Both strains, and the relative height below, are read from the tables for this
                // relative force, with cover/depth as the geometry ratio.
                double tensionStrain = Es1FromTable6(relativeForce, cover / depth, option);
                double compressionStrain = Es2FromTable6(relativeForce, cover / depth, cover / depth, option);
                double tensionStress = CalcSteelStress(tensionStrain, Fyd);
                double compressionStress = CalcSteelStress(compressionStrain, Fyd);

                double relativeHeight;
                if (relativeForce < 1.2)
                {
                    relativeHeight = KsiFromTable6(relativeForce, cover / depth, option);
                }
                else
                {
                    relativeHeight = 5d;
                }

                // Example: relativeHeight 0.4 with depth 0.45 gives a neutral axis of 0.18, block
                // height 0.144 and lever arm 0.378.
                double neutralAxis = relativeHeight < 5d ? relativeHeight * depth : depth;
                double blockHeight = 0.8 * neutralAxis;
                double leverArm = depth - 0.5 * blockHeight;
                double concreteForce = relativeForce * depth * width * Fcd;
                double compressionForce = barArea * compressionStress;
                double tensionForce = barArea * tensionStress;

                // Moments are taken about mid-height, so each force is multiplied by its distance
                // from the section centre.
                moment = concreteForce * (leverArm - 0.5 * height + cover)
                    + tensionForce * (0.5 * height - cover)
                    - compressionForce * (0.5 * height - cover);
                // A negative capacity is reported as an exception, not returned.
                if (moment < 0d)
                {
                    throw new Exception((string)GetMminMustBeNegativeText());
                }
            }
            else
            {
                double yieldForce = barArea * Fyd;
                // A tensile force larger than the bars' yield force leaves no moment capacity, so
                // an exception is thrown.
                if (axialForce > yieldForce)
                {
                    throw new Exception((string)GetMminMustBeNegativeText());
                }
                moment = (depth - cover) * yieldForce - System.Math.Abs(axialForce) * (height / 2d - cover);
            }
            return moment;
        }

        /// <summary>
        /// Напряжение в арматуре по деформации (упругопластическая диаграмма)
        /// </summary>
        private static double CalcSteelStress(double strain, double limitStress)
        {
            // Strain is multiplied by the fixed modulus 2e+11, and the result is clipped to
            // ±limitStress while keeping its sign. Example: strain -0.003 gives -6e8, which
            // becomes -limitStress if limitStress is 4.35e8.
            double stress = strain * 2e+11;
            if (System.Math.Abs(stress) >= limitStress)
            {
                stress = limitStress * System.Math.Sign(stress);
            }
            return stress;
        }
         
        /// <summary> 
        /// Вычисляет касательные напряжения, кручения
        /// </summary> 
        /// <param name="data">Данные для проектирования</param> 
        static public void AnalysisCalcShear(ProjectData data) 
        { 
            // This must run first. It sets B, H, Radius, Fcd, Fck and coefficients, which
            // everything below reads.
            PrepareCalculation(data, null);
            var tData = (AllCalcTypeData)GetBundleCurrent(GetIssueCurrent(data.Issue));
            // For circular sections this field is set to twice
            // Radius before the width-based formulas below use it.
            if (GetElementSectionType(data.Element) == SectionType.Circular)
            {
                B = 2d * Radius;
            }

            double ctgTheta = (double)CellToBoxedDouble(tData.Shear.CtgTheta);
            // cot θ outside the range 1 to 2.5 stops the analysis with a warning, and no results
            // are written.
            if (ctgTheta < 1d || ctgTheta > 2.5)
            {
                warningCollector.AddWarning((string)GetCalculationNotPossibleText(), null);
                return;
            }

            double accuracy = 1e-10;
            double alpha = (double)CellToBoxedDouble(((Selector<DataCell>)GetInclination(tData.Shear)).Selected);
            // The inclination must lie between π/4 and π/2, with a tolerance of 1e-10. Otherwise a
            // warning is added and the method returns.
            if (alpha - System.Math.PI / 4d < -accuracy || alpha - System.Math.PI / 2d > accuracy)
            {
                warningCollector.AddWarning((string)GetNMustBeNonZeroText(), null);
                return;
            }

            double spacing = (double)CellToBoxedDouble(GetSpacing(tData.Shear));
            double stirrupDiameter = (double)GetBarSize(((Selector<BarThickness>)GetStirrupsThickness(data.Element)).SelectedClone);
            double legs = GetNumberOfArms(tData.Shear);
            // The sign of the stored N is flipped, so a positive stored value becomes negative
            // here.
            double axialForce = -(double)CellToBoxedDouble(GetNValue(GetLoad(tData.Case)));
            // Total area of all stirrup legs. Example: 2 legs of diameter 0.01 give
            // 0.25·2·π·0.0001 ≈ 1.571e-4.
            double stirrupArea = 0.25 * legs * System.Math.PI * stirrupDiameter * stirrupDiameter;
            double grossArea = GetGrossSectionArea(GetElementSectionType(data.Element));
            double longitudinalArea = (double)CellToBoxedDouble(GetAs(GetCaseArea(tData.Case)));
            // The longitudinal bar area is subtracted so that the axial stress is computed on
            // concrete only.
            double concreteArea = grossArea - longitudinalArea;
            // Axial compression is capped at 0.2 of the field
            // Fcd, so a large axial force cannot raise the
            // concrete shear term or alphaCw without limit.
            double compressiveStress = System.Math.Min(axialForce / concreteArea, 0.2 * Fcd);
            double effectiveDepth = EffectiveDepth(GetElementSectionType(data.Element));
            double leverArm = 0.9 * effectiveDepth;
            // Example: Fck/upperLimit of 30 gives 0.6·(1 − 0.12) = 0.528.
            double strengthReduction = 0.6 * (1d - Fck / (250d * upperLimit));
            double alphaCw = AreaEffFI(axialForce, compressiveStress);
            double cotAlpha = 1d / System.Math.Tan(alpha);

            // наибольший шаг поперечной арматуры
            double maxSpacing;
            EC2.Data.CalculationData.ReinforcementType reinforcementType = GetReinforcement(GetCalculation(data.Element));
            if (reinforcementType == EC2.Data.CalculationData.ReinforcementType.Column)
            {
                // For columns the limit is the smallest of 40 stirrup diameters, 0.4, B and H.
                // With a diameter of 0.01 this is min(0.4, B, H).
                maxSpacing = System.Math.Min(System.Math.Min(40d * stirrupDiameter, 0.4),
                    System.Math.Min(B, H));
            }
            else
            {
                var code = (string)GetCurrentNationalAnnexName();
                if (AreEqual(code, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(24964))
                    && H < 0.25)
                {
                    // For the matching national annex and sections with H below 0.25, the limit is
                    // 0.9·d and the 0.6 cap does not apply.
                    maxSpacing = 0.9 * effectiveDepth;
                }
                else
                {
                    // Example: d = 0.5 with vertical stirrups (cot α ≈ 0) gives 0.375. Stirrups at
                    // π/4 (cot α = 1) give 0.75, which is capped to 0.6.
                    maxSpacing = System.Math.Min(0.75 * effectiveDepth * (1d + cotAlpha), 0.6);
                }
            }

            // An excessive spacing only adds a warning, and the calculation goes on.
            if (spacing > maxSpacing)
            {
                warningCollector.AddWarning((string)GetShearIsNotRequiredText(), null);
            }

            double steelSafetyFactor = (double)CellToBoxedDouble(GetSafetyS(GetCalculation(data.Element)));
            double steelStrength = (double)CellToBoxedDouble(GetResistance(((Selector<BraveRex.Data.Material>)GetStirrupsMaterial(data.Element)).SelectedClone));
            double designSteelStrength = steelStrength / steelSafetyFactor;
            var shearCoefficients = (ShearCoefficients)GetShearCoefficients(coefficients);
            double concreteSafetyFactor = (double)(DataCell)GetSafetyC(GetCalculation(data.Element));
            double crdc = ShearCoefficientCRdc(GetNationalAnnex(), concreteSafetyFactor);
            double k1 = (double)CellToBoxedDouble(shearCoefficients.K1);
            double sizeFactor = ShearCoefficientK(GetNationalAnnex(), effectiveDepth);
            // The longitudinal reinforcement ratio is capped at 0.02 before it enters the
            // cube-root term.
            double reinforcementRatio = System.Math.Min(longitudinalArea / (B * effectiveDepth), 0.02);

            double concreteStrength = (double)CellToBoxedDouble(GetFctk005(((Selector<BraveRex.Data.Material>)GetConcreteMaterial(data.Element)).SelectedClone));
            double alphaCc = 1d;
            // Because alphaCc is 1, the design tensile strength is just fctk0.05 divided by the
            // concrete safety factor.
            double designConcreteStrength = alphaCc * concreteStrength / concreteSafetyFactor;

            // сопротивление срезу без поперечной арматуры
            double concreteShear = (crdc * sizeFactor * 10000d
                * System.Math.Pow(100d * reinforcementRatio * Fck, 1d / 3d)
                + k1 * compressiveStress) * B * effectiveDepth;
            double minShearStress = ShearCoefficientNiMin(GetNationalAnnex(), sizeFactor, Fck, concreteSafetyFactor, effectiveDepth);
            // The concrete-only resistance never falls below the value from the minimum shear
            // stress plus the axial term.
            concreteShear = System.Math.Max(concreteShear,
                (minShearStress + k1 * compressiveStress) * B * effectiveDepth);
            SetVrdc(tData.Shear, ToDataCell(concreteShear));

            // кручение
            TorsionParameters torsion = GetTorsionParameters(data.Element);
            // Torsion resistance of the concrete alone, from the effective thin-walled area and
            // wall width.
            double torsionConcrete = 2d * torsion.EffectiveAreaOfTorsionModel * torsion.EffectiveWidthOfPipeModel * designConcreteStrength;
            tData.Shear.Trdc = ToDataCell(torsionConcrete);

            double sinAlpha = System.Math.Sin(alpha);
            double stirrupShear = stirrupArea / spacing * leverArm * designSteelStrength * (ctgTheta + cotAlpha) * sinAlpha;
            double strutShear = alphaCw * B * leverArm * strengthReduction
                * Fcd * (ctgTheta + cotAlpha) / (1d + ctgTheta * ctgTheta);
            // Shear resistance is the lower of stirrup yielding and strut crushing, and it is
            // stored in the load's V.
            double shearResistance = System.Math.Min(stirrupShear, strutShear);
            ((LoadData)GetLoad(tData.Case)).V = ToDataCell(shearResistance);

            double torsionStrut = CalcTorsionCapacity(torsion, data.Element);
            // Torsion resistance is the lower of the strut capacity and the stirrup capacity for
            // the same area, spacing and cot θ.
            double torsionStirrups = 2d * torsion.EffectiveAreaOfTorsionModel * designSteelStrength * (stirrupArea / spacing) * ctgTheta;
            SetLoadT(GetLoad(tData.Case), ToDataCell(System.Math.Min(torsionStrut, torsionStirrups)));
            SetMaxSpacing(tData.Shear, ToDataCell(maxSpacing));

            // коэффициент поперечного армирования
            double stirrupRatio = spacing < zeroAccuracy
                ? double.NaN
                : stirrupArea / (spacing * B * System.Math.Sin(alpha));
            // When the spacing is below zeroAccuracy the ratio is stored as NaN instead of
            // dividing by nearly zero.
            SetResultRo(GetRoData(tData.Case), ToDataCell(stirrupRatio));
            // Minimum ratio is 0.08·√(Fck/upperLimit) divided by Fyk/upperLimit.
            SetRomin(tData.Shear, ToDataCell(
                0.08 * System.Math.Sqrt(Fck / upperLimit)
                / (Fyk / upperLimit)));

            // диаграмма взаимодействия
            double diagramFactor = 1d;
            var generator = new EC2.Calculation.DiagramForBABAnalysisGenerator();
            double torsionMoment = (double)CellToBoxedDouble(GetLoadT(GetLoad(tData.Case)));
            ((AllCalcTypeData)GetShearAndTorsionFlag(GetAnalysis(data.Issue))).InteractionDiagramForSection = generator.GenerateInteractionPoint(
                -shearResistance / 1000d, torsionMoment / 1000d, shearResistance / 1000d, -torsionMoment / 1000d, diagramFactor);
        }

        /// <summary>
        /// Подготовка данных к расчету
        /// </summary>
        private static void PrepareCalculation(ProjectData data, ShapeSettings shapeSettings = null)
        {
            // Warnings from earlier runs are cleared, so only this run's warnings are reported.
            warningCollector.ClearWarnings(false);
            // Shear-and-torsion bundles use the prepare routine, and all other load types use the
            // process routine.
            if (GetBundleLoadType(GetAnalysis(data.Issue)) == LoadsType.ShearAndTorsion)
            {
                InvokePrepareProject(data);
            }
            else
            {
                InvokeProcessProject(data);
            }

            object shape = shapeSettings;
            // With no shape passed in, the element's own shape supplies the section data.
            if (shapeSettings == null)
            {
                shape = GetShapeData(data.Element);
            }
            InvokeGetSectionData(shape);
            InvokeGetMaterialsData(data);
            GetIssueCalcData(data);
            // Coefficients are loaded last and are later read by AnalysisCalcShear through
            // GetShearCoefficients.
            coefficients = (Coefficients)GetCurrentCoefficients(data.General);
        }

        /// <summary>
        /// Сброс результатов текущего загружения
        /// </summary>
        private static void ResetLoadCase(ProjectData data)
        {
            var loadCase = (LoadCase)((AllCalcTypeData)GetBundleCurrent(GetAnalysis(data.Issue))).Case;
            SetResult(loadCase, new ResultData());
            LoadsType loadType = ((LoadData)GetLoad(loadCase)).Type;
            SetLoad(loadCase, new LoadData());
            SetLoadDataType(GetLoad(loadCase), loadType);
            // The reinforcement area is set to NaN to mark it as not yet computed.
            SetAs(GetCaseArea(loadCase), ToDataCell(double.NaN));
        }

        /// <summary>
        /// Очистка результатов расчета на срез
        /// </summary>
        private static void ClearShearResults(ProjectData data)
        {
            var calcData = (AllCalcTypeData)GetShearAndTorsionFlag(GetAnalysis(data.Issue));
            // The spacing limit and concrete resistance become empty cells, and the reinforcement
            // ratio becomes NaN.
            SetMaxSpacing(calcData.Shear, new DataCell());
            SetVrdc(calcData.Shear, new DataCell());
            SetResultRo(GetRoData(calcData.Case), (DataCell)double.NaN);
        }

        /// <summary>
        /// Круглое сечение заменяется многоугольником
        /// </summary>
        private static ShapeSettings ToPolygonalShape(ShapeSettings shape)
        {
            // Non-circular shapes are returned unchanged, so the caller may get back the same
            // object.
            if (GetSectionType(shape) != SectionType.Circular)
            {
                return shape;
            }
            // A circle becomes a 20-sided polygon with the same origin, diameter, edge distance
            // and load style.
            return ShapeSettings.SetupPolygonalShape(shape.Origin, GetShapeDiameter(shape), 20, GetShapeDistanceToEdge(shape), shape.LoadStyle);
        }
    }
 
} 
