namespace EC2.Math;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

using BraveRex.Kombinator;
using BraveRex.Data;

using EC2.Data;

//------------------------------------------------------------------------------------------------//

///<summary>Class Calculator</summary>
public static partial class Calculator {
	///<summary>Get Case type</summary>
	///<param name="row">Row</param>
	///<returns>Case type</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static LoadCaseType GetCaseType(object row) => ((BaseCase)row).LoadType;

	///<summary>Get interval sum</summary>
	///<param name="interval">Interval</param>
	///<param name="result">Result interval</param>
	///<returns>Updated interval</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetSum(object interval, object result) => (Interval1d)interval + (Interval1d)result;

	///<summary>Get column length</summary>
	///<param name="column">Column</param>
	///<returns>Length</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double GetColumnLength(object column) => ((ColumnBundle)column).GeomLength;

	///<summary>Calculate all extremums</summary>
	///<param name="curve">Column curve</param>
	///<param name="interval">Interval</param>
	///<param name="Vrds_Curve">Min max curve</param>
	///<returns>Flag</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool CalculateAllExtremums(object curve, object interval, object Vrds_Curve) =>
		((ColumnCurve)curve).CalculateAllExtremums((Interval1d)interval, (MinMaxCurve)Vrds_Curve);

	///<summary>Get upper bound of interval</summary>
	///<param name="interval">Interval</param>
	///<returns>Upper</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double GetUpperBoundOfInterval(object interval) => ((Interval1d)interval).Upper;

	///<summary>Get lower bound of interval</summary>
	///<param name="interval">Interval</param>
	///<returns>Lower</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double GetLowerBoundOfInterval(object interval) => ((Interval1d)interval).Lower;

	///<summary>Calculate Vrds derivative</summary>
	///<param name="curve">Column curve</param>
	///<returns>Operation status</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool CalculateVrdsDerivative(object curve) => ((ColumnCurve)curve).Differentiate();

	///<summary>Get mid</summary>
	///<param name="interval">Interval</param>
	///<returns>Mid</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double GetMidOfInterval(object interval) => ((Interval1d)interval).Mid;

	///<summary>Get product of intervals</summary>
	///<param name="interval1">Interval number one</param>
	///<param name="interval2">Interval number two</param>
	///<returns>Product of two intervals</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetProductOfIntevalls(object interval1, object interval2) => (Interval1d)interval1 * (Interval1d)interval2;

	///<summary>Calculate minimum and maximum</summary>
	///<param name="curve">Column curve</param>
	///<param name="interval">Interval</param>
	///<returns>Interval with minimums and maximums</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object CalculateMinMax(object curve, object interval) =>
		((ColumnCurve_Z)curve).CalculateMinMax((Interval1d)interval);

	///<summary>Check references of objects for equal</summary>
	///<param name="objA">Object number one</param>
	///<param name="objB">Object number two</param>
	///<returns>Flag</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool CheckRefIsEqual(object objA, object objB) =>
		object.ReferenceEquals(objA, objB);

	///<summary>Get forces value count</summary>
	///<param name="forcesValue">Forces value</param>
	///<returns>Count</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetForcesValueCount(object forcesValue) =>
		((Collection<double>)forcesValue).Count;

	///<summary>Init interval</summary>
	///<param name="interval">Interval</param>
	///<param name="value">Value</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void InitInterval(object interval, double value) =>
		((Interval1d)interval).Set(value);

