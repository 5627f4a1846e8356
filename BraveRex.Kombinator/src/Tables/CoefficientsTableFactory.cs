/*
 * Maps each CoefficientsTableType value to a newly built CoefficientsTable for one Eurocode 2
 * combination, through a switch in Get that calls one private builder per value. Each builder
 * creates an empty table, sets its Type to ULS or SLS, calls SetCoef once per listed
 * LoadCaseNature with four numbers, and returns the table. No state is shared between calls, and
 * each call constructs a new instance, so a caller may change the returned table without affecting
 * later results. The builders differ only in their numbers and in which natures they list, so a
 * new table type needs both a case here and a matching builder.
 */
using System;
using System.Runtime.CompilerServices;

namespace BraveRex.Kombinator.Tables
{
    /// <summary>
    /// Créateur des tables de coefficients.
    /// </summary>
    public static class CoefficientsTableFactory
    {
        /// <summary>
        /// Construit une table de coefficient du type spécifié.
        /// </summary>
        /// <param name="tableType">Type de table de coefficients.</param>
        /// <returns>Table de coefficients.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CoefficientsTable Get(CoefficientsTableType tableType)
        {
            // Dispatches on the enum value alone, with no caching, so two calls with the same type
            // return two distinct objects holding equal coefficients.
            switch (tableType)
            {
                // The cases are listed in a different order from the builders below, but matching
                // is by value, so the order has no effect on the result.
                case CoefficientsTableType.SLSCrackingConcreteEurocode2QuasiPermanent:
                    return GetE2SLSFissuraCoefsQuasiPermanent();
                case CoefficientsTableType.SLSDeflectionConcreteEurocode2Characteristic:
                    return GetE2SLSDeformationCoefsCharac();
                case CoefficientsTableType.SLSDeflectionConcreteEurocode2Frequent:
                    return GetE2SLSDeformationCoefsFrequent();
                case CoefficientsTableType.SLSDeflectionConcreteEurocode2QuasiPermanent:
                    return GetE2SLSDeformationCoefsQuasiPermanent();
                case CoefficientsTableType.ULSConcreteEurocode2Accidental:
                    return GetE2ULSAccidentalCoefs();
                case CoefficientsTableType.ULSConcreteEurocode2SeismicLoading:
                    return GetE2ULSSeismicLoadingCoefs();
                // The PersistentOrTransient value is served by the builder named Fundamental. That
                // is the only table whose second number is 1.35 for DeadLoad and SoilPressures and
                // 1.50 for the variable natures; every other table uses 1.00 there.
                case CoefficientsTableType.ULSConcreteEurocode2PersistentOrTransient:
                    return GetE2ULSFundamentalCoefs();
            }

            // Reached for any enum value without a case, including integers cast to the enum
            // outside its declared members. Callers then receive null rather than an exception and
            // must check for it before use.
            return null;
        }

