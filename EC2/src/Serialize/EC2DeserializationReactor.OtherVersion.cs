/*
 * Upgrades project data read from older XML formats to the current model. While the XML is being
 * read, UnknownElement handles elements the current classes do not recognise, based on each
 * object's read version. Some values go straight onto the object being read. Legacy beam moments,
 * shear forces and load coefficients are instead parked in three private fields, which
 * EnsureBeamCases allocates. After loading, AfterDeserialization uses those parked values to
 * rebuild envelope curves or beam cases. It also prunes and reshapes old load cases, copies self
 * weight and section area, and raises the stored self weight of older reinforcement steel. The
 * parked values reach the model only if UnknownElement runs on the same instance before
 * AfterDeserialization.
 */
using System;
using System.Xml.Serialization;
using BraveRex.Data;
using BraveRex.Serialize;
using EC2.Data;
using EC2.Math;

namespace EC2.Serialize
{
	/// <summary>
	/// Deserialization hook for the EC2 project data; one instance carries legacy values from
	/// element handling to the post-load pass.
	/// </summary>
	public class EC2DeserializationReactor : DeserializationReactor
	{
		#region Fields
		/// <summary>
		/// Four legacy beam cases in fixed order: 0 and 1 are ULS, 2 and 3 are SLS. Null until a
		/// legacy bending-moment, vertical-force or reinforcement element is met.
		/// </summary>
		private BeamCaseList beamCases;
		/// <summary>
		/// Legacy span moments M1–M4, indexed like beamCases; allocated together with it in
		/// EnsureBeamCases.
		/// </summary>
		private double[] spanMoments;
		/// <summary>
		/// Legacy shear forces: 0 and 1 belong to end A, 2 and 3 to end C.
		/// </summary>
		private double[] shearForces;
		#endregion

