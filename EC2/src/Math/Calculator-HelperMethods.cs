/*
 * Holds constant lookup tables for Calculator as private static readonly arrays of
 * System.Windows.Point, with each row one (X, Y) pair. The type initializer builds them once. At
 * that moment the MPaToValue, PromilToValue, FromPromil and FromGPa calls convert their literals,
 * so those columns hold whatever units the extensions return; the other tables keep raw numbers.
 * Key order differs: some tables run X ascending, some descending, and every PromilToValue table
 * has Y strictly ascending while X rises and falls. Because Point is a struct, readonly fixes only
 * the array reference, and the elements can still be overwritten.
 */
using System;
using System.Windows;

using BraveRex.Data;

#pragma warning disable 1591
namespace EC2.Math
{
    using Data;


    /// <summary>
    /// Contains all the mathematical methods for the solution elements.
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        /// Ten raw rows starting at the origin, so an X of zero pairs with a Y of zero. X jumps to
        /// 0.24, 0.37 and 0.43, then moves in even steps of 0.10 from 0.50 to 1.00. Y rises more
        /// slowly at the same time, by 0.01 or 0.02 per step, ending at 0.22.
        /// </summary>
        private static readonly Point[] Taulikis1ConcretePointData = new[]
                                                                         {
                                                                             new Point(0.00, 0.00),
                                                                             new Point(0.24, 0.08),
                                                                             new Point(0.37, 0.13),
                                                                             new Point(0.43, 0.15),
                                                                             new Point(0.50, 0.16),
                                                                             new Point(0.60, 0.18),
                                                                             new Point(0.70, 0.19),
                                                                             new Point(0.80, 0.20),
                                                                             new Point(0.90, 0.21),
                                                                             new Point(1.00, 0.22)
                                                                         };

        /// <summary>
        /// Ten raw rows from the origin to (5.33, 1.52). X advances in steps of about 0.67, with
        /// two steps of 0.33 between 0.67 and 1.33. Y/X stays close to 0.285 on every row; for
        /// example, 2.00 maps to 0.57 and 4.00 to 1.14. The table is therefore nearly a straight
        /// line through the origin.
        /// </summary>
        private static readonly Point[] Tkat81XAlfaTableData = new[]
                                                                   {
                                                                       new Point(0.00, 0.00),
                                                                       new Point(0.67, 0.19),
                                                                       new Point(1.00, 0.29),
                                                                       new Point(1.33, 0.38),
                                                                       new Point(2.00, 0.57),
                                                                       new Point(2.67, 0.76),
                                                                       new Point(3.33, 0.95),
                                                                       new Point(4.00, 1.14),
                                                                       new Point(4.67, 1.33),
                                                                       new Point(5.33, 1.52),
                                                                   };

        /// <summary>
        /// Nine rows where X falls from 0.67 to 0 while Y rises from 25.3 to 46.2 MPa, each
        /// converted by MPaToValue. X drops by about 0.08 per row and Y mostly grows by 2.6 MPa;
        /// the step from 27.9 to 30 is 2.1 and the step from 32.7 to 35.8 is 3.1. The largest
        /// stress sits on the last row, at X = 0.
        /// </summary>
        private static readonly Point[] Taulius1FcTableData = new[]
                                                                  {
                                                                      new Point(0.67, 25.3.MPaToValue()),
                                                                      new Point(0.58, 27.9.MPaToValue()),
                                                                      new Point(0.50, 30.MPaToValue()),
                                                                      new Point(0.42, 32.7.MPaToValue()),
                                                                      new Point(0.33, 35.8.MPaToValue()),
                                                                      new Point(0.25, 38.4.MPaToValue()),
                                                                      new Point(0.18, 41.MPaToValue()),
                                                                      new Point(0.10, 43.6.MPaToValue()),
                                                                      new Point(0, 46.2.MPaToValue())
                                                                  };

