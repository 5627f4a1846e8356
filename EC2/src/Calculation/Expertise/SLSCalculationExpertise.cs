/*
 * Computes serviceability (SLS) stresses in a reinforced section for every SLS load case: first on
 * the whole transformed section (phase I), then on a section reduced to its compressed concrete
 * plus all bars (phase II). Phase II is iterative: a neutral axis is found from the vertex
 * stresses, the compressed outline is cut along it, section properties and stresses are
 * recomputed, and the loop repeats until the stop check passes or the iteration cap is hit.
 * Geometry, axis transforms and section properties come from CommonCalculation. The stress
 * calculations here rely on the designData vertex and rod order matching the generated contours
 * and bars.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;

using BraveRex.Data;

using EC2.Data;

using EC2.Data.Expertise;

using EC2.Data.Expertise.Database.Rows;


namespace EC2.Calculation.Expertise
{
    using Math = System.Math;
    /// <summary>
    /// Has no fields, so calls do not affect one another; every result is built from the arguments
    /// of the call.
    /// </summary>
    public class SLSCalculationExpertise
    {

        /// <summary>
        /// Calculatioj expertise for each complex load case SLS
        /// </summary>
        /// <param name="designData"></param>
        /// <param name="expertiseData"></param>
        /// <param name="xBetonSLS"></param>
        /// <param name="Es"></param>
        /// <param name="concrete"></param>
        /// <returns></returns>
        internal List<SLSCalculationExpertiseResults> CalculateExpertiseSLS(ExpertiseDesignData designData,
                                                                     ExpertiseParametersData expertiseData,
                                                                     double xBetonSLS, double Es,
                                                                     BraveRex.Data.Material concrete, double phiEff, double lengthCoeff)

        {
            // Gets at most one entry per SLS load case, in input order; a load whose compressed
            // zone cannot be found throws instead.
            List<SLSCalculationExpertiseResults> results = new List<SLSCalculationExpertiseResults>();
          

            //1.перебираем все КСН для предельных состояний ПС
            var slsLoads = designData.Loads.Where(l => l.CaseType == LoadCaseType.SLS);

            foreach (var load in slsLoads)
            {
                // A new result object per load, so each list stored in it belongs to that load
                // alone.
                SLSCalculationExpertiseResults result = new SLSCalculationExpertiseResults();

                CommonCalculation commonCalculation = new CommonCalculation();

                #region  PHASE I  Находим координаты контуров бетонной частии центра давления армтуры в каждом контуре

                List<List<Point>> zones;
                List<Point> centerOfGravityForZones;
                List<ReinforcementBar> allReinforcementBars;


                // The contours, the per-zone points and the bar list are rebuilt for every load
                // from designData with lengthCoeff. The phase II loop later cuts zones against the
                // neutral axis, so each load starts from fresh geometry.
                CommonCalculation.GenerateEdgeAndReinforcementLists(designData, out zones, out centerOfGravityForZones, out allReinforcementBars, lengthCoeff);

                #endregion

                #region PHASE I  Находим приведенные  сечения ( т.е. с учетом приведения к бетону  части сеченния из другого материала

                result.SectionCharacteristicsForPhaseI = commonCalculation.CalculateSectionCharacteristicForCompositeSection(zones, allReinforcementBars, xBetonSLS);
                #endregion

                #region 2222222выбираем положения осей, координата центра давления, приведенные сечения 

                double phi = result.SectionCharacteristicsForPhaseI.RotationAngleOfCoordinate;
                Point cpS = result.SectionCharacteristicsForPhaseI.COGcoordinates;
                // Is_ holds the central moment about X and Ix_ the one about Y; the stress
                // formulas below divide by them in that pairing.
                double Is_ =result.SectionCharacteristicsForPhaseI.MomentOfIntertiaInCentral_X;
                double Ix_ = result.SectionCharacteristicsForPhaseI.MomentOfIntertiaInCentral_Y;
                double Ixy = result.SectionCharacteristicsForPhaseI.MomentOfIntertiaInCentral_XY;
                double Area = result.SectionCharacteristicsForPhaseI.Area;

                #endregion

                #region 3333333после приложения ктсн , ищем зоны растяжения, зоны сжатия со своими параметраим

                //вычисляем коорданаты стержней в новых координатах
                var allReinforcementBarsInBendingAxis = CommonCalculation.TranformReinforcementCoordinateToBendingAxis(phi, cpS, allReinforcementBars);
              
                //вычисляем координаты контура зоны в новых координатах
                List<List<Point>> zoneEdgeLinesInBendingAxis = CommonCalculation.TranformEdgeCoordinateToBendingAxis(phi, cpS, zones);



                //находим напряжения от нормальной силы с моментом, + проверяем контур зоны сжаьия в отношении нулевых напряжений
                result.Id = load.Id;
                // My is negated before the rotation, so a positive input My gives the opposite
                // bending sign from Mz in the stress formulas below.
                var My = -load.My;
                var Mz = load.Mz;
                var stressInEdge = new List<double>();


                ResultsForRod results1;

                // Rotates the moment vector into the principal axes; with phi = 0 the values stay
                // loadMomentX = My and loadMomentY = Mz.
                var loadMomentX = My * Math.Cos(phi) + Mz * Math.Sin(phi);
                var loadMomentY = -My * Math.Sin(phi) + Mz * Math.Cos(phi);
                // The force point lies on the side that the moments compress (negative stresses
                // below), where the compressed zone is kept. When |N| < 10 the force is treated as
                // zero and the eccentricity is set to 0, which avoids dividing by a near-zero
                // force. For example, Mz = 50 and N = -200 give an eccentricity of -0.25.
                var eccentricityXDirection = Math.Abs(load.N) < 10 ? 0 : -Mz / Math.Abs(load.N);
                var eccentricityYDirection = Math.Abs(load.N) < 10 ? 0 : My / Math.Abs(load.N);
                // The pole used later to pick the compressed side of the cut contours is the
                // centroid shifted by both eccentricities.
                var newBendingCenter = new Point(eccentricityXDirection + cpS.X, eccentricityYDirection + cpS.Y);

                // i runs over every vertex of every contour, so designData.Vertices must list the
                // vertices in the same order and count as zones.
                int i = 0;
                var stressInVertices = new List<ResultForVertices>();
                foreach (var edge in zoneEdgeLinesInBendingAxis)
                {
                    foreach (Point point in edge)
                    {
                       
                        var stressVertex = new ResultForVertices();
                        stressVertex.VertexNumber = designData.Vertices[i].RowNumber;
                        stressVertex.Coord = new Point(designData.Vertices[i].X, designData.Vertices[i].Y);

                        // The vertex stress is -Mx·y/I_X + My·x/I_Y - N/A, with compression
                        // negative. For example, N = 100 on Area = 50 with no moments gives -2 at
                        // every vertex.
                        var stress1 = loadMomentX / Is_ * point.Y;

                        var stress2 = loadMomentY / Ix_ * point.X;
                        var stress3 = -load.N / Area;

                        stressVertex.Stress = -stress1 + stress2 + stress3;
                        stressInEdge.Add(-stress1 + stress2 + stress3);
                       
                        i++;
                        stressInVertices.Add(stressVertex);
                    }
                    // Stores the same list each pass, so after the loop it holds the stresses of
                    // all contours in vertex order.
                    result.StressInEdgePhaseI = stressInEdge;
                   
                }

                #region СНИП 5.03.01-84 . Стр.36 . п7.31 б)

                // Проверка предельных состояний второй группы. Арматура в расчетн серч
                // в центре тяжести каждого стежня
                int number = 1;

                // number is the 1-based bar number reported in the result, number2 the 0-based
                // index into designData.Rods, which must follow the order of allReinforcementBars.
                int number2 = 0;
                var Stresses = new List<ResultsForRod>();

                foreach (var rod in allReinforcementBarsInBendingAxis)
                {
                    results1 = CalculateStressInRod(xBetonSLS, concrete, Is_, Ix_, Area,
                                                    load, loadMomentX, loadMomentY, number,
                                                    rod);
                    results1.Coord = designData.Rods[number2].Coord;
                    results1.Diam = designData.Rods[number2].Diameter;

                    number++;
                    number2++;

                    Stresses.Add(results1);
                }
                #endregion

                #endregion

                #region 44444444уточняем зоны сжатия

                List<double> stressesInCompressedPart = stressInEdge;
                bool needForNewNeutralAxis = true;
                var compressedPartEdges = new List<List<Point>>();
                var pointsWithNeutralAxis = new List<MyPoint>();
                // Before any cut, the points from centerOfGravityForZones form the single starting
                // outline that the first iteration works on.
                compressedPartEdges.Add(centerOfGravityForZones);

                int iteration = 0;
                // maxIterationCount limits the outer search; criticalNumber limits the inner
                // retries when an axis crosses the outline in fewer than two points.
                const int maxIterationCount = 10000;
                int k = 0;
                const int criticalNumber = 1000;

                // Holds a default line rather than null, so .Value on the first pass is valid;
                // NeutralAxisTranslate only reads it when the outline is empty or fully
                // compressed.
                LinearEquation? neutralAxis = default(LinearEquation);
                // Step, in coordinate units, by which a fully compressed section moves the
                // previous axis on each iteration.
                double lineDisplacement = 0.1;
                bool tooFewNeutralPoints = false;

                // метод половинного приближения
                for (; needForNewNeutralAxis & iteration < maxIterationCount; iteration++)
                {
                    // Tries to place the axis through zero-stress points on the outline edges; a
                    // null result means fewer than two sign changes were found.
                    neutralAxis = NeutralAxisTranslate(stressesInCompressedPart, compressedPartEdges, neutralAxis.Value, ref lineDisplacement);

                    if (!neutralAxis.HasValue)
                    {
                        // если нулевой оси нету, то смещаем до тех пор , пока не будет оси или
                        // не будет полностью сокатая зона.
                        neutralAxis = IncreaseCompressedPartOfEdge(stressesInCompressedPart, compressedPartEdges);
                    }

                    // The axis is only usable if it adds at least two intersection points to the
                    // zone contours; otherwise the outline could not be split.
                    pointsWithNeutralAxis = CommonCalculation.AddNeutralPointsToList(neutralAxis, zones);
                    tooFewNeutralPoints = pointsWithNeutralAxis.Count(t => t.IsAdditional) < 2;

                    k = 0;
                    // Retries with the line through the two most compressed vertices; after more
                    // than criticalNumber failed attempts the load case is aborted with an
                    // exception.
                    while (tooFewNeutralPoints)
                    {
                        neutralAxis = IncreaseCompressedPartOfEdge(stressesInCompressedPart, compressedPartEdges);
                        pointsWithNeutralAxis = CommonCalculation.AddNeutralPointsToList(neutralAxis, zones);

                        tooFewNeutralPoints = pointsWithNeutralAxis.Count(t => t.IsAdditional) < 2;
                        ++k;
                        if (k > criticalNumber)
                        {
                            throw new Exception(Properties.Resources.NoCompressionSLSZone);
                        }
                    }

                    // The new outline is the part of the zones on the side of the axis selected by
                    // CommonCalculation using newBendingCenter; it replaces the previous outline.
                    compressedPartEdges = CommonCalculation.ReturnCompressedPartOfEdgeParts(neutralAxis, zones, newBendingCenter, compressedPartEdges);

                    // Phase II properties are taken from the cut outline together with every bar,
                    // so tensioned bars stay in the section while concrete outside the outline
                    // drops out.
                    SectionCharacteristics sectionCharacteristicsPhaseII = commonCalculation.CalculateSectionCharacteristicForCompositeSection(compressedPartEdges, allReinforcementBars, xBetonSLS);

                    double phi1 = sectionCharacteristicsPhaseII.RotationAngleOfCoordinate;
                    Point cpS1 = sectionCharacteristicsPhaseII.COGcoordinates;
                    double area1 = sectionCharacteristicsPhaseII.Area;

                    double inertiaMomentInX = sectionCharacteristicsPhaseII.MomentOfIntertiaInCentral_X;
                    double inertiaMomentInY = sectionCharacteristicsPhaseII.MomentOfIntertiaInCentral_Y;

                    double inertiaMomentInXY = sectionCharacteristicsPhaseII.MomentOfIntertiaInCentral_XY;

                    var CharactiristicsCentral =
                        CommonCalculation.CalculateCharacteristicsInCental(inertiaMomentInX,
                                                                           inertiaMomentInY,
                                                                           inertiaMomentInXY);

                    // The rotation used from here on is element 3 of the array returned by
                    // CalculateCharacteristicsInCental, replacing RotationAngleOfCoordinate.
                    phi1 = CharactiristicsCentral[3];

                    double areaForRods = sectionCharacteristicsPhaseII.Area;
                    stressesInCompressedPart = new List<double>();

                    // Same moment rotation as phase I, now with the phase II angle.
                    double Mxx = My * Math.Cos(phi1) + Mz * Math.Sin(phi1);
                    double Mee = -My * Math.Sin(phi1) + Mz * Math.Cos(phi1);

                    // после создания сечения переводим координаты контуров сечения и стержней в оси симметрик
                    List<List<Point>> linesInCoordinate = CommonCalculation.TranformEdgeCoordinateToBendingAxis(phi1, cpS1, compressedPartEdges);

                    List<ReinforcementBar> reinforcementBars = CommonCalculation.TranformReinforcementCoordinateToBendingAxis(phi1, cpS1, allReinforcementBars);

                    var allResultsForVertices = new List<ResultForVertices>();

                    #region Контур бетона
                    // The stresses are collected in the same order as linesInCoordinate, which is
                    // the order the next iteration's axis search expects.
                    foreach (var lineInCoordinate in linesInCoordinate)
                    {
                        foreach (Point point in lineInCoordinate)
                        {
                            var resultForVertex = new ResultForVertices();
                            resultForVertex.Coord = point;

                            var stress1 = Mxx / inertiaMomentInX * point.Y;

                            var stress2 = Mee / inertiaMomentInY * point.X;
                            // Uses the reduced area, so the same N produces a larger uniform
                            // stress than in phase I.
                            var stress3 = -load.N / area1;

                            resultForVertex.Stress = -stress1 + stress2 + stress3;
                            stressesInCompressedPart.Add(-stress1 + stress2 + stress3);
                            allResultsForVertices.Add(resultForVertex);
                        }
                    }
                    #endregion

                    List<ResultsForRod> rodResults = new List<ResultsForRod>();
                    number = 1;
                    number2 = 0;

                    #region Метод ПСР
                    // Проверка предельных состояний второй группы. Арматура в расчетн серч
                    // в центре тяжести каждого стежня
                    foreach (var rod in reinforcementBars)
                    {
                        var se1 = CalculateStressInRod(xBetonSLS, concrete, inertiaMomentInX, inertiaMomentInY, areaForRods, load,
                                                    Mxx, Mee, number, rod);
                        se1.Coord = designData.Rods[number2].Coord;
                        se1.Diam = designData.Rods[number2].Diameter;

                        rodResults.Add(se1);
                        number++;
                        number2++;
                    }
                    #endregion

                    // Keeps the compressive and zero stresses for the stop check.
                    List<double> negativeStresses = stressesInCompressedPart.FindAll(t => t <= 0);

                    // Another iteration is needed while the compressive stresses are large by that
                    // check's measure, or while no compressed outline remains and N is zero or
                    // compressive (the && binds before ||).
                    needForNewNeutralAxis = WhetheCompressionSignIsGreeterThenAverageStressValue(negativeStresses, neutralAxis);
                    needForNewNeutralAxis = needForNewNeutralAxis || compressedPartEdges.Count == 0 && load.N <= 0;

                    // Results are stored once, on the iteration that ends the loop, either by
                    // passing the check or by reaching the cap; earlier phase II values are
                    // discarded.
                    if (!needForNewNeutralAxis || iteration == maxIterationCount - 1)
                    {
                        #region  Find stests In Coordinate
                        result.ResultsForVerticesInPhaseI = stressInVertices;

                        // Compression is negative, so the minimum vertex stress is the largest
                        // compression; an empty outline reports 0.
                        result.MaximumStressInConcretePHII = allResultsForVertices.Count == 0
                                                                 ? 0
                                                                 : allResultsForVertices.Min(t => t.Stress);

                        result.ResultsForRodsInPhaseI = Stresses;
                        #endregion

                        result.CompressionAreaInPhaseII = compressedPartEdges;

                        result.SectionCharacteristicsForPhaseII = sectionCharacteristicsPhaseII;

                        result.ResultsForRodsInPhaseII = rodResults;


                        results.Add(result);
                    }
                }
                #endregion
            }

            return results;
        }

        #region Other methods


        
        /// <summary>
        /// Builds a trial neutral axis through the two vertices with the lowest (most compressive)
        /// stresses and shifts it by 1e-5 so both points fall just on one side. Needs at least two
        /// points and stressInVertex entries for every point in flattened order.
        /// </summary>
        public LinearEquation?  IncreaseCompressedPartOfEdge( List<double> stressInVertex, List<List<Point>> edgeOfcompressedPart)
        {
            var pointsWithstresses = new List<PointWithStess>();

            var id = 0;

            foreach (var list in edgeOfcompressedPart)
            {
                foreach (var point in list)
                {
                    // Id is the position in the flattened list, which is also the index into
                    // stressInVertex.
                    pointsWithstresses.Add(new PointWithStess() { Id = id, Point = point, Stress = stressInVertex[id] });
                    id++;
                }
            }


            // Ascending order puts the most negative stresses first, so pointA and pointB are the
            // two most compressed points.
            pointsWithstresses = pointsWithstresses.OrderBy(t => t.Stress).ToList();

            // находим напряжения на каждых из концов контуров КСН


            var pointA = pointsWithstresses[0];
            var pointB = pointsWithstresses[1];


            LinearEquation line;

            // проверяем вертикальная, горизНонтальна или наклонная линии



          
                line= CommonCalculation.CalcLineEquationBetweenTwoPoints(pointA.Point, pointB.Point);

                // A shift of 1e-5 moves the line off pointA and pointB, so they are no longer
                // exactly on it.
                var length = 1e-5;

                if (!line.IsNotFunction)
                {
                    bool isAnyPointAbove = false;

                    foreach (var pointWithStress in pointsWithstresses)
                    {
                        // For a line y = A·x + B, a point is above when its Y exceeds the line's
                        // value at its X; one such point is enough to set the flag.
                        isAnyPointAbove = isAnyPointAbove || line.ReturnY(pointWithStress.Point.X) < pointWithStress.Point.Y;
                    }

                    // If any point is above, B is lowered by 1e-5, otherwise raised; e.g. B = 2
                    // becomes 1.99999 when a point lies above.
                    line.CoeffB = isAnyPointAbove ? line.CoeffB - length : line.CoeffB + length;
                }
                else
                {
                    bool isAnyPointLeft = false;

                    foreach (var pointWithStress in pointsWithstresses)
                    {
                        // A vertical line has no Y value, so the test uses X0_ifNotFunc and looks
                        // for points left of it.
                        isAnyPointLeft = isAnyPointLeft || line.X0_ifNotFunc > pointWithStress.Point.X;
                    }

                    line.X0_ifNotFunc = isAnyPointLeft ? line.X0_ifNotFunc + length : line.X0_ifNotFunc - length;
                }

                return line;
           
        }

        /// <summary>
        /// Places the neutral axis through zero-stress points found by linear interpolation along
        /// outline edges, treating each contour as closed. stressInEdge must hold one stress per
        /// vertex in the same flattened order as edgePointList.
        /// </summary>
        private LinearEquation? NeutralAxisTranslate(List<double> stressInEdge, List<List<Point>> edgePointList, LinearEquation previousAxis, ref double lineDisplacement)
        {
            var zeroStressPoints = new List<Point>();
            LinearEquation? neutralAxis = null;

            // The section is either fully compressed (all stresses < 0) or has no compressed
            // outline. The previous axis is shifted by lineDisplacement along B, a vertical axis
            // along x, instead of being searched on the edges.
            if (edgePointList.Count == 0 || stressInEdge.Max() < 0)
            {
                neutralAxis = new LinearEquation { CoeffA = previousAxis.CoeffA, CoeffB = previousAxis.CoeffB + lineDisplacement,
                    IsNotFunction = previousAxis.IsNotFunction, X0_ifNotFunc = previousAxis.X0_ifNotFunc + lineDisplacement };
                return neutralAxis;
            }

            int stressIndex = 0;

            foreach (var edge in edgePointList)
            {
                for (int k = 0; k < edge.Count; k++)
                {
                    var point = edge[k];
                    var nextPoint = k + 1 < edge.Count ? edge[k + 1] : edge[0];
                    var stressInPoint = stressInEdge[stressIndex];
                    // The stress index runs across all contours. On the last vertex of a
                    // contour the next point wraps to edge[0], and the next stress wraps to the
                    // stress of that same contour's first vertex.
                    var stressInNextPoint = k + 1 < edge.Count ? stressInEdge[stressIndex + 1] : stressInEdge[stressIndex - k];

                    // A strictly negative product means the stress changes sign along the edge; an
                    // edge ending at exactly zero stress yields no point.
                    if (stressInPoint * stressInNextPoint < 0)
                    {
                        zeroStressPoints.Add(CalculateWhereStressIsZero(stressInPoint, stressInNextPoint, point, nextPoint));
                    }

                    stressIndex++;
                }

                // zeroStressPoints accumulates across contours, so after the last contour the axis
                // passes through the first two zero points found overall, or is null if fewer than
                // two exist.
                neutralAxis = zeroStressPoints.Count >= 2
                                  ? CommonCalculation.CalcLineEquationBetweenTwoPoints(zeroStressPoints[0], zeroStressPoints[1])
                                  : null;
            }

            return neutralAxis;
        }

        /// <summary>
        /// Finds the zero-stress point on an edge by treating stress as linear in X and,
        /// separately, in Y, taking the root of each line y = A·x + B. For example, stress -10 at
        /// (0, 0) and 30 at (4, 2) gives x = 1 and y = 0.5, a quarter of the way along the edge.
        /// </summary>
        public System.Windows.Point CalculateWhereStressIsZero(double stressInPoint, double stressInNextPoint, System.Windows.Point point, System.Windows.Point nextPoint)
        {
            var firstPoint = new System.Windows.Point(point.X, stressInPoint);
            var secondPoint = new System.Windows.Point(nextPoint.X, stressInNextPoint);


            var line = CommonCalculation.CalcLineEquationBetweenTwoPoints(firstPoint, secondPoint);

            double zeroStressX;
            double zeroStressY;

            // When both ends share X, stress cannot be a function of X, so the edge's own X is
            // used.
            if (point.X == nextPoint.X || line.IsNotFunction)
            {
                zeroStressX = point.X;
            }
            else
            {
                zeroStressX = -line.CoeffB / line.CoeffA;
            }

            var coord1 = new System.Windows.Point(point.Y, stressInPoint);
            var coord2 = new System.Windows.Point(nextPoint.Y, stressInNextPoint);

            var line1 = CommonCalculation.CalcLineEquationBetweenTwoPoints(coord1, coord2);

            // Same case for Y: a horizontal edge keeps its Y.
            if (point.Y == nextPoint.Y || line1.IsNotFunction)
            {
                zeroStressY = point.Y;
            }
            else
            {
                zeroStressY = -line1.CoeffB / line1.CoeffA;
            }

            return new System.Windows.Point(zeroStressX, zeroStressY);
        }

        

#endregion

        /// <summary>
        /// Returns true only when an axis exists and the sum of the compressive stress magnitudes
        /// exceeds (count / 2) · 1000 with integer division. For example, stresses -400, -700 and
        /// -100 sum to 1200 against 3 / 2 · 1000 = 1000, so another iteration follows. With no axis
        /// it returns false.
        /// </summary>
        private bool WhetheCompressionSignIsGreeterThenAverageStressValue(List<double> negativeStresses,
                                                                    LinearEquation? neutralAxis)
        {
            if (neutralAxis != null)
            {
                var averageNegativeForce = 0.0;

                foreach (var stress in negativeStresses)
                {
                    averageNegativeForce += Math.Abs(stress);
                }

                return averageNegativeForce > negativeStresses.Count / 2 * 1000;
            }

            return false;

        }
        

        /// <summary>
        /// сеткгента в стержне по усилиям
        /// или в указанной точке по известным напряжениям 
        /// </summary>
        /// <param name="loadLoadCaseSiS"></param>
        /// <param name="concrete"></param>
        /// <param name="inertiaMomentX"></param>
        /// <param name="inertiaMomentY"></param>
        /// <param name="area"></param>
        /// <param name="Mxx1"></param>
        /// <param name="Mxy1"></param>
        /// <param name="num"></param>
        /// <param name="rod"></param>
        /// <returns></returns>
        private static  ResultsForRod CalculateStressInRod(double kBeton, BraveRex.Data.Material concrete,
                                      double inertiaMomentX,
                                      double inertiaMomentY,
                                      double area,
                                      ComplexLoadRow loadLoadCaseSiS,
                                      double Mxx1,
                                      double Mxy1,
                                      int num,
                                      ReinforcementBar rod)
        {
            // Uses principal-axis moments and bar coordinates already rotated about the centroid
            // of the section the properties come from.
            var results = new ResultsForRod();

                double stress1;

                double stress2;

                double stress3;

                      // Bar stresses are the concrete stresses at the bar scaled by kBeton, with
                      // the opposite sign: compression in a bar is positive, tension negative.
                      stress1 = (Mxx1 / inertiaMomentX) * rod.Coordinate.Y * kBeton;

                      // Combined with the other terms this gives kBeton times the negated concrete
                      // stress; e.g. with kBeton = 7 and a concrete stress of -2 at the bar, the
                      // bar stress is 14.
                      stress2 = (Mxy1 / inertiaMomentY) * rod.Coordinate.X * kBeton;

                // напряжения от продольно силы
                stress3 = kBeton * loadLoadCaseSiS.N / area;

                // результаты по стержневой арматуре
               results.Stress =
                        stress1 - stress2 + stress3;

                // Деформации
                var strain = results.Stress / rod.YoungModulus;
                // The strain comes from the bar's own Young's modulus, so bars of different
                // materials can give different strains at equal stress.
                results.Strain = strain;
                
                results.RodNumber = num;

                return results;
        }

        /// <summary>
        /// Pairs an outline vertex with its stress so that sorting by stress keeps the two
        /// together; Id is the vertex's position before sorting.
        /// </summary>
        public struct PointWithStess
        {
            public int Id;
            public Point Point;
            public double Stress;
        }
    }
}
