using BraveRex.Reporting;
using EC2.Data;

namespace EC2.CalculationNote
{
	/// <summary>
	/// Each method reads one load case and adds its values to the replacer as culture-dependent
	/// ToString() text. The methods keep no state between calls.
	/// </summary>
	public class GeneratorHelper
	{
		/// <summary>
		/// Method generates the replacement string based on the ULSCase resuls.
		/// </summary>
		/// <param name="srCritical">StringReplacement that should be populated with data</param>
		/// <param name="ULSCase">ULS case with result data</param>
		public static void AddReplacementStringForDesignAxialForceWithBiaxialBendingResult(LoadCase ULSCase, StringReplacer srCritical)
		{
			// Y and Z buckling results fill two parallel sets of placeholders. The Y set uses EI,
			// E2 and BOW_IMPERFECTION_II, and the Z set uses EIz, E2z and Etot, so a new buckling
			// term needs a key in each set.
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.EI), ULSCase.Result.BucklingY.Ei.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.E2), ULSCase.Result.BucklingY.E2.ToString());
			// The bow imperfection placeholder takes the total Y eccentricity (Etot), not a
			// separate imperfection value. Pair it with the Etot placeholder, which is filled with
			// the Z value.
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.BOW_IMPERFECTION_II), ULSCase.Result.BucklingY.Etot.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.EIz), ULSCase.Result.BucklingZ.Ei.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.E2z), ULSCase.Result.BucklingZ.E2.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.Etot), ULSCase.Result.BucklingZ.Etot.ToString());
		}

		/// <summary>
		/// Method generates the replacement string based on the ULSCase resuls - considering differences in the comment that even though 
		/// the case in not in the area it still needs to list the values.
		/// </summary>
		/// <param name="srCritical">StringReplacement that should be populated with data</param>
		/// <param name="ULSCase">ULS case with result data</param>
		public static void AddReplacementStringForDesignAxialForceWithBiaxialBendingSetAlwaysInArea(LoadCase ULSCase, StringReplacer srCritical)
		{
			// These four values come from the case's area data whether or not the case falls in
			// the area, so Area and Area.Rods must be set for every case passed here.
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.REBAR_D), ULSCase.Area.Rods.RodDiameter.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.A_cc), ULSCase.Area.Acc.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.ey), ULSCase.Area.EccentricityY.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.ez), ULSCase.Area.EccentricityZ.ToString());
		}

		/// <summary>
		/// Method generates the replacement string based on the ULSCase resuls.
		/// </summary>
		/// <param name="srCritical">StringReplacement that should be populated with data</param>
		/// <param name="ULSCase">ULS case with result data</param>
		public static void AddReplacementStringForDesignAxialForceWithBiaxialBendingAreaA1ToA2(LoadCase ULSCase, StringReplacer srCritical)
		{
			// Zone 1 pairs As1 with RodsProvided1 and zone 2 pairs As2 with RodsProvided2. Keep
			// each required steel area next to its bar count.
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.As1), ULSCase.Area.As1.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.As2), ULSCase.Area.As2.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.REBAR_NUMBER_1), ULSCase.Area.Rods.RodsProvided1.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.REBAR_NUMBER_2), ULSCase.Area.Rods.RodsProvided2.ToString());
		}

		/// <summary>
		/// Method generates the replacement string based on the ULSCase resuls.
		/// </summary>
		/// <param name="srCritical">StringReplacement that should be populated with data</param>
		/// <param name="ULSCase">ULS case with result data</param>
		public static void AddReplacementStringForDesignAxialForceWithBiaxialBendingAreaA1ToA3(LoadCase ULSCase, StringReplacer srCritical)
		{
			// Placeholders for zones 1 and 2 come from the A1ToA2 method, so a change there also
			// changes the A1ToA3 and A1ToA4 output. Zone 3 is added after it, so all three zones
			// end up in one replacer.
			AddReplacementStringForDesignAxialForceWithBiaxialBendingAreaA1ToA2(ULSCase, srCritical);
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.As3), ULSCase.Area.As3.ToString());
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.REBAR_NUMBER_3), ULSCase.Area.Rods.RodsProvided3.ToString());
		}
		/// <summary>
		/// Method generates the replacement string based on the ULSCase resuls.
		/// </summary>
		/// <param name="srCritical">StringReplacement that should be populated with data</param>
		/// <param name="ULSCase">ULS case with result data</param>
		public static void AddReplacementStringForDesignAxialForceWithBiaxialBendingAreaA1ToA4(LoadCase ULSCase, StringReplacer srCritical)
		{
			// Builds on A1ToA3, which builds on A1ToA2, so this call fills zones 1 to 4. Call only
			// one of the three methods per case, because the wider ones already include the
			// narrower ones.
			AddReplacementStringForDesignAxialForceWithBiaxialBendingAreaA1ToA3(ULSCase, srCritical);
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.As4), ULSCase.Area.As4.ToString());		
			srCritical.AddReplacementString(RM.S(EC3SP238.EN1993_1_1__2010__Section6_3_3.CalculationNoteReplacements.REBAR_NUMBER_4), ULSCase.Area.Rods.RodsProvided4.ToString());
		}
	}
}
