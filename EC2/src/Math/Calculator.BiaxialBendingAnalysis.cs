/*
 * Runs a biaxial bending analysis of a column section, with compressive axial force negative.
 * Sections that are neither circular nor polygonal go through ExecuteAnalysis. Circular or
 * polygonal sections that have design reinforcement go through CalculateManual and a full column
 * interaction diagram instead. ExecuteAnalysis checks the axial force against section limits and
 * adds buckling to the eccentricities. It stores one load point, reads uniaxial moment capacities
 * from interaction diagrams and combines them through an exponent into a utilisation value and a
 * closed capacity curve. Diagram coordinates are forces and moments divided by 1000.
 */
namespace EC2.Math
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BraveRex.Data;
    using EC2.Calculation;
    using EC2.Data;
    using EC2.Data.Core;
    using EC2.Properties;
    using EC2.Utils.Extensions;
    using Microsoft.Research.DynamicDataDisplay.DataSources;
    using System.Windows;

    /// <summary>
    /// The calculator.
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        /// The AnalysisCalcBiaxialBending
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AnalysisCalcBiaxialBending(ProjectData data)
        {
            SetMaxAndMinReinforcementArea(data.Issue.Element, data.Issue.Analysis);
            data.Issue.Current.Current.ConcreteEquivalent = ComputeConcreteEquivalent(data);

            // Old points are emptied before either branch runs, so a circular or polygonal section
            // without design reinforcement takes neither branch and ends with these collections
            // empty.
            data.Issue.Analysis.AFWithBABending.InteractionDiagramForSection.Collection.Clear();
            data.Issue.Analysis.Current.InteractionDiagramPoints.Collection.Clear();

            var allCalcTypeData = data.Issue.Analysis.Current;
            var loadCase = (LoadCase)allCalcTypeData.Case;
            double axialForce = loadCase.Load.N.Value;
            // The design axial force is read here, before anything below can write to the load
            // case.
            double designAxialForce = data.Issue.Design.Current.Case.Load.N.Value;
            // The analysis works on a clone of the element's base shape data, and
            // InitAnalysisAxial prepares it before either branch.
            var selectedElement = (ShapeSettings)data.Element.ShapeData.CloneBaseData();
            InitAnalysisAxial(data, selectedElement);

            if (selectedElement.SectionType != SectionType.Polygonal &&
                selectedElement.SectionType != SectionType.Circular)
            {
                ExecuteAnalysis(data, selectedElement, axialForce);
            }

            var elementShape = data.Element.ShapeData;
            // This test reads the element's own shape data, not the clone, and also requires a
            // nonzero design reinforcement area.
            if ((elementShape.SectionType == SectionType.Circular || elementShape.SectionType == SectionType.Polygonal) &&
                data.Issue.Design.Current.Case.Area.As.Value != 0)
            {
                // For an already calculated issue, the analysis load case takes the design axial
                // force before CalculateManual uses it.
                if (data.Issue.IsCalculated)
                {
                    loadCase.Load.N = (DataCell)designAxialForce;
                }

                CalculateManual(data, loadCase, selectedElement);
                // Zero reinforcement areas and a count of 100 are passed here, against 15 in
                // ExecuteAnalysis.
                allCalcTypeData.InteractionDiagramForSection.ReplaceAllPointsBy(
                    InteractionMethods.GetInteractionDiagramForColumn(data, 0, 0, false, 100));
            }

            // Reinforcement ratios and limits are recalculated for every section type, whichever
            // branch ran.
            CalcRoAndAsMaxMin(data, true, null);

            if (data.Issue.CalcType != CalculationType.Analysis)
            {
                return;
            }

            LoadsType loadType = data.Issue.Current.LoadType;
            // The design reinforcement is copied into the analysis case only for an analysis run
            // with axial force and biaxial bending on a circular element.
            if (loadType != LoadsType.AxialForceWithBiaxialBending ||
                data.Element.Type != SectionType.Circular)
            {
                return;
            }

            allCalcTypeData.Case.Area.As = data.Issue.Design.Current.Case.Area.As;
        }

        /// <summary>
        /// The execute analysis.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="selectedElement">
        /// The selected element.
        /// </param>
        /// <param name="axialForce">
        /// The axial force.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void ExecuteAnalysis(ProjectData data, ShapeSettings selectedElement, double axialForce)
        {
            // currentData and analysisData are the same object, so currentCase and analysisCase
            // are one load case. biaxialBending is a separate object that receives the z
            // resistance and N.
            var currentData = data.Issue.Analysis.Current;
            var analysisData = data.Issue.Analysis.Current;
            var biaxialBending = data.Issue.Analysis.AFWithBABending;
            var currentCase = (LoadCase)currentData.Case;
            var analysisCase = (LoadCase)analysisData.Case;
            var biaxialBendingCase = (LoadCase)biaxialBending.Case;

            currentCase.Load.N = (DataCell)axialForce;

            // Each direction's area is used for both faces of the section, as the doubled
            // arguments to CalcBuckling and the factor 2 in crossResistance show.
            double reinforcementY = currentCase.Area.As1.Value;
            double reinforcementZ = currentCase.Area.As3.Value;
            // An axial force outside the section limits throws here, before any result is written.
            CheckAxialForceLimits(reinforcementY, reinforcementZ, axialForce, selectedElement);
            double eccentricityZ = currentCase.Area.EccentricityZ.Value;
            double eccentricityY = currentCase.Area.EccentricityY.Value;

            // When a specific eccentricity is requested, a load with both checked eccentricities
            // zero has no direction to measure capacity along, so the analysis stops.
            if (biaxialBending.CheckForSpecificEccentricity &&
                currentCase.Area.EccentricityY.Value == 0 &&
                biaxialBendingCase.Area.EccentricityZ.Value == 0)
            {
                throw new Exception(Resources.EccentricityShouldBeNonZero);
            }

            // Buckling is only calculated for compression (negative N). The y axis is enabled by
            // the biaxial object's flag and the z axis by the analysis object's flag.
            var bucklingY = default(BucklingContext);
            bucklingY.Data = currentData.BucklingY;
            bucklingY.Result = analysisCase.Result.BucklingY;
            bucklingY.IsEnabled = biaxialBending.UseBuckling;
            bucklingY.CalculationType = data.Issue.CalcType;
            bucklingY.Options = BucklingOptions.Y;
            bucklingY.IsCalculated = axialForce < 0;

            var bucklingZ = default(BucklingContext);
            bucklingZ.Data = currentData.BucklingZ;
            bucklingZ.Result = currentCase.Result.BucklingZ;
            bucklingZ.IsEnabled = analysisData.UseBuckling;
            bucklingZ.CalculationType = data.Issue.CalcType;
            bucklingZ.Options = BucklingOptions.Z;
            bucklingZ.IsCalculated = axialForce < 0;

            CalcBuckling(
                data.Element,
                data.Element.ConcreteMaterial.SelectedClone,
                bucklingY,
                bucklingZ,
                reinforcementY,
                reinforcementY,
                reinforcementZ,
                reinforcementZ,
                axialForce);
            // Each total eccentricity combines the first-order eccentricity with that axis's
            // buckling result, and the load point and moments below use these totals.
            double totalEccentricityY = CalcTotalEccentricity(eccentricityY, bucklingY);
            double totalEccentricityZ = CalcTotalEccentricity(eccentricityZ, bucklingZ);
            AddLoadPoint(data, axialForce, totalEccentricityY, totalEccentricityZ);

            double momentY = axialForce * totalEccentricityY;
            double momentZ = axialForce * totalEccentricityZ;
            double resistanceY = 0;
            double resistanceZ = 0;

            // Only rectangular sections get capacities from the diagrams; other sections keep
            // resistances of 0.
            if (selectedElement.SectionType == SectionType.Rectangular)
            {
                List<Point> interactionForY = InteractionMethods.GetInteractionDiagramForColumn(data, reinforcementY, reinforcementY, false, 15);
                List<Point> interactionForZ = InteractionMethods.GetInteractionDiagramForColumn(data, reinforcementZ, reinforcementZ, true, 15);
                // A ray starts at the scaled axial force on the vertical axis and runs right; the
                // X of its crossing, times 1000, is the moment capacity for that axis.
                Point intersectionY = GeometricAlgorithms.GetPolygonPointThatIntersectRay(
                    interactionForY,
                    new Point(0, axialForce / 1000),
                    GeometricAlgorithms.Direction.Right);
                double momentCapacityY = intersectionY.X * 1000;
                Point intersectionZ = GeometricAlgorithms.GetPolygonPointThatIntersectRay(
                    interactionForZ,
                    new Point(0, axialForce / 1000),
                    GeometricAlgorithms.Direction.Right);
                double momentCapacityZ = intersectionZ.X * 1000;
                resistanceY = System.Math.Abs(momentCapacityY);
                resistanceZ = System.Math.Abs(momentCapacityZ);
            }

            analysisCase.Result.MaximumMoment = (DataCell)resistanceY;
            biaxialBendingCase.Result.MaximumMoment_z = (DataCell)resistanceZ;
            biaxialBendingCase.Load.N = (DataCell)axialForce;

            double crossResistance;
            // In compression the concrete area at Fcd adds to the steel. In tension only the steel
            // counts, with both faces of each direction, giving 2 × (AsY + AsZ) × Fyd.
            if (axialForce < 0)
            {
                crossResistance = (selectedElement.Area * Fcd) +
                                  (Fyd * ((2 * reinforcementY) + (2 * reinforcementZ)));
            }
            else
            {
                crossResistance = Fyd * ((2 * reinforcementY) + (2 * reinforcementZ));
            }

            // The sign flip makes compression positive. For example, N = -1000 and crossResistance
            // = 4000 give 0.25, which with the section type selects the exponent.
            double relativeAxialForce = -axialForce / crossResistance;
            double exponent = CalcBiaxialExponent(data.Element.ShapeData.SectionType, relativeAxialForce);

            // Utilisation is |My/MRdy|^a + |Mz/MRdz|^a. For example, ratios of 0.5 and 0.5 with a
            // = 1.5 give 0.354 + 0.354 = 0.707.
            currentData.CapacityEffortFrom_5_30_rule = (DataCell)(
                System.Math.Pow(System.Math.Abs(momentY / resistanceY), exponent) +
                System.Math.Pow(System.Math.Abs(momentZ / resistanceZ), exponent));

            // The stored moment is the resultant of both axes; for example, My = 3 and Mz = 4 give
            // M = 5.
            analysisCase.Load.M = (DataCell)System.Math.Sqrt(System.Math.Pow(momentY, 2) + System.Math.Pow(momentZ, 2));
            var generator = new DiagramForBABAnalysisGenerator();
            // The capacity curve passes through ±MRdy/1000 on the X axis and ±MRdz/1000 on the Y
            // axis, with the exponent setting its shape between them.
            currentData.InteractionDiagramForSection = generator.GenerateInteractionPoint(
                -resistanceY / 1000,
                resistanceZ / 1000,
                resistanceY / 1000,
                -resistanceZ / 1000,
                exponent);

            if (!biaxialBending.CheckForSpecificEccentricity)
            {
                return;
            }

            // With both total eccentricities zero the load point sits at the origin and gives no
            // direction, so no directional capacity is computed.
            if (totalEccentricityY == 0 && totalEccentricityZ == 0)
            {
                return;
            }

            // The distance is in diagram units, so it is scaled by 1000 before storing it and
            // before dividing the resultant moment by it to get the effort.
            double capacity = CalcCapacityDistance(currentData.InteractionDiagramForSection, currentData.InteractionDiagramPoints);
            analysisData.CapacityInDirection = (DataCell)(capacity * 1000);
            biaxialBending.CapacityEffortInDirection = (DataCell)(currentCase.Load.M.Value / (capacity * 1000));
        }

        /// <summary>
        /// The distance from the origin to the point where the line through the load point crosses the diagram.
        /// </summary>
        /// <param name="interactionDiagram">
        /// The interaction diagram.
        /// </param>
        /// <param name="loadPoints">
        /// The load points.
        /// </param>
        /// <returns>
        /// The distance.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double CalcCapacityDistance(ObservableDataSource<Point> interactionDiagram, ObservableDataSource<Point> loadPoints)
        {
            // Only the first point is used; AddLoadPoint stores exactly one point in this source.
            Point loadPoint = loadPoints.Collection[0];
            LinearEquation line = CommonCalculation.CalcLineEquationBetweenTwoPoints(loadPoint, new Point(0, 0));
            // A line through the origin with slope exactly 1 gets its slope nudged to 1.0000001
            // before the intersection search.
            if (line.CoeffA == 1 && line.CoeffB == 0)
            {
                line.CoeffA = 1.0000001;
            }

            var diagram = new List<Point>(interactionDiagram.Collection);
            Point intersection = GetIntersectionPoint(line, diagram);
            // If no crossing is found, the default point (0,0) is returned and the distance is 0.
            double distance = System.Math.Sqrt(System.Math.Pow(intersection.X, 2) + System.Math.Pow(intersection.Y, 2));
            return distance;
        }

        /// <summary>
        /// The intersection point.
        /// </summary>
        /// <param name="line">
        /// The line.
        /// </param>
        /// <param name="interDiagram">
        /// The inter diagram.
        /// </param>
        /// <returns>
        /// The <see cref="Point"/>.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Point GetIntersectionPoint(LinearEquation line, List<Point> interDiagram)
        {
            Point intersectPoint = default(Point);
            if (!line.IsNotFunction)
            {
                // A horizontal load line takes the first diagram point accepted by IsOnXAxis
                // instead of solving edge intersections.
                if (line.CoeffA == 0)
                {
                    intersectPoint = interDiagram.Find(IsOnXAxis);
                }
                else
                {
                    for (int i = 0; i < interDiagram.Count; i++)
                    {
                        Point p1 = interDiagram[i];
                        // The last point joins back to the first, so the diagram is treated as a
                        // closed polygon.
                        Point p2 = i + 1 < interDiagram.Count ? interDiagram[i + 1] : interDiagram[0];
                        LinearEquation l = CommonCalculation.CalcLineEquationBetweenTwoPoints(p1, p2);
                        // A crossing counts only if its X lies strictly between the edge ends.
                        // Vertical edges and crossings exactly at a vertex never qualify. A line
                        // through the origin can meet the closed curve on both sides, and the last
                        // qualifying edge in list order wins.
                        Point tempP = CommonCalculation.CalculatePointWhereLineCrossed(l, line);
                        // point x between line points
                        if (tempP.X > System.Math.Min(p1.X, p2.X) && tempP.X < System.Math.Max(p1.X, p2.X))
                        {
                            intersectPoint = tempP;
                        }
                    }
                }
            }
            else
            {
                // A vertical load line takes the first diagram point accepted by IsOnYAxis.
                intersectPoint = interDiagram.Find(IsOnYAxis);
            }

            return intersectPoint;
        }

        /// <summary>
        /// The calc set point 
        /// </summary>
        /// <param name="data">
        /// The ProjectData data.
        /// </param>
        /// <param name="z">
        /// The double z.
        /// </param>
        /// <param name="my">
        /// The double my.
        /// </param>
        /// <param name="mz">
        /// The double mz.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AddLoadPoint(ProjectData data, double z, double my, double mz)
        {
            ObservableDataSource<Point> pointsSource = new ObservableDataSource<Point>();

            // Coordinates are the negated moments in diagram units. For example, N = -500 and e =
            // 0.1 give 0.05.
            double tempx = -z * my / 1000, tempz = -z * mz / 1000;

            pointsSource.Collection.Add(new Point(tempx, tempz));
            // The collection is replaced, not appended to, so it always holds this single load
            // point.
            data.Issue.Analysis.Current.InteractionDiagramPoints = pointsSource;
        }

        /// <summary>
        /// Checks the axial force against the limits of the section.
        /// </summary>
        /// <param name="reinforcementY">
        /// The reinforcement in direction y.
        /// </param>
        /// <param name="reinforcementZ">
        /// The reinforcement in direction z.
        /// </param>
        /// <param name="axialForce">
        /// The axial force.
        /// </param>
        /// <param name="shape">
        /// The shape settings.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CheckAxialForceLimits(double reinforcementY, double reinforcementZ, double axialForce, ShapeSettings shape)
        {
            // Negative force is compression, checked against the concrete area at Fcd plus the
            // weaker direction's steel at Fyd.
            if (axialForce < 0)
            {
                double compressionLimit = System.Math.Min(
                                              reinforcementY * Fyd,
                                              reinforcementZ * Fyd) +
                                          (shape.Area * Fcd);
                if (axialForce < -compressionLimit)
                {
                    throw new Exception((string)GetIterationOverflowMessage());
                }

                return;
            }

            // In tension only the weaker direction's steel counts. For example, AsY = 1000, AsZ =
            // 800 and Fyd = 435 give a limit of 348000, and a force of 0 passes whenever the areas
            // are not negative.
            double tensionLimit = System.Math.Min(
                reinforcementY * Fyd,
                reinforcementZ * Fyd);
            if (axialForce > tensionLimit)
            {
                throw new Exception((string)GetIterationOverflowMessage());
            }
        }
    }
}
