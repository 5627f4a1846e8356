// LimitForThinRectangular, moved out of Calculator.BeamStirrupZones.cs: nothing calls it and it is written against a section
// data API that exists nowhere (Section.LimitType/Input/Output, SectionLimitType, ComputeSectionLimit, PhaseIICalc,
// PhaseIICoeffs.Zeta, StressCoefficients.Rho). It stays out of the build (EC2.csproj, group Calculator).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EC2.Data;
using EC2.Data.Core;

namespace EC2.Math
	{
	public static partial class Calculator
		{
		private static void LimitForThinRectangular(ProjectData data)
			{
			// With no limit type, the output limits are left untouched.
			if (data.Issue.Current.Section.LimitType == SectionLimitType.None)
				return;

			double rhoMax = data.Issue.Current.Section.Input.Limits.RhoMax;
			double limit = ComputeSectionLimit(data.Element, data.Issue.Current.Section.LimitType, rhoMax);
			StressCoefficients stressC = coefficients.StressCoefficients;
			double rho = stressC.Rho;
			double thinLimit = rho * Fyk;
			double Aalias = data.Element.Main.SelectedClone.AliasArea;
			// The tighter of the section limit and the thin-section limit applies. That value is
			// then scaled by ζ.
			limit = System.Math.Min(thinLimit, limit);
			PhaseIICoeffs k = PhaseIICalc(data, data.Element.ShapeData.SectionType, CalculationType.Analysis, LoadsType.AxialForce, null, null, 0, 0, Aalias, 0);
			double ζ = k.Zeta(data, 0d);
			limit *= ζ;
			data.Issue.Current.Section.Output.Limits.RhoMax = ToDataCell(limit);
			data.Issue.Current.Section.PMRoas = ToDataCell(limit);
			}
		}
	}
