/*
 * Designs ultimate-limit-state reinforcement for sections under bending with axial force.
 * DesignCalcBiaxialBending clones the shape, sets the static covers BottomCover and TopCover, runs
 * the per-case calculations over every valid ULS load case, then promotes the critical case to the
 * current results. ULSDesignCalcBendingWithAxForce checks M and N, builds a buckling context, and
 * repeats the section design until CalcBuckling returns false or 1000 passes are done. Flanged
 * shapes under positive moment go through DesignReinforcementWithAxialForce. All routines read and
 * write the calculator's shared static members such as B, H, BottomCover, TopCover, Fcd and Fyd.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using BraveRex.Common;
using BraveRex.Data;
using EC2.Data;
using EC2.Data.Core;

namespace EC2.Math
{
    /// <summary>
    /// The calculator class for all calculation related to EC2 material
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        /// Runs the whole ULS design for a project. It first fills the static geometry from a copy
        /// of the shape and fixes the covers, because each load case's calculations read those
        /// statics. The critical case is chosen only after every case has its own areas, bar counts
        /// and ratios.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DesignCalcBiaxialBending(ProjectData data)
        {
            ElementData elementData = data.Element;
            ShapeSettings shape = elementData.ShapeData;
            AllCalcTypeData allCalcData = data.Issue.Design.Current;
            bool column = allCalcData.IncludeMinimumReinforcement;
            uint numberOfLegs = allCalcData.Shear.NumberOfArms;
            // The per-case work runs on this copy, while the original shape still decides the
            // section type used to choose the critical case.
            ShapeSettings designShape = (ShapeSettings)elementData.ShapeData.CloneBaseData();

            CalculateDesign(data, designShape);
            // Unreinforced shapes fall back to the value in Cover
            // for both covers.
            BottomCover = designShape.UseD1D2 ? BottomCover : Cover;
            TopCover = designShape.UseD1D2 ? TopCover : Cover;

            // Each valid case is processed in full, in this order, so that CalcRoAndAsMaxMin sees
            // the bar counts just computed for the same case.
            Collection<LoadCase> cases = GetValidLoadCases(data, LoadCaseType.ULS);
            foreach (LoadCase calculationCase in cases)
            {
                CalculateManual(data, calculationCase, designShape);
                CalcNumRods(elementData, calculationCase, column, numberOfLegs);
                CalcRoAndAsMaxMin(data, column, calculationCase);
            }

            // After the critical case's results are copied into allCalcData.Case, bar counts and
            // ratios are recomputed for that aggregate. CalcRoAndAsMaxMin gets null here instead
            // of a load case.
            LoadCase governingCase = GetCriticalLoadCase(cases, shape.SectionType);
            allCalcData.Case.UpdateResults(governingCase);
            CalcNumRods(elementData, allCalcData.Case, column, numberOfLegs);
            CalcRoAndAsMaxMin(data, column, null);
            data.GoverningCase = governingCase;
            allCalcData.Case.Area.Refresh();
        }

        /// <summary>
        /// Designs As1 and As2 for one ULS load case. It throws when N is near zero for any group,
        /// or when M is near zero outside the column group. It stores the eccentricity M/N, the
        /// areas, the strains and the compression zone on the case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ULSDesignCalcBendingWithAxForce(ProjectData data, LoadCase ULSCase)
        {
            AllCalcTypeData allCalcData = data.Issue.Design.Current;
            bool symmetricReinforcement = allCalcData.UseSymmetricalReinforcement;
            // For columns the symmetric-reinforcement choice of the column bundle overrides the
            // one in the current design data.
            if (data.Issue.CalcGroup == CalculationGroup.Column)
            {
                symmetricReinforcement = data.Issue.ColumnReinforcement.UseSymmetricalReinforcement;
            }
            ShapeSettings shape = data.Element.ShapeData;

            double moment = (double)ULSCase.Load.M.Value;
            double axialForce = (double)ULSCase.Load.N.Value;
            if (System.Math.Abs(axialForce) < zeroAccuracy)
            {
                throw new Exception((string)GetNMustBeNonZeroText());
            }
            if (data.Issue.CalcGroup != CalculationGroup.Column && System.Math.Abs(moment) < zeroAccuracy)
            {
                throw new Exception((string)GetMMustBeNonZeroText());
            }
            ULSCase.Area.Eccentricity = (DataCell)(System.Math.Abs(axialForce) < zeroAccuracy ? double.NaN : moment / axialForce);

            double areaTension = 0d;
            double areaCompression = 0d;
            double steelStrain1 = 0d;
            double steelStrain2 = 0d;
            double concreteStrain = 0d;
            double compressionZone = 0d;

            ResultData results = ULSCase.Result;
            BucklingContext settings = default(BucklingContext);
            settings.Data = allCalcData.BucklingY;
            settings.Result = results.BucklingY;
            settings.IsEnabled = allCalcData.UseBuckling;
            settings.CalculationType = CalculationType.Design;
            settings.Options = BucklingOptions.Section;
            // Buckling is only flagged as calculated for a negative axial force.
            settings.IsCalculated = axialForce < 0d;

            // The two column branches differ only in the buckling data source and in Options
            // (Column or Section). Both write the bundle's coefficient and geometric length into
            // settings.Data, so that data object keeps these values after the call.
            if (data.Issue.CalcGroup == CalculationGroup.Column)
            {
                ColumnBundle columnBundle = data.Issue.ColumnReinforcement;
                if (data.Issue.ColumnReinforcement.HasInputDataFor(columnBundle.ColumnDesignType))
                {
                    settings.Data = data.Issue.Design.AFWithBending.BucklingY;
                    settings.Result = results.BucklingY;
                    settings.CalculationType = CalculationType.Design;
                    settings.IsCalculated = axialForce < 0d;
                    settings.IsEnabled = columnBundle.ColumnBendingMoment.GeometricalImperfection;
                    settings.Options = BucklingOptions.Column;
                    settings.Data.Coefficient = columnBundle.ManualBucklingOnY;
                    settings.Data.Length = (DataCell)(double)columnBundle.GeomLength;
                }
                else
                {
                    settings.Data = allCalcData.BucklingY;
                    settings.Result = results.BucklingY;
                    settings.CalculationType = CalculationType.Design;
                    settings.IsCalculated = axialForce < 0d;
                    settings.IsEnabled = columnBundle.ColumnBendingMoment.GeometricalImperfection;
                    settings.Options = BucklingOptions.Section;
                    // The buckling data's support type follows from its coefficient (BucklingData.Coefficient).
                    settings.Data.Coefficient = columnBundle.ManualBucklingOnY;
                    settings.Data.Length = (DataCell)(double)columnBundle.GeomLength;
                }
            }

            // One buckling pass with zero reinforcement areas is made up front, but only for
            // rectangular sections of the section group with an axial force plus bending load
            // style and a calculation type equal to the enum default.
            if (settings.IsEnabled &&
                data.Issue.CalcGroup == CalculationGroup.Section &&
                shape.SectionType == SectionType.Rectangular &&
                settings.IsCalculated &&
                settings.CalculationType == default(CalculationType) &&
                data.Element.ShapeData.LoadStyle == LoadsType.AxialForceWithBending)
            {
                CalcBuckling(data.Element, data.Element.ConcreteMaterial.SelectedClone, settings, settings, areaTension, areaCompression, 0d, 0d, axialForce);
            }

            // acc is set only by the H-shape negative-moment branch and stays zero otherwise.
            double acc = 0d;
            uint it = 0;
            // itmax caps the redesign loop at 1000 passes, even if CalcBuckling keeps returning
            // true.
            uint itmax = 1000;
            do
            {
                if (symmetricReinforcement)
                {
                    double secondArea;
                    // With symmetric reinforcement the design uses the moment's magnitude, and the
                    // same area is placed on both faces.
                    ComputeSectionResponse(shape, System.Math.Abs(moment), axialForce, settings, true, H, out areaTension, out secondArea);
                    areaCompression = areaTension;
                }
                else
                {
                    if (moment > 0d)
                    {
                        // Any section type not listed leaves both areas at their earlier values,
                        // which are zero on the first pass.
                        switch (shape.SectionType)
                        {
                            case SectionType.Rectangular:
                                CalcSAR(B, H, BottomCover, TopCover, moment, axialForce, settings, out areaTension, out areaCompression, out steelStrain1, out steelStrain2, out compressionZone, out concreteStrain);
                                break;
                            case SectionType.LShape:
                            case SectionType.TShape:
                            case SectionType.HShape:
                                DesignReinforcementWithAxialForce(B, FlangeWidth, FlangeThickness, shape, BottomCover, TopCover, moment, axialForce, settings, out areaTension, out areaCompression);
                                break;
                        }
                    }
                    // A negative moment is designed as a positive one with the covers swapped and
                    // the outputs swapped back. As1 therefore stays with the face of BottomCover
                    // and As2 with TopCover whatever the sign. With M exactly zero and no
                    // symmetry, neither branch runs.
                    if (moment < 0d)
                    {
                        switch (shape.SectionType)
                        {
                            // Only H shapes use the flanged routine for negative moment; L and T
                            // shapes fall back to the rectangular routine with B and H.
                            case SectionType.Rectangular:
                            case SectionType.LShape:
                            case SectionType.TShape:
                                CalcSAR(B, H, TopCover, BottomCover, -moment, axialForce, settings, out areaCompression, out areaTension, out steelStrain2, out steelStrain1, out compressionZone, out concreteStrain);
                                break;
                            case SectionType.HShape:
                                acc = ULSDesignFlangedWithAxialForce(FlangeWidth, FlangeThickness, shape, TopCover, BottomCover, -moment, axialForce, settings, out areaCompression, out areaTension, out steelStrain2, out steelStrain1, out compressionZone, out concreteStrain);
                                break;
                        }
                        // Etot was computed for the mirrored problem, so its sign is flipped back
                        // to match the real moment.
                        settings.Result.Etot = (DataCell)(-(double)settings.Result.Etot.Value);
                    }
                }
                // Areas are stored as magnitudes. This also feeds non-negative areas into the
                // CalcBuckling check in the loop condition.
                areaTension = System.Math.Abs(areaTension);
                areaCompression = System.Math.Abs(areaCompression);
                it++;
            } while (CalcBuckling(data.Element, data.Element.ConcreteMaterial.SelectedClone, settings, settings, areaTension, areaCompression, 0d, 0d, axialForce) && it < itmax);

            ULSCase.Area.As1 = (DataCell)areaTension;
            ULSCase.Area.As2 = (DataCell)areaCompression;
            ULSCase.Area.Acc = (DataCell)acc;
            results.StrainsInConcrete = (DataCell)concreteStrain;
            // A zone deeper than the value in H is stored as
            // positive infinity, and a negative zone is clamped to zero, so the stored height
            // never falls between below zero and that bound without being one of these cases.
            results.CompressionZoneHeight = (DataCell)(compressionZone > H ? double.PositiveInfinity : compressionZone < 0d ? 0d : compressionZone);
            results.StrainsInSteel1 = (DataCell)steelStrain1;
            results.StrainsInSteel2 = (DataCell)steelStrain2;
        }

        /// <summary>
        /// Designs a flanged section under positive moment. The caller passes B, FlangeWidth and
        /// FlangeThickness into the first three parameters. The moment is moved to the tension
        /// reinforcement, and a relative moment Ms/(concreteStrength·d·d·Fcd) is looked up in a
        /// table to get the relative zone ξ, which gives x = ξ·d.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DesignReinforcementWithAxialForce(double steelStrength, double concreteStrength, double compressionZoneLimit, ShapeSettings shape, double tensionCover, double compressionCover, double moment, double axialForce, BucklingContext settings, out double areaTension, out double areaCompression)
        {
            SBData sectionData = new SBData();
            Point2d[] outline = InputSectionPointsShapes(shape);
            Point2d centroid = GetCentroidOfContour(outline);
            double centroidDistance = centroid.Y;
            double eccentricity = CalcTotalEccentricity(moment / axialForce, settings);
            // Ms = N·(e − (yc − cover)). For example, N=100, e=300, yc=250 and cover=50 give
            // 100·300 − 100·200 = 10000.
            double momentToReinforcement = axialForce * eccentricity - axialForce * (centroidDistance - tensionCover);
            double effectiveDepth = H - tensionCover;
            double coverRatio = tensionCover / effectiveDepth;
            double resistance = concreteStrength * effectiveDepth * Fcd;
            double relativeMoment = System.Math.Abs(momentToReinforcement) / (effectiveDepth * resistance);
            double relativeZone = GetKsiFromTable6FromCapacityCoeff(relativeMoment, coverRatio, assignCombinationTypes);
            double compressionZone = relativeZone * effectiveDepth;

            // A zone shallower than compressionZoneLimit is designed as a rectangle of width
            // concreteStrength by CalcSAR, using the original moment rather than Ms. Its strain
            // and zone outputs are discarded.
            if (compressionZone < compressionZoneLimit)
            {
                double steelStrain1, steelStrain2, concreteStrain;
                CalcSAR(concreteStrength, H, tensionCover, compressionCover, moment, axialForce, settings, out areaTension, out areaCompression, out steelStrain1, out steelStrain2, out compressionZone, out concreteStrain);
                return;
            }
            if (momentToReinforcement > 0d)
            {
                sectionData = ULSDesignCalcSimpleBendingForTForPositiveMoment_Obvivel(steelStrength, concreteStrength, compressionZoneLimit, shape, tensionCover, compressionCover, momentToReinforcement, axialForce);
                areaTension = sectionData.A_s1;
                areaCompression = sectionData.A_s2;
                return;
            }
            // For a non-positive Ms the areas follow from the lever arm z = d − compressionCover.
            // With Ms=−10000, d=450 and compressionCover=50, z=400 and Ms/z=−25, so As2=25/Fyd and
            // As1=(N−25)/Fyd.
            areaTension = (momentToReinforcement / (effectiveDepth - compressionCover) + axialForce) / Fyd;
            areaCompression = -momentToReinforcement / (effectiveDepth - compressionCover) / Fyd;
        }
    }
}
