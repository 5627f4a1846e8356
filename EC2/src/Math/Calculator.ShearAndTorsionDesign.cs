/*
 * Runs the concrete shear and torsion design checks for the current issue and stores the results
 * on its shear data, with a helper for stirrup spacing and two helpers for minimum longitudinal
 * reinforcement. DesignCalcShearAndTorsion checks the strut angle and stirrup inclination, then
 * derives the concrete shear resistance, the maximum stirrup spacing and the concrete torsion
 * resistance, and stops there when only those are asked for. Otherwise it checks whether the
 * combined shear and torsion demand needs stirrups at all, gets the spacing from StirrupSpacing,
 * and writes the spacing and ratios. The design values B, H, Fck, Fcd and Fyk are class-level
 * members that these methods share.
 */
using EC2.Data;
using BraveRex.Data;
using PC = EC2.Properties.Resources;

namespace EC2.Math
{
    public static partial class Calculator
    {
        public static void DesignCalcShearAndTorsion(ProjectData data, bool VrdcAndMaxSpacingOnly)
        {
            // The general design pass runs first, before the class-level values such as B, H, Fck,
            // Fcd and Radius are read below.
            CalculateDesign(data, null);
            var current = (AllCalcTypeData)GetShearAndTorsionFlag(GetIssueNumber(data.Issue));
            // For a circular section, width and height both become the diameter, so the
            // rectangular formulas below use it.
            if (data.Element.Type == SectionType.Circular)
                B = H = 2d * Radius;

            double cotTheta = (double)CellToBoxedDouble(((ShearData)GetForShearCheckbox(current)).CtgTheta);
            // The strut angle must have cotθ between 1 and 2.5 inclusive. For example, 2.6 adds a
            // warning and ends the calculation with nothing stored.
            if (cotTheta < 1d || cotTheta > 2.5)
            {
                warningCollector.AddWarning((string)GetCalculationNotPossibleText(), null);
                return;
            }

            double tolerance = 1e-10;
            double alpha = (double)CellToBoxedDouble(((Selector<DataCell>)GetInclination(GetForShearCheckbox(current))).Selected);
            // Alpha is in radians and must lie between π/4 and π/2. The 1e-10 tolerance lets
            // values that are equal to a bound only up to rounding pass.
            if (alpha - System.Math.PI / 4 < -tolerance || alpha - System.Math.PI / 2 > tolerance)
            {
                warningCollector.AddWarning(PC.AlphaMustBe45_90, null);
                return;
            }

            double fctk = (double)(DataCell)GetFctk005(((Selector<Material>)GetConcreteMaterial(data.Element)).SelectedClone);
            double alphaCt = 1d;
            double gammaC = (double)CellToBoxedDouble(GetSafetyC(GetCalculation(data.Element)));
            double fctd = alphaCt * fctk / gammaC;

            double grossArea = GetGrossSectionArea(GetElementSectionType(data.Element));
            double longitudinalArea = (double)CellToBoxedDouble(GetAs(GetCaseArea(GetCaseForCheckboxes(current))));
            double concreteArea = grossArea - longitudinalArea;

            var shearCoefficients = (ShearCoefficients)GetShearCoefficients(coefficients);
            // The stored CRd is 0.18 in auto mode, otherwise the coefficient's own value. The
            // resistance below uses the value from ShearCoefficientCRdc.
            SetCrd(GetForShearCheckbox(current), ToDataCell((double)(GetIsAuto(GetCRdc(shearCoefficients)) ? 0.18 : ToDouble(GetCRdc(shearCoefficients)))));

            double cRdc = ShearCoefficientCRdc(GetNationalAnnex(), gammaC);
            // The sign of the axial force is flipped. σcp is then this force over the net concrete
            // area, limited through GetMinimum to 0.2·Fcd.
            double axialForce = -(double)CellToBoxedDouble(GetNValue(GetLoad(GetCaseForCheckboxes(current))));
            double sigmaCp = GetMinimum(axialForce / concreteArea, 0.2 * Fcd);
            double effectiveDepth = EffectiveDepth(GetElementSectionType(data.Element));
            double rhoL = GetMinimum(longitudinalArea / (B * effectiveDepth), 0.02);
            double k1 = (double)CellToBoxedDouble(GetShearK1(shearCoefficients));
            double sizeFactor = ShearCoefficientK(GetNationalAnnex(), effectiveDepth);

            // VRd,c = [CRd,c·k·(100·ρl·fck)^(1/3)·10000 + k1·σcp]·b·d, with ρl limited to 0.02
            // above.
            double vRdc = (cRdc * sizeFactor * 10000d * System.Math.Pow(100d * rhoL * Fck, 1d / 3d) + k1 * sigmaCp) *
                B * effectiveDepth;
            double partialFactor = ToDouble(GetSafetyC(GetCalculation(data.Element)));
            double vMin = ShearCoefficientNiMin(GetNationalAnnex(), sizeFactor, Fck, partialFactor, effectiveDepth);
            // The result is combined with the lower bound (vmin + k1·σcp)·b·d.
            vRdc = GetMaxExternalMoment(vRdc, (vMin + k1 * sigmaCp) * B * effectiveDepth);
            SetVrdc(GetForShearCheckbox(current), ToDataCell(vRdc));

            double shearForce = Abs((double)CellToBoxedDouble(GetShearForce(GetLoad(GetCaseForCheckboxes(current)))));
            var torsion = GetTorsionParameters(data.Element);
            double torsionResistanceMax = CalcTorsionCapacity(torsion, data.Element);
            double torsionMoment = (double)CellToBoxedDouble(GetLoadT(GetLoad(GetCaseForCheckboxes(GetShearAndTorsionFlag(GetIssueNumber(data.Issue))))));
            double stirrupDiameter = (double)GetBarSize(data.Element.StirrupsThickness.SelectedClone);
            double cotAlpha = 1d / Tan(alpha);

            double maxSpacing;
            CalculationData.ReinforcementType reinforcementType = GetReinforcement(GetCalculation(data.Element));
            // Column example: a 0.008 stirrup gives 40·0.008 = 0.32, which is below 0.4, and with
            // B = 0.3 and H = 0.5 the spacing becomes 0.3.
            if (reinforcementType == CalculationData.ReinforcementType.Column)
                maxSpacing = GetMinimum(GetMinimum(40d * stirrupDiameter, 0.4), GetMinimum(B, H));
            else
            {
                var elementKind = (string)GetCurrentNationalAnnexName();
                // Sections lower than 0.25 take 0.9·d only when the current national annex name
                // equals one fixed name.
                if (AreEqual((object)elementKind, (object)OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(25132)) &&
                    H < 0.25)
                    maxSpacing = 0.9 * effectiveDepth;
                else
                    maxSpacing = GetMinimum(0.75 * effectiveDepth * (1d + cotAlpha), 0.6);
            }

            SetMaxSpacing(GetForShearCheckbox(current), ToDataCell(maxSpacing));
            // TRd,c = 2·Ak·tef·fctd is stored before the early return, so the partial mode also
            // has it.
            SetTrdc(GetForShearCheckbox(current), ToDataCell(2d * torsion.EffectiveAreaOfTorsionModel * torsion.EffectiveWidthOfPipeModel * fctd));
            if (VrdcAndMaxSpacingOnly)
                return;

            double torsionResistanceConcrete = 2d * torsion.EffectiveAreaOfTorsionModel * torsion.EffectiveWidthOfPipeModel * fctd;
            // Adding zeroAccuracy keeps each quotient finite when a resistance is zero. For
            // example, 0.5 + 0.4 = 0.9 < 1 marks stirrups as not required and stops.
            if (shearForce / (vRdc + zeroAccuracy) + torsionMoment / (torsionResistanceConcrete + zeroAccuracy) < 1d)
            {
                SetIsNotRequired(GetForShearCheckbox(current), true);
                warningCollector.AddWarning((string)GetShearIsNotRequiredText(), null);
                return;
            }

            uint legs = GetNumberOfArms(GetForShearCheckbox(current));
            // A stirrup area is legs·π·d²/4. Two legs of 0.008 give about 1.005e-4.
            double stirrupArea = 0.25 * legs * System.Math.PI * stirrupDiameter * stirrupDiameter;
            double designShear = shearForce;
            double leverArm = 0.9 * effectiveDepth;
            // ν = 0.6·(1 − fck/250), with fck first divided by upperLimit.
            double nu = 0.6 * (1d - Fck / (250d * upperLimit));
            double alphaCw = AreaEffFI(axialForce, sigmaCp);
            double gammaS = (double)CellToBoxedDouble(GetSafetyS(GetCalculation(data.Element)));
            double fyk = (double)CellToBoxedDouble(GetResistance(((Selector<Material>)GetStirrupsMaterial(data.Element)).SelectedClone));
            double fywd = fyk / gammaS;

            double stirrupSpacing = StirrupSpacing(current, cotTheta, tolerance, alpha, shearForce, cotAlpha, stirrupArea, designShear, leverArm, nu, alphaCw, fywd,
                torsionResistanceMax, torsionMoment, torsion.EffectiveAreaOfTorsionModel);
            // The spacing is rounded to three decimals before it is compared with the maximum
            // spacing and stored.
            stirrupSpacing = Round(stirrupSpacing, 3);
            if (stirrupSpacing > maxSpacing)
                warningCollector.AddWarning((string)GetShearIsNotRequiredText(), null);

            // A spacing of zero, which StirrupSpacing returns when neither shear nor torsion needs
            // stirrups, gives NaN instead of dividing by zero.
            double shearReinforcementRatio = stirrupSpacing < zeroAccuracy
                ? double.NaN
                : stirrupArea / (stirrupSpacing * B * Sin(alpha));

            // Longitudinal torsion steel: ΣAsl = T·cotθ·uk/(2·Ak·Fyd). It is compared with the
            // longitudinal area already in the section.
            double requiredLongitudinalArea = torsionMoment * cotTheta * torsion.EffectiveCircuitOfTorsionModel /
                (2d * torsion.EffectiveAreaOfTorsionModel * Fyd);
            if (longitudinalArea < requiredLongitudinalArea)
                warningCollector.AddWarning((string)GetTooSmallReinfAreaText(), null);

            SetSpacing(current.Shear, ToDataCell(stirrupSpacing));
            ((ShearData)GetForShearCheckbox(current)).Trdc = ToDataCell(2d * torsion.EffectiveAreaOfTorsionModel * torsion.EffectiveWidthOfPipeModel * fctd);
            SetResultRo(GetRoData(GetCaseForCheckboxes(current)), ToDataCell(shearReinforcementRatio));
            // ρw,min = 0.08·√fck/fyk, with both strengths divided by upperLimit.
            SetRomin(GetForShearCheckbox(current), ToDataCell(0.08 * Sqrt(Fck / upperLimit) /
                (Fyk / upperLimit)));
        }

