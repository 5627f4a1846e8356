using System;
using System.Linq;
using EC2.Data;
using System.Windows;
using BraveRex.Data;
using BraveRex;

namespace EC2.Math
{
    public static partial class Calculator
    {
        // Section and material data of the current calculation, set by GetSectionData and
        // GetMaterialsData and read by the section routines.
        public static double H, B, Cover, BarDiameter, Radius, FlangeWidth, FlangeThickness, BottomFlangeWidth, BottomFlangeThickness;
        public static int NumBars;
        public static double Fyk, Fyd, Fck, Fcd, Fctm, Es, Ecm, EpsilonYd, StrainInConcrete1, StrainInConcrete2;
        // Cover to the first and the second reinforcement layer.
        private static double BottomCover, TopCover;
        // Warnings collected during a calculation (set in the static constructor).
        private static WarningCollector warningCollector;

        /// <summary> 
        /// Method main calculations.
        /// </summary>
        /// <param name="data">Input data.</param>
        /// <param name="warnings">Number warning.</param>
        /// <returns></returns>
        public static bool Calculate(ProjectData data, out int warnings)
        {
            warnings = 0;
            int depth = warningCollector.Depth;

            try
            {
                // The issue selects which calculation delegate runs; an issue with no
                // implementation surfaces as NotImplementedException, handled below as a warning
                // rather than an error.
                Action<ProjectData> calculation = PCDTable.Calculation(data.Issue);

                calculation(data);

                // Warnings collected during the calculation are shown (once, by the outermost
                // calculation) and added to the caller's count, so the out value covers both this call and the calculation's own
                // reports.
                warnings += warningCollector.ShowWarningsOnce(depth);

                return true;
            }
            catch (NotImplementedException ex)
            {
                // Warnings raised before the failure are still counted, and the failure itself
                // adds one more, so a failed run always reports at least one warning.
                warnings += warningCollector.ShowWarningsOnce(depth);

                MessageBox.Show(ex.Message, Workspace.GetApplicationName(), MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);

                warnings++;
            }
            catch (Exception ex)
            {
                // Any other exception is shown in full, including its stack trace, with an error
                // icon; the count still grows by one.
                warnings += warningCollector.ShowWarningsOnce(depth);

                MessageBox.Show(ex.ToString(), Workspace.GetApplicationName(), MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);

                warnings++;
            }

            // Reached only after an exception; success returns true inside the try block.
            return false;
        }

        /// <summary>
        /// Gets the data of the material selected in the combo box.
        /// </summary>
        /// <param name="data">Project data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void GetMaterialsData(ProjectData data)
        {
            // Reads the selected concrete and steel clones and the partial safety factors into the
            // shared static fields used by the rest of the calculation.
            CalculationData calcularionData = data.Element.Calculation;
            BraveRex.Data.Material conc = data.Element.ConcreteMaterial.SelectedClone;
            BraveRex.Data.Material steel = data.Element.MainBarsMaterial.SelectedClone;

            Fyk = (double)steel.Resistance;
            double gammaS = (double)calcularionData.SafetyS;
            // Design yield strength is the characteristic value over the steel factor, e.g. 500 /
            // 1.15 gives about 434.8.
            Fyd = Fyk / gammaS;

            double redFactor = (double)calcularionData.AlphaCC;
            Fck = (double)conc.Resistance;
            double gammaC = (double)calcularionData.SafetyC;
            // Design concrete strength applies the reduction factor, e.g. 1.0 * 30 / 1.5 gives 20.
            Fcd = redFactor * Fck / gammaC;

            Es = (double)steel.Young;
            Ecm = (double)conc.Young;
            Fctm = (double)conc.f_ctm;
            // Yield strain follows from the design strength, so Fyd must be set before this line;
            // e.g. 434.8 / 200000 gives about 0.00217.
            EpsilonYd = Fyd / Es;
            StrainInConcrete1 = (double)conc.MaxAllowableStrain1;
            StrainInConcrete2 = (double)conc.StrainInConcrete2;
        }

        public static void GetSectionData(ShapeSettings shape)
        {
            H = shape.Height;
            BarDiameter = shape.RodDiameter;
            Cover = shape.DistanceToEdge;
            // The two layer covers d1 (bottom) and d2 (top); callers use Cover instead unless UseD1D2.
            BottomCover = shape.BottomDistanceToEdge;
            TopCover = shape.TopDistanceToEdge;
            B = shape.Width;
            FlangeWidth = shape.TopFlangeWidth;
            FlangeThickness = shape.TopFlangeHeight;
            BottomFlangeWidth = shape.BottomFlangeWidth;
            BottomFlangeThickness = shape.BottomFlangeHeight;
            // The section stores a diameter, while the circular calculations use the radius.
            Radius = shape.Diameter / 2;
            // The polygon vertex count is capped at 20; larger counts from the section settings are
            // reduced.
            if (shape.VertexCount > 20)
            {
                NumBars = 20;
            }
            else
            {
                NumBars = shape.VertexCount;
            }
        }
        public static void GetIssueCalcData(ProjectData data)
        {
            assignCombinationTypes = data.General.UseLimitStrainsInSteel;
        }