        /// <summary>
        /// NoInlining, which is set on Get and on every builder, asks the JIT to keep each method
        /// as a separate call; it does not change the returned values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CoefficientsTable GetE2ULSFundamentalCoefs()
        {
            // Starts from a new empty table, so every coefficient it holds comes from the SetCoef
            // calls that follow.
            var ctable = new CoefficientsTable();
            
            // The three ULS builders and the four SLS builders differ in this assignment as well
            // as in their numbers.
            ctable.Type = Interfaces.LimitStateType.ULS;
            // In every builder, DeadLoad, Prestress and SoilPressures (and Accidental in its one
            // table) get 1.00 as the first value and NaN in the last two slots. The other natures
            // get 0.00 first (Earthquake gets -1.00) and finite numbers in the last two slots.
            ctable.SetCoef(Interfaces.LoadCaseNature.DeadLoad,
                            1.00, 1.35, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.Prestress,
                            1.00, 1.00, Double.NaN, Double.NaN);
            // LiveLoadA to D, F and G share the same four numbers in this table; among the live
            // loads, only E (fourth value 1.00) and H (fourth value 0.00) differ.
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadA,
                            0.00, 1.50, 1.00, 0.70);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadB,
                            0.00, 1.50, 1.00, 0.70);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadC,
                            0.00, 1.50, 1.00, 0.70);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadD,
                            0.00, 1.50, 1.00, 0.70);
            // LiveLoadE reads 0.00, 1.50, 1.00, 1.00, so its fourth value equals its third, unlike
            // A to D, F and G, where 0.70 follows 1.00.
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadE,
                            0.00, 1.50, 1.00, 1.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadF,
                            0.00, 1.50, 1.00, 0.70);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadG,
                            0.00, 1.50, 1.00, 0.70);
            // LiveLoadH keeps 0.00 as its fourth value in every builder; in the seismic,
            // accidental and both quasi-permanent tables, its third value is 0.00 as well.
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadH,
                            0.00, 1.50, 1.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Snow,
                            0.00, 1.50, 1.00, 0.50);
            ctable.SetCoef(Interfaces.LoadCaseNature.Wind,
                            0.00, 1.50, 1.00, 0.60);
            // SoilPressures repeats the DeadLoad row exactly (1.00, 1.35, NaN, NaN), so editing
            // one of these rows without the other makes them diverge.
            ctable.SetCoef(Interfaces.LoadCaseNature.SoilPressures,
                            1.00, 1.35, Double.NaN, Double.NaN);

            return ctable;
        }

        /// <summary>
        /// Seismic ULS table: every second value is 1.00, and this is the only builder that sets
        /// Earthquake. Its live-load third and fourth values are equal pairs (0.30, 0.60 or 0.80),
        /// matching the accidental table and both quasi-permanent tables.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CoefficientsTable GetE2ULSSeismicLoadingCoefs()
        {
            var ctable = new CoefficientsTable();

            ctable.Type = Interfaces.LimitStateType.ULS;
            ctable.SetCoef(Interfaces.LoadCaseNature.DeadLoad,
                            1.00, 1.00, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.Prestress,
                            1.00, 1.00, Double.NaN, Double.NaN);
            // Earthquake is the only nature given a negative first value: -1.00, followed by 1.00,
            // 1.00 and 0.00.
            ctable.SetCoef(Interfaces.LoadCaseNature.Earthquake,
                            -1.00, 1.00, 1.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadA,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadB,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadC,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadD,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadE,
                            0.00, 1.00, 0.80, 0.80);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadF,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadG,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadH,
                            0.00, 1.00, 0.00, 0.00);
            // Wind and Snow get 0.00 in both last slots here, as they do in the accidental table
            // and both quasi-permanent tables.
            ctable.SetCoef(Interfaces.LoadCaseNature.Wind,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Snow,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.SoilPressures,
                            1.00, 1.00, Double.NaN, Double.NaN);
            return ctable;
        }

        /// <summary>
        /// Accidental table: it has the same values as the seismic table for every nature the two
        /// share, but it has no Earthquake row and adds an Accidental row at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CoefficientsTable GetE2ULSAccidentalCoefs()
        {
            var ctable = new CoefficientsTable();

            ctable.Type = Interfaces.LimitStateType.ULS;
            ctable.SetCoef(Interfaces.LoadCaseNature.DeadLoad,
                            1.00, 1.00, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.Prestress,
                            1.00, 1.00, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadA,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadB,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadC,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadD,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadE,
                            0.00, 1.00, 0.80, 0.80);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadF,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadG,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadH,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Snow,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Wind,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.SoilPressures,
                            1.00, 1.00, Double.NaN, Double.NaN);
            // Accidental is set only in this builder, using the same 1.00, 1.00, NaN, NaN row as
            // DeadLoad.
            ctable.SetCoef(Interfaces.LoadCaseNature.Accidental,
                            1.00, 1.00, Double.NaN, Double.NaN);
            return ctable;
        }

        /// <summary>
        /// Quasi-permanent deflection table, of type SLS. Its rows match
        /// GetE2SLSFissuraCoefsQuasiPermanent nature by nature, so a change meant for both tables
        /// must be made in both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CoefficientsTable GetE2SLSDeformationCoefsQuasiPermanent()
        {
            var ctable = new CoefficientsTable();

            ctable.Type = Interfaces.LimitStateType.SLS;
            ctable.SetCoef(Interfaces.LoadCaseNature.DeadLoad,
                            1.00, 1.00, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.Prestress,
                            1.00, 1.00, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadA,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadB,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadC,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadD,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadE,
                            0.00, 1.00, 0.80, 0.80);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadF,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadG,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadH,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Snow,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Wind,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.SoilPressures,
                            1.00, 1.00, Double.NaN, Double.NaN);
            return ctable;
        }

        /// <summary>
        /// Characteristic table: every variable nature has 1.00 as its second and third values. Its
        /// fourth values equal those of the fundamental ULS table: 0.70 for most live loads, 1.00
        /// for E, 0.00 for H, 0.60 for Wind and 0.50 for Snow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CoefficientsTable GetE2SLSDeformationCoefsCharac()
        {
            var ctable = new CoefficientsTable();
            
            ctable.Type = Interfaces.LimitStateType.SLS;
            ctable.SetCoef(Interfaces.LoadCaseNature.DeadLoad,
                            1.00, 1.00, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.Prestress,
                            1.00, 1.00, Double.NaN, Double.NaN);
            // Only the second value separates these rows from the fundamental table. For example,
            // LiveLoadA reads 0.00, 1.00, 1.00, 0.70 here and 0.00, 1.50, 1.00, 0.70 in
            // GetE2ULSFundamentalCoefs.
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadA,
                            0.00, 1.00, 1.00, 0.70);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadB,
                            0.00, 1.00, 1.00, 0.70);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadC,
                            0.00, 1.00, 1.00, 0.70);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadD,
                            0.00, 1.00, 1.00, 0.70);
            // LiveLoadE keeps 1.00 in both last slots, the same pair it has in the fundamental
            // table.
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadE,
                            0.00, 1.00, 1.00, 1.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadF,
                            0.00, 1.00, 1.00, 0.70);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadG,
                            0.00, 1.00, 1.00, 0.70);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadH,
                            0.00, 1.00, 1.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Wind,
                            0.00, 1.00, 1.00, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.Snow,
                            0.00, 1.00, 1.00, 0.50);
            ctable.SetCoef(Interfaces.LoadCaseNature.SoilPressures,
                            1.00, 1.00, Double.NaN, Double.NaN);
            return ctable;
        }

        /// <summary>
        /// Frequent table: it is the only builder in which most variable natures have a third value
        /// strictly above the fourth, for example LiveLoadA with 0.50 over 0.30.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CoefficientsTable GetE2SLSDeformationCoefsFrequent()
        {
            var ctable = new CoefficientsTable();
            
            ctable.Type = Interfaces.LimitStateType.SLS;
            ctable.SetCoef(Interfaces.LoadCaseNature.DeadLoad,
                            1.00, 1.00, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.Prestress,
                            1.00, 1.00, Double.NaN, Double.NaN);
            // Each live-load fourth value here equals the third value in the quasi-permanent
            // tables (A 0.30, C 0.60, E 0.80). The third value here is larger than that by 0.20
            // for A and G and by 0.10 for C, D, E and F.
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadA,
                            0.00, 1.00, 0.50, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadB,
                            0.00, 1.00, 0.50, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadC,
                            0.00, 1.00, 0.70, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadD,
                            0.00, 1.00, 0.70, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadE,
                            0.00, 1.00, 0.90, 0.80);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadF,
                            0.00, 1.00, 0.70, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadG,
                            0.00, 1.00, 0.50, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadH,
                            0.00, 1.00, 0.00, 0.00);
            // Snow and Wind read 0.20 then 0.00; they are the only rows in this table with a zero
            // fourth value and a nonzero third value.
            ctable.SetCoef(Interfaces.LoadCaseNature.Snow,
                            0.00, 1.00, 0.20, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Wind,
                            0.00, 1.00, 0.20, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.SoilPressures,
                            1.00, 1.00, Double.NaN, Double.NaN);
            return ctable;
        }

        /// <summary>
        /// Cracking table of type SLS, reached from Get through
        /// SLSCrackingConcreteEurocode2QuasiPermanent, which is the first case in Get even though
        /// this is the last builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CoefficientsTable GetE2SLSFissuraCoefsQuasiPermanent()
        {
            var ctable = new CoefficientsTable();
            
            ctable.Type = Interfaces.LimitStateType.SLS;
            // Each row repeats the quasi-permanent deflection table; for instance, LiveLoadC reads
            // 0.00, 1.00, 0.60, 0.60 in both.
            ctable.SetCoef(Interfaces.LoadCaseNature.DeadLoad,
                            1.00, 1.00, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.Prestress,
                            1.00, 1.00, Double.NaN, Double.NaN);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadA,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadB,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadC,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadD,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadE,
                            0.00, 1.00, 0.80, 0.80);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadF,
                            0.00, 1.00, 0.60, 0.60);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadG,
                            0.00, 1.00, 0.30, 0.30);
            ctable.SetCoef(Interfaces.LoadCaseNature.LiveLoadH,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Snow,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.Wind,
                            0.00, 1.00, 0.00, 0.00);
            ctable.SetCoef(Interfaces.LoadCaseNature.SoilPressures,
                            1.00, 1.00, Double.NaN, Double.NaN);
            return ctable;
        }
    }
}