        /// <summary>
        /// Nineteen rows with Y strictly ascending from 0.3370‰ to 3.7‰ via PromilToValue. X stays
        /// between 1.6507 and 2, reaching exactly 2 at 1.17‰, and rises and falls several times.
        /// For example, 1.7501 at 1.8050‰ and 1.7511 at 2.0‰ nearly coincide, so only Y picks a
        /// single row. Its row (1.6565, 3.5‰) also appears in Tabl85_123CFx0XTableData.
        /// </summary>
        private static readonly Point[] Tabl85EpsilonCFx0XTableData = new[]
                                                                          {
                                                                              new Point(1.7617, 0.3370.PromilToValue()),
                                                                              new Point(1.9074, 0.5191.PromilToValue()),
                                                                              new Point(1.8371, 0.67.PromilToValue()),
                                                                              new Point(1.8187, 0.72.PromilToValue()),
                                                                              new Point(1.8916, 0.80.PromilToValue()),
                                                                              new Point(1.8630, 1.0179.PromilToValue()),
                                                                              new Point(2, 1.17.PromilToValue()),
                                                                              new Point(1.9481, 1.3179.PromilToValue()),
                                                                              new Point(1.8830, 1.53.PromilToValue()),
                                                                              new Point(1.8022, 1.7112.PromilToValue()),
                                                                              new Point(1.7501, 1.8050.PromilToValue()),
                                                                              new Point(1.7162, 1.8591.PromilToValue()),
                                                                              new Point(1.7511, 2.0.PromilToValue()),
                                                                              new Point(1.7093, 2.1.PromilToValue()),
                                                                              new Point(1.6751, 2.4003.PromilToValue()),
                                                                              new Point(1.6536, 2.6005.PromilToValue()),
                                                                              new Point(1.6518, 2.8.PromilToValue()),
                                                                              new Point(1.6565, 3.5.PromilToValue()),
                                                                              new Point(1.6507, 3.7.PromilToValue()),
                                                                          };

        /// <summary>
        /// Twenty-one rows with Y strictly ascending from 0.2002‰ to 2.2‰. X falls from 2.3666 to
        /// its minimum of 1.4670 at 0.2591‰, climbs to 1.7660 at 0.8080‰, then falls to exactly
        /// 1.0000 at 2.0‰, and ends at 1.0190. The #warning after the ninth row makes every build
        /// report a warning but changes no value. The point (1.0000, 2.0‰) and the 2.2‰ end are
        /// shared with Tabl86aEpsilonCFx0X2TableData.
        /// </summary>
        private static readonly Point[] Taubl85EpsCFx0X2TableData = new[]
                                                                        {
                                                                            new Point(2.3666, 0.2002.PromilToValue()),
                                                                            new Point(1.9932, 0.2205.PromilToValue()),
                                                                            new Point(1.8329, 0.2307.PromilToValue()),
                                                                            new Point(1.6042, 0.2509.PromilToValue()),
                                                                            new Point(1.5061, 0.2550.PromilToValue()),
                                                                            new Point(1.4670, 0.2591.PromilToValue()),
                                                                            new Point(1.4737, 0.3349.PromilToValue()),
                                                                            new Point(1.5843, 0.5714.PromilToValue()),
                                                                            new Point(1.7660, 0.8080.PromilToValue()),
#warning - Approximate values due to lack of information.
                                                                            new Point(1.7651, 0.8381.PromilToValue()),
                                                                            new Point(1.5647, 0.9512.PromilToValue()),
                                                                            new Point(1.4392, 1.0142.PromilToValue()),
                                                                            new Point(1.3209, 1.1584.PromilToValue()),
                                                                            new Point(1.1870, 1.2894.PromilToValue()),
                                                                            new Point(1.1120, 1.3632.PromilToValue()),
                                                                            new Point(1.0810, 1.4271.PromilToValue()),
                                                                            new Point(1.0530, 1.4574.PromilToValue()),
                                                                            new Point(1.0120, 1.8181.PromilToValue()),
                                                                            new Point(1.0000, 2.0.PromilToValue()),
                                                                            new Point(1.0120, 2.1.PromilToValue()),
                                                                            new Point(1.0190, 2.2.PromilToValue())
                                                                        };

