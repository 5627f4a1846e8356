/*
 * Holds the shared static state of the calculation note generator: the number-to-text converters,
 * a record counter, a replacer that turns template placeholder tokens into report labels, two
 * complementary filters that split case rows into input and result rows, and selectors that read
 * deflection values from a span.
 */
namespace EC2.CalculationNote
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using BraveRex.Converters;
	using BraveRex.Reporting;
	using EC2.Data;
	using EC2.Data.MultispanBeam;
	using EC2.Data.MultispanBeam.Calculation.Results;
	using EC2.Data.MultispanBeam.Database.Rows;
	using EC2.Methods;

	///<summary>
	///Strings generator of the calculation note
	///</summary>
	public static partial class Generator
	{
		//string number for the template code which is independent
		//from the cover page
		private const int _stringNumber = 5;

		private static DoubleDataToStringConverter getAxSagConverter;
		private static DoubleDataToStringConverter getMaxPeakSagConverter;
		private static DoubleDataToStringConverter getDrlConverter;
		private static DoubleDataToStringConverter getArAsConverter;
		private static DoubleDataToStringConverter getArApConverter;
		/// <summary>
		/// Starts at -1, a value no record count can equal.
		/// </summary>
		private static int msTemplateRecordsCount = -1;
		private static DoubleDataToStringConverter getKlConverter;
		private static DoubleDataToStringConverter getLlConverter;
		private static DoubleDataToStringConverter getDRatioConverter;
		private static DoubleDataToStringConverter getLRatioConverter;
		private static DoubleDataToStringConverter getCtmConverter;
		/// <summary>
		/// Each %…% token maps to the label printed in its place; several labels begin with a space
		/// so they can follow other text directly.
		/// </summary>
		private static StringReplacer _msTemplateStringsReplacer = new StringReplacer(new Dictionary<string,string>(){
				{ @"%Challenge%", "Case"},
				{ @"%Span%", "Span"},
				{ @"%TotLen%", " L tot"},
				{ @"%NomLen%", " L"},
				{ @"%DesignLen%", " Ld"},
				{ @"%Gamma%", " γM0"},
				{ @"%ReinfMaxAs%", "max As"},
				{ @"%ReinfMaxAp%", "max Ap"},
				{ @"%TvEd%", "_Ed"},
				{ @"%TRddC%", "_Rdc"},
				{ @"%TRddT%", "_Rd"},
				{ @"%TRddW%", "_Rdmax"},
				{ @"%TRddS%", "_Rds"},
                { @"%Transform%", "Transformed"}
			});
		private static bool _verticalReport = true;
		private static readonly string _commonSheetName = "Common";

		/// <summary>
		/// Only manual rows that were not edited count as input.
		/// </summary>
		private static Func<CaseRow, bool> _inputFilter = (x) => (!x.IsEdited && x.IsManual);

		/// <summary>
		/// This is the exact negation of the input filter, so every case row passes exactly one of
		/// the two.
		/// </summary>
		private static Func<CaseRow, bool> _resultFilter = (x) => (x.IsEdited || !x.IsManual);

		/// <summary>
		/// Each selector reads one deflection figure, so the same code can handle either value by
		/// taking a different selector.
		/// </summary>
		private static Func<SpanDeflection,double> _delta_max_instant_sag_selector =
			(data) => data.Delta_Max_Inst_Sag.Value;

		private static Func<SpanDeflection, double> _delta_max_furture_sag_selector =
			(data) => data.Delta_Max_Future_Sag.Value;
	}
}
