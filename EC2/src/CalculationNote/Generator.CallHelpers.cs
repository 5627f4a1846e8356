/*
 * Gives the rest of the partial Generator class one-line accessors that take their arguments as
 * object and cast them to a concrete data, calculation, reporting or WPF type. Each then reads a
 * property, sets a property, or forwards to another Generator method. Values come back either
 * typed (double, int, Point, enum, bool) or again as object, so every type check happens at run
 * time at the cast. The methods share no state and need no call order. All methods except
 * AlwaysTrue and AlwaysFalse carry NoInlining, so the JIT keeps each one as a real call that shows
 * in stack traces.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BraveRex.Reporting;
using BraveRex.Data;
using System;
using EC2.Calculation;
using EC2.Viewers.ViewerDV.Beam.VisualHost;
using System.Runtime.CompilerServices;

namespace EC2.CalculationNote
{
	public static partial class Generator
	{
		/// <summary>
		/// Casts, then reads Diameter. An argument that is not a RodRow throws
		/// InvalidCastException, and null passes the cast but throws NullReferenceException at the
		/// property read. The same two failure modes apply to every cast-and-read accessor below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetRodRowDiameter(object a) =>
			((Data.Expertise.Database.Rows.RodRow)a).Diameter;
		/// <summary>
		/// The cast is to ReadOnlyCollection&lt;RodRow&gt; exactly, so a List&lt;RodRow&gt; or
		/// array holding the same rows fails it. Callers must pass the read-only wrapper itself;
		/// compare GetRodResultCount, which needs a List instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetRodRowCount(object a) =>
			((System.Collections.ObjectModel.ReadOnlyCollection<Data.Expertise.Database.Rows.RodRow>)a).Count;
		/// <summary>
		/// Returns the enum value typed, not boxed, so callers can compare or switch on it
		/// directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static EC2.Data.LoadCaseType GetComplexLoadCaseType(object a) =>
			((Data.Expertise.Database.Rows.ComplexLoadRow)a).CaseType;
		/// <summary>
		/// Uses the string.Concat(object, object, object) overload, which turns each argument into
		/// text and adds nothing for a null one. For example, ConcatThree("A", null, 5) yields
		/// "A5". The result is always a string, though typed object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatThree(object a, object b, object c) =>
			string.Concat(a, b, c);
		/// <summary>
		/// My, Mz and N of a ComplexLoadRow are read by three separate accessors with identical
		/// cast rules; only the property read differs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetComplexLoadMy(object a) =>
			((Data.Expertise.Database.Rows.ComplexLoadRow)a).My;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetComplexLoadMz(object a) =>
			((Data.Expertise.Database.Rows.ComplexLoadRow)a).Mz;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetComplexLoadN(object a) =>
			((Data.Expertise.Database.Rows.ComplexLoadRow)a).N;
		/// <summary>
		/// These ResultsForRod readers and GetRodResultNumber below all take the same per-rod
		/// result object. One instance can therefore supply a rod's number, diameter, coordinate,
		/// strain and stress.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetRodResultDiameter(object a) =>
			((Calculation.Expertise.ResultsForRod)a).Diam;
		/// <summary>
		/// Point is a value type, so the caller gets its own copy; changing it leaves the result
		/// object unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Windows.Point GetRodResultCoordinate(object a) =>
			((Calculation.Expertise.ResultsForRod)a).Coord;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetRodResultStrain(object a) =>
			((Calculation.Expertise.ResultsForRod)a).Strain;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetRodResultStress(object a) =>
			((Calculation.Expertise.ResultsForRod)a).Stress;
		/// <summary>
		/// Returns the resource value as object; callers must cast it to the type the resource
		/// really has.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSlsResource() =>
			EC2.Properties.Resources.SLS;
		/// <summary>
		/// Returns ResultsData untyped. GetPhaseICharacteristics, GetPhaseIICharacteristics and
		/// GetMaximumConcreteStressPhaseII need an SLSCalculationExpertiseResults and throw
		/// InvalidCastException on any other object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExpertiseResultsData(object a) =>
			((Data.Expertise.ExpertiseBundle)a).ResultsData;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Calculation.SectionCharacteristics GetPhaseICharacteristics(object a) =>
			((Calculation.Expertise.SLSCalculationExpertiseResults)a).SectionCharacteristicsForPhaseI;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetRodResultNumber(object a) =>
			((Calculation.Expertise.ResultsForRod)a).RodNumber;
		/// <summary>
		/// Needs a List&lt;ResultsForRod&gt;, so a ReadOnlyCollection of the same items fails the
		/// cast. This is the opposite of GetRodRowCount.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetRodResultCount(object a) =>
			((System.Collections.Generic.List<Calculation.Expertise.ResultsForRod>)a).Count;
		/// <summary>
		/// Vertex results have number, coordinate and stress readers here but no strain or diameter
		/// reader.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetVertexNumber(object a) =>
			((Calculation.Expertise.ResultForVertices)a).VertexNumber;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Windows.Point GetVertexCoordinate(object a) =>
			((Calculation.Expertise.ResultForVertices)a).Coord;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetVertexStress(object a) =>
			((Calculation.Expertise.ResultForVertices)a).Stress;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetVertexResultCount(object a) =>
			((System.Collections.Generic.List<Calculation.Expertise.ResultForVertices>)a).Count;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Calculation.SectionCharacteristics GetPhaseIICharacteristics(object a) =>
			((Calculation.Expertise.SLSCalculationExpertiseResults)a).SectionCharacteristicsForPhaseII;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetMaximumConcreteStressPhaseII(object a) =>
			((Calculation.Expertise.SLSCalculationExpertiseResults)a).MaximumStressInConcretePHII;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetComplexLoadCount(object a) =>
			((System.Collections.ObjectModel.ReadOnlyCollection<Data.Expertise.Database.Rows.ComplexLoadRow>)a).Count;
		/// <summary>
		/// The three material readers share the ElementData cast and return the material untyped.
		/// GetMaterialName and GetMaterialResistance take such a value when it is a
		/// BraveRex.Data.Material.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetConcreteMaterial(object a) =>
			((Data.ElementData)a).ConcreteMaterial;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMainBarsMaterial(object a) =>
			((Data.ElementData)a).MainBarsMaterial;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStirrupsMaterial(object a) =>
			((Data.ElementData)a).StirrupsMaterial;
		/// <summary>
		/// The cast runs before AddUnits, so an argument that is not a StringReplacer throws
		/// without AddUnits being called.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ProcessReplacer(object a) =>
			AddUnits((BraveRex.Reporting.StringReplacer)a);
		/// <summary>
		/// Both arguments are cast to StringReplacer, so swapping them passes every check at run
		/// time. The first goes to CopyValues as its first argument and the second as its second.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ProcessReplacerPair(object a, object b) =>
			CopyValues((BraveRex.Reporting.StringReplacer)a, (BraveRex.Reporting.StringReplacer)b);
		/// <summary>
		/// AppendElementTable1 to 3 take the same four arguments in the same order: issue, element,
		/// then two replacers. They differ only in the target: design, analysis or deflection
		/// results. Because every parameter is object, a wrong order still compiles and fails only
		/// at the cast, or not at all when the two replacers are swapped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendElementTable1(object a, object b, object c, object d) =>
			AddDesignResults((Data.IssueData)a, (Data.ElementData)b, (BraveRex.Reporting.StringReplacer)c, (BraveRex.Reporting.StringReplacer)d);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendElementTable2(object a, object b, object c, object d) =>
			AddAnalysisResults((Data.IssueData)a, (Data.ElementData)b, (BraveRex.Reporting.StringReplacer)c, (BraveRex.Reporting.StringReplacer)d);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendElementTable3(object a, object b, object c, object d) =>
			AddDeflectionResults((Data.IssueData)a, (Data.ElementData)b, (BraveRex.Reporting.StringReplacer)c, (BraveRex.Reporting.StringReplacer)d);
		/// <summary>
		/// The first replacer receives the call and the second is handed to it; the two are not
		/// interchangeable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddDynamicBlock(object a, object b) =>
			((BraveRex.Reporting.StringReplacer)a).AddDynamicBlock((BraveRex.Reporting.StringReplacer)b);
		/// <summary>
		/// ShowMessage casts its argument to string, so the Message returned here can be passed to
		/// it as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExceptionMessage(object a) =>
			((Exception)a).Message;
		/// <summary>
		/// Shows a modal WPF message box with the text and an OK button, and blocks until it
		/// closes. The MessageBoxResult is returned to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static MessageBoxResult ShowMessage(object a) =>
			System.Windows.MessageBox.Show((string)a);
		/// <summary>
		/// AlwaysTrue and AlwaysFalse lack NoInlining, so unlike the rest of the class the JIT may
		/// inline them and fold the constant.
		/// </summary>
		internal static bool AlwaysTrue() =>
			true;
		internal static bool AlwaysFalse() =>
			false;
		/// <summary>
		/// AxialForce is read from an AllCalcTypeBundle, while MaximalReinforcementArea below comes
		/// from AllCalcTypeData; the two casts are not interchangeable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAxialForce(object a) =>
			((Data.AllCalcTypeBundle)a).AxialForce;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetMaximalReinforcementArea(object a) =>
			((Data.AllCalcTypeData)a).MaximalReinforcementArea;
		/// <summary>
		/// The list is cast to non-generic IList, so any list type passes the cast, and null is
		/// assigned as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBendingMomentSectionList(object a, object b) =>
			((Chart.ChartPlotterForMultispanBeamBendingMoment)a).SectionList = (System.Collections.IList)b;
		/// <summary>
		/// BeamStaticData offers one bending-moment envelope reader (SLS) and two shear-force
		/// envelope readers (ULS and SLS). Each returns the envelope untyped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBendingMomentEnvelopeSls(object a) =>
			((Data.MultispanBeam.BeamStaticData)a).BendingMomentEnvelopeSls;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetShearForceEnvelopeUls(object a) =>
			((Data.MultispanBeam.BeamStaticData)a).ShearForceEnvelopeUls;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetShearForceZoneList(object a, object b) =>
			((Chart.ChartPlotterForMultispanBeamShearForce)a).ZoneList = (System.Collections.IList)b;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetShearForceEnvelopeSls(object a) =>
			((Data.MultispanBeam.BeamStaticData)a).ShearForceEnvelopeSls;
		/// <summary>
		/// The double is assigned directly with no range check, so a negative or NaN limit reaches
		/// the chart as given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMaximumAllowableDeflection(object a, double value) =>
			((Chart.ChartPlotterForMultispanBeamDeflection)a).MaximumAllowableDeflection = value;
		/// <summary>
		/// Any WPF Shape subclass is accepted as the target, and a null brush passes the cast and
		/// is assigned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetShapeStroke(object a, object b) =>
			((System.Windows.Shapes.Shape)a).Stroke = (System.Windows.Media.Brush)b;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetAxialLength(object a) =>
			((Data.MultispanBeam.BeamDesignData)a).AxialLength;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetShapeHeight(object a) =>
			((Data.ShapeSettings)a).Height;
		/// <summary>
		/// Assigns the distance straight to the ReinforcementDrawShape with no conversion or check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDistanceToBottomRod(object a, double value) =>
			((EC2.Viewers.ReinforcementDrawViewer.ReinforcementDrawShape)a).DistanceToBottomRod = value;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetExtremeStirrupsPosition(object a) =>
			((Data.MultispanBeam.BeamReinforcementData)a).ExtremeStirrupsPosition;
		/// <summary>
		/// ColorConverter.ConvertFromString accepts color names and hex forms such as "#FF0000" and
		/// returns a boxed Color, not a Brush. The color must be wrapped in a brush before
		/// SetControlBackground or SetShapeStroke can take it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConvertColorFromString(object a) =>
			System.Windows.Media.ColorConverter.ConvertFromString((string)a);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlBackground(object a, object b) =>
			((System.Windows.Controls.Control)a).Background = (System.Windows.Media.Brush)b;
		/// <summary>
		/// CaseId needs a LoadRow, while SetRowVisible and SetRowSelected accept any object that is
		/// a Row or derives from it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetLoadRowCaseId(object a) =>
			((EC2.Data.MultispanBeam.Database.Rows.LoadRow)a).CaseId;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRowVisible(object a, bool value) =>
			((EC2.Data.MultispanBeam.Database.Rows.Base.Row)a).IsVisible = value;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRowSelected(object a, bool value) =>
			((EC2.Data.MultispanBeam.Database.Rows.Base.Row)a).IsSelected = value;
		/// <summary>
		/// Thickness is a struct passed by value, so the margin needs no cast and cannot be null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMargin(object a, System.Windows.Thickness b) =>
			((System.Windows.FrameworkElement)a).Margin = b;
		/// <summary>
		/// The three BeamControl setters cast the value to its exact type (BeamDesignData or
		/// ShapeSettings) or take a plain bool for colorized cases.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBeamData(object a, object b) =>
			((EC2.Viewers.ViewerDV.Beam.VisualHost.BeamControl)a).BeamData = (EC2.Data.MultispanBeam.BeamDesignData)b;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetShapeData(object a, object b) =>
			((EC2.Viewers.ViewerDV.Beam.VisualHost.BeamControl)a).ShapeData = (EC2.Data.ShapeSettings)b;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColorizedCases(object a, bool value) =>
			((EC2.Viewers.ViewerDV.Beam.VisualHost.BeamControl)a).AreColorizedCases = value;
		/// <summary>
		/// Reads the static UnitsHelper.Instance; GetForceUnit casts its argument to UnitsHelper
		/// and can take this result directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetUnitsHelper() =>
			BraveRex.Data.UnitsHelper.Instance;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetForceUnit(object a) =>
			((BraveRex.Data.UnitsHelper)a).ForceUnit;
		/// <summary>
		/// AppendIssueBlock1 to 4 each pass an IssueData and then a StringReplacer, in that order,
		/// to AddIssueValues, AddProjectValues, AddElementValues or AddColumnValues.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendIssueBlock1(object a, object b) =>
			AddIssueValues((Data.IssueData)a, (BraveRex.Reporting.StringReplacer)b);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendIssueBlock2(object a, object b) =>
			AddProjectValues((Data.IssueData)a, (BraveRex.Reporting.StringReplacer)b);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendIssueBlock3(object a, object b) =>
			AddElementValues((Data.IssueData)a, (BraveRex.Reporting.StringReplacer)b);
		/// <summary>
		/// The cast is to ElementBase closed over ProjectData, GeneralData, ElementData and
		/// IssueData, so an element built on other type arguments fails it. GetIssueName applies
		/// the same rule to IssueBase.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetElementName(object a) =>
			((BraveRex.Data.ElementBase<EC2.Data.ProjectData, Data.GeneralData, Data.ElementData, Data.IssueData>)a).Name;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetReportCulture() =>
			BraveRex.Culture.CurrentReportCulture;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMaterialName(object a) =>
			((BraveRex.Data.Material)a).Name;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMaterialResistance(object a) =>
			((BraveRex.Data.Material)a).Resistance;
		/// <summary>
		/// AlphaCC, SafetyC and SafetyS are all read from CalculationData and returned untyped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAlphaCC(object a) =>
			((Data.CalculationData)a).AlphaCC;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSafetyC(object a) =>
			((Data.CalculationData)a).SafetyC;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSafetyS(object a) =>
			((Data.CalculationData)a).SafetyS;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetIssueName(object a) =>
			((BraveRex.Data.IssueBase<EC2.Data.ProjectData, Data.GeneralData, Data.ElementData, Data.IssueData>)a).Name;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNationalAnnexName(object a) =>
			((Data.GeneralData)a).NationalAnnexName;
		/// <summary>
		/// The Y and Z buckling readers differ only in the property read. GetBucklingCoefficient
		/// and GetBucklingLength need a Data.BucklingData, while Ei, E2 and Etot need a
		/// Data.BucklingResult.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBucklingDataY(object a) =>
			((Data.AllCalcTypeData)a).BucklingY;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBucklingCoefficient(object a) =>
			((Data.BucklingData)a).Coefficient;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBucklingResultY(object a) =>
			((Data.ResultData)a).BucklingY;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBucklingEi(object a) =>
			((Data.BucklingResult)a).Ei;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBucklingE2(object a) =>
			((Data.BucklingResult)a).E2;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBucklingEtot(object a) =>
			((Data.BucklingResult)a).Etot;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBucklingLength(object a) =>
			((Data.BucklingData)a).Length;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBucklingDataZ(object a) =>
			((Data.AllCalcTypeData)a).BucklingZ;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBucklingResultZ(object a) =>
			((Data.ResultData)a).BucklingZ;
		/// <summary>
		/// Both enum types are nested in CalculationData, but the standard is read from
		/// CalculationData and the restriction parameter from AllCalcTypeData.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Data.CalculationData.CrackCalculationStandardType GetCrackCalculationStandard(object a) =>
			((Data.CalculationData)a).CrackCalculationStandard;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Data.CalculationData.CrackRestrictionParameterType GetCrackRestrictionParameter(object a) =>
			((Data.AllCalcTypeData)a).CrackRestrictionParameter;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTableResource() =>
			EC2.Properties.Resources.Table;
		/// <summary>
		/// Uses string.Format(string, object) with the current culture, so the format may refer to
		/// {0} only. A pattern containing {1} throws FormatException, and a null format throws
		/// ArgumentNullException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatString(object a, object b) =>
			string.Format((string)a, b);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDiagramResource() =>
			EC2.Properties.Resources.Diagram;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Data.CalculationData.WaterProofType GetWaterProof(object a) =>
			((Data.CalculationData)a).WaterProof;
		/// <summary>
		/// Returns CultureInfo.Name, such as "en-US", typed as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCultureName(object a) =>
			((System.Globalization.CultureInfo)a).Name;
		/// <summary>
		/// Uses string's != operator, which compares by value, ordinal and case-sensitive. Two
		/// nulls count as equal and null differs from any string, so "en-US" against "en-us" gives
		/// true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringsDiffer(object a, object b) =>
			(string)a != (string)b;
		/// <summary>
		/// Returns the Load of a LoadCase untyped; the GetLoad readers that follow cast their
		/// argument to Data.LoadData.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadCaseLoad(object a) =>
			((Data.LoadCase)a).Load;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadM(object a) =>
			((Data.LoadData)a).M;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadN(object a) =>
			((Data.LoadData)a).N;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadMmax(object a) =>
			((Data.LoadData)a).Mmax;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadMmin(object a) =>
			((Data.LoadData)a).Mmin;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadMy(object a) =>
			((Data.LoadData)a).My;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadMz(object a) =>
			((Data.LoadData)a).Mz;
		/// <summary>
		/// Asmax and Asmin come from AreaData and are returned untyped, unlike
		/// MaximalReinforcementArea above, which comes back as a double.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAsmax(object a) =>
			((Data.AreaData)a).Asmax;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAsmin(object a) =>
			((Data.AreaData)a).Asmin;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLongTermParticipation(object a) =>
			((Data.AllCalcTypeData)a).LongTermParticipation;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadNmax(object a) =>
			((Data.LoadData)a).Nmax;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadNmin(object a) =>
			((Data.LoadData)a).Nmin;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadV(object a) =>
			((Data.LoadData)a).V;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadT(object a) =>
			((Data.LoadData)a).T;
		/// <summary>
		/// Returns the Shear part untyped; GetShearTrdc and GetShearRomin then need a
		/// Data.ShearData.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetShearData(object a) =>
			((Data.AllCalcTypeData)a).Shear;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetShearTrdc(object a) =>
			((Data.ShearData)a).Trdc;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOverReinforcedResource() =>
			EC2.Properties.Resources.SectionIsOverReinforced;
		/// <summary>
		/// Casts the two strings and passes the int through unchanged; null strings pass the casts
		/// and reach AddReplacementString as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddReplacementString(object a, object b, object c, int d) =>
			((BraveRex.Reporting.StringReplacer)a).AddReplacementString((string)b, (string)c, d);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetShearRomin(object a) =>
			((Data.ShearData)a).Romin;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetIssueDesign(object a) =>
			((Data.IssueData)a).Design;
		/// <summary>
		/// Lbd_tens and Lbd_comp are read from the same ResultData with identical cast rules.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLbdTension(object a) =>
			((Data.ResultData)a).Lbd_tens;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLbdCompression(object a) =>
			((Data.ResultData)a).Lbd_comp;
		/// <summary>
		/// Math.Abs on a double never throws: Absolute(-2.5) is 2.5, -0.0 becomes 0.0, and NaN
		/// stays NaN.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double Absolute(double a) =>
			System.Math.Abs(a);
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendIssueBlock4(object a, object b) =>
			AddColumnValues((Data.IssueData)a, (BraveRex.Reporting.StringReplacer)b);
		/// <summary>
		/// Every deflection reader casts to Data.DeflectionData; most return their value untyped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeflectionCase(object a) =>
			((Data.DeflectionData)a).Case;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeflectionFi(object a) =>
			((Data.DeflectionData)a).Fi;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeflectionEcs(object a) =>
			((Data.DeflectionData)a).Ecs;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeflectionB1(object a) =>
			((Data.DeflectionData)a).B1;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeflectionB2(object a) =>
			((Data.DeflectionData)a).B2;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMaxDeflection(object a) =>
			((Data.DeflectionData)a).MaxDeflection;
		/// <summary>
		/// Returned as bool, so the caller can branch on it without unboxing, unlike
		/// GetMaxDeflectionFactor below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetUseAbsoluteValue(object a) =>
			((Data.DeflectionData)a).UseAbsoluteValue;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMaxDeflectionFactor(object a) =>
			((Data.DeflectionData)a).MaxDeflectionFactor;
		/// <summary>
		/// Like GetUseAbsoluteValue, this flag comes back as a typed bool from the same
		/// DeflectionData cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetIsVerificationNotRequired(object a) =>
			((Data.DeflectionData)a).IsVerificationNotRequired;
	}
}