        /// <summary>
        /// Eight rows with Y strictly ascending from 0.2103‰ to 3.9‰. The first five lie below
        /// 0.33‰ and the last three at 3.352‰ or above, with no row between them. X ranges from
        /// 1.6291 to 1.8545 and is not ordered.
        /// </summary>
        private static readonly Point[] Tabl85_123CFx0XTableData = new[]
                                                                       {
                                                                           new Point(1.7375, 0.2103.PromilToValue()),
                                                                           new Point(1.8545, 0.252.PromilToValue()),
                                                                           new Point(1.8108, 0.2894.PromilToValue()),
                                                                           new Point(1.7991, 0.3025.PromilToValue()),
                                                                           new Point(1.8313, 0.3277.PromilToValue()),
                                                                           new Point(1.6291, 3.352.PromilToValue()),
                                                                           new Point(1.6565, 3.5.PromilToValue()),
                                                                           new Point(1.7410, 3.9.PromilToValue())
                                                                       };

        /// <summary>
        /// Seventeen rows with Y strictly ascending from 0.387‰ to 3.8‰. X stays between 1.4891 and
        /// 1.7551 and drifts downward overall. It still turns upward in places, such as 1.6568 to
        /// 1.7252 near 1‰ and 1.4891 to 1.4928 in the last two rows, so X cannot serve as a unique
        /// key.
        /// </summary>
        private static readonly Point[] Tabl86aEpsilonCFx0XTableData = new[]
                                                                           {
                                                                               new Point(1.7335, 0.387.PromilToValue()),
                                                                               new Point(1.7551, 0.5184.PromilToValue()),
                                                                               new Point(1.6734, 0.824.PromilToValue()),
                                                                               new Point(1.6568, 1.0053.PromilToValue()),
                                                                               new Point(1.7252, 1.1703.PromilToValue()),
                                                                               new Point(1.7120, 1.4215.PromilToValue()),
                                                                               new Point(1.7056, 1.6728.PromilToValue()),
                                                                               new Point(1.6786, 1.7677.PromilToValue()),
                                                                               new Point(1.6569, 1.9058.PromilToValue()),
                                                                               new Point(1.6175, 2.22.PromilToValue()),
                                                                               new Point(1.5806, 2.3619.PromilToValue()),
                                                                               new Point(1.5591, 2.5028.PromilToValue()),
                                                                               new Point(1.5636, 2.8.PromilToValue()),
                                                                               new Point(1.5214, 3.343.PromilToValue()),
                                                                               new Point(1.5075, 3.5.PromilToValue()),
                                                                               new Point(1.4891, 3.6.PromilToValue()),
                                                                               new Point(1.4928, 3.8.PromilToValue()),
                                                                           };

        /// <summary>
        /// Twenty-one rows with Y strictly ascending from 0.1081‰ to 2.2‰. X falls from 2.0331 to
        /// 1.2831 at 0.565‰, rises to 1.3914 at 1.0243‰, then falls to 0.9586 at 2.1879‰ and ends
        /// at 0.9630. It passes through (1.0000, 2.0‰) like Taubl85EpsCFx0X2TableData.
        /// </summary>
        private static readonly Point[] Tabl86aEpsilonCFx0X2TableData = new[]
                                                                            {
                                                                                new Point(2.0331, 0.1081.PromilToValue()),
                                                                                new Point(1.79, 0.12.PromilToValue()),
                                                                                new Point(1.6401, 0.1949.PromilToValue()),
                                                                                new Point(1.4885, 0.2887.PromilToValue()),
                                                                                new Point(1.4145, 0.3328.PromilToValue()),
                                                                                new Point(1.3311, 0.4741.PromilToValue()),
                                                                                new Point(1.2895, 0.5219.PromilToValue()),
                                                                                new Point(1.2831, 0.565.PromilToValue()),
                                                                                new Point(1.3369, 0.8529.PromilToValue()),
                                                                                new Point(1.3681, 0.9356.PromilToValue()),
                                                                                new Point(1.3858, 0.99.PromilToValue()),
                                                                                new Point(1.3914, 1.0243.PromilToValue()),
                                                                                new Point(1.3607, 1.3295.PromilToValue()),
                                                                                new Point(1.2801, 1.5485.PromilToValue()),
                                                                                new Point(1.2082, 1.6785.PromilToValue()),
                                                                                new Point(1.1407, 1.7606.PromilToValue()),
                                                                                new Point(1.0519, 1.9046.PromilToValue()),
                                                                                new Point(1.0000, 2.0.PromilToValue()),
                                                                                new Point(0.9719, 2.0879.PromilToValue()),
                                                                                new Point(0.9586, 2.1879.PromilToValue()),
                                                                                new Point(0.9630, 2.2.PromilToValue()),
                                                                            };