        private static void Swap(ref double a, ref double b)
        {
            double temp;
            temp = a;
            a = b;
            b = temp;
        }

        public static double Sqr(double x)
        {
            return x * x;
        }

        public static double MaxAbs(double d1, double d2)
        {
            // Returns the original signed value of whichever argument is larger in magnitude; on a
            // tie the first wins.
            return (System.Math.Abs(d1) >= System.Math.Abs(d2) ? d1 : d2);
        }

        /// <summary>
        /// Calculates the profile ratio as well as Asmin and Asmax of a load case.
        /// </summary>
        /// <param name="data">Project Data</param>
        /// <param name="loadCase">Load case being calculated</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CalcRoAndAsMaxMin(ProjectData data, bool includeMiniumReinforcement, LoadCase loadCase = null)
        {
            ShapeSettings shapeSettings = data.Element.ShapeData;
            AllCalcTypeData calcTypeData = data.Issue.Current.Current;
            // Without an explicit load case, the current one of the calculation type is used.
            if (loadCase == null) loadCase = calcTypeData.CurrentCase;
            AreaData areaData = loadCase.Area;
            CalculationData calculationData = data.Element.Calculation;

            double as2;

            // In design mode with minimum reinforcement, or always for biaxial bending, the ratio
            // uses the area of the whole bars actually placed rather than the computed required
            // area.
            if (data.Issue.CalcType == EC2.Data.Core.CalculationType.Design && (includeMiniumReinforcement || data.Issue.Current.LoadType == LoadsType.AxialForceWithBiaxialBending))
            {
                double diameter = (double)data.Element.MainBarsThickness.SelectedClone;
                // Area of one bar, e.g. a diameter of 16 gives about 201.1.
                double barArea = System.Math.PI / 4 * diameter * diameter;
                as2 = areaData.Rods.NumRods * barArea;
            }
            else
            {
                // Default for load types not listed below; section types not listed under biaxial
                // bending also keep this value.
                as2 = areaData.As1.Double();

                LoadsType type = data.Issue.Current.LoadType;
                switch (type)
                {
                    case LoadsType.SimpleBending:
                    case LoadsType.AxialForceWithBending:
                        as2 = areaData.As1.Double() + areaData.As2.Double();
                        break;
                    case LoadsType.AxialForceWithBiaxialBending:
                        switch (data.Element.Type)
                        {
                            case SectionType.TShape: as2 = areaData.As2.Double() + areaData.As1.Double() + areaData.As4.Double(); break;
                            case SectionType.HShape:
                            case SectionType.LShape: as2 = areaData.As2.Double() + areaData.As1.Double() + areaData.As4.Double() + areaData.As3.Double(); break;
                            case SectionType.Rectangular: as2 = areaData.As2.Double() + areaData.As1.Double(); break;
                        }

                        break;
                }
            }

            // The reinforcement ratio is steel area over gross section area; a zero section area
            // gives an infinite or undefined ratio.
            loadCase.Result.Ro = (as2 / shapeSettings.Area).ToCell();

            // Maximum and minimum areas scale the gross area by the configured ratio limits,
            // independent of the current reinforcement.
            areaData.Asmax = (shapeSettings.Area * calculationData.RoMax.Double()).ToCell();

            areaData.Asmin = (shapeSettings.Area * calculationData.RoMin.Double()).ToCell();
        }

