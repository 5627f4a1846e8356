/*
 * Supplies Generator with one-step accessors: case-type tests on CaseRow, deflection reads on
 * SpanDeflection, and object-typed helpers that cast their argument to a concrete data class and
 * read or write one property. Every method here is marked NoInlining, so each stays a distinct
 * call and is not folded into its callers.
 */
using System;
using BraveRex.Reporting;
using BraveRex.Converters;
using BraveRex;
using BraveRex.Common;
using BraveRex.Data;
using EC2.Data;
using System.Runtime.CompilerServices;
using System.Windows;
using Guid = System.String;
using EC2.Data.MultispanBeam.Database.Rows;
using BraveRex.Controls;
using EC2.Data.MultispanBeam;

namespace EC2.CalculationNote
{            
    public static partial class Generator
    {
        /// <summary>
        /// Both case filters compare the same GetCaseType result, so a case counts as ULS, SLS or neither,
        /// never both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LoadCaseType GetCaseType(CaseRow a)
        {
            return a.CaseType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetDeflection(SpanDeflection a)
        {
            return a.Deflection;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsUlsCase(CaseRow a)
        {
            // Any case type other than ULS returns false here, SLS included.
            return GetCaseType(a) == LoadCaseType.ULS;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSlsCase(CaseRow a)
        {
            return GetCaseType(a) == LoadCaseType.SLS;
        }
        /// <summary>
        /// This and SelectSpanDeflectionValue both return GetDeflection, so they always give the same number
        /// for the same span.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double SelectDeflectionValue(SpanDeflection a)
        {
            return GetDeflection(a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double SelectSpanDeflectionValue(SpanDeflection a)
        {
            return GetDeflection(a);
        }

        /// <summary>
        /// Takes and returns object, so an argument that is not a GeneralData throws
        /// InvalidCastException, a null argument fails on the property read, and callers must cast
        /// the result again before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentCoefficients(object a)
        {
            return ((GeneralData)a).CurrentCoefficients;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetShearCoefficients(object a)
        {
            // Same cast-then-read pattern as the other object getters; the argument must already
            // be a Coefficients.
            return ((Coefficients)a).ShearCoefficients;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetShapeData(object a)
        {
            return ((ElementData)a).ShapeData;
        }
        /// <summary>
        /// Writes instead of reads: the cast ShapeSettings instance is changed in place and nothing
        /// is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLoadStyle(object a, LoadsType value)
        {
            ((ShapeSettings)a).LoadStyle = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReinforcement(object a)
        {
            return ((IssueData)a).Reinforcement;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSectionList(object a)
        {
            // Like the other getters, this does no null or type check of its own before the cast.
            return ((BendingMomentData)a).SectionList;
        }

    }
}