        /// <summary>
        /// Twenty-one rows with Y strictly ascending from 0.1427‰ to 3.6373‰. X starts near 2
        /// (1.9966, 1.9934) and drops to 1.3365 at 0.52‰. It climbs again to 1.7425 at 1.899‰, then
        /// falls on every remaining row to 0.3756. No row lies between 1.899‰ and 2.5646‰, where X
        /// drops from 1.7425 to 1.47.
        /// </summary>
        private static readonly Point[] Tabl86a_123OmegaXTableData = new[]
                                                                         {
                                                                             new Point(1.9966, 0.1427.PromilToValue()),
                                                                             new Point(1.9934, 0.1594.PromilToValue()),
                                                                             new Point(1.7833, 0.2525.PromilToValue()),
                                                                             new Point(1.6296, 0.3205.PromilToValue()),
                                                                             new Point(1.4478, 0.4188.PromilToValue()),
                                                                             new Point(1.3365, 0.52.PromilToValue()),
                                                                             new Point(1.3626, 0.7669.PromilToValue()),
                                                                             new Point(1.5489, 1.2734.PromilToValue()),
                                                                             new Point(1.5022, 1.5808.PromilToValue()),
                                                                             new Point(1.6784, 1.7438.PromilToValue()),
                                                                             new Point(1.7425, 1.899.PromilToValue()),
                                                                             new Point(1.47, 2.5646.PromilToValue()),
                                                                             new Point(1.3742, 2.7266.PromilToValue()),
                                                                             new Point(1.2784, 2.8714.PromilToValue()),
                                                                             new Point(1.173, 3.0203.PromilToValue()),
                                                                             new Point(1.0022, 3.2304.PromilToValue()),
                                                                             new Point(0.9027, 3.3246.PromilToValue()),
                                                                             new Point(0.6714, 3.5.PromilToValue()),
                                                                             new Point(0.623, 3.5281.PromilToValue()),
                                                                             new Point(0.4308, 3.6.PromilToValue()),
                                                                             new Point(0.3756, 3.6373.PromilToValue())
                                                                         };

        /// <summary>
        /// Seventeen rows with Y strictly ascending from 0.1843‰ to 3.6344‰. X dips slightly from
        /// 0.9001 to 0.8923, then climbs to 1.9055 at 1.9768‰. It falls to 1.23 at the next row,
        /// 3.0226‰, and ends at 0.3658. That last row lies close to the last row of
        /// Tabl86a_123OmegaXTableData (0.3756 at 3.6373‰).
        /// </summary>
        private static readonly Point[] Tabl86a_123OmegaXTableData2d = new[]
                                                                           {
                                                                               new Point(0.8956, 0.1843.PromilToValue()),
                                                                               new Point(0.9001, 0.2089.PromilToValue()),
                                                                               new Point(0.8923, 0.2452.PromilToValue()),
                                                                               new Point(0.9796, 0.3526.PromilToValue()),
                                                                               new Point(1.0097, 0.3931.PromilToValue()),
                                                                               new Point(1.1064, 0.5874.PromilToValue()),
                                                                               new Point(1.1266, 0.631.PromilToValue()),
                                                                               new Point(1.4361, 1.0492.PromilToValue()),
                                                                               new Point(1.5282, 1.1947.PromilToValue()),
                                                                               new Point(1.7724, 1.5723.PromilToValue()),
                                                                               new Point(1.83, 1.8142.PromilToValue()),
                                                                               new Point(1.9055, 1.9768.PromilToValue()),
                                                                               new Point(1.23, 3.0226.PromilToValue()),
                                                                               new Point(0.9219, 3.3223.PromilToValue()),
                                                                               new Point(0.8722, 3.3760.PromilToValue()),
                                                                               new Point(0.4921, 3.6022.PromilToValue()),
                                                                               new Point(0.3658, 3.6344.PromilToValue())
                                                                           };

