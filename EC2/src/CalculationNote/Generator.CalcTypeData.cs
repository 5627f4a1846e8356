/*
 * Assembles the calculation-note sections for the element's current load type from the issue data.
 * A first switch on the load type builds input blocks for each ULS or SLS load case and gathers
 * them, with optional blocks chosen by flags, into a header block that is added to the note. A
 * second switch on the same load type builds result blocks for each load case that passes an
 * IsCriticalForAs test and nests them under a block named after the load type. The shared replacer
 * is filled by both switches and is passed on to processRebarData at the end, so the order of
 * these steps decides what that call receives. A load type or section type without a case makes
 * the method return early, before the remaining note blocks and processRebarData.
 */
using EC2.Data;
using BraveRex.Reporting;

namespace EC2.CalculationNote
{
	public static partial class Generator
	{
		/// <summary>
		/// noteReplacer receives the two top-level blocks built here, and replacer is the shared
		/// replacer that collects the per-case blocks and is nested into most other blocks.
		/// </summary>
		private static void processCalcTypeData(IssueData data, ElementData element, StringReplacer noteReplacer, StringReplacer replacer)
		{
			// Collects the header blocks, which are added to noteReplacer as one block once the
			// first switch and the flag checks are done.
			StringReplacer header = new StringReplacer();
			// Every case of the first switch that does not return sets this, so it is filled by
			// the time it is used as the header block name.
			string blockName = string.Empty;
			// Both are reassigned on each loop pass, so every load case gets its own replacer and
			// its values do not carry over into the next case.
			StringReplacer caseReplacer;
			LoadData load;

			// An unhandled load type returns here, before anything is added to noteReplacer and
			// before processRebarData is called.
			switch (data.Current.LoadType)
			{
				case LoadsType.AxialForce:
					blockName = NoteText.Get(113014);
					foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
					{
						caseReplacer = new StringReplacer();
						// A direct cast: if a case's Load is not a LoadData, an
						// InvalidCastException is thrown and no note is produced.
						load = (LoadData)loadCase.Load;

						// The ULS and SLS blocks use different text keys, so the two kinds of case
						// fill separate blocks; a case of any other type adds nothing, and its
						// fresh replacer is dropped.
						if (loadCase.Type == LoadCaseType.ULS)
						{
							caseReplacer.AddReplacementString(NoteText.Get(113038), loadCase.Name);
							// ToString with no format argument, so the value is written in the
							// current culture's number format.
							caseReplacer.AddReplacementString(NoteText.Get(113056), load.N.Value.ToString());
							AddCommonStrings(caseReplacer);
							// This runs once per ULS case, in list order, so with three ULS cases
							// the same block name is added three times, each with its own case
							// values.
							replacer.AddDynamicBlock(NoteText.Get(113068), caseReplacer);
						}

						if (loadCase.Type == LoadCaseType.SLS)
						{
							caseReplacer.AddReplacementString(NoteText.Get(113114), loadCase.Name);
							caseReplacer.AddReplacementString(NoteText.Get(113132), load.N.Value.ToString());
							AddCommonStrings(caseReplacer);
							replacer.AddDynamicBlock(NoteText.Get(113144), caseReplacer);
						}
					}

					// The creep flag is read from the current case's result, not from each load
					// case, so the block is added at most once.
					if (data.Current.Current.Case.Result.HasCreep)
						replacer.AddDynamicBlock(NoteText.Get(113190), replacer);
					break;

				case LoadsType.SimpleBending:
					blockName = NoteText.Get(113242);
					foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
					{
						caseReplacer = new StringReplacer();
						load = (LoadData)loadCase.Load;

						if (loadCase.Type == LoadCaseType.ULS)
						{
							caseReplacer.AddReplacementString(NoteText.Get(113284), loadCase.Name);
							caseReplacer.AddReplacementString(NoteText.Get(113302), load.Mmax.Value.ToString());
							caseReplacer.AddReplacementString(NoteText.Get(113320), load.Mmin.Value.ToString());
							AddCommonStrings(caseReplacer);
							replacer.AddDynamicBlock(NoteText.Get(113338), caseReplacer);
						}

						if (loadCase.Type == LoadCaseType.SLS)
						{
							caseReplacer.AddReplacementString(NoteText.Get(113384), loadCase.Name);
							caseReplacer.AddReplacementString(NoteText.Get(113402), load.Mmax.Value.ToString());
							caseReplacer.AddReplacementString(NoteText.Get(113420), load.Mmin.Value.ToString());
							AddCommonStrings(caseReplacer);
							replacer.AddDynamicBlock(NoteText.Get(113438), caseReplacer);
						}
					}

					// As with creep, these two flags come from the current case's result and each
					// adds its block at most once, after all load cases.
					if (data.Current.Current.Case.Result.HasSecondOrderEffects)
						replacer.AddDynamicBlock(NoteText.Get(113484), replacer);

					if (data.Current.Current.Case.Result.HasImperfections)
						replacer.AddDynamicBlock(NoteText.Get(113538), replacer);
					break;

				case LoadsType.AxialForceWithBending:
					blockName = NoteText.Get(113592);
					foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
					{
						caseReplacer = new StringReplacer();
						load = (LoadData)loadCase.Load;

						if (loadCase.Type == LoadCaseType.ULS)
						{
							caseReplacer.AddReplacementString(NoteText.Get(113638), loadCase.Name);
							// Unlike simple bending, this load type reports a single moment M
							// together with the axial force N.
							caseReplacer.AddReplacementString(NoteText.Get(113656), load.M.Value.ToString());
							caseReplacer.AddReplacementString(NoteText.Get(113668), load.N.Value.ToString());
							AddCommonStrings(caseReplacer);
							replacer.AddDynamicBlock(NoteText.Get(113680), caseReplacer);
						}

						if (loadCase.Type == LoadCaseType.SLS)
						{
							caseReplacer.AddReplacementString(NoteText.Get(113726), loadCase.Name);
							caseReplacer.AddReplacementString(NoteText.Get(113744), load.M.Value.ToString());
							caseReplacer.AddReplacementString(NoteText.Get(113756), load.N.Value.ToString());
							AddCommonStrings(caseReplacer);
							replacer.AddDynamicBlock(NoteText.Get(113768), caseReplacer);
						}
					}
					break;

				case LoadsType.AxialForceWithBiaxialBending:
					blockName = NoteText.Get(113814);
					foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
					{
						caseReplacer = new StringReplacer();
						load = (LoadData)loadCase.Load;

						// This load type reports only ULS cases; SLS cases are skipped entirely
						// and produce no block.
						if (loadCase.Type != LoadCaseType.ULS)
							continue;

						caseReplacer.AddReplacementString(NoteText.Get(113874), loadCase.Name);
						caseReplacer.AddReplacementString(NoteText.Get(113892), load.My.Value.ToString());
						caseReplacer.AddReplacementString(NoteText.Get(113906), load.Mz.Value.ToString());
						caseReplacer.AddReplacementString(NoteText.Get(113920), load.N.Value.ToString());
						// This branch calls AddUnitStrings where the other input branches call
						// AddCommonStrings.
						AddUnitStrings(caseReplacer);
						replacer.AddDynamicBlock(NoteText.Get(113932), caseReplacer);
					}
					break;

				// Shear and torsion adds no per-case input blocks; only its header block name is
				// set.
				case LoadsType.ShearAndTorsion:
					blockName = NoteText.Get(113978);
					break;

				default:
					return;
			}

			// The details block is added after the per-case blocks, whatever the load type.
			if (data.Current.Current.IncludeDetails)
				replacer.AddDynamicBlock(NoteText.Get(114012), replacer);

			header.AddDynamicBlock(blockName, replacer);

			if (data.Current.Current.IncludeInput)
				header.AddDynamicBlock(NoteText.Get(114070), replacer);

			// The loads block is added only when reinforcement is not user-defined, the load type
			// is in the listed set, and IncludeLoads is set; for example, SimpleBending with
			// IncludeLoads adds it, while AxialForce never does.
			if (element.CalculationData.ReinforcementType != CalculationData.ReinforcementType.User)
			{
				LoadsType loadType = data.Current.LoadType;
				if ((loadType == LoadsType.Undefined || loadType == LoadsType.SimpleBending
					|| loadType == LoadsType.AxialForceWithBending || loadType == LoadsType.AxialForceWithBiaxialBending)
					&& data.Current.Current.IncludeLoads)
					header.AddDynamicBlock(NoteText.Get(114090), replacer);
			}

			// The second-order block is limited to axial force with bending, even when
			// IncludeSecondOrder is set for other types.
			if (data.Current.LoadType == LoadsType.AxialForceWithBending && data.Current.Current.IncludeSecondOrder)
				header.AddDynamicBlock(NoteText.Get(114154), replacer);

			// The header goes into the note before the result section, so it is present even if
			// the second switch returns early.
			noteReplacer.AddDynamicBlock(NoteText.Get(114214), header);

			// Holds one block named after the load type, so the load type decides which result
			// section the note shows.
			StringReplacer loadTypeReplacer = new StringReplacer();
			StringReplacer results;

			// Only load types the first switch handles reach this point, and each of them has a
			// case here.
			switch (data.Current.LoadType)
			{
				case LoadsType.ShearAndTorsion:
					StringReplacer shearReplacer = new StringReplacer();
					shearReplacer.AddDynamicBlock(NoteText.Get(117476), replacer);

					// Exactly one of the two torsion blocks is added; the shear block is added in
					// addition when WithShear is set.
					if (data.Current.Current.ShearTorsion.WithTorsion)
						shearReplacer.AddDynamicBlock(NoteText.Get(117504), replacer);
					else
						shearReplacer.AddDynamicBlock(NoteText.Get(117544), replacer);

					if (data.Current.Current.ShearTorsion.WithShear)
						shearReplacer.AddDynamicBlock(NoteText.Get(117578), replacer);

					// The block name is the enum member's name as ToString returns it, for example
					// "ShearAndTorsion", not a NoteText key.
					loadTypeReplacer.AddDynamicBlock(data.Current.LoadType.ToString(), shearReplacer);
					break;

				case LoadsType.AxialForce:
					loadTypeReplacer.AddDynamicBlock(data.Current.LoadType.ToString(), replacer);
					break;

				case LoadsType.AxialForceWithBending:
					foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
					{
						// The tests for 1 and 2 are independent, so one load case can add two
						// result blocks, one from each branch.
						if (loadCase.IsCriticalForAs(1))
						{
							results = new StringReplacer();
							results.AddReplacementString(NoteText.Get(115116), loadCase.Area.As.ToString());
							results.AddReplacementString(NoteText.Get(115142), loadCase.Area.AsMin.ToString());
							results.AddReplacementString(NoteText.Get(115168), loadCase.Area.Rods.Spacing.ToString());
							results.AddReplacementString(NoteText.Get(115210), loadCase.Area.Rods.RodsProvided1.ToString());
							results.AddReplacementString(NoteText.Get(115256), loadCase.Area.Rods.RodsProvided2.ToString());
							results.AddReplacementString(NoteText.Get(115302), loadCase.Area.AsProvided.ToString());
							results.AddReplacementString(NoteText.Get(115346), loadCase.Result.Strains.Concrete.ToString());
							results.AddReplacementString(NoteText.Get(115388), loadCase.Result.Strains.Steel1.ToString());
							results.AddReplacementString(NoteText.Get(115430), loadCase.Result.Strains.Steel2.ToString());
							AddCommonStrings(results);

							if (data.Current.Current.IncludeDetails)
								results.AddDynamicBlock(NoteText.Get(115476), results);

							replacer.AddDynamicBlock(NoteText.Get(115548), results);
						}

						if (loadCase.IsCriticalForAs(2))
						{
							results = new StringReplacer();
							results.AddReplacementString(NoteText.Get(115590), loadCase.Area.As.ToString());
							results.AddReplacementString(NoteText.Get(115616), loadCase.Area.As2.ToString());
							results.AddReplacementString(NoteText.Get(115642), loadCase.Area.Rods.Spacing.ToString());
							results.AddReplacementString(NoteText.Get(115684), loadCase.Area.Rods.RodsProvided1.ToString());
							results.AddReplacementString(NoteText.Get(115730), loadCase.Area.Rods.Diameter.ToString());
							results.AddReplacementString(NoteText.Get(115776), loadCase.Area.AsProvided.ToString());
							results.AddReplacementString(NoteText.Get(115820), loadCase.Result.Strains.Concrete.ToString());
							results.AddReplacementString(NoteText.Get(115862), loadCase.Result.Strains.Steel1.ToString());
							results.AddReplacementString(NoteText.Get(115904), loadCase.Result.Strains.Steel2.ToString());
							AddUnitStrings(results);

							// In this second branch, UseBuckling, not IncludeDetails, decides
							// whether the extra block is added.
							if (data.Current.Current.UseBuckling)
								results.AddDynamicBlock(NoteText.Get(115950), results);

							replacer.AddDynamicBlock(NoteText.Get(116022), results);
						}
					}

					loadTypeReplacer.AddDynamicBlock(data.Current.LoadType.ToString(), replacer);
					break;

				case LoadsType.AxialForceWithBiaxialBending:
					// Set once any load case adds a result block; it decides below whether the
					// fallback block from the first load case is needed.
					bool designed = false;
					StringReplacer sectionReplacer = new StringReplacer();

					// The section type chooses the block added to sectionReplacer and the helpers
					// that fill each case's results; UserDefined adds neither, and an unlisted
					// section type returns without adding the result section or calling
					// processRebarData.
					switch (element.SectionType)
					{
						case SectionType.Rectangular:
							sectionReplacer.AddDynamicBlock(NoteText.Get(116064), replacer);
							foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
							{
								if (loadCase.IsCriticalForAs(1))
								{
									results = new StringReplacer();
									AddReplacementStringForDesignRectangle(loadCase, results);
									AddReplacementStringForDesignRebar(loadCase, results);
									AddReplacementStringForDesignStrains(loadCase, results);
									AddCommonStrings(results);

									if (data.Current.Current.IncludeDetails)
										results.AddDynamicBlock(NoteText.Get(116086), results);

									designed = true;
									replacer.AddDynamicBlock(NoteText.Get(116158), results);
								}

								if (loadCase.IsCriticalForAs(2))
								{
									results = new StringReplacer();
									// For this test the area values come from a GeneratorHelper
									// method instead of AddReplacementStringForDesignRectangle.
									GeneratorHelper.AddReplacementStringForDesignAxialForceWithBiaxialBendingAreaA1ToA2(loadCase, results);
									AddReplacementStringForDesignRebar(loadCase, results);
									AddReplacementStringForDesignStrains(loadCase, results);
									AddCommonStrings(results);

									if (data.Current.Current.IncludeDetails)
										results.AddDynamicBlock(NoteText.Get(116200), results);

									designed = true;
									replacer.AddDynamicBlock(NoteText.Get(116272), results);
								}
							}
							break;

						case SectionType.LShape:
						case SectionType.HShape:
							sectionReplacer.AddDynamicBlock(NoteText.Get(116314), replacer);
							foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
							{
								if (loadCase.IsCriticalForAs(1))
								{
									results = new StringReplacer();
									AddReplacementStringForDesignLShape(loadCase, results);
									AddReplacementStringForDesignRebar(loadCase, results);
									AddReplacementStringForDesignStrains(loadCase, results);
									AddCommonStrings(results);

									if (data.Current.Current.IncludeDetails)
										results.AddDynamicBlock(NoteText.Get(116332), results);

									designed = true;
									replacer.AddDynamicBlock(NoteText.Get(116404), results);
								}

								if (loadCase.IsCriticalForAs(2))
								{
									results = new StringReplacer();
									AddReplacementStringForDesignLShape(loadCase, results);
									AddReplacementStringForDesignRebar(loadCase, results);
									AddReplacementStringForDesignStrains(loadCase, results);
									AddCommonStrings(results);

									if (data.Current.Current.IncludeDetails)
										results.AddDynamicBlock(NoteText.Get(116446), results);

									designed = true;
									replacer.AddDynamicBlock(NoteText.Get(116518), results);
								}

								// L- and H-shaped sections are checked for tests 1 to 4, and tests
								// 3 and 4 use the GeneratorHelper area and result helpers instead
								// of the rebar helper.
								if (loadCase.IsCriticalForAs(3))
								{
									results = new StringReplacer();
									AddReplacementStringForDesignLShape(loadCase, results);
									GeneratorHelper.AddReplacementStringForDesignAxialForceWithBiaxialBendingSetAlwaysInArea(loadCase, results);
									GeneratorHelper.AddReplacementStringForDesignAxialForceWithBiaxialBendingResult(loadCase, results);
									AddCommonStrings(results);

									if (data.Current.Current.IncludeDetails)
										results.AddDynamicBlock(NoteText.Get(116560), results);

									designed = true;
									replacer.AddDynamicBlock(NoteText.Get(116632), results);
								}

								if (loadCase.IsCriticalForAs(4))
								{
									results = new StringReplacer();
									AddReplacementStringForDesignLShape(loadCase, results);
									GeneratorHelper.AddReplacementStringForDesignAxialForceWithBiaxialBendingSetAlwaysInArea(loadCase, results);
									AddReplacementStringForDesignStrains(loadCase, results);
									AddCommonStrings(results);

									if (data.Current.Current.IncludeDetails)
										results.AddDynamicBlock(NoteText.Get(116674), results);

									designed = true;
									replacer.AddDynamicBlock(NoteText.Get(116746), results);
								}
							}
							break;

						case SectionType.TShape:
							sectionReplacer.AddDynamicBlock(NoteText.Get(116788), replacer);
							// T-shaped sections are checked only for tests 1 to 3, each filled by
							// the same three helpers.
							foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
							{
								if (loadCase.IsCriticalForAs(1))
								{
									results = new StringReplacer();
									AddReplacementStringForDesignTShape(loadCase, results);
									AddReplacementStringForDesignRebar(loadCase, results);
									AddReplacementStringForDesignStrains(loadCase, results);
									AddCommonStrings(results);

									if (data.Current.Current.IncludeDetails)
										results.AddDynamicBlock(NoteText.Get(116804), results);

									designed = true;
									replacer.AddDynamicBlock(NoteText.Get(116876), results);
								}

								if (loadCase.IsCriticalForAs(2))
								{
									results = new StringReplacer();
									AddReplacementStringForDesignTShape(loadCase, results);
									AddReplacementStringForDesignRebar(loadCase, results);
									AddReplacementStringForDesignStrains(loadCase, results);
									AddCommonStrings(results);

									if (data.Current.Current.IncludeDetails)
										results.AddDynamicBlock(NoteText.Get(116918), results);

									designed = true;
									replacer.AddDynamicBlock(NoteText.Get(116990), results);
								}

								if (loadCase.IsCriticalForAs(3))
								{
									results = new StringReplacer();
									AddReplacementStringForDesignTShape(loadCase, results);
									AddReplacementStringForDesignRebar(loadCase, results);
									AddReplacementStringForDesignStrains(loadCase, results);
									AddCommonStrings(results);

									if (data.Current.Current.IncludeDetails)
										results.AddDynamicBlock(NoteText.Get(117032), results);

									designed = true;
									replacer.AddDynamicBlock(NoteText.Get(117104), results);
								}
							}
							break;

						case SectionType.Circular:
						case SectionType.Polygonal:
							sectionReplacer.AddDynamicBlock(NoteText.Get(117146), replacer);
							foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
							{
								// Circular and polygonal sections use the single test with 0 and
								// skip every load case that fails it.
								if (!loadCase.IsCriticalForAs(0))
									continue;

								results = new StringReplacer();
								results.AddReplacementString(NoteText.Get(117176), loadCase.Area.AsRequired.ToString());
								results.AddReplacementString(NoteText.Get(117200), loadCase.Area.Rods.Count.ToString());
								AddReplacementStringForDesignRebar(loadCase, results);
								AddReplacementStringForDesignStrains(loadCase, results);
								AddCommonStrings(results);

								// As in the bending branch, UseBuckling decides this case's extra
								// block.
								if (data.Current.Current.UseBuckling)
									results.AddDynamicBlock(NoteText.Get(117244), results);

								designed = true;
								replacer.AddDynamicBlock(NoteText.Get(117316), results);
							}
							break;

						case SectionType.UserDefined:
							break;

						default:
							return;
					}

					// Nests the shared replacer under a details block after all section results
					// are added.
					if (data.Current.Current.IncludeDetails)
						replacer.AddDynamicBlock(NoteText.Get(117356), replacer);

					// If no load case added a result block, the first load case still supplies
					// rebar and strain values, so the section is not left without them; with three
					// cases and none passing its test, Items[0] is used. The Count check keeps
					// Items[0] from being read on an empty list.
					if (!designed && data.Current.Current.LoadCases.Cases.Items.Count > 0)
					{
						results = new StringReplacer();
						LoadCase firstCase = data.Current.Current.LoadCases.Cases.Items[0];
						AddReplacementStringForDesignRebar(firstCase, results);
						AddReplacementStringForDesignStrains(firstCase, results);
						AddCommonStrings(results);
						sectionReplacer.AddDynamicBlock(NoteText.Get(117428), results);
					}

					// The section block, not the shared replacer, is nested under the load type's
					// name, unlike the other branches.
					loadTypeReplacer.AddDynamicBlock(data.Current.LoadType.ToString(), sectionReplacer);
					break;

				case LoadsType.SimpleBending:
					foreach (LoadCase loadCase in data.Current.Current.LoadCases.Cases.Items)
					{
						if (loadCase.IsCriticalForAs(1))
						{
							results = new StringReplacer();
							// The two simple-bending branches differ: the first reports As1 with
							// AsMin and neutral axis depth, and the second reports As with As2 and
							// compression zone height.
							results.AddReplacementString(NoteText.Get(114228), loadCase.Area.As1.ToString());
							results.AddReplacementString(NoteText.Get(114254), loadCase.Area.AsMin.ToString());
							results.AddReplacementString(NoteText.Get(114280), loadCase.Area.Rods.Spacing.ToString());
							results.AddReplacementString(NoteText.Get(114322), loadCase.Area.Rods.RodsProvided1.ToString());
							results.AddReplacementString(NoteText.Get(114368), loadCase.Area.Rods.Diameter.ToString());
							results.AddReplacementString(NoteText.Get(114414), loadCase.Result.NeutralAxisDepth.ToString());
							results.AddReplacementString(NoteText.Get(114476), loadCase.Result.LeverArm.ToString());
							results.AddReplacementString(NoteText.Get(114530), loadCase.Result.ConcreteForce.ToString());
							results.AddReplacementString(NoteText.Get(114580), loadCase.Result.SteelForce.ToString());
							// The first simple-bending branch calls AddUnitStrings, while the
							// second calls AddCommonStrings.
							AddUnitStrings(results);
							replacer.AddDynamicBlock(NoteText.Get(114630), results);
						}

						if (loadCase.IsCriticalForAs(2))
						{
							results = new StringReplacer();
							results.AddReplacementString(NoteText.Get(114672), loadCase.Area.As.ToString());
							results.AddReplacementString(NoteText.Get(114698), loadCase.Area.As2.ToString());
							results.AddReplacementString(NoteText.Get(114724), loadCase.Area.Rods.Spacing.ToString());
							results.AddReplacementString(NoteText.Get(114766), loadCase.Area.Rods.RodsProvided1.ToString());
							results.AddReplacementString(NoteText.Get(114812), loadCase.Area.Rods.Diameter.ToString());
							results.AddReplacementString(NoteText.Get(114858), loadCase.Result.CompressionZoneHeight.ToString());
							results.AddReplacementString(NoteText.Get(114920), loadCase.Result.LeverArm.ToString());
							results.AddReplacementString(NoteText.Get(114974), loadCase.Result.ConcreteForce.ToString());
							results.AddReplacementString(NoteText.Get(115024), loadCase.Result.SteelForce.ToString());
							AddCommonStrings(results);
							replacer.AddDynamicBlock(NoteText.Get(115074), results);
						}
					}

					loadTypeReplacer.AddDynamicBlock(data.Current.LoadType.ToString(), replacer);
					break;

				default:
					return;
			}

			// Added after the load-type block, so it follows the results in loadTypeReplacer.
			loadTypeReplacer.AddDynamicBlock(NoteText.Get(117606), replacer);

			// Every load type reaching here except shear and torsion gets this block.
			if (data.Current.LoadType != LoadsType.ShearAndTorsion)
				loadTypeReplacer.AddDynamicBlock(NoteText.Get(117646), replacer);

			if (data.Current.LoadType == LoadsType.SimpleBending || data.Current.LoadType == LoadsType.Undefined)
			{
				ResultData result = data.Current.Current.Case.Result;
				// Exactly one of two blocks is chosen: it compares Lbd with Lbd_comp, and a
				// difference greater than zeroAccuracy picks the first; for example, 10.0 and 10.0
				// differ by 0 and pick the second. Abs makes the order of the two values
				// irrelevant.
				if (System.Math.Abs(result.Lbd.Value - result.Lbd_comp.Value) > EC2.Math.Calculator.zeroAccuracy)
					loadTypeReplacer.AddDynamicBlock(NoteText.Get(117702), replacer);
				else
					loadTypeReplacer.AddDynamicBlock(NoteText.Get(117750), replacer);
			}

			// The result section is added to the note after the header, then processRebarData gets
			// the same replacer with all the blocks added above.
			noteReplacer.AddDynamicBlock(NoteText.Get(117812), loadTypeReplacer);
			processRebarData(data, element, noteReplacer, replacer);
		}
	}
}