        /// <summary>
        /// Returns the stirrup spacing that meets both shear and torsion and flags crushed struts.
        /// A zero spacing for either action means that action places no demand.
        /// </summary>
        private static double StirrupSpacing(AllCalcTypeData current, double cotTheta, double tolerance, double alpha, double shearForce, double cotAlpha,
            double stirrupArea, double designShear, double leverArm, double nu, double alphaCw, double fywd, double torsionResistanceMax, double torsionMoment,
            double enclosedArea)
        {
            double spacingShear, spacingTorsion, shearResistanceMax;
            // Vertical stirrups: s = Asw·z·fywd·cotθ/V, and VRd,max = αcw·b·z·ν·fcd/(cotθ + tanθ).
            if (Abs(alpha - System.Math.PI / 2) <= tolerance)
            {
                double tanTheta = 1d / cotTheta;
                spacingShear = designShear != 0d ? stirrupArea / designShear * leverArm * fywd * cotTheta : 0d;
                spacingTorsion = torsionMoment != 0d ? 2d * stirrupArea * enclosedArea * fywd * cotTheta / torsionMoment : 0d;
                shearResistanceMax = alphaCw * B * leverArm * nu * Fcd / (cotTheta + tanTheta);
                // The crushing check adds the shear and torsion usage. A sum above 1 sets the flag
                // and warns, but the spacing is still returned.
                if (shearForce / shearResistanceMax + torsionMoment / torsionResistanceMax > 1d)
                {
                    SetIsStressTooBig(GetForShearCheckbox(current), true);
                    warningCollector.AddWarning((string)GetStressInConcreteTooBigText(), null);
                }
            }
            else
            {
                // Inclined stirrups: VRd,max uses (cotθ + cotα)/(1 + cot²θ), and the shear spacing
                // below takes the extra factor sin α.
                shearResistanceMax = alphaCw * B * leverArm * nu * Fcd * (cotTheta + cotAlpha) /
                    (1d + Sqr(cotTheta));
                if (shearForce / shearResistanceMax + torsionMoment / torsionResistanceMax > 1d)
                {
                    SetIsStressTooBig(GetForShearCheckbox(current), true);
                    warningCollector.AddWarning(PC.StressInConcreteTooBig, null);
                }
                spacingShear = designShear != 0d ? stirrupArea / designShear * leverArm * fywd * (cotTheta + cotAlpha) * Sin(alpha) : 0d;
                spacingTorsion = torsionMoment != 0d ? 2d * stirrupArea * enclosedArea * fywd * cotTheta / torsionMoment : 0d;
            }

            // Both actions are summed as 1/s = 1/ss + 1/st. For example, 0.2 and 0.3 give 0.06/0.5
            // = 0.12.
            if (spacingShear * spacingTorsion != 0d)
                return spacingShear * spacingTorsion / (spacingShear + spacingTorsion);
            // When only one spacing is non-zero it is returned. When both are zero, the result is
            // 0.
            return spacingShear != 0d ? spacingShear : spacingTorsion;
        }