        /// <summary>
        /// Twenty rows with Y strictly ascending from 0.161‰ to 3.3‰. X starts at 1.9066 and dips
        /// to 1.8088 at 0.264‰. It drops to 1.497 at 0.7‰, returns to 1.95 at 1.12‰, and then falls
        /// on every later row to 0.2577 at 3.3‰.
        /// </summary>
        private static readonly Point[] Taubl87OmegaXTableData = new[]
                                                                     {
                                                                         new Point(1.9066, 0.161.PromilToValue()),
                                                                         new Point(1.9027, 0.2016.PromilToValue()),
                                                                         new Point(1.8088, 0.264.PromilToValue()),
                                                                         new Point(1.8617, 0.4006.PromilToValue()),
                                                                         new Point(1.9546, 0.5301.PromilToValue()),
                                                                         new Point(1.5687, 0.6.PromilToValue()),
                                                                         new Point(1.497, 0.7.PromilToValue()),
                                                                         new Point(1.95, 1.12.PromilToValue()),
                                                                         new Point(1.8387, 1.5526.PromilToValue()),
                                                                         new Point(1.7807, 1.7983.PromilToValue()),
                                                                         new Point(1.5219, 2.0.PromilToValue()),
                                                                         new Point(1.4192, 2.1.PromilToValue()),
                                                                         new Point(1.2209, 2.3186.PromilToValue()),
                                                                         new Point(1.1254, 2.4548.PromilToValue()),
                                                                         new Point(1.0169, 2.6168.PromilToValue()),
                                                                         new Point(0.8147, 2.8.PromilToValue()),
                                                                         new Point(0.7094, 2.9306.PromilToValue()),
                                                                         new Point(0.527, 3.1.PromilToValue()),
                                                                         new Point(0.4615, 3.1878.PromilToValue()),
                                                                         new Point(0.2577, 3.3.PromilToValue()),
                                                                     };

        /// <summary>
        /// Three raw rows with X descending through 4.8, 2.8 and 1.95, the same three values that
        /// bound the other two Tbl61 tables. Y is 0 at 4.8 and 2.8 and 0.18 at 1.95. Unlike the
        /// promille tables, no unit conversion is applied.
        /// </summary>
        private static readonly Point[] Tbl61OmegaXTableData = new[]
                                                               {
                                                                   new Point(4.8, 0),
                                                                   new Point(2.8, 0),
                                                                   new Point(1.95, 0.18)
                                                               };

        /// <summary>
        /// Seven raw rows whose X is not sorted: 4.8 comes first, then 1.95 rising to 2.8. Y is
        /// 0.39 at both 4.8 and 1.95. From 1.95 to 2.55 it drops by 0.04 for each 0.20 of X,
        /// reaching 0.27, then falls to 0.24 at 2.7 and 0.23 at 2.8.
        /// </summary>
        private static readonly Point[] Tbl61CoefficentTableData = new[]
                                                               {
                                                                   new Point(4.8, 0.39),
                                                                   new Point(1.95, 0.39),
                                                                   new Point(2.15, 0.35),
                                                                   new Point(2.35, 0.31),
                                                                   new Point(2.55, 0.27),
                                                                   new Point(2.7, 0.24),
                                                                   new Point(2.8, 0.23),
                                                               };

        /// <summary>
        /// Six raw rows with X descending from 4.8 to 1.95. Y holds at 1.3 from 4.8 down to 2.8,
        /// then rises ever faster as X shrinks: 1.9 at 2.4, 2.5 at 2.15, 3.5 at 2.0 and 4.5 at
        /// 1.95. The last 0.05 of X alone adds 1.0 to Y.
        /// </summary>
        private static readonly Point[] Tbl61KsiTableData = new[]
                                                                {
                                                                    new Point(4.8, 1.3),
                                                                    new Point(2.8, 1.3),
                                                                    new Point(2.4, 1.9),
                                                                    new Point(2.15, 2.5),
                                                                    new Point(2.0, 3.5),
                                                                    new Point(1.95, 4.5)
                                                                };