        /// <summary>
        /// Calculates the number of bars and sections of a load case.
        /// </summary>
        /// <param name="element">Element data</param>
        /// <param name="loadCase">Load case being calculated</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CalcNumRods(ElementData element, LoadCase loadCase, bool includeMinimumReinforcement, uint numberOfArms)
        {
            AreaData area = loadCase.Area;
            RodsData rods = loadCase.Area.Rods;
            double diameter = (double)element.MainBarsThickness.SelectedClone;
            double bar_area = System.Math.PI * diameter * diameter / 4;

            rods.RodDiameter = diameter;

            // Each face count rounds up so the bars supply at least the required area, e.g. 450 /
            // 201.1 gives 3 bars.
            rods.NumRods1 = (int)System.Math.Ceiling(area.As1.Double() / bar_area);
            rods.NumRods2 = (int)System.Math.Ceiling(area.As2.Double() / bar_area);
            rods.NumRods3 = (int)System.Math.Ceiling(area.As3.Double() / bar_area);
            rods.NumRods4 = (int)System.Math.Ceiling(area.As4.Double() / bar_area);

            rods.NumRods = (int)System.Math.Ceiling(area.As1.Double() / bar_area);

            switch (loadCase.Load.Type)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    rods.NumRods = rods.NumRods1 + rods.NumRods3;
                    break;
                case LoadsType.AxialForceWithBiaxialBending:
                    switch (element.Type)
                    {
                        case SectionType.Rectangular:
                            // Corner bars are counted on both adjoining faces, so shared corners
                            // are subtracted: four for a rectangle, e.g. 2*3 + 2*3 - 4 = 8.
                            rods.NumRods = 2 * rods.NumRods2 + (2 * rods.NumRods1 - 4);
                            break;
                        case SectionType.HShape:
                            rods.NumRods = rods.NumRods1 + rods.NumRods3 + 2 * (rods.NumRods2 + rods.NumRods4) - 4;
                            break;
                        case SectionType.LShape:
                            rods.NumRods = rods.NumRods1 + rods.NumRods3 + rods.NumRods4 + rods.NumRods2 - 3;
                            break;
                        case SectionType.TShape:
                            rods.NumRods = rods.NumRods1 + rods.NumRods3 + 2 * rods.NumRods4 - 2;
                            break;
                    }
                    break;
            }

            // The corner deductions can go negative when face counts are zero, so the total is
            // floored at zero.
            if (rods.NumRods < 0) rods.NumRods = 0;

            bool minimumReinforcement = false;

            // Minimum reinforcement is only checked when the reinforcement type is not
            // user-defined and the caller asks for it; otherwise the flag is cleared.
            if (element.Calculation.Reinforcement != CalculationData.ReinforcementType.User && includeMinimumReinforcement)
            {
                minimumReinforcement = CreateListsOfBarsForAllGroups(element, loadCase.Area.Rods, loadCase.Load.Type, numberOfArms, true);
            }

            rods.UseMinimumReinforcement = minimumReinforcement;
        }

        public static Point2d GetCenter(Point2d p1, Point2d p2)
        {
            return new Point2d((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
        }

        /// <summary>
        /// Calculates the average of a set of point2d with their weights.
        /// </summary>
        /// <param name="points">Points from which you will get the average</param>
        /// <param name="weights">Weight of each of the points</param>
        /// <returns>Weighted point average</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Point2d WeightedGC(Point2d[] points, double[] weights)
        {
            Point2d sol = new Point2d(0, 0);

            int len;
            double totalWeight = 0.0d;
            int i;

            len = points.Length;
            for (i = 0; i < len; i++)
            {
                sol.X = sol.X + points[i].X * weights[i];
                sol.Y = sol.Y + points[i].Y * weights[i];
                totalWeight = totalWeight + weights[i];
            }
            // Zero total weight divides by zero; when the weighted sum is also zero the result is
            // NaN and this is reported as an exception, but a nonzero sum gives infinity and
            // passes through.
            sol.X = sol.X / totalWeight;
            sol.Y = sol.Y / totalWeight;
            if (double.IsNaN(sol.X) || double.IsNaN(sol.Y)) throw new Exception("It is not possible to assign the same moment to all fibres.");

            return sol;
        }
        /// <summary>
        /// Calculates the average of a set of vector2d with their weights.
        /// </summary>
        /// <param name="points">Points from which you will get the average</param>
        /// <param name="weights">weight of each of the points</param>
        /// <returns>Weighted point average</returns>
        private static Vector2d WeightedGC(Vector2d[] points, double[] weights)
        {
            Vector2d sol = new Vector2d(0, 0);

            int i;

            int len = points.Length;
            double totalWeight = 0.0d;
            for (i = 0; i < len; i++)
            {
                sol += points[i] * weights[i];
                totalWeight += weights[i];
            }
            // This overload does no NaN check, so zero total weight yields non-finite components
            // without an exception.
            sol /= totalWeight;

            return sol;
        }

        /// <summary>
        /// Calculates the average of three 2D points.
        /// </summary>
        /// <param name="p1">First point</param>
        /// <param name="p2">Second point</param>
        /// <param name="p3">Third point</param>
        /// <returns></returns>
        private static Point2d GetCenter(Point2d p1, Point2d p2, Point2d p3)
        {
            return new Point2d(
                (p1.X + p2.X + p3.X) / 3,
                (p1.Y + p2.Y + p3.Y) / 3
                );
        }
    }
}