        /// <summary>
        /// Selects the beam or column minimum reinforcement by reinforcement type, and any other
        /// type stays 0. Under the EN1992_3 crack standard with one fixed culture name, the
        /// crack-based minimum replaces it.
        /// </summary>
        private static double LoadCaseValue(ProjectData data, LoadCase loadCase)
        {
            double result = 0d;
            switch (GetReinforcement(GetCalculation(data.Element)))
            {
                case CalculationData.ReinforcementType.Beam:
                    result = GetBeamMinimumReinforcement(data, loadCase);
                    break;
                case CalculationData.ReinforcementType.Column:
                    result = GetColumnMinimumReinforcement(data, loadCase);
                    break;
            }

            var calculationData = (CalculationData)GetCalculation(data.Element);
            if (GetCrackCalculationStandard(calculationData) == CalculationData.CrackCalculationStandardType.EN1992_3 &&
                AreEqual(GetCultureName(GetConstructionStandard((object)calculationData)), (object)OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(25146)))
                result = GetCrackMinReinforcement(data, loadCase);
            return result;
        }

        private static double MinimumReinforcementArea(ProjectData data, LoadCase loadCase)
        {
            var shape = (ShapeSettings)GetShapeData(data.Element);
            // Only rectangular sections whose current calculation type includes minimum
            // reinforcement get a value. All others return 0.
            if (!GetCalcTypeIncludeMinimumReinforcement(((AllCalcTypeBase)GetIssueCurrent(data.Issue)).Current) || GetSectionType(shape) != SectionType.Rectangular)
                return 0d;

            double sectionArea = GetColumnArea(shape);
            double sectionWidth = GetShapeWidth(shape);
            double sectionHeight = GetLocalProjLength(shape);
            double requiredArea = 0d;
            // The floor is 0.125 % of the section area. The stress limit is 0.7·fctm.
            double minimumArea = 0.00125 * sectionArea;
            double stressLimit = 0.7 * Fctm;
            double loadingAge = GetAgeConcreteFirstLoading(data.Element);
            double days = 36500d;
            // The humidity in percent becomes a fraction, so 70 gives 0.7, before the creep
            // coefficient is computed.
            double humidity = 0.01 * GetHumidityInPercentage(data.Element);
            double creepCoefficient = CalcCreepCoefficient((ShapeSettings)GetShapeData(data.Element), ((Selector<Material>)GetConcreteMaterial(data.Element)).SelectedClone, sectionArea, humidity, days, loadingAge);

            switch (GetBundleLoadType(GetIssueCurrent(data.Issue)))
            {
                case LoadsType.AxialForceWithBending:
                {
                    double axialForce = (double)CellToBoxedDouble(GetNValue(GetLoad(loadCase)));
                    double axialStress = axialForce / sectionArea;
                    // A negative axial force adds no stress, so only fctm remains in the formula.
                    if (axialForce < 0d)
                        axialStress = 0d;
                    requiredArea = (Fctm + axialStress) / Fyk * sectionWidth * sectionHeight / 4.5;
                    break;
                }
                case LoadsType.AxialForce:
                {
                    // The modular ratio uses the creep-reduced modulus Ecm/(1 + φ). If 0.9·fyk
                    // minus αe·0.7·fctm is not positive, the area is 0.
                    double modularRatio = Es / (Ecm / (1d + creepCoefficient));
                    double stressReserve = 0.9 * Fyk - modularRatio * stressLimit;
                    requiredArea = stressReserve > 0d ? sectionWidth * sectionHeight * stressLimit / stressReserve : 0d;
                    // A negative axial force clears the area. Every result of this case is then
                    // halved.
                    if ((double)CellToBoxedDouble(GetNValue(GetLoad(loadCase))) < 0d)
                        requiredArea = 0d;
                    requiredArea /= 2d;
                    break;
                }
                case LoadsType.SimpleBending:
                    requiredArea = Fctm / Fyk * sectionWidth * sectionHeight / 4.5;
                    break;
            }

            double otherArea = LoadCaseValue(data, loadCase);
            // The load-type area, the result of LoadCaseValue and the 0.125 % floor are combined
            // through GetMaxExternalMoment.
            return GetMaxExternalMoment(GetMaxExternalMoment(requiredArea, otherArea), minimumArea);
        }
    }
}
