/*
 * Computes the longitudinal reinforcement for a column under axial force with biaxial bending,
 * then builds the interaction diagrams shown for it. CalculateReinforcementInSections is the entry
 * point. It refreshes load cases and bending moments, loads section and material data into the
 * calculator's shared state and takes the governing axial force. It then sizes steel either
 * through the rectangular path or, for other shapes, section by section through
 * CircularCornerSectionCalculator followed by SetRodsInSections. Each section's axial force stored
 * during sizing is read back to cut that section's interaction curve, so sizing must finish before
 * the diagrams are built.
 */
using EC2.Data;
using EC2.Utils.Extensions;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using BraveRex.Converters;
using Data = EC2.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// The steps run in a fixed order: load cases and characteristic sections are updated
        /// before moments are computed, and section and material data are loaded before sizing,
        /// because the sizing routines read them from the calculator's state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalculateReinforcementInSections(ProjectData data, ProjectData tempData, bool? isVFReady = null)
        {
            data.Element.LoadStyle = LoadsType.AxialForceWithBiaxialBending;
            BendingMomentMethods.UpdateLoadCases(data.Issue.ColumnReinforcement, data.Issue.Element.ShapeData);
            UpdateBendingMomentCharacteristicSectionsForColumn(data.Issue.ColumnReinforcement);
            BendingMomentMethods.CalcBendingMoment(data.Issue.ColumnReinforcement);
            GetSectionData(data.Element.ShapeData);
            GetMaterialsData(data);
            // Stored in a shared static field so that the sizing and diagram routines called below
            // use the project's current coefficients.
            coefficients = data.General.CurrentCoefficients;

            ColumnReinforcementSectionList sectionList = data.Issue.ColumnReinforcement.ColumnBendingMoment.SectionList;
            ColumnBundle cr = data.Issue.ColumnReinforcement;

            data.Element.Calculation.Reinforcement = CalculationData.ReinforcementType.Column;

            // Starting at zero and keeping the minimum gives the most negative axial force over
            // all cases, or zero when none is negative or there are no cases; for -500, -1200 and
            // 300 it gives -1200.
            var nMax = 0.0;
            for (int i = 0; i < cr.ColumnCases.Cases.Items.Count(); i++)
            {
                nMax = System.Math.Min(nMax, (double)cr.ColumnCases[i].AxialForceN);
            }

            // In case of a RECTANGULAR section
            if (data.Element.ShapeData.SectionType == SectionType.Rectangular)
            {
                CalculateAreaAvailable(data, sectionList, cr, nMax);
            }
            else
            {
                // Sizes the required area of each section and stores its axial force;
                // SetRodsInSections then turns these areas into bar counts.
                CircularCornerSectionCalculator(data, sectionList, cr, nMax);
                SetRodsInSections(sectionList, data);
            }
            // Update caracteristics of sections
            GetSectionData(data.Element.ShapeData);
            // Section and material data are loaded again after sizing, so the area copied next and
            // the diagrams below use the values current at this point.
            GetMaterialsData(data);
            data.Issue.ColumnReinforcement.Case.SectionArea = data.Element.ShapeData.Area;

            var cd = data.Issue.ColumnReinforcement.ColumnReinforcementDraw;
            //Interaction diagram
            var iDMz = new List<Point>[cr.ColumnBendingMoment.SectionList.Items.Count];
            // Built from the section list after sizing, so it reflects the forces stored on each
            // section.
            var iDMyMz = InteractionMethods.StrenghtIssueForMomentInBothDirection(data.Issue.ColumnReinforcement.ColumnBendingMoment.SectionList);

            cd.StrenghtIssueOnYDirection.ReplaceAllPointsBy(InteractionMethods.StrenghtIssueForMomentInYDirection(cr.ColumnBendingMoment.SectionList));
            cd.StrenghtIssueOnZDirection.ReplaceAllPointsBy(InteractionMethods.StrenghtIssueForMomentInZDirection(cr.ColumnBendingMoment.SectionList));
            cd.StrenghtIssueInBothDirection.ReplaceAllPointsBy(iDMyMz);

            // The diagram for one direction uses the As1 and As2 group areas, the other uses As3
            // and As4, and the boolean selects which direction is built.
            var idY = InteractionMethods.GetInteractionDiagramForColumn(data,
                cr.Area.As1,
                cr.Area.As2,
                false);

            var iDZ = InteractionMethods.GetInteractionDiagramForColumn(data,
                 cr.Area.As3,
                 cr.Area.As4,
                 true);

            for (int i = 0; i < cr.ColumnBendingMoment.SectionList.Items.Count; i++)
            {
                // Each section gets its own curve at its own axial force, converted with
                // ValueToKilo; on the non-rectangular path this is the force set by
                // CircularCornerSectionCalculator, self weight included.
                iDMz[i] = InteractionMethods.GetInteractionDiagramForColumnBetweenBendingMoments(data, Units.ValueToKilo((double)cr.ColumnBendingMoment.SectionList.Items[i].N), idY, iDZ);
            }

            GeometricAlgorithms.ArePointsInPolygonsWithoutPerimeter(iDMz, iDMyMz);

            data.Issue.ColumnReinforcement.Area.Rods.RodThickness = data.Element.MainBarsThickness.SelectedClone;
            // The bar thickness is assigned first so that the bar lists for all groups are built
            // with the selected main bar diameter.
            data.Issue.ColumnReinforcement.Area.Rods.IsDispatched = CreateListsOfBarsForAllGroups(data.Element,
                                                                                                  data.Issue.ColumnReinforcement.Area.Rods,
                                                                                                  LoadsType.AxialForceWithBiaxialBending,
                                                                                                  data.Issue.Design.AFWithBABending.Shear.NumberOfArms,
                                                                                                  false);

            // One observable source per section curve, in section-list order; the whole array held
            // by the drawing data is replaced.
            ObservableDataSource<Point>[] dSources = new ObservableDataSource<Point>[iDMz.Count()];

            for (int i = 0; i < iDMz.Count(); i++)
            {
                dSources[i] = new ObservableDataSource<Point>(iDMz[i]);
            }
            cd.InteractionDiagramNMyMz = dSources;

            cd.InteractionDiagramNMy.ReplaceAllPointsBy(idY);
            cd.InteractionDiagramNMz.ReplaceAllPointsBy(iDZ);

            cr.IsCalculated = true;
        }

        /// <summary>
        /// Adds one rod to every group and updates the reinforcement areas
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void AddOneRodToAllGroups(ProjectData data)
        {
            RodsData rods = data.Issue.ColumnReinforcement.Area.Rods;
            rods.NumRods++;
            rods.NumRods1++;
            rods.NumRods2++;
            rods.NumRods3++;
            rods.NumRods4++;

            var area = data.Issue.ColumnReinforcement.Area;
            double dia = (double)data.Element.MainBarsThickness.SelectedClone;
            // Each area is its bar count times one bar's area πd²/4; with d = 16 one bar is about
            // 201.1, so 4 bars give about 804.2.
            area.As = rods.NumRods * System.Math.Pow(dia, 2) * System.Math.PI / 4;
            area.As1 = rods.NumRods1 * System.Math.Pow(dia, 2) * System.Math.PI / 4;
            area.As2 = rods.NumRods2 * System.Math.Pow(dia, 2) * System.Math.PI / 4;
            area.As3 = rods.NumRods3 * System.Math.Pow(dia, 2) * System.Math.PI / 4;
            area.As4 = rods.NumRods4 * System.Math.Pow(dia, 2) * System.Math.PI / 4;
        }

        /// <summary>
        /// Circular and corner
        /// Required reinforcement area in each section
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CircularCornerSectionCalculator(ProjectData data, ColumnReinforcementSectionList csl,
                                                    ColumnBundle cr, double nMax)
        {
            // Whether buckling is used follows the geometrical imperfection setting, for every
            // section calculated below.
            data.Issue.Current.Current.UseBuckling = cr.ColumnBendingMoment.GeometricalImperfection;

            int currentSectionIndex = 0;
            foreach (ColumnReinforcementSection section in csl.Items)
            {
                // Moving the selector to this index makes Selected the bending-moment entry for
                // this section, so the moment list must be in the same order as the section list.
                data.Issue.ColumnReinforcement.ColumnBendingMoment.BMListSelector.Index = currentSectionIndex;
                double moment = (double)data.Issue.ColumnReinforcement.ColumnBendingMoment.BMListSelector.Selected.M1;

                LoadCase lc = new LoadCase();
                lc.Load.My = moment;
                lc.Load.Mz = 0;
                // Every section uses the same governing force nMax with the single moment M1 about
                // one axis and Mz set to zero.
                lc.Load.N = nMax;

                // Self weight of the column above the section
                bool includeSelfWeight = data.Issue.ColumnReinforcement.Case.ConsiderSelfWeight;
                double sectionArea = data.Element.ShapeData.Area;
                double heightAbove = cr.GeomLength - (double)section.Position;
                double unitWeight = cr.ColumnCases.Selector.Selected.SelfWeightGamma * (double)data.Element.ConcreteMaterial.Selected.SelfWeight;
                // The self weight of the column above the section is subtracted from N, making it
                // more negative further down; with GeomLength 3, Position 1, area 0.09 and unit
                // weight 1.0 × 25, the change is 2 × 0.09 × 25 = 4.5.
                lc.Load.N = includeSelfWeight ? (double)lc.Load.N - heightAbove * sectionArea * unitWeight : (double)lc.Load.N;
                // Stored on the section because the interaction curves in
                // CalculateReinforcementInSections read it back.
                section.N.Value = (double)lc.Load.N;

                EC2.Data.ShapeSettings shapeSettings = data.Element.ShapeData;
                // CalculateManual fills lc.Area.As from the load case and the shape, and that
                // value becomes the section's required area.
                CalculateManual(data, lc, shapeSettings);

                section.Area.As = lc.Area.As;
                currentSectionIndex++;
            }

            cr.IsCalculated = true;
        }

        /// <summary>
        /// Number of rods in each section from its required area
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SetRodsInSections(ColumnReinforcementSectionList csl, ProjectData data)
        {
            // The selected main bar thickness is used as the bar diameter, so one bar's area is
            // πd²/4.
            double barArea = (double)(data.Element.MainBarsThickness.SelectedClone);
            var oneBarArea = System.Math.PI * barArea * barArea / 4;
            double[] selectedArea = new double[csl.Items.Count];
            int[] rodsNum = new int[csl.Items.Count];

            var items = new List<ColumnReinforcementSection>(csl.Items);

            // Get number of bars and selected Area based on load
            for (int i = 0; i < Enumerable.Count(items); i++)
            {
                var section = items[i];
                RodsData rd = section.Area.Rods;
                // Circular sections get at least six bars and other shapes at least two, whatever
                // their required area.
                int minRodsNum = data.Element.ShapeData.SectionType == SectionType.Circular ? 6 : 2;
                rd.RodThickness = barArea;
                // zeroAccuracy is subtracted before rounding up, so an area that exceeds a whole
                // number of bars only by rounding noise adds no bar. With d = 20 one bar is about
                // 314.2, so As 1000 gives ceiling(3.18) = 4 bars; a circular section is raised to
                // 6, giving a selected area of about 1885.
                rd.NumRods = System.Math.Max((int)System.Math.Ceiling(((double)(section.Area.As) - zeroAccuracy) /
                                                                      oneBarArea), minRodsNum);
                rodsNum[i] = rd.NumRods;
                selectedArea[i] = ((double)(rd.NumRods) * barArea * barArea * System.Math.PI / 4);
            }

            // The column takes the largest selected area and the largest bar count over all
            // sections; an empty section list makes Max throw InvalidOperationException.
            data.Issue.ColumnReinforcement.Area.As = selectedArea.Max();
            data.Issue.ColumnReinforcement.Area.Rods.NumRods = rodsNum.Max();
        }
    }
}