		#region Methods
		#region Overridden
		/// <summary>
		/// Post-load upgrade pass. Returning false lets the caller continue; the method itself
		/// never returns true except when the base class does.
		/// </summary>
		public override bool AfterDeserialization(XmlSerializer serializer, CommonData baseData)
		{
			// When the base class reports it handled the data, none of the EC2 upgrades run.
			if (base.AfterDeserialization(serializer, baseData))
				return true;
			ProjectData project = baseData as ProjectData;
			if (project == null)
				return false;
			int issueCount = project.Issues.Count;
			// Counts down from issueCount to 0. The extra first pass (istage == issueCount) visits
			// the current project.Issue, so there are issueCount + 1 passes in all.
			for (int istage = issueCount; istage >= 0; istage--)
			{
				IssueData issue = istage < issueCount ? project.Issues[istage] : project.Issue;
				if (issue == null)
					continue;
				// Every load type in the enum is visited; issue.Design must return an
				// AllCalcTypeData for each, because the cast throws otherwise.
				var v = Enum.GetValues(typeof(LoadsType));
				foreach (LoadsType load in v)
				{
					AllCalcTypeData ctd = (AllCalcTypeData)issue.Design[load];
					// Load data that already has a read version above 0 is in the current format
					// and is left untouched.
					if (ctd._AllCalcTypeDataVersion._ReadedVersion > 0)
						continue;
					LoadCaseList lcs = ctd.LoadCases;
					// Walks backwards so RemoveAt does not shift the indices still to be visited.
					for (int i = lcs.Cases.Items.Count - 1; i >= 0; i--)
					{
						var bl = lcs[i];
						if (bl != null)
						{
							if (bl.IsEmpty )
							{
								lcs.Cases.Items.RemoveAt( i );
							}
						}
					}
					// For simple bending, an old SLS case kept its moment in M. It moves to Mmax,
					// and Mmin and M are cleared. Example: M = 120 becomes Mmax = 120, Mmin = 0, M
					// = 0.
					if (load == LoadsType.SimpleBending)
					{
						foreach (LoadCase lc in lcs.Cases.Items)
						{
							if (lc == null || lc.LoadType != LoadCaseType.SLS)
								continue;
							LoadData sls = (LoadData)lc.Load;
							sls.Mmax = sls.M;
							DataCell zero = (DataCell)0.0;
							sls.Mmin = zero;
							sls.M = zero;
						}
					}
				}
			}

			ReinforcementBundle bundle = project.Issue.Reinforcement;
			// Curve rebuilding needs both an old bundle version and collected legacy values;
			// beamCases being non-null means EnsureBeamCases ran, so spanMoments and shearForces
			// are allocated too.
			if (bundle._ReinforcementBundleVersion._ReadedVersion <= 0 && beamCases != null)
			{
				if (bundle.IsGeneralScheme)
				{
					// General schemes get manual envelopes built from the parked values; other
					// schemes take the load-case branch below.
					bundle.EnvelopeType = BeamEnvelopeType.Manual;
					BendingMomentData bendingMoment = bundle.BendingMoment;
					ReinforcementScheme scheme = bundle.ReinforcementScheme;
					// Samples every tenth of the length. Example: Length 6.0 gives step 0.6 and
					// positions 0, 0.6, … up to 6.0, which is 11 samples.
					double step = 0.1 * (double)bundle.LengthI;
					double Length = (double)bundle.LengthI;
					double Offset = (double)beamCases[0].Offset;
					// A missing moment factor is treated as 1.0.
					double gammaA = bendingMoment.MomentFactorA != null ? (double)bendingMoment.MomentFactorA : 1.0;
					double gammaC = bendingMoment.MomentFactorC != null ? (double)bendingMoment.MomentFactorC : 1.0;
					MinMaxCurve bendingMomentCurveULS = bundle.BMCurveULS;
					MinMaxCurve bendingMomentCurveSLS = bundle.BMCurveSLS;
					MinMaxCurve verticalForceCurve = bundle.VFCurve;
					switch (scheme)
					{
						case ReinforcementScheme.UniformUserDefined:
						{
							Interval1d section = new Interval1d(0.0, Length, true);
							// The two ULS curves come from cases 0 and 1 and the two SLS curves
							// from cases 2 and 3, each paired with its span moment.
							BeamCurve c11 = new BeamCurve(scheme, Length, Offset, (double)beamCases[0].MA, spanMoments[0], (double)beamCases[0].MC, gammaA, gammaC);
							BeamCurve c12 = new BeamCurve(scheme, Length, Offset, (double)beamCases[1].MA, spanMoments[1], (double)beamCases[1].MC, gammaA, gammaC);
							BeamCurve c21 = new BeamCurve(scheme, Length, Offset, (double)beamCases[2].MA, spanMoments[2], (double)beamCases[2].MC, gammaA, gammaC);
							BeamCurve c22 = new BeamCurve(scheme, Length, Offset, (double)beamCases[3].MA, spanMoments[3], (double)beamCases[3].MC, gammaA, gammaC);
							// The small tolerance keeps the end sample when repeated additions of
							// step land just above Length; pos is then clamped back to Length.
							double dmax = Length + 0.00001;
							for (double p = 0.0; p < dmax; p += step)
							{
								double pos = p > Length ? Length : p;
								Interval1d uls = new Interval1d();
								// Both curves' values at pos are accumulated into one interval,
								// and a point is added only if the result is not null.
								uls = uls + c11.CalculateValue(pos, DiscontinuitySide.Left);
								uls = uls + c12.CalculateValue(pos, DiscontinuitySide.Left);
								if (!uls.IsNull)
									bendingMomentCurveULS.Add(new MinMaxPoint(pos, uls.Upper, uls.Lower));
								Interval1d sls = new Interval1d();
								sls = sls + c21.CalculateValue(pos, DiscontinuitySide.Left);
								sls = sls + c22.CalculateValue(pos, DiscontinuitySide.Left);
								if (!sls.IsNull)
									bendingMomentCurveSLS.Add(new MinMaxPoint(pos, sls.Upper, sls.Lower));
								// A zero or negative length gives step <= 0, so the loop would
								// never advance; this stops it after the first sample.
								if (step <= 0.0)
									break;
							}
							// After the regular samples, further points from the two curves over
							// the whole section are merged in.
							BeamCurveUtils.AddCurvesZeroesAndIntersection(bendingMomentCurveULS, section, c11, c12);
							BeamCurveUtils.AddCurvesZeroesAndIntersection(bendingMomentCurveSLS, section, c21, c22);
							// Shear is given only at the ends: indices 0 and 1 at position 0,
							// indices 2 and 3 at Length.
							verticalForceCurve.Add(new MinMaxPoint(0.0, shearForces[0], shearForces[1]));
							verticalForceCurve.Add(new MinMaxPoint(Length, shearForces[2], shearForces[3]));
							BeamCurveUtils.AddLinesZeroesAndIntersection(verticalForceCurve, section,
														shearForces[0], shearForces[1], shearForces[2], shearForces[3]);
							break;
						}
						case ReinforcementScheme.PointUserDefined:
						{
							// The point scheme uses three stations: end A at 0, the span moment at
							// Offset, and end C at Length. ULS uses cases 0 and 1 and SLS uses
							// cases 2 and 3.
							bendingMomentCurveULS.Add(new MinMaxPoint(0.0, (double)beamCases[0].MA, (double)beamCases[1].MA));
							bendingMomentCurveULS.Add(new MinMaxPoint(Offset, spanMoments[0], spanMoments[1]));
							bendingMomentCurveULS.Add(new MinMaxPoint(Length, (double)beamCases[0].MC, (double)beamCases[1].MC));
							bendingMomentCurveSLS.Add(new MinMaxPoint(0.0, (double)beamCases[2].MA, (double)beamCases[3].MA));
							bendingMomentCurveSLS.Add(new MinMaxPoint(Offset, spanMoments[2], spanMoments[3]));
							bendingMomentCurveSLS.Add(new MinMaxPoint(Length, (double)beamCases[2].MC, (double)beamCases[3].MC));
							// Straight-line segments are handled as two intervals, 0..Offset and
							// then Offset..Length, reusing one Interval1d through Set.
							Interval1d part = new Interval1d(0.0, Offset, true);
							BeamCurveUtils.AddLinesZeroesAndIntersection(bendingMomentCurveULS, part,
														(double)beamCases[0].MA, (double)beamCases[1].MA, spanMoments[0], spanMoments[1]);
							BeamCurveUtils.AddLinesZeroesAndIntersection(bendingMomentCurveSLS, part,
														(double)beamCases[2].MA, (double)beamCases[3].MA, spanMoments[2], spanMoments[3]);
							part.Set(Offset, Length, true);
							BeamCurveUtils.AddLinesZeroesAndIntersection(bendingMomentCurveULS, part,
														spanMoments[0], spanMoments[1], (double)beamCases[0].MC, (double)beamCases[1].MC);
							BeamCurveUtils.AddLinesZeroesAndIntersection(bendingMomentCurveSLS, part,
														spanMoments[2], spanMoments[3], (double)beamCases[2].MC, (double)beamCases[3].MC);
							Interval1d forceA = new Interval1d(shearForces[0], shearForces[1], true);
							Interval1d forceC = new Interval1d(shearForces[2], shearForces[3], true);
							verticalForceCurve.Add(new MinMaxPoint(0.0, forceA.Upper, forceA.Lower));
							// Two points at the same Offset make the shear jump there from the
							// end-A pair to the end-C pair.
							verticalForceCurve.Add(new MinMaxPoint(Offset, forceA.Upper, forceA.Lower));
							verticalForceCurve.Add(new MinMaxPoint(Offset, forceC.Upper, forceC.Lower));
							verticalForceCurve.Add(new MinMaxPoint(Length, forceC.Upper, forceC.Lower));
							break;
						}
					}
				}
				else
				{
					// Non-general schemes keep load-case envelopes: only valid legacy cases are
					// copied into the bundle. Its own case gets the scheme, length and offset from
					// case 0.
					bundle.EnvelopeType = BeamEnvelopeType.LoadCases;
					foreach (BeamCase bc in beamCases.Cases.Items)
					{
						if (bc.IsValid)
							bundle.BeamCases.Add(bc);
					}
					BeamCase bundleCase = (BeamCase)bundle.Case;
					bundleCase.Scheme = bundle.ReinforcementSchemeI;
					bundleCase.Length = (DataCell)bundle.LengthI;
					bundleCase.Offset = beamCases[0].Offset;
				}
				ReinforcementSectionList sections = bundle.BendingMoment.SectionList;
				// Adds characteristic-end sections with index 0 at position 0 and index 2 at the
				// full length, the same indices the ReinforcementSection upgrade below treats as
				// ends.
				sections.AddSection(ReinforcementSection.Reason.CharEnding, 0, 0.0);
				sections.AddSection(ReinforcementSection.Reason.CharEnding, 2, (double)bundle.LengthI);
			}

			// Runs for bundle versions 0 and 1, including bundles just rebuilt above. It copies
			// concrete self weight and section area onto the bundle case and every beam case.
			if (bundle._ReinforcementBundleVersion._ReadedVersion <= 1)
			{
				ElementData element = (ElementData)project.Element;
				BeamCase bundleCase = (BeamCase)bundle.Case;
				double d1 = (double)element.ConcreteMaterial.SelectedClone.SelfWeight;
				bundleCase.ConcreteSelfWeight = d1;
				foreach (BeamCase bc in bundle.BeamCases.Cases.Items)
				{
					bc.ConcreteSelfWeight = d1;
				}
				double a0 = ((ShapeSettings)element.ShapeData).Area;
				bundleCase.SectionArea = a0;
				foreach (BeamCase bc in bundle.BeamCases.Cases.Items)
				{
					bc.SectionArea = a0;
				}
			}

			// Steel materials below version 1 that are reinforcement with a self weight of at most
			// 77000 are set to 77010. Higher values and other material types are kept.
			MaterialList dList = (MaterialList)project.General.SteelMaterials;
			foreach (Material steelm in dList.Items)
			{
				if (steelm._MaterialVersion._ReadedVersion >= 1)
					continue;
				if (steelm.Type != Material.MaterialType.Reinforcement)
					continue;
				if ((double)steelm.SelfWeight > 77000.0)
					continue;
				steelm.SelfWeight = (DataCell)77010.0;
			}
			return false;
		}

