/*
 * Computes geometric section properties for a reinforced concrete cross-section: centroids, areas,
 * second moments of area, principal axes and the compressed part cut off by a neutral axis.
 * Coordinates are plain doubles on WPF Point values; triangles come from a triangulator, and steel
 * bars are treated as points that carry an area. Composite properties are built by summing
 * triangle and bar contributions about the origin or about a shifted centroid, then rotating to
 * principal axes. The compression-zone routines insert neutral-axis crossings into the outline,
 * build a half-plane polygon on the force side, and intersect the two with Clipper on coordinates
 * scaled by 100000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EC2.Calculation.Expertise;
using EC2.Data;
using EC2.Data.Expertise;
using EC2.Calculation;
using EC2.Data.Expertise.Database.Rows;
using System.Windows;
using System.Windows.Markup;
using System.Runtime.CompilerServices;
using ClipperLib;

namespace EC2.Calculation
{
    using Math = System.Math;
    /// <summary>
    /// Declares no fields, so the instance and static methods share no state and can be called in
    /// any order.
    /// </summary>
    public class CommonCalculation
    {
        /// <summary>
        /// Calculation of center of gravity of section divided into parts along the x axis
        /// </summary>
        /// <param name="sectionEdge"></param>
        /// <returns>return coordinates "x" and "y"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[] CalculateGeometricCenterOfGravityForSection(SectionEdge sectionEdge)
        {
            // Splits the section into vertical strips along x, treats each strip as a trapezoid,
            // and sums its area and static moments to get the centroid as moment divided by area.
            double leftHeight, rightHeight, partWidth,
                   topLeftCorner, botLeftCorner, topRightCorner, botRightCorner;

            double XarisGravityCenter, YarisGravityCenter;
            double[] parts, partStaticMoments;
            double[][] pointsPartWhereSectionExist;

            double sumArea, sumStaticMomentAboutX, sumStaticMomentAboutY;

            leftHeight = 0d;
            rightHeight = 0d;
            partWidth = 0d;
            sumStaticMomentAboutX = 0d;
            sumStaticMomentAboutY = 0d;
            sumArea = 0d;
            topLeftCorner = 0d;
            topRightCorner = 0d;
            botLeftCorner = 0d;
            botRightCorner = 0d;

            // Each entry is an [x0, x1] pair bounding one strip; strips are taken in array order
            // and must not overlap, or their area would be counted twice.
            pointsPartWhereSectionExist = sectionEdge.partsOfEdge;

            for (int i = 0; i < pointsPartWhereSectionExist.Length; i++)
            {
                parts = pointsPartWhereSectionExist[i];

                // Index 0 of the returned pair is used as the top ordinate and index 1 as the
                // bottom ordinate at the given abscissa; each abscissa is queried twice, once per
                // index.
                topLeftCorner = sectionEdge.ReturnTopAndBottomvalueOfEdge(parts[0])[0];
                topRightCorner = sectionEdge.ReturnTopAndBottomvalueOfEdge(parts[1])[0];
                botLeftCorner = sectionEdge.ReturnTopAndBottomvalueOfEdge(parts[0])[1];
                botRightCorner = sectionEdge.ReturnTopAndBottomvalueOfEdge(parts[1])[1];

                partWidth = parts[1] - parts[0];
                leftHeight = topLeftCorner - botLeftCorner;
                rightHeight = topRightCorner - botRightCorner;

                partStaticMoments = CalculateStaticMomentsOfEdgePart(parts, topLeftCorner, botLeftCorner, topRightCorner, botRightCorner);
                // Trapezoid area of the strip; it equals the rectangle-plus-triangles split used
                // for the moments only while the lower of the two tops stays at or above the
                // higher of the two bottoms.
                sumArea += (leftHeight + rightHeight) / 2 * partWidth;

                sumStaticMomentAboutX += partStaticMoments[0];
                sumStaticMomentAboutY += partStaticMoments[1];
            }
            // Example: one strip from x=0 to 2 with tops 4 and 2 and bottoms 0 gives area 6,
            // moment about X 9.333 and about Y 5.333, so the centroid is (0.889, 1.556). An empty
            // parts array gives 0/0, which is NaN for doubles.
            YarisGravityCenter = sumStaticMomentAboutX / sumArea; //calculation of gravity center CenterOfGravity 
            XarisGravityCenter = sumStaticMomentAboutY / sumArea; //calculation of gravity center CenterOfGravity 


            return new double[] { XarisGravityCenter, YarisGravityCenter };
        }


        /// <summary>
        /// Calculation of static moments of edge part, divided into a rectangle and two triangles
        /// </summary>
        /// <returns>return sum of area multiplied by "y" and sum of area multiplied by "x"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double[] CalculateStaticMomentsOfEdgePart(double[] partX, double topLeft, double botLeft, double topRight, double botRight) //partX-[x0,x1], topLeft - top at x0, botLeft - bottom at x0, topRight - top at x1, botRight - bottom at x1
        {
            // Splits a trapezoidal strip into a central rectangle and up to two right triangles,
            // one above it and one below, and sums area times centroid for each part.
            double rectangleArea, rectangleCenterX, rectangleCenterY,
                   topTriangleArea, topTriangleCenterX, topTriangleCenterY,
                   botTriangleArea, botTriangleCenterX, botTriangleCenterY;

            // The rectangle runs from the higher bottom to the lower top, so both sloped edges lie
            // entirely in the triangles.
            rectangleCenterY = (Math.Min(topLeft, topRight) + Math.Max(botLeft, botRight)) / 2;
            rectangleCenterX = (partX[0] + partX[1]) / 2;
            rectangleArea = (Math.Min(topLeft, topRight) - Math.Max(botLeft, botRight)) * (partX[1] - partX[0]);

            // The top triangle sits on the rectangle's top and its tall vertical side is on the
            // higher side; its centroid lies one third of the way from that side, so the higher x
            // appears once and the lower twice in the averages.
            if (topLeft >= topRight)
            {
                topTriangleCenterY = (topLeft + topRight + topRight) / 3;
                topTriangleCenterX = (partX[0] + partX[0] + partX[1]) / 3;
                topTriangleArea = (partX[1] - partX[0]) * (topLeft - topRight) / 2;
            }
            else
            {
                topTriangleCenterY = (topLeft + topLeft + topRight) / 3;
                topTriangleCenterX = (partX[0] + partX[1] + partX[1]) / 3;
                topTriangleArea = (partX[1] - partX[0]) * (topRight - topLeft) / 2;
            }

            // The bottom triangle hangs below the rectangle and its tall side is on the
            // lower-bottom side; equal bottoms give a zero-area triangle that adds nothing.
            if (botLeft >= botRight)
            {
                botTriangleCenterY = (botLeft + botLeft + botRight) / 3;
                botTriangleCenterX = (partX[0] + partX[1] + partX[1]) / 3;
                botTriangleArea = (partX[1] - partX[0]) * (botLeft - botRight) / 2;
            }
            else
            {
                botTriangleCenterY = (botLeft + botRight + botRight) / 3;
                botTriangleCenterX = (partX[0] + partX[0] + partX[1]) / 3;
                botTriangleArea = (partX[1] - partX[0]) * (botRight - botLeft) / 2;
            }

            // Element 0 is the moment about the X axis (area times y) and element 1 about the Y
            // axis (area times x); the caller divides them in that order to get y and x of the
            // centroid.
            return new double[] { rectangleArea * rectangleCenterY + topTriangleArea * topTriangleCenterY + botTriangleArea * botTriangleCenterY,
                                  rectangleArea * rectangleCenterX + topTriangleArea * topTriangleCenterX + botTriangleArea * botTriangleCenterX };
        }





        /// <summary>
        /// Solve the point where lines are crossed
        /// </summary>
        /// <param name="neutralAxisEquation"></param>
        /// <param name="equationBetweenForceAndSteel"></param>
        /// <returns>Return the point</returns>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point CalculatePointWhereLineCrossed(LinearEquation neutralAxisEquation, LinearEquation equationBetweenForceAndSteel)
        {
            double indexX, indexY;
            indexX = 0d; indexY = 0d;

            // Both lines are y = A*x + B, so the crossing comes from equating them; a line flagged
            // as not a function is vertical at X0_ifNotFunc.
            if ((neutralAxisEquation.IsNotFunction == false) && (equationBetweenForceAndSteel.IsNotFunction == false))
            {
                // x = (B1 - B2) / (A2 - A1). Equal slopes divide by zero, which for doubles gives
                // infinity or NaN instead of throwing.
                indexX = (neutralAxisEquation.CoeffB - equationBetweenForceAndSteel.CoeffB) / (equationBetweenForceAndSteel.CoeffA -
                                                                                              neutralAxisEquation.CoeffA);

                indexY = neutralAxisEquation.ReturnY(indexX);
                
            }
            else
            {
                // One vertical line fixes x directly and the other line supplies y.
                if (neutralAxisEquation.IsNotFunction == true && equationBetweenForceAndSteel.IsNotFunction == false)
                {
                    indexX = neutralAxisEquation.X0_ifNotFunc;
                    indexY = equationBetweenForceAndSteel.ReturnY(indexX);
                }
                else
                {
                    // When both lines are vertical no single crossing exists and an exception is
                    // thrown.
                    if ((neutralAxisEquation.IsNotFunction == false) && (equationBetweenForceAndSteel.IsNotFunction == true))
                    {
                        indexX = equationBetweenForceAndSteel.X0_ifNotFunc;
                        indexY = neutralAxisEquation.ReturnY(indexX);
                    }
                    else
                        throw new Exception("Oba pryamye nesuschestvuyut");
                }
            }

            return new Point(indexX,indexY);
            
        }


        /// <summary>
        /// Generate the list of edge parts, list of reinforcement
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="edgeWithParts"></param>
        /// <param name="edgePointList"></param>
        /// <param name="reinforcementList"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GenerateEdgeAndReinforcementLists(ExpertiseDesignData inputData, out List<List<Point>> edgeWithParts, out List<Point> edgePointList, out List<ReinforcementBar> reinforcementList, double fyd)
        {
            // Builds one outer contour from the vertices in their given order and one bar per rod
            // with the design strength fyd.
            edgeWithParts = new List<List<Point>>(); //List where edge consist with points
            edgePointList = new List<Point>(); //points from ExpertiseDesignData

            reinforcementList = new List<ReinforcementBar>();//List where consist reinforcement


            foreach (var item in inputData.Vertices)
            {
                edgePointList.Add(item.Coord);
            }
            // The outer list holds the same List instance as edgePointList, so later changes
            // through either reference show in both.
            edgeWithParts.Add(edgePointList);

            foreach (var rod in inputData.Rods)
            {
                reinforcementList.Add(new ReinforcementBar(rod.Coord, rod.Diameter, fyd));
            }

        }
        

        /// <summary>
        /// Calculation of center of gravity for Compression zone by Triangle
        /// </summary>
        /// <param name="triangleList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[] CalculateGeometricCenterOfGravityForTriangulateSection(List<MyTriangle> triangleList)
        {
            // Area-weighted mean of triangle centroids; the returned array is [x, y, total area].
            double sumTriangleArea, sumTriangleAreaGravityCenterMultY, sumTriangleAreaGravityCenterMultX,
                   triangleArea, triangleCenterOfGravityX, triangleCenterOfGravityY;

            sumTriangleAreaGravityCenterMultY = 0.0;
            sumTriangleAreaGravityCenterMultX = 0.0;
            sumTriangleArea = 0.0;

            foreach (var triangle in triangleList)
            {
                triangleArea = CalculateTriangleArea(triangle);
                triangleCenterOfGravityX = CalculateXgravityCenterForTriangle(triangle);
                triangleCenterOfGravityY = CalculateYgravityCenterForTriangle(triangle);

                sumTriangleAreaGravityCenterMultY += triangleCenterOfGravityY * triangleArea;
                sumTriangleAreaGravityCenterMultX += triangleCenterOfGravityX * triangleArea;
                sumTriangleArea += triangleArea;

            }
            // An empty triangle list yields 0/0, so both coordinates are NaN and the area is 0.
            var compResX = sumTriangleAreaGravityCenterMultX / sumTriangleArea; //calculation of gravity center CenterOfGravity 
            var compResY = sumTriangleAreaGravityCenterMultY / sumTriangleArea; //calculation of gravity center CenterOfGravity 
            return new double[] { compResX, compResY, sumTriangleArea }; 
        }


        /// <summary>
        /// Calculation of Xaxis triangle gravity center
        /// </summary>
        /// <param name="triangle"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double CalculateXgravityCenterForTriangle(MyTriangle triangle)
        {
            // A triangle's centroid is the mean of its three vertices.
            return (triangle.Vertex1.X + triangle.Vertex2.X + triangle.Vertex3.X) / 3;
        }

        /// <summary>
        /// Calculation of Yaxis triangle gravity center
        /// </summary>
        /// <param name="triangle"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double CalculateYgravityCenterForTriangle(MyTriangle triangle)
        {
            return (triangle.Vertex1.Y + triangle.Vertex2.Y + triangle.Vertex3.Y) / 3;
        }

        /// <summary>
        /// Calculation of triangle area
        /// </summary>
        /// <param name="triangle"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double CalculateTriangleArea(MyTriangle triangle)
        {
            double x1, x2, x3, y1, y2, y3;
            Point corner1, corner2, corner3;
            double area_of_triangle;

            corner1 = triangle.Vertex1;
            corner2 = triangle.Vertex2;
            corner3 = triangle.Vertex3;

            x1 = corner1.X;
            x2 = corner2.X;
            x3 = corner3.X;

            y1 = corner1.Y;
            y2 = corner2.Y;
            y3 = corner3.Y;

            // Half the absolute cross product of two edge vectors; the absolute value makes the
            // result independent of vertex order. Example: (0,0), (4,0), (0,3) gives 0.5 * |4*3 -
            // 0*0| = 6.
            area_of_triangle = 0.5 * Math.Abs(((x2 - x1) * (y3 - y1)) - ((y2 - y1) * (x3 - x1)));

            return area_of_triangle;
        }


        /// <summary>
        /// Calculation of moments of inertia of triangle
        /// </summary>
        /// <param name="triangle"></param>
        /// <returns>[Ix,Iy,Ixy]</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[] CalculateMomentOfIntertiaForTriangle(MyTriangle triangle)
        {
            // Second moments of area of a triangle about the origin of its own coordinates, not
            // about its centroid; callers shift triangles first to get values about another point.
            double corner1X, corner1Y,
                   corner2X, corner2Y,
                   corner3X, corner3Y,
                   area;

            const int denominatorForMomentOfInertia = 12;


            corner1X = triangle.Vertex1.X;
            corner2X = triangle.Vertex2.X;
            corner3X = triangle.Vertex3.X;
            corner1Y = triangle.Vertex1.Y;
            corner2Y = triangle.Vertex2.Y;
            corner3Y = triangle.Vertex3.Y;

            area = CalculateTriangleArea(triangle);


            double[] Momentsofinertia = new double[3];//[Ix,Iy,Ixy]

            // A/12 times the sum of squared pairwise sums equals A/6 times
            // (y1²+y2²+y3²+y1y2+y2y3+y3y1), the standard exact form for Ix about the origin.
            Momentsofinertia[0] = area / denominatorForMomentOfInertia * (Math.Pow(corner1Y + corner2Y, 2) +
                                                                        Math.Pow(corner2Y + corner3Y, 2) +
                                                                        Math.Pow(corner1Y + corner3Y, 2));

            Momentsofinertia[1] = area / denominatorForMomentOfInertia * (Math.Pow(corner1X + corner2X, 2) +
                                                                        Math.Pow(corner2X + corner3X, 2) +
                                                                        Math.Pow(corner1X + corner3X, 2));


            // Product of inertia: each vertex's own x*y counts twice and each mixed pair once, all
            // scaled by A/12.
            Momentsofinertia[2] = area / denominatorForMomentOfInertia * (2 * corner1X * corner1Y +
                                                                        2 * corner2X * corner2Y +
                                                                        2 * corner3X * corner3Y +
                                                                        corner1X * corner2Y +
                                                                        corner1X * corner3Y +
                                                                        corner2X * corner1Y +
                                                                        corner2X * corner3Y +
                                                                        corner3X * corner1Y +
                                                                        corner3X * corner2Y);


            return Momentsofinertia;
        }




        /// <summary>
        /// Moves every triangle so concreteCOG becomes the origin, then sums the per-triangle [Ix,
        /// Iy, Ixy]; concreteCOG is read as [x, y].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[] CalculateConcreteMomentOfIntertia(List<MyTriangle> triangleList, double[] concreteCOG)
        {
            double sumMomentOfIntertia_X, sumMomentOfIntertia_Y, sumMomentOfIntertia_XY;

            sumMomentOfIntertia_X = 0d;
            sumMomentOfIntertia_Y = 0d;
            sumMomentOfIntertia_XY = 0d;
            foreach (var triangle in TransformTriangleList(concreteCOG, triangleList))
            {
                double[] CalculatedCogParameters;
                CalculatedCogParameters = CalculateMomentOfIntertiaForTriangle(triangle);

                sumMomentOfIntertia_X += CalculatedCogParameters[0];
                sumMomentOfIntertia_Y += CalculatedCogParameters[1];
                sumMomentOfIntertia_XY += CalculatedCogParameters[2];
            }
            return new double[] { sumMomentOfIntertia_X, sumMomentOfIntertia_Y, sumMomentOfIntertia_XY };
        }


        /// <summary>
        /// Area-weighted centroid of the given bars; an empty list returns NaN coordinates because
        /// sumArea stays 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point CalculateCenterOfGravityForTensionedSteel(List<ReinforcementBar> reinforcementBarList)
        {
            double sumMultAreaAndYaxis, sumMultAreaAndXaxis, sumArea;
            

            sumMultAreaAndYaxis = 0d;
            sumMultAreaAndXaxis = 0d;
            sumArea = 0d;

            foreach (var nominalBar in reinforcementBarList)
            {
               

                sumMultAreaAndYaxis += (nominalBar.Area * nominalBar.Coordinate.Y); //bending axe 
                sumMultAreaAndXaxis += (nominalBar.Area * nominalBar.Coordinate.X); //bending axe 

                sumArea += nominalBar.Area;
                
            }
            return new Point(sumMultAreaAndXaxis / sumArea, sumMultAreaAndYaxis / sumArea);
        }

        /// <summary>
        /// Treats each bar as a point area and sums A*y², A*x² and A*x*y about concreteCOG; the
        /// result is [Ix, Iy, Ixy, total area].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[] CalculateSteelMomentsOfIntertiaAndArea(List<ReinforcementBar> reinforcementBarList, double[] concreteCOG)
        {
            double sum_I_x, sum_I_Y, sum_I_XY, sumArea;

            // The shifted coordinates are stored as COG minus bar position, the opposite sign to
            // TransformTriangleList; squares and the product of two negated values are unchanged,
            // so the sums are the same.
            List<ReinforcementBar> TransformnewCoord = TranformSteelToConcreteCOG(reinforcementBarList, concreteCOG);

            sum_I_x = 0d;
            sum_I_Y = 0d;
            sum_I_XY = 0d;
            sumArea = 0d;

            foreach (var rod in TransformnewCoord)
            {
                sumArea += rod.Area;
                // The bars' own inertia about their centres is not added, only the parallel-axis
                // term.
                sum_I_x += rod.Area * rod.Coordinate.Y * rod.Coordinate.Y;
                sum_I_Y += rod.Area * rod.Coordinate.X * rod.Coordinate.X;
                sum_I_XY += rod.Area * rod.Coordinate.X * rod.Coordinate.Y;
            }

            return new double[] { sum_I_x, sum_I_Y, sum_I_XY, sumArea };
        }

        /// <summary>
        /// Builds new bars at the centroid-relative position with the same diameter and strength;
        /// the input list and its bars are left as they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<ReinforcementBar> TranformSteelToConcreteCOG(List<ReinforcementBar> reinforcementBarList, double[] CenterOfGravityCoordinates)
        {
            List<ReinforcementBar> newReinforcementCoordList = new List<ReinforcementBar>();

            foreach (var rod in reinforcementBarList)
            {
                newReinforcementCoordList.Add(new ReinforcementBar(new Point(CenterOfGravityCoordinates[0] - rod.Coordinate.X,
                                                                            CenterOfGravityCoordinates[1] - rod.Coordinate.Y),
                                                                            rod.Diameter,
                                                                            rod.fy));
            }
            return newReinforcementCoordList;
        }
        /// <summary>
        /// allows to move bending axe to gravity center
        /// </summary>
        /// <param name="CenterOfGravityCoordinates"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MyTriangle> TransformTriangleList(double[] CenterOfGravityCoordinates, List<MyTriangle> triangleList)
        {
            // Returns new triangles translated so the given [x, y] point becomes the origin;
            // vertex order is kept, so area signs and orientation are preserved.
            double Xvertex1, Xvertex2, Xvertex3,
                    Yvertex1, Yvertex2, Yvertex3,
                    xDist, yDist;

            List<MyTriangle> newTrianglesList = new List<MyTriangle>(); 

            xDist = CenterOfGravityCoordinates[0];
            yDist = CenterOfGravityCoordinates[1];
            
            foreach (var triangle in triangleList)
            {
                Xvertex1 = triangle.Vertex1.X - xDist;
                Xvertex2 = triangle.Vertex2.X - xDist;
                Xvertex3 = triangle.Vertex3.X - xDist;

                Yvertex1 = triangle.Vertex1.Y - yDist;
                Yvertex2 = triangle.Vertex2.Y - yDist;
                Yvertex3 = triangle.Vertex3.Y - yDist;

                MyTriangle newTriangle = new MyTriangle(new Point(Xvertex1, Yvertex1),
                    new Point(Xvertex2, Yvertex2),
                    new Point(Xvertex3, Yvertex3));

                newTrianglesList.Add(newTriangle);
            }
            return newTrianglesList;
        }


        /// <summary>
        /// Calculate area, center of gravity and principal moments of inertia of section with reinforcement
        /// </summary>
        /// <param name="edgeofSection"></param>
        /// <param name="reinforcement"></param>
        /// <param name="alfa_e"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SectionCharacteristics CalculateSectionCharacteristicForCompositeSection(List<List<Point>> edgeofSection, List<ReinforcementBar> reinforcement, double alfa_e)
        {

            //First convert edges and reinforcement with coefficient alfa_e
            var resForNominalConrete = new double[] { 0.0, 0.0, 0.0, 0.0 };

            // Transformed section: the concrete polygon area is taken in full and each bar adds
            // alfa_e times its area at its own position.
            double idealConretePartArea = 0;
            foreach (var edge in edgeofSection)
            {
                // Each contour is triangulated here and again for the inertia loop below, so the
                // triangulator is expected to return the same triangles both times.
                foreach (var triangle in (new MyTriangulator()).Triangulate(edge))
                {
                    var Area = CalculateTriangleArea(triangle);
                    idealConretePartArea += Area;
                    resForNominalConrete[1] += Area * CalculateYgravityCenterForTriangle(triangle);
                    resForNominalConrete[2] += Area * CalculateXgravityCenterForTriangle(triangle);
                }               
            }
            foreach (var reinf in reinforcement)
            {
                // Steel contributes as an equivalent concrete area, e.g. a 314 mm² bar with alfa_e
                // = 6 adds 1884 mm².
                idealConretePartArea += reinf.Area * alfa_e;
                resForNominalConrete[1] += reinf.Area * reinf.Coordinate.Y * alfa_e;
                resForNominalConrete[2] += reinf.Area * reinf.Coordinate.X * alfa_e;
            }

            resForNominalConrete[0] = idealConretePartArea;
            // After these divisions index 0 holds the total area, index 1 the centroid y and index
            // 2 the centroid x.
            resForNominalConrete[1] = resForNominalConrete[1] / idealConretePartArea;
            resForNominalConrete[2] = resForNominalConrete[2] / idealConretePartArea;
            //Find Gc

            double ig_X, ig_Y, ig_XY;
            ig_X = 0;
            ig_Y = 0;
            ig_XY = 0;
            ////Calculate moment of intertia                                                                                        

            foreach (var edge in edgeofSection)
            {
                var area = (new MyTriangulator()).Triangulate(edge);
                // The centroid is passed as [x, y], so indices 2 and 1 are swapped back into that
                // order.
                var resForTrust = CalculateConcreteMomentOfIntertia(area, new double[] { resForNominalConrete[2], resForNominalConrete[1] });
                
                ig_X += resForTrust[0];
                ig_Y += resForTrust[1];
                ig_XY += resForTrust[2];
            }

            foreach (var reinf in reinforcement)
            {
                // Bars add only the parallel-axis terms about the composite centroid, scaled by
                // alfa_e like their area.
                var valDeltaX = -resForNominalConrete[2] + reinf.Coordinate.X;
                var valDeltaY = -resForNominalConrete[1] + reinf.Coordinate.Y;
                ig_X += reinf.Area * (valDeltaY * valDeltaY) * alfa_e;
                ig_Y += reinf.Area * (valDeltaX * valDeltaX) * alfa_e;
                ig_XY += reinf.Area * (valDeltaX * valDeltaY) * alfa_e;
            }

            //Transform these results to principal axes
            {
                // The returned moments are about principal axes through the centroid, together
                // with the rotation angle reported by CalculateCharacteristicsInCental.
                var resu = CalculateCharacteristicsInCental(ig_X, ig_Y, ig_XY);
                return new SectionCharacteristics() { Area = idealConretePartArea, COGcoordinates = new Point(resForNominalConrete[2], resForNominalConrete[1]), MomentOfIntertiaInCentral_X = resu[0], MomentOfIntertiaInCentral_XY = resu[2], MomentOfIntertiaInCentral_Y = resu[1], RotationAngleOfCoordinate = resu[3] };
            }
        }

        /// <summary>
        /// Return principal inertia moments
        /// </summary>
        /// <param name="momentXtransf"></param>
        /// <param name="momentYtransf"></param>
        /// <param name="momentXYtransf"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static  double [] CalculateCharacteristicsInCental(double momentXtransf, double momentYtransf, double momentXYtransf)
        {
            // Principal moments are the mean of Ix and Iy plus or minus the radius of Mohr's
            // circle. Example: Ix=100, Iy=50, Ixy=0 gives 75 ± 25, so 100 and 50.
            double eps=1e-6;
            double I_Xmax = (momentXtransf + momentYtransf)/2 + Math.Sqrt(Math.Pow((momentXtransf - momentYtransf)/2,2) + Math.Pow(momentXYtransf,2));
            double I_Ymin = (momentXtransf + momentYtransf) / 2 - Math.Sqrt(Math.Pow((momentXtransf - momentYtransf) / 2, 2) + Math.Pow(momentXYtransf, 2));
            // When Ix equals Iy this divides by zero; the result is used only when the guard below
            // lets it through.
            double tanDoubleAlpha = (-2 * momentXYtransf) / (momentXtransf - momentYtransf);
            double alpha = 0.0;
            // With Ix equal to Iy and Ixy near zero every axis is principal, so alpha stays 0 and
            // the 0/0 case is skipped. With equal moments but nonzero Ixy the tangent is infinite,
            // Atan gives ±π/2 and alpha becomes ∓π/4.
            if (Math.Abs(momentXtransf - momentYtransf) >= eps || Math.Abs(momentXYtransf) >= eps)
            {
                // Atan returns values in (-π/2, π/2), so alpha lies in [-π/4, π/4] and always
                // picks the principal axis nearest the original X axis.
                alpha = -0.5 * Math.Atan(tanDoubleAlpha);
            }
            double Ixy_main=0.0;
            // The product of inertia after rotating by alpha, which is zero up to rounding on
            // principal axes; it is left at 0 when alpha is negligible.
            if (Math.Abs(alpha) >= eps)
            {
                Ixy_main = (momentXtransf - momentYtransf) / 2 * Math.Sin(2 * alpha) + momentXYtransf * Math.Cos(2 * alpha);
            }
            // For a near-zero angle the larger moment would otherwise move onto X even when the
            // original Iy is larger; swapping keeps each value on its own axis. Example: Ix=50,
            // Iy=100 returns [50, 100, 0, 0] instead of [100, 50, 0, 0].
            if (Math.Abs(alpha) < 0.01 && Math.Abs(momentXtransf - momentYtransf) > eps && momentXtransf < momentYtransf)
            {
                return new double[]{I_Ymin, I_Xmax, Ixy_main, alpha};
            }
            return new double[]{I_Xmax, I_Ymin, Ixy_main, alpha};
        }

        
       

        /// <summary>
        /// Allow to calculate the values of coordinates of points of a system of cartesian 
        /// coordinates, in case of rotationing of old system coordinates’ axes by a definite angle
        /// </summary>
        /// <param name="oldCoordOfForce"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point CalculateNewCoordinates(Point oldCoordOfForce, double angle)
        {
            // Expresses a point in axes rotated by angle about the origin; the point stays fixed
            // and the axes turn. Example: angle π/2 maps (1, 0) to about (0, -1).
            var x = oldCoordOfForce.X * Math.Cos(angle) + oldCoordOfForce.Y * Math.Sin(angle);
            var y = -oldCoordOfForce.X * Math.Sin(angle) + oldCoordOfForce.Y * Math.Cos(angle);

            return new Point(x, y);
        }
                       
        /// <summary>
        /// Calculate exponent
        /// </summary>
        /// <param name="fck"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double CalculateExponent(double fck)
        {
            double temp;

            // fck is given in pascals and converted to megapascals so the thresholds below are in
            // MPa.
            fck /= 1000000;

            if (fck < 50)
            {
                return 2;
            }

            // Example: fck = 60 MPa gives temp = 0.3 and 1.4 + 23.4 * 0.0081 = 1.590; at exactly
            // 50 MPa the formula gives 2.0, matching the lower branch.
            temp = 0.01 * (90 - fck);
            return 1.4 + 23.4 * Math.Pow(temp, 4);
        }


        /// <summary>
        /// Allows to return the newest steel coordinates
        /// </summary>
        /// <param name="reinforcement"></param>
        /// <returns></returns>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ReinforcementBar> TranformReinforcementCoordinateToBendingAxis(LinearEquation neutralAxisEquation, Point centerOfBending, List<ReinforcementBar> reinforcementList)
        {
            
            // The slope's angle turns the neutral axis into the new x axis: a unit step along the
            // line, (cos θ, sin θ), maps to (1, 0).
            double angle = Math.Atan(neutralAxisEquation.CoeffA);
            
            // A vertical axis has no usable slope, so the angle computed above is replaced with
            // π/2.
            if (neutralAxisEquation.IsNotFunction == true)
            {
                
                angle = Math.PI / 2;
                
            }
            
            List<ReinforcementBar> newReinforecementList = new List<ReinforcementBar>();            
            

            foreach (var rod in reinforcementList)
            {
                // Each bar is first shifted so centerOfBending becomes the origin and then
                // rotated; the new bars keep diameter and strength, and the input list is not
                // changed.
                newReinforecementList.Add(new ReinforcementBar(CalculateNewCoordinates(new Point(rod.Coordinate.X - centerOfBending.X, rod.Coordinate.Y - centerOfBending.Y), angle), rod.Diameter, rod.fy));
            }


            return newReinforecementList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ReinforcementBar> TranformReinforcementCoordinateToBendingAxis(double angle, Point centerOfBending, List<ReinforcementBar> reinforcementList)
        {

            // Same transform as the overload above, with the rotation angle given directly instead
            // of derived from a line.
            List<ReinforcementBar> newReinforecementList = new List<ReinforcementBar>();

            foreach (var rod in reinforcementList)
            {
                newReinforecementList.Add(new ReinforcementBar(CalculateNewCoordinates(new Point(rod.Coordinate.X - centerOfBending.X, rod.Coordinate.Y - centerOfBending.Y), angle), rod.Diameter, rod.fy));
            }


            return newReinforecementList;
        }

        /// <summary>
        ///  Allows to return points of section where coordinates were transformed
        /// </summary>
        /// <param name="edgePointParts"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<Point>> TranformEdgeCoordinateToBendingAxis(LinearEquation neutralAxisEquation, Point centerOfnewCoord, List<List<Point>> edgePointParts)
        {
            // Transforms every contour point with the same shift-then-rotate as the reinforcement
            // overloads, returning new lists in the same nesting and order.
            List<List<Point>> newEdgePoints = new List<List<Point>>();
            double angle = Math.Atan(neutralAxisEquation.CoeffA);
            
            if (neutralAxisEquation.IsNotFunction == true)
            {                
                angle = Math.PI / 2;
            }
            
            foreach (var section in edgePointParts)
            {
                List<Point> PointList = new List<Point>();
                foreach (var point in section)
                {                   
                    PointList.Add(CalculateNewCoordinates(new Point(point.X- centerOfnewCoord.X, point.Y - centerOfnewCoord.Y), angle ));                   
                }
                newEdgePoints.Add(PointList);
            }
            return newEdgePoints;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<Point>> TranformEdgeCoordinateToBendingAxis(double angle, Point centerOfnewCoord, List<List<Point>> edgePointParts)
        {
            // Same as the overload above, with the angle given directly.
            List<List<Point>> newEdgePoints = new List<List<Point>>();


            foreach (var section in edgePointParts)
            {
                List<Point> PointList = new List<Point>();
                foreach (var point in section)
                {
                    PointList.Add(CalculateNewCoordinates(new Point(point.X - centerOfnewCoord.X, point.Y - centerOfnewCoord.Y), angle));
                }
                newEdgePoints.Add(PointList);
            }
            return newEdgePoints;
        }


        /// <summary>
        /// Return line equation between to points from edge
        /// </summary>
        /// <param name="pointA"></param>
        /// <param name="pointB"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LinearEquation CalcLineEquationBetweenTwoPoints(Point pointA, Point pointB)
        {
            double temp;
            LinearEquation lineEq = new LinearEquation();
            double eps = 1e-8;
            double coeffB, coeffA, div;

            // Points whose x differ by less than 1e-8 are treated as a vertical line; only
            // IsNotFunction and X0_ifNotFunc are set in that case.
            div = pointB.X - pointA.X;
            if (Math.Abs(div) < eps)
            {
                lineEq.IsNotFunction = true;
                lineEq.X0_ifNotFunc = pointB.X;
                return lineEq;
            }
            temp = pointB.Y - pointA.Y;

            coeffA = (temp / div);
            // B comes from y = A*(x - xA) + yA. Example: (1, 2) and (3, 6) give A = 2 and B = 0.
            coeffB = ((temp / div) * (-pointA.X) + pointA.Y);
            LinearEquation result = new LinearEquation();
            result.CoeffA = coeffA;
            result.CoeffB = coeffB;
            result.IsNotFunction = false;
            return result;
        }


        /// <summary>
        /// Replace neutral Points to list
        /// </summary>
        /// <param name="neutralAxisEquation"></param>
        /// <param name="edgePointList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MyPoint> AddNeutralPointsToList(LinearEquation? neutralAxisEquation, List<List<Point>> edgePointList)
        {
            // Flattens all contours into one list, emitting each vertex with flag false, followed
            // by any neutral-axis crossing on the edge to the next vertex with flag true. With a
            // null axis only the vertices come back.
            List<MyPoint> edgePointWithNeutral = new List<MyPoint>();
            //for every edge, fill edgepointWithNeutral, calculate where we have neutral axe, add to list every point of edges 
            //and on the border of the axe add new points
            foreach (var section in edgePointList)
            {
                for (int i = 0, c = section.Count; i < c; i++) //cancle point and find line between two points ,find points where th edges are cross
                {
                    Point pointA = section[i];
                    // The last vertex pairs with the first, so the closing edge is also tested.
                    Point pointB = ((i + 1 < c) ? section[i + 1] : section[0]);

                    // The start vertex is added before any crossing, so crossings appear in
                    // walking order between their two end vertices.
                    edgePointWithNeutral.Add(new MyPoint(pointA, false));

                    double minX = Math.Min(pointA.X, pointB.X);
                    double maxX = Math.Max(pointA.X, pointB.X);

                    LinearEquation lineEq = default(LinearEquation);
                    double x, minY, maxY;
                    x = 0.0;
                    if (neutralAxisEquation != null)
                    {
                        if (neutralAxisEquation.Value.IsNotFunction == false)
                        {
                            if (Math.Abs(minX - maxX) > 1e-12)
                            {
                                lineEq = CalcLineEquationBetweenTwoPoints(pointA, pointB);
                                
                                // Crossing of two non-vertical lines; parallel lines give an
                                // infinite or NaN x, which fails the range test so no point is
                                // added.
                                x = (lineEq.CoeffB - neutralAxisEquation.Value.CoeffB) / (neutralAxisEquation.Value.CoeffA - lineEq.CoeffA);

                                // Strict bounds exclude crossings at a vertex; that vertex is
                                // already in the list, so it is not duplicated.
                                if (x > minX && x < maxX)
                                {
                                    edgePointWithNeutral.Add(new MyPoint(x, lineEq.ReturnY(x), true));
                                }
                            }                            
                            
                            else
                            {
                                // A vertical edge (x span at most 1e-12) is crossed where the
                                // axis's y at that x falls strictly between the edge's end
                                // ordinates.
                                minY = Math.Min(pointA.Y, pointB.Y);
                                maxY = Math.Max(pointA.Y, pointB.Y);
                                x = minX;
                                if (neutralAxisEquation.Value.ReturnY(x) > minY & neutralAxisEquation.Value.ReturnY(x) < maxY)
                                {
                                    edgePointWithNeutral.Add(new MyPoint(x, neutralAxisEquation.Value.ReturnY(x), true));
                                }
                            }
                        }
                        else
                        {
                            // A vertical axis crosses a non-vertical edge at x = X0; vertical
                            // edges are skipped here because they are parallel to it.
                            if (minX != maxX)
                            {
                                lineEq = CalcLineEquationBetweenTwoPoints(pointA, pointB);
                                x = neutralAxisEquation.Value.X0_ifNotFunc;
                                if (x > minX && x < maxX)
                                {
                                    edgePointWithNeutral.Add(new MyPoint(x, lineEq.ReturnY(x), true));
                                }
                            }
                        }
                    }
                }
            }
            return edgePointWithNeutral;
        }


        /// <summary>
        /// Divide polygon 
        /// </summary>
        /// <param name="neutralAxisEquation"></param>
        /// <param name="edgePointList"></param>
        /// <param name="forceCoord"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<Point>> ReturnCompressedPartOfEdge(LinearEquation? neutralAxisEquation, List<Point> edgePointList, Point forceCoord) // first point X,Y  second
        {
            // Wraps the single contour in a list so it follows the same path as the multi-contour
            // overload.
            List<List<Point>> listOfSectionOfEdge = new List<List<Point>>();
            listOfSectionOfEdge.Add(edgePointList);

            List<MyPoint> edgePointWithNeutral = AddNeutralPointsToList(neutralAxisEquation, listOfSectionOfEdge);

            return RemoveTensionedPart(edgePointWithNeutral, forceCoord, neutralAxisEquation,null,edgePointList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<List<Point>> ReturnCompressedPartOfEdgeParts(LinearEquation? neutralAxis, List<List<Point>> edgeWithParts, Point forceCoord, List<List<Point>> edgeOfcompressedPart)
        {
            // Uses the first contour as the polygon argument; the crossings come from all
            // contours.
            List<MyPoint> edgePointWithNeutral = AddNeutralPointsToList(neutralAxis, edgeWithParts);

            return RemoveTensionedPart(edgePointWithNeutral, forceCoord, neutralAxis, edgeWithParts, edgeWithParts[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<Point>> ReturnCompressedPartOfEdge(LinearEquation? neutralAxisEquation, List<List<Point>> edgePointList, Point forceCoord) // first point X,Y  second
        {
            

            // Adds crossings for every contour before clipping; edgePointList must hold at least
            // one contour because index 0 is read.
            List<MyPoint> edgePointWithNeutral = AddNeutralPointsToList(neutralAxisEquation, edgePointList);
            

            return RemoveTensionedPart(edgePointWithNeutral, forceCoord, neutralAxisEquation, edgePointList, edgePointList[0]);
        }

        /// <summary>
        /// Allows to find if point is in the polygon
        /// </summary>
        /// <param name="polygon"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckThatPointIsInsidePolygon(List<Point> polygon, Point point)
        {
            // Casts a ray from the point toward +x and counts the edges it crosses; an odd count
            // means inside.
            int count = 0;
            for (int i = 0; i < polygon.Count; i++)
            {
                Point vertex1 = polygon[i];
                Point vertex2 = ((i + 1 < polygon.Count) ? polygon[i + 1] : polygon[0]);

                // Each edge covers its y range with the lower end excluded and the upper included,
                // so a ray through a shared vertex counts once; horizontal edges are skipped.
                if ((point.Y > Math.Min(vertex1.Y, vertex2.Y)) &&
                    (point.Y <= Math.Max(vertex1.Y, vertex2.Y)) &&
                    (point.X <= Math.Max(vertex1.X, vertex2.X)) &&
                    (vertex1.Y != vertex2.Y))
                {

                    double indexX = (point.Y - vertex1.Y) * (vertex2.X - vertex1.X) / (vertex2.Y - vertex1.Y) + vertex1.X;

                    if (vertex1.X == vertex2.X || point.X <= indexX)
                        count++;
                }
            }
            // Example: square (0,0), (4,0), (4,4), (0,4) and point (1,1): only the edge at x = 4
            // is crossed, count 1, so inside.
            if (count % 2 != 0)
                return true;
            else
                return false;
        }




        /// <summary>
        /// Remove points lying outside of polygon
        /// </summary>
        /// <param name="edgePointWithNeutral"></param>
        /// <param name="oldCoordOfForce"></param>
        /// <param name="neutralAxisEquation"></param>
        /// <param name="beforecompressedPart"></param>
        /// <param name="sectionPolygon"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<Point>> RemoveTensionedPart(List<MyPoint> edgePointWithNeutral, Point oldCoordOfForce, LinearEquation? neutralAxisEquation, List<List<Point>> beforecompressedPart, List<Point> sectionPolygon)
        {
            
                // Returns the part of the section on the force side of the neutral axis as one or
                // more polygons, or an empty list when the two regions do not overlap.
                List<List<Point>> result = new List<List<Point>>();
            //for every edge find points of compress part, using clipper to combine polygons
            List<List<IntPoint>> compPart;
            List<IntPoint> sectionPolClipper;
            List<List<IntPoint>> abovePolygon;

            {
                // The section outline with its axis crossings becomes the clip polygon in scaled
                // integer coordinates.
                sectionPolClipper = ConvertPointListToIntPointList(edgePointWithNeutral);
                compPart = new List<List<IntPoint>>
                {
                    sectionPolClipper
                };
            }
            {
                // The subject polygon is the section's bounding box cut to the half on the force's
                // side of the axis.
                List<IntPoint> abovePolygonPoints = FindANDRemovePointsOutSidePolygon(edgePointWithNeutral, neutralAxisEquation, oldCoordOfForce);
                abovePolygon = new List<List<IntPoint>>
                {
                    abovePolygonPoints
                };
            }

                
            // Intersecting the outline with that half-box keeps only the compressed region;
            // non-convex outlines can yield several disjoint polygons.
            Clipper clipper = new Clipper();
            clipper.AddPaths(compPart, PolyType.ptClip, true);
            clipper.AddPaths(abovePolygon, PolyType.ptSubject, true);
                
            List<List<IntPoint>> outputPolygons = new List<List<IntPoint>>();
            // NonZero fill is used for both polygons, so any area enclosed by the outline counts
            // as inside whatever its winding direction.
            clipper.Execute(ClipType.ctIntersection, outputPolygons, PolyFillType.pftNonZero, PolyFillType.pftNonZero);

            result = ConvertIntPointListToPointList(outputPolygons);

            return result;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<List<Point>> ConvertIntPointListToPointList(List<List<IntPoint>> polygons)
        {
            List<List<Point>> result = new List<List<Point>>();
            foreach (var polygon in polygons)
            {
                var temp = new List<Point>();
                foreach (var item in polygon)
                {
                    // Divides by the same 100000 factor used when converting to IntPoint,
                    // returning to the original units within the precision lost when truncating.
                    var edgeX = item.X / 100000.0;
                    var edgeY = item.Y / 100000.0;
                    temp.Add(new Point(edgeX, edgeY));
                }
                result.Add(temp);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<IntPoint> FindANDRemovePointsOutSidePolygon(List<MyPoint> edgePointWithNeutral, LinearEquation? neutralAxisEquation, Point forceCoord)
        {
            double maxX, minX, maxY, minY;
            // The bounding box corners are listed (minX,minY), (minX,maxY), (maxX,maxY),
            // (maxX,minY), so the axis crossings added next fall between the correct corners.
            maxX = edgePointWithNeutral.Max(x => x.X);
            minX = edgePointWithNeutral.Min(x => x.X);
            maxY = edgePointWithNeutral.Max(x => x.Y);
            minY = edgePointWithNeutral.Min(x => x.Y);
            List<Point> TempPoliygon = new List<Point>();//create polymon, contaitn all points from edgePointWithNeutral
            TempPoliygon.Add(new Point(minX, minY));
            TempPoliygon.Add(new Point(minX, maxY));
            TempPoliygon.Add(new Point(maxX, maxY));
            TempPoliygon.Add(new Point(maxX, minY));

            List<List<Point>> edgeWithParts = new List<List<Point>>();
            edgeWithParts.Add(TempPoliygon);

            // Example: box 0..10 by 0..10, axis y = 4 and force at (5, 8) yields corners plus
            // crossings (0,4) and (10,4); the filter below keeps (0,4), (0,10), (10,10), (10,4),
            // the upper half.
            List<MyPoint> edgeTempPointWithNeutral = AddNeutralPointsToList(neutralAxisEquation, edgeWithParts);

            bool verticeIsAboveTheNeut, verticeIsOnTheRightOfTheNeut;
            verticeIsAboveTheNeut = verticeIsOnTheRightOfTheNeut = false;

            // A force on or above a sloped axis selects the upper side; a force at or right of a
            // vertical axis selects the right side. Each flag is read only in the branch for its
            // axis type.
            if(neutralAxisEquation.Value.ReturnY(forceCoord.X) <= forceCoord.Y)
                verticeIsAboveTheNeut = true;

            if (neutralAxisEquation.Value.X0_ifNotFunc <= forceCoord.X)
                verticeIsOnTheRightOfTheNeut = true;


            List<MyPoint> edgePointTempWithNeutral = new List<MyPoint>();


            foreach (MyPoint item in edgeTempPointWithNeutral)
            {

                // Crossing points lie on the axis and bound the half-box, so they are always kept.
                if (item.IsAdditional == true)
                {
                    edgePointTempWithNeutral.Add(item);
                }
                else
                {
                    if (neutralAxisEquation.Value.IsNotFunction == false)
                    {
                        // A corner exactly on the axis passes both comparisons, but only one
                        // matches the flag, so it is added once.
                        if (item.Y >= neutralAxisEquation.Value.ReturnY(item.X))
                        {
                            if (verticeIsAboveTheNeut == true)
                            {
                                edgePointTempWithNeutral.Add(item);
                            }
                        }

                        if (item.Y <= neutralAxisEquation.Value.ReturnY(item.X))
                        {
                            if (verticeIsAboveTheNeut == false)
                            {
                                edgePointTempWithNeutral.Add(item);
                            }
                        }

                    }
                    else
                    {
                        if (item.X >= neutralAxisEquation.Value.X0_ifNotFunc)
                        {
                            if (verticeIsOnTheRightOfTheNeut == true)
                            {
                                edgePointTempWithNeutral.Add(item);
                            }
                        }

                        if (item.X <= neutralAxisEquation.Value.X0_ifNotFunc)
                        {
                            if (verticeIsOnTheRightOfTheNeut == false)
                            {
                                edgePointTempWithNeutral.Add(item);
                            }
                        }
                    }
                }
            }

            // The kept points stay in box walking order, so they still form a simple polygon.
            return ConvertPointListToIntPointList(edgePointTempWithNeutral);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<IntPoint> ConvertPointListToIntPointList(List<MyPoint> edgePointWithNeutral)
        {
            List<IntPoint> result = new List<IntPoint>();
            foreach (var point in edgePointWithNeutral)
            {
                // Scaling by 100000 keeps five decimal places; the cast truncates toward zero, so
                // 0.123456789 becomes 12345. Scaled values must fit in an int, which limits
                // coordinates to about ±21474 units.
                int pointX = (int)(point.X * 100000.0);
                int pointY = (int)(point.Y * 100000.0);
                result.Add(new IntPoint(pointX, pointY));
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CalculateCheckThatPointInTriangleMethodImprParamNumBound(MyPoint tempP1, Point middlePoint, MyPoint tempP2, List<Point> polygon)
        {
            double tempTriangleDotX, tempTriangleDotY;

            // Forms a triangle from the two points and the middle point and tests whether its
            // centroid lies inside the polygon.
            tempTriangleDotX = CalculateXgravityCenterForTriangle(new MyTriangle(tempP1.CnvToWinPoint(), middlePoint, tempP2.CnvToWinPoint()));
            
            tempTriangleDotY = CalculateYgravityCenterForTriangle(new MyTriangle(tempP1.CnvToWinPoint(), middlePoint, tempP2.CnvToWinPoint()));

            Point tempPoint = new Point(tempTriangleDotX, tempTriangleDotY);

            return CheckThatPointIsInsidePolygon(polygon, tempPoint);
        }

        /// <summary>
        /// Allows to find if a point is on the neutral axe
        /// </summary>
        /// <param name="point"></param>
        /// <param name="neutralAxisEquation"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPointOnAxis(MyPoint point, LinearEquation? neutralAxisEquation)
        {
            // Tolerance of 0.001 in the section's units, applied as a band on either side of the
            // axis.
            double accur = 0.001;
            bool checkYpoint = false;
            bool checkXpoint = false;


            if ((neutralAxisEquation != null) && (neutralAxisEquation.Value.IsNotFunction == false))
            {
                checkYpoint = (point.Y >= neutralAxisEquation.Value.ReturnY(point.X) - accur && point.Y <= neutralAxisEquation.Value.ReturnY(point.X) + accur);
                // For a sloped axis the point counts as on the axis if it is within tolerance
                // either vertically or horizontally of the line.
                checkXpoint = (point.X >= neutralAxisEquation.Value.ReturnX(point.Y) - accur && point.X <= neutralAxisEquation.Value.ReturnX(point.Y) + accur);
            }
            else
                if ((neutralAxisEquation != null) && (neutralAxisEquation.Value.IsNotFunction == true))
            {
                checkXpoint = (point.X <= neutralAxisEquation.Value.X0_ifNotFunc + accur && point.X >= neutralAxisEquation.Value.X0_ifNotFunc - accur);
            }
            else
                return false;

            // Either check passing is enough; a null axis never reaches here because it returns
            // false above.
            if (checkXpoint == false)
                return checkYpoint;
            else
                return true;
        }


        /// <summary>
        /// Allows to find if ppoint is on the edge
        /// </summary>
        /// <param name="polygon"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckThatPointIsOnEdge(List<Point> polygon, Point point)
        {
            // Tests whether the point lies strictly inside any edge of the closed polygon;
            // vertices themselves are not reported, and all comparisons are exact.
            bool checkThatPointIsOnEdge = false;
            for (int i = 0; i < polygon.Count; i++)
            {

                Point vertex1 = polygon[i];
                Point vertex2 = ((i + 1 < polygon.Count) ? polygon[i + 1] : polygon[0]);

                Point newVertex1 = (vertex1.X < vertex2.X) ? vertex1 : vertex2;
                Point newVertex2 = (vertex1.X > vertex2.X) ? vertex1 : vertex2;

                // For a vertical edge the point must share its x exactly and lie strictly between
                // its end ordinates.
                if (vertex1.X == vertex2.X)
                {
                    Point newVertex3 = (vertex1.Y > vertex2.Y) ? vertex1 : vertex2;
                    Point newVertex4 = (vertex1.Y < vertex2.Y) ? vertex1 : vertex2;

                    if (point.Y < newVertex3.Y && point.Y > newVertex4.Y && point.X == newVertex1.X)
                    {
                        checkThatPointIsOnEdge = true;
                        break;
                    }

                    continue;


                }

                if (point.X > newVertex1.X && point.X < newVertex2.X)
                {
                    double tempX1 = point.X - newVertex1.X;
                    double tempX2 = newVertex2.X - point.X;
                    double tempY1 = point.Y - newVertex1.Y;
                    double tempY2 = newVertex2.Y - point.Y;

                    // Compares the run over rise on both sides of the point. For a horizontal edge
                    // with the point at the same y, both ratios are positive infinity and compare
                    // equal.
                    if (tempX1 / tempY1 == tempX2 / tempY2)
                    {
                        checkThatPointIsOnEdge = true;
                        break;
                    }
                }

            }
            return checkThatPointIsOnEdge;
        }


    }
}
