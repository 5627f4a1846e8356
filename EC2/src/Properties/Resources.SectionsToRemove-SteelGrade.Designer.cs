namespace EC2.Properties
{
    using System;
    using System.Runtime.CompilerServices;


    public partial class Resources
    {
        public static string SectionsToRemove {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SectionsToRemove", resourceCulture); }}

        public static string SectionToRemove {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SectionToRemove", resourceCulture); }}

        public static string SectionType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SectionType", resourceCulture); }}

        public static string SectionVertices {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SectionVertices", resourceCulture); }}

        public static string SectionWidthB {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SectionWidthB", resourceCulture); }}

        public static string SelectAllCases {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SelectAllCases", resourceCulture); }}

        public static string SelectBucklingScheme {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SelectBucklingScheme", resourceCulture); }}

        public static string SelectDeflectionScheme {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SelectDeflectionScheme", resourceCulture); }}

        public static string Selected {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Selected", resourceCulture); }}

        public static string SelectReinforementScheme {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SelectReinforementScheme", resourceCulture); }}

        public static string SelectSection {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SelectSection", resourceCulture); }}

        public static string SelectTypeOfSection {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SelectTypeOfSection", resourceCulture); }}

        public static string ServiceabilityLimitState {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ServiceabilityLimitState", resourceCulture); }}

        public static string Settings {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Settings", resourceCulture); }}

        public static string ShearAndTorsion {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShearAndTorsion", resourceCulture); }}

        public static string ShearCalculationULS {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShearCalculationULS", resourceCulture); }}

        public static string ShearForce {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShearForce", resourceCulture); }}

        public static string ShearForceEnvelope {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShearForceEnvelope", resourceCulture); }}

        public static string ShearForcekN {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShearForcekN", resourceCulture); }}

        public static string ShearForceParameters {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShearForceParameters", resourceCulture); }}

        public static string ShearIsNotRequired {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShearIsNotRequired", resourceCulture); }}

        public static string ShiftMomentCurve {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShiftMomentCurve", resourceCulture); }}

        public static string ShowInteractionDiag {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShowInteractionDiag", resourceCulture); }}

        public static string ShowResultsFor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ShowResultsFor", resourceCulture); }}

        public static string SimpleBending {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SimpleBending", resourceCulture); }}

        public static string SimpleCase {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SimpleCase", resourceCulture); }}

        public static string SimpleSchema {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SimpleSchema", resourceCulture); }}

        public static string Simultaneity {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Simultaneity", resourceCulture); }}

        public static string SingleCase {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SingleCase", resourceCulture); }}

        public static string SLS {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SLS", resourceCulture); }}

        public static string SLSCrackingConcreteEurocode2QuasiPermanent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SLSCrackingConcreteEurocode2QuasiPermanent", resourceCulture); }}

        public static string SLSDeflectionConcreteEurocode2Characteristic {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SLSDeflectionConcreteEurocode2Characteristic", resourceCulture); }}

        public static string SLSDeflectionConcreteEurocode2Frequent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SLSDeflectionConcreteEurocode2Frequent", resourceCulture); }}

        public static string SLSDeflectionConcreteEurocode2QuasiPermanent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SLSDeflectionConcreteEurocode2QuasiPermanent", resourceCulture); }}

        public static string Smooth {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Smooth", resourceCulture); }}

        public static string Snow {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Snow", resourceCulture); }}

        public static string SoilPressures {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SoilPressures", resourceCulture); }}

        public static string SomeEccentricitieShouldBeNonZero {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SomeEccentricitieShouldBeNonZero", resourceCulture); }}

        public static string Spacing {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Spacing", resourceCulture); }}

        public static string SpacingIncrement {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SpacingIncrement", resourceCulture); }}

        public static string Span {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Span", resourceCulture); }}

        public static string SpanCount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SpanCount", resourceCulture); }}

        public static string SpanLength {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SpanLength", resourceCulture); }}

        public static string Spans {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Spans", resourceCulture); }}

        public static string SpecialEnsuredQualityControlOfConcrete {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SpecialEnsuredQualityControlOfConcrete", resourceCulture); }}

        public static string SquareRootFromNegative {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SquareRootFromNegative", resourceCulture); }}

        public static string Ssb2Fdist {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Ssb2Fdist", resourceCulture); }}

        public static string Ssb2M {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Ssb2M", resourceCulture); }}

        public static string SsbFdist {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SsbFdist", resourceCulture); }}

        public static string SsbUni {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SsbUni", resourceCulture); }}

        public static string SsbUni2M {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SsbUni2M", resourceCulture); }}

        public static string Steel {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Steel", resourceCulture); }}

        public static string SteelGrade {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SteelGrade", resourceCulture); }}
    }
}