		/// <summary>
		/// Called for each XML element the serializer cannot map. It dispatches on the type of the
		/// object being filled. Returning true marks the element as consumed, and false leaves it
		/// unhandled.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool UnknownElement( XmlSerializer serializer, XmlElementEventArgs e )
		{
			if ( base.UnknownElement( serializer, e ) )
				return true;
			// Only one type branch can apply per call; each returns on its own, and unmatched
			// types fall through to false.
			Type t = e.ObjectBeingDeserialized.GetType();
			if ( t == typeof( IssueData ) )
			{
				// Numeric cases parse this text with the invariant culture. A failed TryParse sets
				// _d to 0, so 0 is stored.
				string text = e.Element.InnerText;
				double _d = 0.0;
				IssueData issue = e.ObjectBeingDeserialized as IssueData;
				ColumnBundle column = (ColumnBundle)issue.ColumnReinforcement;
				switch ( e.Element.Name )
				{
					case "ConsiderSelfWeight":
					{
						( (ColumnCase)column.Case ).ConsiderSelfWeight = e.Element.Deserialize<bool>( null );
						return true;
					}
					case "NumRods":
					{
						column.Area.Rods.NumRods = e.Element.Deserialize<int>( null );
						return true;
					}
					case "NumRods1":
					{
						column.Area.Rods.NumRods1 = e.Element.Deserialize<int>( null );
						return true;
					}
					case "NumRods2":
					{
						column.Area.Rods.NumRods2 = e.Element.Deserialize<int>( null );
						return true;
					}
					case "NumRods3":
					{
						column.Area.Rods.NumRods3 = e.Element.Deserialize<int>( null );
						return true;
					}
					case "NumRods4":
					{
						column.Area.Rods.NumRods4 = e.Element.Deserialize<int>( null );
						return true;
					}
					case "As":
					{
						double.TryParse( text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _d );
						column.Area.As = (DataCell)_d;
						return true;
					}
					case "As1":
					{
						double.TryParse( text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _d );
						column.Area.As1 = (DataCell)_d;
						return true;
					}
					case "As2":
					{
						double.TryParse( text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _d );
						column.Area.As2.Value = _d;
						return true;
					}
					case "As3":
					{
						double.TryParse( text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _d );
						column.Area.As3.Value = _d;
						return true;
					}
					case "As4":
					{
						double.TryParse( text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _d );
						column.Area.As4.Value = _d;
						return true;
					}
					case "GeomLength":
					{
						double.TryParse( text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _d );
						column.GeomLength = _d;
						return true;
					}
					// Old buckling elements are consumed and dropped, so they are neither stored
					// nor reported as unknown.
					case "Buckling":
					case "BucklingY":
					case "BucklingZ":
					{
						return true;
					}
					case "Eccentricity":
					{
						// Eccentricity is parsed but the value is not stored; the element is only
						// consumed.
						double.TryParse( text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _d );
						return true;
					}
					default:
					{
						return false;
					}
				}
			}
			if ( t == typeof( AllCalcTypeData ) )
			{
				AllCalcTypeData calcType = (AllCalcTypeData)e.ObjectBeingDeserialized;
				// From version 1 onwards unknown elements are not upgraded here.
				if ( calcType._AllCalcTypeDataVersion._ReadedVersion >= 1 )
					return false;
				switch ( e.Element.Name )
				{
					case "ULS":
					{
						var _s = e.Element.Deserialize<EC2.Data.V2.LimitState>( null );
						// ULS clears the list before adding case 1, while SLS only appends. SLS
						// read after ULS therefore gives two cases, but an SLS read first is wiped
						// by a later ULS.
						calcType.LoadCases.Cases.Items.Clear();
						LoadCase c1 = new LoadCase( _s.Type, 1u );
						c1.Load = _s.Force;
						c1.Area = _s.Area;
						calcType.LoadCases.Cases.Items.Add( c1 );
						return true;
					}
					case "SLS":
					{
						var _s = e.Element.Deserialize<EC2.Data.V2.LimitState>( null );
						LoadCase c1 = new LoadCase( _s.Type, 1u );
						c1.Load = (LoadData)_s.Force;
						c1.Area = _s.Area;
						calcType.LoadCases.Cases.Items.Add( c1 );
						return true;
					}
					case "Area":
					{
						( (LoadCase)calcType.Case ).Area = e.Element.Deserialize<AreaData>( null );
						return true;
					}
					case "Result":
					{
						( (LoadCase)calcType.Case ).Result = e.Element.Deserialize<ResultData>( null );
						return true;
					}
					default:
					{
						return false;
					}
				}
			}
			if ( t == typeof( DeflectionData ) )
			{
				DeflectionData def = (DeflectionData)e.ObjectBeingDeserialized;
				uint version = def._DeflectionDataVersion._ReadedVersion;
				// Version 0 held a LimitState, version 1 a whole Case, and from version 2 on
				// nothing is upgraded.
				if ( version < 1 )
				{
					if ( e.Element.Name != "LimitState" )
						return false;
					var _s = e.Element.Deserialize<EC2.Data.V2.LimitState>( null );
					LoadCase defCase = (LoadCase)def.Case;
					defCase.Load = (LoadData)_s.Force;
					defCase.Area = _s.Area;
					return true;
				}
				if ( version >= 2 )
					return false;
				if ( e.Element.Name != "Case" )
					return false;
				def.Case = e.Element.Deserialize<LoadCase>( null );
				return true;
			}
			if ( t == typeof( BendingMomentData ) )
			{
				var bmd = (BendingMomentData)e.ObjectBeingDeserialized;
				if ( bmd._BendingMomentDataVersion._ReadedVersion >= 1 )
					return false;
				// Every unknown element of an old BendingMomentData is read as a DataCell before
				// its name is checked, so unlisted names are still consumed from the reader even
				// though false is returned.
				var o = e.Element.Deserialize<BraveRex.Data.V2.DataCell>( null );
				// Allocates the four cases and arrays before they are indexed below.
				EnsureBeamCases();
				switch ( e.Element.Name )
				{
					case "MomentFactor":
					{
						// The single old factor is applied to both ends.
						bmd.MomentFactorA = (DataCell)o.Value;
						bmd.MomentFactorC = (DataCell)o.Value;
						return true;
					}
					// MA1–MA4 and MC1–MC4 map to beamCases[0..3]; M1–M4 map to spanMoments[0..3].
					case "MA1":
					{
						beamCases[0].MA = (DataCell)o.Value;
						return true;
					}
					case "MA2":
					{
						beamCases[1].MA = (DataCell)o.Value;
						return true;
					}
					case "MA3":
					{
						beamCases[2].MA = (DataCell)o.Value;
						return true;
					}
					case "MA4":
					{
						beamCases[3].MA = (DataCell)o.Value;
						return true;
					}
					case "M1":
					{
						spanMoments[0] = o.Value;
						return true;
					}
					case "M2":
					{
						spanMoments[1] = o.Value;
						return true;
					}
					case "M3":
					{
						spanMoments[2] = o.Value;
						return true;
					}
					case "M4":
					{
						spanMoments[3] = o.Value;
						return true;
					}
					case "MC1":
					{
						beamCases[0].MC = (DataCell)o.Value;
						return true;
					}
					case "MC2":
					{
						beamCases[1].MC = (DataCell)o.Value;
						return true;
					}
					case "MC3":
					{
						beamCases[2].MC = (DataCell)o.Value;
						return true;
					}
					case "MC4":
					{
						beamCases[3].MC = (DataCell)o.Value;
						return true;
					}
					default:
					{
						return false;
					}
				}
			}
			if ( t == typeof( VerticalForceData ) )
			{
				var _vf = (VerticalForceData)e.ObjectBeingDeserialized;
				if ( _vf._VerticalForceDataVersion._ReadedVersion >= 1 )
					return false;
				var tcd = e.Element.Deserialize<BraveRex.Data.V2.DataCell>( null );
				EnsureBeamCases();
				switch ( e.Element.Name )
				{
					// VA11 and VA21 fill end A (indices 0 and 1); VC11 and VC21 fill end C
					// (indices 2 and 3).
					case "VA11":
					{
						shearForces[0] = tcd.Value;
						return true;
					}
					case "VA21":
					{
						shearForces[1] = tcd.Value;
						return true;
					}
					case "VC11":
					{
						shearForces[2] = tcd.Value;
						return true;
					}
					case "VC21":
					{
						shearForces[3] = tcd.Value;
						return true;
					}
					default:
					{
						return false;
					}
				}
			}
			if ( t == typeof( ReinforcementBundle ) )
			{
				var reinforcementBundle = (ReinforcementBundle)e.ObjectBeingDeserialized;
				if ( reinforcementBundle._ReinforcementBundleVersion._ReadedVersion < 1 )
				{
					if ( e.Element.Name == "Loads" )
					{
						EnsureBeamCases();
						var coeffs = e.Element.Deserialize<EC2.Data.V2.LoadsCoefficients>( null );
						// Design values Qd and Pd go to the two ULS cases and characteristic
						// values Qk and Pk go to the two SLS cases.
						beamCases[0].Q = (DataCell)coeffs.Qd1.Value;
						beamCases[1].Q = (DataCell)coeffs.Qd2.Value;
						beamCases[2].Q = (DataCell)coeffs.Qk1.Value;
						beamCases[3].Q = (DataCell)coeffs.Qk2.Value;
						beamCases[0].P = (DataCell)coeffs.Pd1.Value;
						beamCases[1].P = (DataCell)coeffs.Pd2.Value;
						beamCases[2].P = (DataCell)coeffs.Pk1.Value;
						beamCases[3].P = (DataCell)coeffs.Pk2.Value;
						return true;
					}
					if ( e.Element.Name == "Offset" )
					{
						var offset = e.Element.Deserialize<BraveRex.Data.V2.DataCell>( null );
						EnsureBeamCases();
						// The scheme and length are taken from the bundle as read so far and
						// copied, with the offset, into all four cases.
						foreach ( BeamCase bc in beamCases.Cases.Items )
						{
							bc.Scheme = reinforcementBundle.ReinforcementScheme;
							bc.Length = (DataCell)reinforcementBundle.Length;
							bc.Offset = (DataCell)offset.Value;
						}
						return true;
					}
				}
				if ( reinforcementBundle._ReinforcementBundleVersion._ReadedVersion >= 2 )
					return false;
				if ( e.Element.Name != "BendingMomentCurve" )
					return false;
				// For versions 0 and 1 the old bending-moment curve is read into the ULS curve.
				reinforcementBundle.BMCurveULS = e.Element.Deserialize<MinMaxCurve>( null );
				return false;
			}
			if ( t == typeof( ReinforcementSection ) )
			{
				var bm = (ReinforcementSection)e.ObjectBeingDeserialized;
				uint version = bm._ReinforcementSectionVersion._ReadedVersion;
				if ( version < 1 )
				{
					// Version 0 stored a support flag. True means a characteristic end for section
					// index 0 or 2 and a user position elsewhere, while false always means a user
					// position.
					if ( e.Element.Name != "IsSupport" && e.Element.Name != "Support" )
						return false;
					if ( e.Element.Deserialize<bool>( null ) )
					{
						bm.AddReason( bm.Index == 0 || bm.Index == 2 ? ReinforcementSection.Reason.CharEnding : ReinforcementSection.Reason.UserPosition );
					}
					else
					{
						bm.AddReason( ReinforcementSection.Reason.UserPosition );
					}
					return true;
				}
				if ( version < 2 )
				{
					if ( e.Element.Name == "IsCharacteristic" )
					{
						// In version 1 a false IsCharacteristic adds no reason, unlike the version
						// 0 support flag.
						if ( e.Element.Deserialize<bool>( null ) )
						{
							bm.AddReason( bm.Index == 0 || bm.Index == 2 ? ReinforcementSection.Reason.CharEnding : ReinforcementSection.Reason.UserPosition );
						}
						return true;
					}
					if ( e.Element.Name == "Reason" )
					{
						bm.AddReason( e.Element.Deserialize<ReinforcementSection.Reason>( null ) );
						return true;
					}
					return false;
				}
				if ( version >= 3 )
					return false;
				if ( e.Element.Name != "ReasonList" )
					return false;
				// Version 2 kept reasons in a separate collection; each is added in order.
				var reasons = e.Element.Deserialize<EC2.Data.V3.ReasonCollection>( "Reasons" );
				foreach ( ReinforcementSection.Reason reason in reasons.Reasons )
				{
					bm.AddReason( reason );
				}
				return true;
			}
			if ( t == typeof( BarThickness ) )
			{
				var vdata = (BarThickness)e.ObjectBeingDeserialized;
				// For version 0 bar thickness, every unknown element is consumed and discarded.
				if ( vdata._BarThicknessVersion._ReadedVersion >= 1 )
					return false;
				return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Lazily creates the legacy holders. The cases are added in the order ULS 1, ULS 2, SLS 1,
		/// SLS 2, which the index mappings in UnknownElement and AfterDeserialization rely on.
		/// </summary>
		private void EnsureBeamCases()
		{
			// Once four cases exist nothing is rebuilt, so values stored by earlier elements
			// survive later calls.
			if ( beamCases != null && beamCases.Cases.Items.Count == 4 )
				return;
			beamCases = beamCases ?? new BeamCaseList();
			beamCases.Cases.Items.Add( new BeamCase( LoadCaseType.ULS, 1u ) );
			beamCases.Cases.Items.Add( new BeamCase( LoadCaseType.ULS, 2u ) );
			beamCases.Cases.Items.Add( new BeamCase( LoadCaseType.SLS, 1u ) );
			beamCases.Cases.Items.Add( new BeamCase( LoadCaseType.SLS, 2u ) );
			// The arrays are replaced whenever cases are added, so they start at zero alongside
			// the new cases.
			spanMoments = new double[4];
			shearForces = new double[4];
		}
		#endregion
	}
}