	///<summary>Init interval</summary>
	///<param name="interval">Interval</param>
	///<param name="min">Min</param>
	///<param name="max">Max</param>
	///<param name="isExt">Flag of extremum</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void InitInterval(object interval, double min, double max, bool isExt) {
		((Interval1d)interval).Set(min, max, isExt);
	}

	///<summary>Get last clone error</summary>
	///<returns>Last clone error</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetLastCloneError() {
		// This reads DeepCloner.LastError at the moment of the call, so it reports whatever the
		// most recent clone operation left there, not any particular clone. Call it straight after
		// the clone whose outcome you need, with no other DeepCloner use in between, or the value
		// may belong to a later operation. The result is handed back as an object without a cast
		// or check, so callers must handle a possible null themselves.
		return(DeepCloner.LastError);
	}

	///<summary>Get num rods</summary>
	///<param name="withRods">With rods</param>
	///<returns>Number of rods</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetNumRods(object withRods) => ((RodsData)withRods).NumRods;

	///<summary>Get area</summary>
	///<param name="column">Column</param>
	///<returns>Column area</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetBundleArea(object column) => ((ColumnBundle)column).Area;

	///<summary>Get rods</summary>
	///<param name="area">Area data</param>
	///<returns>Rods</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetRods(object area) => ((AreaData)area).Rods;

	///<summary>Get num rods 1</summary>
	///<param name="rods">Rods</param>
	///<returns>Num</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetNumRods1(object rods) => ((RodsData)rods).NumRods1;

	///<summary>Set num rods 1</summary>
	///<param name="rods">Rods</param>
	///<param name="num">Num</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetNumRods1(object rods, int num) => ((RodsData)rods).NumRods1 = num;

	///<summary>Set num rods 2</summary>
	///<param name="rods">Rods</param>
	///<param name="num">Num</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetNumRods2(object rods, int num) => ((RodsData)rods).NumRods2 = num;

	///<summary>Set num rods 3</summary>
	///<param name="rods">Rods</param>
	///<param name="num">Num</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetNumRods3(object rods, int num) => ((RodsData)rods).NumRods3 = num;

	///<summary>Get num rods 4</summary>
	///<param name="rods">Rods</param>
	///<returns>Num</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetNumRods4(object rods) => ((RodsData)rods).NumRods4;

	///<summary>Set num rods 4</summary>
	///<param name="rods">Rods</param>
	///<param name="num">Num</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetNumRods4(object rods, int num) => ((RodsData)rods).NumRods4 = num;

	///<summary>Get tension bars thicknesses</summary>
	///<param name="elementData">Element data</param>
	///<returns>Tension bar thicknesses</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetTensionBarsThicknesses(object elementData) =>
		((ElementData)elementData).MainBarsThickness;

	///<summary>Power operator</summary>
	///<param name="value">Value</param>
	///<param name="degree">Degree</param>
	///<returns>Exponential value</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double PowOperator(double value, double degree) => Math.Pow(value, degree);

	///<summary>Set normal reinforcement</summary>
	///<param name="areaData">Area data</param>
	///<param name="As">Normal reinforcement</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetAs(object areaData, object As) => ((AreaData)areaData).As = (DataCell)As;

	///<summary>Set normal reinforcement 1</summary>
	///<param name="areaData">Area data</param>
	///<param name="As1">Normal reinforcement 1</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetAs1(object areaData, object As1) => ((AreaData)areaData).As1 = (DataCell)As1;

	///<summary>Get num rods 2</summary>
	///<param name="rods">Rods</param>
	///<returns>Num</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetNumRods2(object rods) => ((RodsData)rods).NumRods2;

	///<summary>Set normal reinforcement 2</summary>
	///<param name="areaData">Area data</param>
	///<param name="As2">Normal reinforcement 2</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetAs2(object areaData, object As2) => ((AreaData)areaData).As2 = (DataCell)As2;

	///<summary>Get num rods 3</summary>
	///<param name="rods">Rods</param>
	///<returns>Num</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetNumRods3(object rods) => ((RodsData)rods).NumRods3;

	///<summary>Set normal reinforcement 3</summary>
	///<param name="areaData">Area data</param>
	///<param name="As3">Normal reinforcement 3</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetAs3(object areaData, object As3) => ((AreaData)areaData).As3 = (DataCell)As3;

	///<summary>Set normal reinforcement 4</summary>
	///<param name="areaData">Area data</param>
	///<param name="As4">Normal reinforcement 4</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetAs4(object areaData, object As4) => ((AreaData)areaData).As4 = (DataCell)As4;

	///<summary>Get AF with BAB bending</summary>
	///<param name="calcTypeBundle">Bundle with option calculation</param>
	///<returns>Flag to AF requirement calculation</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetAFWithBABending(object calcTypeBundle) =>
		((AllCalcTypeBundle)calcTypeBundle).AFWithBABending;

	///<summary>Get issue number</summary>
	///<param name="issue">Issue data</param>
	///<returns>Issue number</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetIssueNumber(object issue) => ((IssueData)issue).Design;

	///<summary>Check if geometric imperfection considered</summary>
	///<param name="bendingMomentData">Bending data</param>
	///<returns>Flag</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool CheckForGeometricalImperfection(object bendingMomentData) =>
		((ColumnBendingMomentData)bendingMomentData).GeometricalImperfection;

	///<summary>Get Table object</summary>
	///<param name="selector">Column bending moment data</param>
	///<returns>Table object</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetTableObject(object selector) => ((ColumnBendingMomentData)selector).BMTableSelector;

	///<summary>Set selected index</summary>
	///<param name="selector">Reinforcement section selector</param>
	///<param name="index">Index to set</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetIndex(object selector, int index) =>
		((Selector<ColumnReinforcementSection>)selector).Index = index;

	///<summary>Get M_circ</summary>
	///<param name="reinfSection">Reinforcement section</param>
	///<returns>M_circ</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetM_circ(object reinfSection) => ((ColumnReinforcementSection)reinfSection).M_circ;

	///<summary>Get load</summary>
	///<param name="someCase">Load case</param>
	///<returns>Load</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetLoad(object someCase) => ((LoadCase)someCase).Load;

	///<summary>Set Mz external</summary>
	///<param name="loadData">Current load</param>
	///<param name="Mz">External force</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetMzExternal(object loadData, object Mz) => ((LoadData)loadData).My = (DataCell)Mz;

	///<summary>Set normal force external</summary>
	///<param name="loadData">Current load</param>
	///<param name="N">External force</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetNExternal(object loadData, object N) => ((LoadData)loadData).N = (DataCell)N;

	///<summary>Check column self weight</summary>
	///<param name="columnCase">Current case</param>
	///<returns>Flag</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool CheckColumnSelfWeight(object columnCase) => ((ColumnCase)columnCase).ConsiderSelfWeight;

	///<summary>Get shape data</summary>
	///<param name="elementData">Element data</param>
	///<returns>Shape data</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetShapeData(object elementData) => ((ElementData)elementData).ShapeData;
	
	///<summary>Get column area</summary>
	///<param name="shapeSettings">Shape settings</param>
	///<returns>Area</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double GetColumnArea(object shapeSettings) => ((ShapeSettings)shapeSettings).Area;

	///<summary>Get position of current reinforcement section</summary>
	///<param name="reinfSection">Current reinforcement section</param>
	///<returns>Position</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetPosition(object reinfSection) => ((ColumnReinforcementSection)reinfSection).Position;

	///<summary>Get SW gamma</summary>
	///<param name="columnCase">Current case</param>
	///<returns>Gamma</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double GetSWgamma(object columnCase) => ((ColumnCase)columnCase).SelfWeightGamma;

	///<summary>Get normal force value from load data</summary>
	///<param name="loadData">Load data</param>
	///<returns>Normal force</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetNValue(object loadData) => ((LoadData)loadData).N;

	///<summary>Get normal force value from reinforcement section</summary>
	///<param name="reinfSection">Reinforcement section</param>
	///<returns>Normal force</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetSectionNValue(object reinfSection) => ((ColumnReinforcementSection)reinfSection).N;

	///<summary>Set total reinforcement</summary>
	///<param name="rowArea">Data area</param>
	///<param name="total_As">Total reinforcement</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetArea(object rowArea, double total_As) => ((DataCell)rowArea).Value = total_As;

	///<summary>Calc biaxial bending</summary>
	///<param name="project">Current project</param>
	///<param name="currentCase">Current case</param>
	///<param name="shapeSettings">Shape settings</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void CalculateBiaxialBending(object project, object currentCase, object shapeSettings) =>
		CalculateManual((ProjectData)project, (LoadCase)currentCase, (ShapeSettings)shapeSettings);

	///<summary>Get area</summary>
	///<param name="reinfSection">Reinforcement section</param>
	///<returns>Area</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetSectionArea(object reinfSection) => ((ColumnReinforcementSection)reinfSection).Area;

	///<summary>Get area from selected case</summary>
	///<param name="selectedCase">Selected case</param>
	///<returns>Area</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetCaseArea(object selectedCase) => ((LoadCase)selectedCase).Area;

	///<summary>Get As</summary>
	///<param name="area">Area</param>
	///<returns>As</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetAs(object area) => ((AreaData)area).As;

	///<summary>Set calculated flag of column</summary>
	///<param name="column">Column</param>
	///<param name="value">Calculated flag</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetCalculated(object column, bool value) =>
		((ColumnBundle)column).IsCalculated = value;

	///<summary>Get bar size</summary>
	///<param name="barThichness">Bar thickness</param>
	///<returns>Bar size</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double GetBarSize(object barThichness) => (double)(BarThickness)barThichness;

	///<summary>Get reinforcement sections count</summary>
	///<param name="sections">Reinforcement sections</param>
	///<returns>Count</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetReinfSectionsCount(object sections) =>
		((Collection<ColumnReinforcementSection>)sections).Count;

	///<summary>Get section type</summary>
	///<param name="shapeSettings">Shape settings</param>
	///<returns>Section type</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static SectionType GetSectionType(object shapeSettings) => ((ShapeSettings)shapeSettings).SectionType;

	///<summary>Set thickness of rod</summary>
	///<param name="rowRods">Row rods</param>
	///<param name="thickness">Thickness</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetRodThickness(object rowRods, double thickness) =>
		((RodsData)rowRods).RodThickness = thickness;

	///<summary>Get max reinforcement</summary>
	///<param name="value1">First value</param>
	///<param name="value2">Second value</param>
	///<returns>Max</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetMaxReinforcement(int value1, int value2) => Math.Max(value1, value2);

	///<summary>Set number of rods</summary>
	///<param name="rowRods">Row rods</param>
	///<param name="numRods">Number of rods</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetNumRods(object rowRods, int numRods) => ((RodsData)rowRods).NumRods = numRods;

	///<summary>Get column bending moment data</summary>
	///<param name="rowColumnBendMoment">Column bending moment data</param>
	///<returns>Reinforcement section list</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetColBendMomentData(object rowColumnBendMoment) =>
		((ColumnBendingMomentData)rowColumnBendMoment).SectionList;

	///<summary>Get M1</summary>
	///<param name="reinfSection">Reinforcement section</param>
	///<returns>Reinforcement section M1 data</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetM1(object reinfSection) => ((ColumnReinforcementSection)reinfSection).M1;

	///<summary>Get M2</summary>
	///<param name="reinfSection">Reinforcement section</param>
	///<returns>Reinforcement section M2 data</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetM2(object reinfSection) => ((ColumnReinforcementSection)reinfSection).M2;

	///<summary>Get Mz1</summary>
	///<param name="reinfSection">Reinforcement section</param>
	///<returns>Reinforcement section Mz1 data</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetM1_Z(object reinfSection) => ((ColumnReinforcementSection)reinfSection).M1_z;

	///<summary>Get Mz2</summary>
	///<param name="reinfSection">Reinforcement section</param>
	///<returns>Reinforcement section Mz2 data</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetM2_Z(object reinfSection) => ((ColumnReinforcementSection)reinfSection).M2_z;

	///<summary>Get max external moment</summary>
	///<param name="value1">First value</param>
	///<param name="value2">Second value</param>
	///<returns>Max external moment</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double GetMaxExternalMoment(double value1, double value2) => Math.Max(value1, value2);

	///<summary>Set Mz</summary>
	///<param name="loadData">Current loads</param>
	///<param name="Mz">Mz moment</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetMz(object loadData, object Mz) => ((LoadData)loadData).Mz = (DataCell)Mz;

	///<summary>Get case</summary>
	///<param name="column">Column</param>
	///<returns>Case</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCase(object column) => ((ColumnBundle)column).Case;

	///<summary>Get external Mz</summary>
	///<param name="loadData">Current loads data</param>
	///<returns>External Mz</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetExternalMz(object loadData) => ((LoadData)loadData).My;

	///<summary>Get As1</summary>
	///<param name="areaData">Column area data</param>
	///<returns>As1</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAs1(object areaData) => ((AreaData)areaData).As1;

	///<summary>Get As2</summary>
	///<param name="areaData">Column area data</param>
	///<returns>As2</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAs2(object areaData) => ((AreaData)areaData).As2;

	///<summary>Calculate ULS design axial force</summary>
	///<param name="N">Normal force</param>
	///<param name="A_c">Column area</param>
	///<returns>Design value</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static double CalculateAxialForce(double N, double A_c) => ULSDesignCalcAxialForce(N, A_c);

	///<summary>Calculate maximum and minimum curves</summary>
	///<param name="firstSections">First reinforcement section list</param>
	///<param name="secondSections">Second reinforcement section list</param>
	///<param name="data">Project data</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void CalculateMinMaxCurves(object firstSections, object secondSections, object data) =>
		CalculateDimension((ColumnReinforcementSectionList)firstSections, (ColumnReinforcementSectionList)secondSections, (ProjectData)data);

	///<summary>Ceiling operation</summary>
	///<param name="value">Value to ceiling</param>
	///<returns>Ceilinged value</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static double Ceiling(double value) => Math.Ceiling(value);

	///<summary>Get area nums count</summary>
	///<param name="selectedSection">Selected areas</param>
	///<returns>Count</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetAreaCount(object selectedSection) => ((Collection<AreaNums>)selectedSection).Count;

	///<summary>Add main rod</summary>
	///<param name="mainRodDataCollection">Main rods collection</param>
	///<param name="type">Type of main rod</param>
	///<param name="startXPos">Start X position</param>
	///<param name="endXPos">End X position</param>
	///<param name="left_lbd">Lower X interval</param>
	///<param name="right_lbd">Upper X interval</param>
	///<param name="step">Step to X</param>
	///<param name="dimension">Dimension with diameter of rod</param>
	///<param name="diameter">Diameter of rod</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void AddMainRodToCollection(object mainRodDataCollection, MainRodType type, double startXPos,
        double endXPos, double left_lbd, double right_lbd, double step, object dimension, double diameter)
        => ((MainRodDataCollection)mainRodDataCollection).Add(type, startXPos, endXPos, left_lbd, right_lbd, step, (string)dimension, diameter);

	///<summary>Get shear and torsion calculation flag of check box</summary>
	///<param name="calcTypeBundle">Option calculation bundle</param>
	///<returns>Flag</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetShearAndTorsionFlag(object calcTypeBundle) => ((AllCalcTypeBundle)calcTypeBundle).ShearAndTorsion;

	///<summary>Value from mm to m</summary>
	///<param name="value">mm value</param>
	///<returns>m value</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static double ConvertMilliMeterToValue(double value) => BraveRex.Converters.Units.MilliToValue(value);

	///<summary>Get pointer to case</summary>
	///<param name="calculationRow">Calculation row</param>
	///<returns>Case</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCaseForCheckboxes(object calculationRow) => ((AllCalcTypeData)calculationRow).Case;

	///<summary>Set shear force</summary>
	///<param name="loadData">Current load</param>
	///<param name="V">Shear force</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetShearForce(object loadData, object V) => ((LoadData)loadData).V = (DataCell)V;

	///<summary>Calculate normal reinforcement and set main rods</summary>
	///<param name="data">Project data</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CalculateNormalFrAndSetMainRods(object data) => DesignCalcShearAndTorsion((ProjectData)data);

	///<summary>Get shear data pointer</summary>
	///<param name="calculationRow">Shear calculation row</param>
	///<returns>Pointer</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetForShearCheckbox(object calculationRow) => ((AllCalcTypeData)calculationRow).Shear;

	///<summary>Get Vrdc</summary>
	///<param name="shear">Shear and torsion data</param>
	///<returns>Vrdc</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetVrdc(object shear) => ((ShearData)shear).Vrdc;

	///<summary>Get spacing</summary>
	///<param name="spacing">Spacing</param>
	///<returns>Spacing</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSpacing(object spacing) => ((ShearData)spacing).Spacing;

	///<summary>Get flag IsNotRequired</summary>
	///<param name="spacing">Spacing data</param>
	///<returns>Flag</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool GetFlagIsNotRequired(object spacing) => ((ShearData)spacing).IsNotRequired;

	///<summary>Get flag IsTooBigStress</summary>
	///<param name="spacing">Spacing data</param>
	///<returns>Flag</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool GetFlagIsTooBigStress(object spacing) => ((ShearData)spacing).IsStressTooBig;

	///<summary>Calculate column vertical force solution</summary>
	///<param name="column">Column</param>
	///<param name="V">Vertical force</param>
	///<param name="curveType">Type of curve</param>
	///<returns>Calculation status</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object SolveColumnVerticalForce(object column, double V, MinMaxPoint.CurveType curveType) => CalculateColumnVerticalForceSolution((ColumnBundle)column, V, curveType);

	///<summary>Get interval status</summary>
	///<param name="interval">Checked interval</param>
	///<returns>Status</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool GetIntervalStatus(object interval) => ((Interval1d)interval).IsNull;

	///<summary>Calculate minimun and maximum to vertical force to column</summary>
	///<param name="column">Column</param>
	///<param name="interval">Interval</param>
	///<returns>Minimum and maximum</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetMinMaxVerticalForceForColumn(object column, object interval) => CalculateMinMaxVerticalForceForColumn((ColumnBundle)column, (Interval1d)interval);

	///<summary>Get maximum</summary>
	///<param name="point">Current point</param>
	///<returns>Maximum</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetMaximum(object point) => ((MinMaxPoint)point).Max;

	///<summary>Get minimum</summary>
	///<param name="point">Current point</param>
	///<returns>Minimum</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetMinimum(object point) => ((MinMaxPoint)point).Min;

	///<summary>Set shear</summary>
	///<param name="zone">Zone data</param>
	///<param name="shearData">Shear data</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetShear(object zone, object shearData) => ((ReinforcementZone)zone).Shear = (ShearData)shearData;

	///<summary>Get Ro data</summary>
	///<param name="load">Current load</param>
	///<returns>Ro data</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetRoData(object load) => ((LoadCase)load).Result;

	///<summary>Get Ro</summary>
	///<param name="ro">Result data</param>
	///<returns>Ro</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetRo(object ro) => ((ResultData)ro).Ro;

	///<summary>Init Ro</summary>
	///<param name="zone">Reinforcement zone</param>
	///<param name="ro">Ro to init</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitRo(object zone, object ro) => ((ReinforcementZone)zone).Ro = (DataCell)ro;

	///<summary>Get shear force</summary>
	///<param name="loadData">Load data</param>
	///<returns>Shear</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetShearForce(object loadData) => ((LoadData)loadData).V;

	///<summary>Check if string is empty</summary>
	///<param name="directiveText">Directive string</param>
	///<returns>Flag</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ChecksStringForEmpty(object directiveText) => string.IsNullOrEmpty((string)directiveText);

	///<summary>Get vertical force</summary>
	///<param name="column">Column</param>
	///<returns>Vertical force</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetVerticalForce(object column) => ((ColumnBundle)column).ColumnVerticalForce;

	///<summary>Get spacing data</summary>
	///<param name="VF_data">Vertical force data</param>
	///<returns>Spacing data</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSpacingData(object VF_data) => ((VerticalForceData)VF_data).SpacingIncrement;

	///<summary>Get extreme stirrups position</summary>
	///<param name="VF_data">Vertical force data</param>
	///<returns>Extreme stirrups position</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetExtremeStirruups(object VF_data) => ((VerticalForceData)VF_data).ExtremeStirrupsPosition;

	///<summary>Calculate column vertical force</summary>
	///<param name="column">Column with vertical forces</param>
	///<param name="position">Local position of cross section</param>
	///<returns>Minimum and maximum</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CalculateColumnVerticalForce(object column, double position) => CalculateMinMaxVerticalForceForColumn((ColumnBundle)column, position);

	///<summary>Check if interval is empty</summary>
	///<param name="interval">Checked interval</param>
	///<returns>Status</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CheckForEmpty(object interval) => ((Interval1d)interval).IsEmpty;

	///<summary>Get error description</summary>
	///<returns>Description</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetErrorDescription() => Properties.Resources.VrdcMethodIsNotApplicable;
	
	///<summary>Get minimum</summary>
	///<param name="value1">First value</param>
	///<param name="value2">Second value</param>
	///<returns>Minimum</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetMinimum(double value1, double value2) => Math.Min(value1, value2);

	///<summary>Set vertical force calculated flag</summary>
	///<param name="column">Column</param>
	///<param name="value">Calculated flag</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetVFCalculated(object column, bool value) => ((ColumnBundle)column).IsVFCalculated = value;

    ///<summary>Clear</summary>
    ///<param name="zones">List of reinforcement zones</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Clear(object zones) => ((Collection<ReinforcementZone>)zones).Clear();

	///<summary>Calculate shear and set main rods data</summary>
	///<param name="data">Project data</param>
	///<param name="VrdcAndMaxSpacingOnly">True to calculate only Vrdc and Maxspacing</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CalculateShearAndSetMainRods(object data, bool VrdcAndMaxSpacingOnly) => DesignCalcShearAndTorsion((ProjectData)data, VrdcAndMaxSpacingOnly);

	///<summary>Get interval count</summary>
	///<param name="intervals">List of intervals</param>
	///<returns>Count</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetIntervalCount(object intervals) => ((Collection<Interval1d>)intervals).Count;

	///<summary>Remove interval</summary>
	///<param name="intervals">List of intervals</param>
	///<param name="index">Index to remove</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RemoveAt(object intervals, int index) => ((Collection<Interval1d>)intervals).RemoveAt(index);

	///<summary>Get proj length in local system</summary>
	///<param name="selectedElement">Shape data</param>
	///<returns>Length</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetLocalProjLength(object selectedElement) => ((ShapeSettings)selectedElement).Height;

	///<summary>Get distance to top edge</summary>
	///<param name="selectedElement">Shape data</param>
	///<returns>Distance to top edge</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetTopDistanceToEdge(object selectedElement) => ((ShapeSettings)selectedElement).TopDistanceToEdge;

	///<summary>Get distance to bottom edge</summary>
	///<param name="selectedElement">Shape data</param>
	///<returns>Distance to bottom edge</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetBottomDistanceToEdge(object selectedElement) => ((ShapeSettings)selectedElement).BottomDistanceToEdge;

	///<summary>Get cotangent of theta</summary>
	///<param name="shear">Shear data</param>
	///<returns>Cotangent</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCotangentTheta(object shear) => ((ShearData)shear).CtgTheta;

	///<summary>Get number of points</summary>
	///<param name="minMaxPoints">List of min max points</param>
	///<returns>Number of points</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetCount(object minMaxPoints) => ((Collection<MinMaxPoint>)minMaxPoints).Count;

	///<summary>Compare min max points</summary>
	///<param name="pointBefore">Point before</param>
	///<param name="PositionBefore">Position before</param>
	///<param name="tolerance">Tolerance</param>
	///<returns>Comparation status</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static int ComparePoints(object pointBefore, object PositionBefore,
        double tolerance) => ((MinMaxPoint)pointBefore).CompareTo(PositionBefore, tolerance);
}

//------------------------------------------------------------------------------------------------//