        /// <summary>
        /// Thirty-four raw rows with X ascending from 0.001 to 15. Tbl62CapacityFactor and
        /// Tbl62KsiTableData use the same X keys in the same order, so row i lines up across all
        /// three. The spacing is 0.001 up to 0.01, then 0.015 and 0.02, steps of 0.01 to 0.1, 0.2
        /// to 1, 1 to 4, 2 to 14, and finally 15. Y peaks at 5.8942 at 0.09, sinks to 4.0408 at 1,
        /// and dips from 5.4558 at 4 to 5.09807 at 6 before climbing to 6.08.
        /// </summary>
        private static readonly Point[] Tbl62OmegaXTableData = new[]
                                                                   {
                                                                       new Point(0.001, 3.4616),
                                                                       new Point(0.002, 3.5969),
                                                                       new Point(0.003, 3.6689),
                                                                       new Point(0.004, 3.7151),
                                                                       new Point(0.005, 3.7492),
                                                                       new Point(0.006, 3.7760),
                                                                       new Point(0.007, 3.7980),
                                                                       new Point(0.008, 3.8167),
                                                                       new Point(0.009, 3.8327),
                                                                       new Point(0.01, 3.8466),
                                                                       new Point(0.015, 3.8970),
                                                                       new Point(0.02, 4.2777),

                                                                       new Point(0.03, 4.6860),
                                                                       
                                                                       new Point(0.04, 5.0383),

                                                                       new Point(0.05, 5.4012),

                                                                       new Point(0.06, 5.6350),

                                                                       new Point(0.07, 5.7895),

                                                                       new Point(0.08, 5.8787),

                                                                       new Point(0.09, 5.8942),

                                                                       new Point(0.1, 5.8172),

                                                                       new Point(0.2, 4.9178),

                                                                       new Point(0.4, 4.3004),

                                                                       new Point(0.6, 4.1138),

                                                                       new Point(0.8, 4.0619),

                                                                       new Point(1, 4.0408),
                                                                       new Point(2, 4.7445),
                                                                       new Point(3, 5.1028),
                                                                       new Point(4, 5.4558),
                                                                       
                                                                       new Point(6, 5.09807),
                                                                       new Point(8, 5.48),
                                                                       new Point(10, 5.72),
                                                                       new Point(12, 5.89),
                                                                       new Point(14, 6.02),
                                                                       new Point(15, 6.08),

                                                                   };

        /// <summary>
        /// Y is raw and not monotonic. It falls from 0.0874 to 0.0289 at 0.015, jumps to 0.0846 at
        /// 0.02, and peaks at 0.1533 at 0.06. It sinks to 0.1134 at 0.1, jumps to 0.3224 at 0.2,
        /// and reaches its maximum of 0.4951 at 1 before falling to 0.1899 at 15. The same Y value
        /// can therefore occur at several X keys.
        /// </summary>
        private static readonly Point[] Tbl62CapacityFactor = new[]
                                                                  {
                                                                      new Point(0.001, 0.0874),
                                                                      new Point(0.002, 0.0789),
                                                                      new Point(0.003, 0.0712),
                                                                      new Point(0.004, 0.0643),
                                                                      new Point(0.005, 0.0581),
                                                                      new Point(0.006, 0.0523),
                                                                      new Point(0.007, 0.0470), 
                                                                      new Point(0.008, 0.0422),      
                                                                      new Point(0.009, 0.0379),
                                                                      new Point(0.01, 0.0340),
                                                                      new Point(0.015, 0.0289),
                                                                      new Point(0.02, 0.0846),
                                                                      new Point(0.03, 0.1097),
                                                                      new Point(0.04, 0.1326),
                                                                      new Point(0.05, 0.1477),
                                                                      new Point(0.06, 0.1533),
                                                                      new Point(0.07, 0.1513),
                                                                      new Point(0.08, 0.1432),
                                                                      new Point(0.09, 0.1301),
                                                                      new Point(0.1, 0.1134),
                                                                      new Point(0.2, 0.3224),
                                                                      new Point(0.4, 0.4505),
                                                                      new Point(0.6, 0.4813),
                                                                      new Point(0.8, 0.4910),
                                                                      new Point(1, 0.4951),
                                                                      new Point(2, 0.3873),
                                                                      new Point(3, 0.3508),
                                                                      new Point(4, 0.3243), 
                                                                      new Point(6, 0.2829),   
                                                                      new Point(8, 0.2524),
                                                                      new Point(10, 0.2292),
                                                                      new Point(12, 0.2111),
                                                                      new Point(14, 0.1964),
                                                                      new Point(15, 0.1899),
                                                                  };

