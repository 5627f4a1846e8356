/*
 * Computes minimum longitudinal reinforcement areas for columns and beams, a crack-control
 * minimum, a governing section dimension and design anchorage lengths, reading settings from the
 * project's current issue. The column and beam minima return 0 unless the element's reinforcement
 * type matches and minimum reinforcement is enabled. Otherwise each returns the larger of its own
 * rule and GetCrackMinReinforcement. SetCalcResult reads required areas from the given load case
 * and the bar count from the issue's design case, then writes the anchorage lengths back into that
 * design case. Class-level values such as Fyd, Fctm and zeroAccuracy feed several of the methods.
 */
using System;

using BraveRex.Data;

using EC2.Data;
using EC2.Data.Core;

namespace EC2.Math
{
    public static partial class Calculator
    {
        #region Methods

        /// <summary>
        /// Returns the column minimum area, or 0 when the element is not reinforced as a column or
        /// the minimum is switched off. Load types outside the switch cases leave results at 0, so
        /// only the crack minimum can then apply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetColumnMinimumReinforcement(ProjectData project, LoadCase loadCase)
        {
            if (project.Element.Calculation.Reinforcement != CalculationData.ReinforcementType.Column)
            {
                return 0;
            }
            if (!project.Issue.Current.Current.IncludeMinimumReinforcement)
            {
                return 0;
            }
            double results = 0;
            switch (project.Issue.Current.LoadType)
            {
                case LoadsType.AxialForce:
                case LoadsType.AxialForceWithBending:
                case LoadsType.AxialForceWithBiaxialBending:
                    // The base column minimum is 0.2% of the section area (9.5.2(2)).
                    double fccReal = 0.002 * project.Element.ShapeData.Area;
                    double nzz = (double)loadCase.Load.N;
                    double tmp;
                    // A positive N adds no force term, so only the area minimum applies. For
                    // compression the term is 10% of |N| divided by Fyd. Example: Area 1000, N
                    // -50000 and Fyd 500 give 2 against 10, so 10 governs.
                    if (nzz > 0)
                    {
                        tmp = 0;
                    }
                    else
                    {
                        tmp = 0.1 * System.Math.Abs(nzz) / Fyd;
                    }
                    double Fcm = tmp;
                    results = System.Math.Max(Fcm, fccReal);
                    break;
                case LoadsType.SimpleBending:
                    results = 0.002 * project.Element.ShapeData.Area;
                    break;
            }

            // For these section types the total is split between faces: halved for uniaxial
            // bending and quartered for biaxial bending. Circular and polygonal sections keep the
            // full value. In the example, AxialForceWithBending on a rectangle turns 10 into 5.
            switch (project.Element.ShapeData.SectionType)
            {
                case SectionType.Rectangular:
                case SectionType.LShape:
                case SectionType.TShape:
                case SectionType.HShape:
                    {
                        switch (project.Issue.Current.LoadType)
                        {
                            case LoadsType.SimpleBending:
                            case LoadsType.AxialForceWithBending:
                                results /= 2;
                                break;
                            case LoadsType.AxialForceWithBiaxialBending:
                                results /= 4;
                                break;
                        }
                    }
                    break;
            }

            // The crack-control minimum still governs when it is larger.
            return System.Math.Max(results, GetCrackMinReinforcement(project, loadCase));
        }
        /// <summary>
        /// Returns ratio × web width × effective depth, or 0 when the element is not a beam or the
        /// minimum is off.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetBeamMinimumReinforcement(ProjectData project, LoadCase loadCase)
        {
            if (project.Element.Calculation.Reinforcement != CalculationData.ReinforcementType.Beam)
            {
                return 0;
            }
            if (!project.Issue.Current.Current.IncludeMinimumReinforcement)
            {
                return 0;
            }
            ShapeSettings shapeData = project.Element.ShapeData;
            double rzzt = 0;
            // rzzt is the effective depth to the tension reinforcement. A negative moment puts the
            // top face in tension, so the top edge distance is used. Load types not listed leave
            // it at 0, which makes f1 zero.
            switch (project.Issue.Current.LoadType)
            {
                case LoadsType.SimpleBending:
                    if ((double)loadCase.Load.M < 0)
                    {
                        rzzt = shapeData.Height - shapeData.TopDistanceToEdge;
                    }
                    else
                    {
                        rzzt = shapeData.Height - shapeData.DistanceToEdge;
                    }
                    break;
                case LoadsType.AxialForce:
                case LoadsType.AxialForceWithBiaxialBending:
                    rzzt = shapeData.Height - shapeData.DistanceToEdge;
                    break;
                case LoadsType.AxialForceWithBending:
                    // The moment is shifted by N times the lever from mid-height to the bottom
                    // reinforcement, and the sign of the result chooses the tension face.
                    double tmp = (double)loadCase.Load.M - (double)loadCase.Load.N * (shapeData.Height / 2 - shapeData.DistanceToEdge);
                    if (tmp < 0)
                    {
                        rzzt = shapeData.Height - shapeData.TopDistanceToEdge;
                    }
                    else
                    {
                        rzzt = shapeData.Height - shapeData.DistanceToEdge;
                    }
                    break;
            }
            // The mean width of the tension zone is the web width, also for flanged sections (9.2.1.1).
            double width = shapeData.Width;
            // The ratio is 0.26·Fctm/Fyk but not below 0.0013. For example, Fctm 2.9 and Fyk 500
            // give 0.001508; with width 300 and rzzt 450, f1 is about 203.6.
            double roT = 0.26 * (Fctm / Fyk);
            roT = System.Math.Max(roT, 0.0013);
            double f1 = roT * width * rzzt;
            return System.Math.Max(f1, GetCrackMinReinforcement(project, loadCase));
        }
        /// <summary>
        /// Returns kc·k·Fctm·Act/σs. It returns 0 for user-defined reinforcement, when either the
        /// minimum or crack restriction is off, and for load types other than AxialForce and
        /// SimpleBending.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetCrackMinReinforcement(ProjectData project, LoadCase loadCase)
        {
            AllCalcTypeBase current = project.Issue.Current;
            if (project.Element.Calculation.Reinforcement == CalculationData.ReinforcementType.User)
            {
                return 0;
            }
            AllCalcTypeData data = current.Current;
            if (!data.IncludeMinimumReinforcement || !data.UseCrackRestriction)
            {
                return 0;
            }
            if (current.LoadType != LoadsType.AxialForce && current.LoadType != LoadsType.SimpleBending)
            {
                return 0;
            }
            ShapeSettings shape = project.Element.ShapeData;
            double tensionArea = shape.Area;
            double kc = 0;
            // kc and sigmaS start at 0 and 1 and change only for SimpleBending, so AxialForce
            // yields 0.
            double sigmaS = 1;
            if (current.LoadType == LoadsType.SimpleBending)
            {
                kc = 0.4;
                double depth = (double)loadCase.Result.CompressionZoneHeight;
                double scale = GetReductionFactor(Fck);
                bool positiveMoment = !((double)loadCase.Load.M < 0);
                // The tension area is the gross area less the compressed part. That part's depth
                // is the compression zone height scaled by the factor from Fck, and the moment
                // sign tells which side is compressed.
                tensionArea -= GetCompressedArea(shape.SectionType, true, positiveMoment, scale * depth);
                sigmaS = System.Math.Max((double)loadCase.Result.StressInSteel1Phase2, (double)loadCase.Result.StressInSteel2Phase2);
            }
            double k = shape.GetKCoefficient();
            // A near-zero steel stress returns 0 instead of dividing by it.
            if (System.Math.Abs(sigmaS) > zeroAccuracy)
            {
                return kc * k * Fctm * tensionArea / sigmaS;
            }
            return 0;
        }
        /// <summary>
        /// Returns the smaller of a governing width and height for the section type. Rectangles use
        /// their own width and height; L and T shapes use the top flange width against the height
        /// below that flange. H shapes use the wider flange against the web height, and circular
        /// and polygonal sections use the diameter for both. Other section types leave both at 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetKG(ShapeSettings shape)
        {
            double width = 0;
            double height = 0;
            switch (shape.SectionType)
            {
                case SectionType.Rectangular:
                    width = shape.Width;
                    height = shape.Height;
                    break;
                case SectionType.LShape:
                case SectionType.TShape:
                    width = shape.TopFlangeWidth;
                    height = shape.Height - shape.TopFlangeHeight;
                    break;
                case SectionType.HShape:
                    width = System.Math.Max(shape.TopFlangeWidth, shape.BottomFlangeWidth);
                    height = shape.Height - shape.TopFlangeHeight - shape.BottomFlangeHeight;
                    break;
                case SectionType.Circular:
                case SectionType.Polygonal:
                    width = height = shape.Diameter;
                    break;
            }
            return System.Math.Min(width, height);
        }
        /// <summary>
        /// Computes compression and tension anchorage lengths and stores them on the issue's design
        /// case. Required areas come from loadCase, while the bar count comes from the design case.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SetCalcResult(ProjectData project, LoadCase loadCase)
        {
            // Anchorage is always computed here: the data model holds no anchorage mode that would
            // keep user values.
            ElementData element = project.Element;
            AllCalcTypeData allCalcData = project.Issue.Current.Current;
            LoadCase designCase = allCalcData.Case;
            double asReq1;
            double asReq2;
            int count;
            switch (project.Issue.Current.LoadType)
            {
                case LoadsType.SimpleBending:
                    asReq1 = (double)loadCase.Area.As1;
                    asReq2 = (double)loadCase.Area.As2;
                    count = designCase.Area.Rods.NumRods1;
                    break;
                case LoadsType.AxialForce:
                    asReq1 = asReq2 = (double)loadCase.Area.As;
                    count = designCase.Area.Rods.NumRods;
                    break;
                // Other load types return without writing any result.
                default:
                    return;
            }

            double diameter = (double)element.MainBarsThickness.SelectedClone;
            // 0.7853981633974483 is π/4, so this is one bar's cross-section area.
            double barArea = 0.7853981633974483 * diameter * diameter;
            double asProv;
            // With no bars counted, asProv is set to 1 so the stress ratio below cannot divide by
            // zero.
            if (count == 0)
            {
                asProv = 1;
            }
            else
            {
                asProv = count * barArea;
            }

            AnchorageCoefficients Alpha = coefficients.AnchorageCoefficients;
            double eta1 = (double)Alpha.Nu1;
            double diameterMm = BraveRex.Converters.Units.ValueToMilli(diameter);
            double eta2;
            // eta2 takes the user value unless it is set to auto. In that case bars up to 32 mm
            // get 1 and larger bars get (132 − d)/100; for example, 40 mm gives 0.92.
            if (!Alpha.Nu2.IsAuto)
            {
                eta2 = (double)Alpha.Nu2;
            }
            else if (diameterMm <= 32 - zeroAccuracy)
            {
                eta2 = 1;
            }
            else
            {
                eta2 = (132 - diameterMm) / 100;
            }
            double gammaC = (double)element.Calculation.SafetyC;
            double fctk = (double)element.ConcreteMaterial.SelectedClone.f_ctk005;
            double alphaCt = 1;
            double fctd = alphaCt * fctk / gammaC;
            // Example: fctk 2.0 and γc 1.5 give fctd 1.333, so with eta1 = eta2 = 1, fbd is 3.0.
            double fbd = 2.25 * eta1 * eta2 * fctd;

            // Steel stress is Fyd scaled by required over provided area, and the larger of the two
            // faces drives lbRqd. A 16 mm bar at σ 435 with fbd 3.0 gives lbRqd = 4 × 435 / 3 =
            // 580 mm.
            double sigma1 = Fyd * asReq1 / asProv;
            double sigma2 = Fyd * asReq2 / asProv;
            double lbRqd = 0.25 * diameter * System.Math.Max(sigma1, sigma2) / fbd;

            double alpha1 = (double)Alpha.Alpha1;
            double alpha2 = (double)Alpha.Alpha2;
            double alpha3 = (double)Alpha.Alpha3;
            double alpha4 = (double)Alpha.Alpha4;
            double alpha5 = (double)Alpha.Alpha5;
            // lbMin is at least 15 bar diameters and at least 100 mm, converted to model units;
            // for a 16 mm bar it is 240 mm. The compression floor is then max(348, 240) = 348 and
            // the tension floor max(174, 240) = 240.
            double lbMin = System.Math.Max(15 * diameter, BraveRex.Converters.Units.MilliToValue(100));
            double lbMinComp = System.Math.Max(0.6 * lbRqd, lbMin);
            double lbMinTens = System.Math.Max(0.3 * lbRqd, lbMin);
            // The product α2·α3·α5 is floored at 0.7 before α1 and α4 are applied. With every
            // coefficient at 1, both stored lengths are 580 mm.
            double alpha = alpha1 * System.Math.Max(alpha2 * alpha3 * alpha5, 0.7) * alpha4;

            designCase.Result.Lbd_comp = ToDataCell(System.Math.Max(alpha * lbRqd, lbMinComp));
            designCase.Result.Lbd_tens = ToDataCell(System.Math.Max(alpha * lbRqd, lbMinTens));
        }
        #endregion

    }
}