        /// <summary>
        /// Y is exactly 0 for every key up to 0.020 and jumps to 0.9174 at 0.030. It peaks at
        /// 1.3682 at 0.09, almost equal to 1.3681 at 0.08, and eases to 1.0054 at 1. From there it
        /// rises on every row to 5.2293 at 15.
        /// </summary>
        private static readonly Point[] Tbl62KsiTableData = new[]
                                                                {
                                                                    new Point(0.001,0.000),
                                                                    new Point(0.002,0.000),
                                                                    new Point(0.003,0.000),
                                                                    new Point(0.004,0.000),
                                                                    new Point(0.005,0.000),
                                                                    new Point(0.006,0.000),
                                                                    new Point(0.007,0.000),
                                                                    new Point(0.008,0.000),
                                                                    new Point(0.009,0.000),
                                                                    new Point(0.010,0.000),
                                                                    new Point(0.015,0.000),
                                                                    new Point(0.020,0.000),
                                                                    new Point(0.030,0.9174),
                                                                    new Point(0.040,1.0669),
                                                                    new Point(0.050,1.1784),
                                                                    new Point(0.060,1.2717),
                                                                    new Point(0.070,1.3362),
                                                                    new Point(0.080,1.3681),
                                                                    new Point(0.090,1.3682),
                                                                    new Point(0.100,1.3397),
                                                                    new Point(0.200,1.0985),
                                                                    new Point(0.400,1.0302),
                                                                    new Point(0.600,1.0131),
                                                                    new Point(0.800,1.0077),
                                                                    new Point(1.000,1.0054),
                                                                    new Point(2.000,1.2415),
                                                                    new Point(3.000,1.4937),
                                                                    new Point(4.000,1.7615),
                                                                    new Point(6.000,2.4639),
                                                                    new Point(8.000,3.2018),
                                                                    new Point(10.000,3.9086),
                                                                    new Point(12.000,4.5259),
                                                                    new Point(14.000,5.0261),
                                                                    new Point(15.000,5.2293),
                                                                };

        /// <summary>
        /// Omega x to epsilon_cf for steel Fyk=400MPa and class N beams with different gamma_c values.
        /// </summary>
        private static readonly Point[] Tableb4XOmegaXTableData =
            {
                new Point(4.32, 0),
                new Point(3.08, 0.00).FromPromil(),
                new Point(2.42, 0.40).FromPromil(),
                new Point(2.08, 0.80).FromPromil(),
                new Point(1.88, 1.20).FromPromil(),
                new Point(1.74, 1.60).FromPromil(),
                new Point(1.64, 2.00).FromPromil(),
                new Point(1.58, 2.40).FromPromil(),
                new Point(1.53, 2.80).FromPromil(),
                new Point(1.48, 3.20).FromPromil(),
                new Point(1.44, 3.60).FromPromil(),
                new Point(1.42, 4.00).FromPromil(),
            };

        /// <summary>
        /// Five rows whose X values are 22.6 down to 8.8 GPa through FromGPa, while Y rises from
        /// 9.6‰ to 27.4‰ through FromPromil. Y grows on every row as X falls. This table uses the
        /// FromGPa and FromPromil extensions rather than the ...ToValue extensions of most other
        /// tables.
        /// </summary>
        private static readonly Point[] Tableb5Cc = new Point[]
                                                        {
                                                            new Point(22.6.FromGPa(), 9.6.FromPromil()),
                                                            new Point(16.8.FromGPa(), 14.0.FromPromil()),
                                                            new Point(13.9.FromGPa(), 18.3.FromPromil()),
                                                            new Point(11.2.FromGPa(), 23.2.FromPromil()),
                                                            new Point(8.8.FromGPa(), 27.4.FromPromil()),
                                                        };
    }
}
