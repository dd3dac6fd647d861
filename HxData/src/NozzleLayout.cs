/*
 * Works out which numbered frame ports carry each fluid's inlet and outlet, then counts the plates
 * of a sequenced pack by type. GetNozzleLocations asks SequenceEngine.BuildAssignment for the
 * ports, and ComputeNozzleLocations, reached through BuildNozzleMap, picks them from two fixed 2x2
 * port grids. Either way the result is a dictionary with exactly the four keys HotInlet,
 * HotOutlet, ColdInlet and ColdOutlet. SetPlateOutput then reads those four keys into a nozzle
 * map, has SequenceEngine build the plate list, and sums the plates into a PlateCounts. The nozzle
 * dictionary must exist before SetPlateOutput is called, because it looks up all four keys without
 * checking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;
using Sequencing;

/// <summary>
/// Holds no state; every member works only on its arguments, so calls can come in any order.
/// </summary>
internal static class NozzleLayout {
	/// <summary>
	/// Gets all eight port numbers from one BuildAssignment call and pairs each first port with its
	/// second port in a NozzlePosition.
	/// </summary>
	internal static Dictionary<NozzleFlow, NozzlePosition> GetNozzleLocations(ModelComb modelComb, int hotSideNoOfPasses, int coldSideNoOfPasses, int hotSideNoOfChannels, int coldSideNoOfChannels, FlowDirectionFluid fluidFlowDirection, bool isCondenser) {
		// Both CrossFlow and CounterCurrent set this flag to true, and any other direction leaves
		// it false.
		bool isCrossFlowCounterFlow = fluidFlowDirection == FlowDirectionFluid.CrossFlow;

		switch (fluidFlowDirection) {
			case FlowDirectionFluid.CounterCurrent:
				isCrossFlowCounterFlow = true;
				break;
		}

		int hotInletNozzle;
		int hotOutletNozzle;
		int coldInletNozzle;
		int coldOutletNozzle;

		int hotInletSecondNozzle;
		int hotOutletSecondNozzle;
		int coldInletSecondNozzle;
		int coldOutletSecondNozzle;

		// A model combination with no GasketFlowCode is treated as non-diagonal instead of failing
		// here.
		bool hasDiagonalGasket = modelComb.GasketFlowCode != null
			&& modelComb.GasketFlowCode.Code == GasketFlowDirection.Diagonal;
		int hotNoOfPassesToSequence = hotSideNoOfPasses;
		int coldNoOfPassesToSequence = coldSideNoOfPasses;
		// Only a GL model 13 with strictly more hot channels than cold channels takes this branch;
		// equal counts go to the general call below.
		if (modelComb.Model.FamilyCode.Code == FamilyCodes.GL && modelComb.Model.model == 13 && hotSideNoOfChannels > coldSideNoOfChannels) {
			// Special case: GL13 with asymmetric numbers of channels per side
			if (isCondenser) {
				SequenceEngine.BuildAssignment(hasDiagonalGasket, isCrossFlowCounterFlow, hotNoOfPassesToSequence, coldNoOfPassesToSequence, out hotInletNozzle, out hotOutletNozzle, out coldInletNozzle, out coldOutletNozzle, out hotInletSecondNozzle, out hotOutletSecondNozzle, out coldInletSecondNozzle, out coldOutletSecondNozzle);
			}
			else {
				// The pass counts and out parameters are swapped together, so the cold side is
				// sequenced in the first position and each result still lands in the correct cold
				// or hot variable.
				SequenceEngine.BuildAssignment(hasDiagonalGasket, isCrossFlowCounterFlow, coldNoOfPassesToSequence, hotNoOfPassesToSequence, out coldInletNozzle, out coldOutletNozzle, out hotInletNozzle, out hotOutletNozzle, out coldInletSecondNozzle, out coldOutletSecondNozzle, out hotInletSecondNozzle, out hotOutletSecondNozzle);
			}
		}
		else {
			SequenceEngine.BuildAssignment(hasDiagonalGasket, isCrossFlowCounterFlow, hotNoOfPassesToSequence, coldNoOfPassesToSequence, out hotInletNozzle, out hotOutletNozzle, out coldInletNozzle, out coldOutletNozzle, out hotInletSecondNozzle, out hotOutletSecondNozzle, out coldInletSecondNozzle, out coldOutletSecondNozzle);
		}

		var nozzleLocations = new Dictionary<NozzleFlow, NozzlePosition>();
		nozzleLocations.Add(NozzleFlow.HotInlet, new NozzlePosition(hotInletNozzle, hotInletSecondNozzle));
		nozzleLocations.Add(NozzleFlow.HotOutlet, new NozzlePosition(hotOutletNozzle, hotOutletSecondNozzle));
		nozzleLocations.Add(NozzleFlow.ColdInlet, new NozzlePosition(coldInletNozzle, coldInletSecondNozzle));
		nozzleLocations.Add(NozzleFlow.ColdOutlet, new NozzlePosition(coldOutletNozzle, coldOutletSecondNozzle));

		return nozzleLocations;
	}

	/// <summary>
	/// Reads one row of passes, channels and channelNames for each side, runs the plate sequencer,
	/// and turns the plates it returns into per-type totals.
	/// </summary>
	internal static PlateCounts SetPlateOutput(ModelComb modelComb, int hotSideNdx, int[][] passes, int[][] channels, string[][] channelNames, PlateThetaCode substituteThetaCode, bool[] hasDoubleInlet, bool[] hasDoubleOutlet, Dictionary<NozzleFlow, NozzlePosition> nozzleLocations, ProductionLocation productionLocation) {
		int sequenceResult;
		string[] frameGasketFlowSplit;
		string outstr;
		GasketFlowDirection flowdirCode;
		var plates = new NodeList();
		// Any hotSideNdx other than 0 makes the cold side row 0, so the jagged arrays are expected
		// to hold exactly two rows.
		int coldSideNdx = hotSideNdx == 0 ? 1 : 0;
		// This is true as soon as one frame of the model supports the given production location.
		bool hasProductionLocationFrame = modelComb.Model.ModelLFrames.Count(frame => frame.HasProductionLocation(productionLocation)) > 0;

		int[] hotSidePassPlateCounts = passes[hotSideNdx];
		int[] coldSidePassPlateCounts = passes[coldSideNdx];
		int[] hotSideChannelsPerPass = channels[hotSideNdx];
		int[] coldSideChannelsPerPass = channels[coldSideNdx];
		string[] hotSideChannelNames = channelNames[hotSideNdx];
		string[] coldSideChannelNames = channelNames[coldSideNdx];

		var platesInHotSidePackage = 0;
		var coldThirdRankThetaPlates = 0;
		var platesInColdSidePackage = 0;
		var platesInFrames = 0;
		var platesInGaskets = 0;
		var hotSecondRankThetaPlates = 0;
		var hotThirdRankThetaPlates = 0;
		var coldSecondRankThetaPlates = 0;

		// All-welded models skip the gasket code completely and are sequenced as parallel flow.
		if (modelComb.Model.IsAllWelded) {
			outstr = StringTable.tne(91419);
			flowdirCode = GasketFlowDirection.Parallel;
		}
		else {
			// On this path GasketFlowCode is dereferenced, so it must not be null.
			flowdirCode = modelComb.GasketFlowCode.Code;
			string gasketFlowDirStr;
			switch (flowdirCode) {
				case GasketFlowDirection.Diagonal:
					gasketFlowDirStr = StringTable.tne(24921);
					break;
				default:
					gasketFlowDirStr = StringTable.tne(10202);
					break;
			}
			outstr = string.Format(StringTable.tne(24906), modelComb.Model.FamilyCode.label, gasketFlowDirStr, modelComb.Model.model);
		}
		// The formatted text is read as "<model>-<plate count>": the part before the first '-' has
		// to parse as a Sequencing.Model name, and the part after it as an integer. Otherwise
		// Enum.Parse or Convert.ToInt32 throws.
		frameGasketFlowSplit = outstr.Split('-');
		int platesInFrameGasket = Convert.ToInt32(frameGasketFlowSplit[1]);
		var sequencingModel = (Sequencing.Model)Enum.Parse(typeof(Sequencing.Model), frameGasketFlowSplit[0]);
		var pairs = new PairList();
		var counterSet = new CounterSet();
		var hpasDirection = CalcMode.HotPass;

		// Diagonal gaskets sequence in the hot-pass direction and parallel gaskets in the
		// cold-pass direction. Any other code keeps the HotPass default set above.
		switch (flowdirCode) {
			case GasketFlowDirection.Diagonal:
				hpasDirection = CalcMode.HotPass;
				break;
			case GasketFlowDirection.Parallel:
				hpasDirection = CalcMode.ColdPass;
				break;
		}

		var nozzleMap = new IntList();
		var sequenceState = new IntList();
		NozzlePosition hotInlet = nozzleLocations[NozzleFlow.HotInlet];
		NozzlePosition hotOutlet = nozzleLocations[NozzleFlow.HotOutlet];
		NozzlePosition coldInlet = nozzleLocations[NozzleFlow.ColdInlet];
		NozzlePosition coldOutlet = nozzleLocations[NozzleFlow.ColdOutlet];
		// Each port's slot, at port number minus one, gets a code: 1 hot inlet, 2 hot outlet, 3
		// cold inlet, 4 cold outlet.
		nozzleMap[hotInlet.FirstIndex - 1] = 1;
		nozzleMap[hotOutlet.FirstIndex - 1] = 2;
		nozzleMap[coldInlet.FirstIndex - 1] = 3;
		nozzleMap[coldOutlet.FirstIndex - 1] = 4;
		// A second port is written only when that side has a double inlet or outlet, so
		// SecondIndex affects the map only in those cases.
		if (hasDoubleInlet[hotSideNdx]) {
			nozzleMap[hotInlet.SecondIndex - 1] = 1;
		}
		if (hasDoubleOutlet[hotSideNdx]) {
			nozzleMap[hotOutlet.SecondIndex - 1] = 2;
		}
		if (hasDoubleInlet[coldSideNdx]) {
			nozzleMap[coldInlet.SecondIndex - 1] = 3;
		}
		if (hasDoubleOutlet[coldSideNdx]) {
			nozzleMap[coldOutlet.SecondIndex - 1] = 4;
		}
		bool isHotPassDirection = hpasDirection == CalcMode.HotPass;

		// UpdateState fills sequenceState from the plate totals and the nozzle map, and the call
		// below reads its first eight entries.
		SequenceEngine.UpdateState(hotSidePassPlateCounts.Sum(), coldSidePassPlateCounts.Sum(), isHotPassDirection, nozzleMap, ref sequenceState);
		// Reads only entries 0 and 1 of each pass, channel and channel-name array, so each one
		// needs at least two entries even for a single-pass side.
		sequenceResult = SequenceEngine.ComputeSequence(sequencingModel, platesInFrameGasket,
			hotSidePassPlateCounts[0], hotSidePassPlateCounts[1], coldSidePassPlateCounts[0], coldSidePassPlateCounts[1],
			hotSideChannelsPerPass[0], hotSideChannelsPerPass[1], coldSideChannelsPerPass[0], coldSideChannelsPerPass[1],
			hotSideChannelNames[0], hotSideChannelNames[1], coldSideChannelNames[0], coldSideChannelNames[1],
			sequenceState[0], sequenceState[1], sequenceState[2], sequenceState[3], sequenceState[4], sequenceState[5], sequenceState[6], sequenceState[7],
			true, hasProductionLocationFrame, pairs, hpasDirection, true, ref counterSet, ref plates);
		// Any non-zero code from the sequencer stops the count, and the exception text uses
		// DescribeCode to explain the code.
		if (sequenceResult != 0) {
			throw new SecondaryFailureException(string.Format(StringTable.tne(91427), SequenceEngine.DescribeCode(sequenceResult)));
		}

		bool isGwFamily = modelComb.Model.FamilyCode.Code == FamilyCodes.GW;
		// Counting stops at the first plate whose Slot is zero or less. Plates after it are never
		// counted, even if the list holds more.
		for (int passesNdx = plates.FirstIndex(0); passesNdx <= plates.LastIndex(0); passesNdx++) {
			if (plates[passesNdx].Slot <= 0) {
				break;
			}
			// On GW, every plate that is not IsCodeMatch counts twice in each tally it reaches. For
			// example, a non-IsCodeMatch, non-HasLabelMatch, HasAnyFlag plate with TwoShiftsUsed adds 2 to the cold-side
			// package, hot-side package and high-theta counts.
			int doubleGasketOffset = 0;
			if (isGwFamily && !plates[passesNdx].IsCodeMatch()) {
				doubleGasketOffset = 1;
			}
			if (plates[passesNdx].IsCodeMatch()) {
				platesInFrames++;
			}
			else {
				platesInColdSidePackage++;
				platesInColdSidePackage += doubleGasketOffset;
			}
			// HasLabelMatch plates are already counted in frames or cold-side package. They add to gaskets
			// and skip every theta tally below.
			if (plates[passesNdx].HasLabelMatch()) {
				platesInGaskets++;
				continue;
			}
			// Each plate that gets this far adds one to exactly one of these two tallies, so
			// hot-side package plus the other-channel tally equals the number of non-HasLabelMatch
			// plates counted.
			if (plates[passesNdx].Secondary.HasAnyFlag()) {
				platesInHotSidePackage++;
				platesInHotSidePackage += doubleGasketOffset;
			}
			else {
				coldThirdRankThetaPlates++;
				coldThirdRankThetaPlates += doubleGasketOffset;
			}
			// A plate's side type picks one theta tally. A side type not listed here adds to no
			// theta tally and raises no error.
			switch (plates[passesNdx].ResolveSide()) {
				case SideType.TwoShiftsUsed:
					hotSecondRankThetaPlates++;
					hotSecondRankThetaPlates += doubleGasketOffset;
					break;
				case SideType.ThreeShiftsUsed:
					hotThirdRankThetaPlates++;
					hotThirdRankThetaPlates += doubleGasketOffset;
					break;
				case SideType.OneShiftUsed:
					coldSecondRankThetaPlates++;
					coldSecondRankThetaPlates += doubleGasketOffset;
					break;
				case SideType.NoShiftsUsed:
					// With NoShiftsUsed, the substitute code decides the tally. Each continue
					// moves on to the next plate, so the throw after this switch runs only when
					// substituteThetaCode is null.
					if (substituteThetaCode != null) {
						switch (substituteThetaCode.Code) {
							case PlateThetaCodes.High:
								hotSecondRankThetaPlates++;
								hotSecondRankThetaPlates += doubleGasketOffset;
								continue;
							case PlateThetaCodes.Low:
								hotThirdRankThetaPlates++;
								hotThirdRankThetaPlates += doubleGasketOffset;
								continue;
							case PlateThetaCodes.Medium:
								coldSecondRankThetaPlates++;
								coldSecondRankThetaPlates += doubleGasketOffset;
								continue;
							default:
								// A substitute code other than High, Low or Medium is rejected
								// with the same message as a missing substitute code.
								throw new Exception(StringTable.tne(91455));
						}
					}
					throw new Exception(StringTable.tne(91455));
			}
		}

		// Any count that is not assigned below stays at the int default of 0.
		var returnValue = new PlateCounts();
		switch (modelComb.Model.FamilyCode.Code) {
			// Maxchanger reports only the hot-side package total, in two properties, and leaves
			// the other six counts at 0 even when the loop tallied them.
			case FamilyCodes.Maxchanger:
				returnValue.ThetaHighCount = platesInHotSidePackage;
				returnValue.InletSideCount = platesInHotSidePackage;
				break;
			default:
				returnValue.ThetaHighCount = hotSecondRankThetaPlates;
				returnValue.ThetaLowCount = hotThirdRankThetaPlates;
				returnValue.ThetaMediumCount = coldSecondRankThetaPlates;
				returnValue.OtherChannelCount = coldThirdRankThetaPlates;
				returnValue.InletSideCount = platesInHotSidePackage;
				returnValue.SingleFlowPlateCount = platesInColdSidePackage;
				returnValue.AlternateFlowPlateCount = platesInFrames;
				returnValue.FlaggedPlateCount = platesInGaskets;
				break;
		}

		return returnValue;
	}

	// Determine nozzle positions for both sides.
	internal static Dictionary<NozzleFlow, NozzlePosition> BuildNozzleMap(HeatExchangerSide phase, bool[] hasDoubleInlet, bool[] hasDoubleOutlet, int hotNoOfPasses, int coldNoOfPasses, FlowDirectionFluid direction) {
		// Pure forwarding: phase becomes hotSide and the two pass counts become hotNDiff and
		// coldNDiff.
		return ComputeNozzleLocations(phase, hasDoubleInlet, hasDoubleOutlet, hotNoOfPasses, coldNoOfPasses, direction);
	}

	/// <summary>
	/// Picks the primary side's ports from portsA (1 to 4) and the secondary side's ports from
	/// portsB (5 to 8). The choice of row and column depends on how the two pass counts compare,
	/// whether each count is odd or even, where the dual ports are, and co-current flow. Trace:
	/// hotSide Side1, no duals, both counts 1, not co-current gives hot (4,1) in and (3,2) out, and
	/// cold (7,6) in and (5,8) out.
	/// </summary>
	public static Dictionary<NozzleFlow, NozzlePosition> ComputeNozzleLocations(HeatExchangerSide hotSide, bool[] dualInlet, bool[] dualOutlet, int hotNDiff, int coldNDiff, FlowDirectionFluid flowArrangement) {
		int inletA = 0;
		int inletB = 0;
		int outletA = 0;
		int outletB = 0;
		// The second side becomes primary whenever dualInlet[0] is set, whatever hotSide is. (The
		// side enum has Side1 and Side2 where this read Hot and Cold, in that order.)
		HeatExchangerSide primarySide = dualInlet[0] ? HeatExchangerSide.Side2 : HeatExchangerSide.Side1;
		// True when one array index has both a dual outlet and a dual inlet.
		bool hasDualOnSameSide = dualOutlet[0] && dualInlet[0] || dualOutlet[1] && dualInlet[1];
		// True when a dual outlet at one index pairs with a dual inlet at the other index. Both
		// this flag and the one above can be true at once; the branches below test the same-side
		// flag first.
		bool hasDualOnCrossSides = dualOutlet[0] && dualInlet[1] || dualOutlet[1] && dualInlet[0];
		bool isCoCurrent = flowArrangement == FlowDirectionFluid.CoCurrent;

		int primaryNDiff;
		int secondaryNDiff;
		// The primary side gets the A grid whether it is hot or cold, and the mapping at the end
		// turns A and B back into hot and cold.
		if (primarySide == hotSide) {
			primaryNDiff = hotNDiff;
			secondaryNDiff = coldNDiff;
		}
		else {
			primaryNDiff = coldNDiff;
			secondaryNDiff = hotNDiff;
		}

		var portsA = new int[,] { { 4, 1 }, { 3, 2 } };
		var portsB = new int[,] { { 5, 8 }, { 6, 7 } };
		int col0 = 0;
		int col1 = 1;
		int row0 = 0;
		int row1 = 1;

		// Equal counts and two even counts share one set of rules. Inside it the cases split as
		// primary count 1, even, or any other value.
		if (primaryNDiff == secondaryNDiff || primaryNDiff % 2 == 0 && secondaryNDiff % 2 == 0) {
			if (primaryNDiff == 1) {
				if (hasDualOnSameSide) {
					inletB = portsB[row0, col0];
					outletB = portsB[row1, col1];
					if (isCoCurrent) {
						inletA = portsA[row0, col0];
						outletA = portsA[row1, col0];
					}
					else {
						inletA = portsA[row1, col0];
						outletA = portsA[row0, col0];
					}
				}
				else if (hasDualOnCrossSides) {
					inletA = portsA[row0, col0];
					outletA = portsA[row1, col0];
					if (isCoCurrent) {
						inletB = portsB[row0, col0];
						outletB = portsB[row1, col1];
					}
					else {
						inletB = portsB[row1, col1];
						outletB = portsB[row0, col0];
					}
				}
				else {
					inletB = portsB[row1, col1];
					outletB = portsB[row0, col0];
					if (isCoCurrent) {
						inletA = portsA[row1, col0];
						outletA = portsA[row0, col0];
					}
					else {
						inletA = portsA[row0, col0];
						outletA = portsA[row1, col0];
					}
				}
			}
			else if (primaryNDiff % 2 == 0) {
				if (hasDualOnSameSide) {
					inletB = portsB[row0, col0];
					outletB = portsB[row1, col1];
					if (isCoCurrent) {
						inletA = portsA[row1, col0];
						outletA = portsA[row1, col1];
					}
					else {
						inletA = portsA[row1, col1];
						outletA = portsA[row1, col0];
					}
				}
				else if (hasDualOnCrossSides) {
					inletA = portsA[row1, col0];
					outletA = portsA[row1, col1];
					if (isCoCurrent) {
						inletB = portsB[row0, col0];
						outletB = portsB[row1, col1];
					}
					else {
						inletB = portsB[row1, col1];
						outletB = portsB[row0, col0];
					}
				}
				else {
					inletB = portsB[row1, col1];
					outletB = portsB[row1, col0];
					if (isCoCurrent) {
						inletA = portsA[row1, col1];
						outletA = portsA[row1, col0];
					}
					else {
						inletA = portsA[row1, col0];
						outletA = portsA[row1, col1];
					}
				}
			}
			else {
				if (hasDualOnSameSide) {
					inletB = portsB[row0, col0];
					outletB = portsB[row1, col1];
					if (isCoCurrent) {
						inletA = portsA[row0, col0];
						outletA = portsA[row1, col1];
					}
					else {
						inletA = portsA[row1, col1];
						outletA = portsA[row0, col0];
					}
				}
				else if (hasDualOnCrossSides) {
					inletA = portsA[row0, col0];
					outletA = portsA[row1, col1];
					if (isCoCurrent) {
						inletB = portsB[row0, col0];
						outletB = portsB[row1, col1];
					}
					else {
						inletB = portsB[row1, col1];
						outletB = portsB[row0, col0];
					}
				}
				else {
					inletB = portsB[row1, col1];
					outletB = portsB[row0, col0];
					if (isCoCurrent) {
						inletA = portsA[row1, col1];
						outletA = portsA[row0, col0];
					}
					else {
						inletA = portsA[row0, col0];
						outletA = portsA[row1, col1];
					}
				}
			}
		}
		else if (primaryNDiff < secondaryNDiff) {
			if (primaryNDiff == 1) {
				if (isCoCurrent && !hasDualOnCrossSides) {
					inletA = portsA[row1, col0];
					outletA = portsA[row0, col0];
				}
				else if (hasDualOnCrossSides) {
					inletA = portsA[row0, col0];
					outletA = portsA[row1, col0];
				}
				else {
					inletA = portsA[row0, col0];
					outletA = portsA[row1, col0];
				}
				if (secondaryNDiff % 2 == 0) {
					if (hasDualOnSameSide) {
						inletB = portsB[row0, col0];
						outletB = portsB[row0, col1];
						if (isCoCurrent) {
							inletA = portsA[row0, col0];
							outletA = portsA[row1, col0];
						}
						else {
							inletA = portsA[row1, col0];
							outletA = portsA[row0, col0];
						}
					}
					else if (hasDualOnCrossSides) {
						if (isCoCurrent) {
							inletB = portsB[row0, col0];
							outletB = portsB[row0, col1];
						}
						else {
							inletB = portsB[row0, col1];
							outletB = portsB[row0, col0];
						}
					}
					else {
						inletB = portsB[row1, col1];
						outletB = portsB[row1, col0];
					}
				}
				else if (hasDualOnSameSide) {
					inletB = portsB[row0, col0];
					outletB = portsB[row1, col1];
					if (isCoCurrent) {
						inletA = portsA[row0, col0];
						outletA = portsA[row1, col0];
					}
					else {
						inletA = portsA[row1, col0];
						outletA = portsA[row0, col0];
					}
				}
				else if (hasDualOnCrossSides) {
					if (isCoCurrent) {
						inletB = portsB[row0, col0];
						outletB = portsB[row1, col1];
					}
					else {
						inletB = portsB[row1, col1];
						outletB = portsB[row0, col0];
					}
				}
				else {
					inletB = portsB[row1, col1];
					outletB = portsB[row0, col0];
				}
			}
			else {
				// Both-even pairs were handled earlier, so an even primary count here means the
				// larger secondary count is odd, and that pairing is rejected.
				if (primaryNDiff % 2 == 0) {
					throw new ParseFailureException();
				}
				if (hasDualOnSameSide) {
					inletB = portsB[row0, col0];
					outletB = portsB[row1, col1];
					if (isCoCurrent) {
						inletA = portsA[row0, col0];
						outletA = portsA[row1, col1];
					}
					else {
						inletA = portsA[row1, col1];
						outletA = portsA[row0, col0];
					}
				}
				else if (hasDualOnCrossSides) {
					inletA = portsA[row0, col0];
					outletA = portsA[row1, col1];
					if (isCoCurrent) {
						inletB = portsB[row0, col0];
						outletB = portsB[row1, col1];
					}
					else {
						inletB = portsB[row1, col1];
						outletB = portsB[row0, col0];
					}
				}
				else {
					inletB = portsB[row1, col1];
					outletB = portsB[row0, col0];
					if (isCoCurrent) {
						inletA = portsA[row1, col1];
						outletA = portsA[row0, col0];
					}
					else {
						inletA = portsA[row0, col0];
						outletA = portsA[row1, col1];
					}
				}
			}
		}
		else {
			// The primary side has more passes. The B ports chosen here by the secondary count's
			// parity stay unless a same-side dual overwrites them below.
			if (secondaryNDiff % 2 == 0) {
				if (isCoCurrent) {
					inletB = portsB[row0, col0];
					outletB = portsB[row0, col1];
				}
				else {
					inletB = portsB[row0, col1];
					outletB = portsB[row0, col0];
				}
			}
			else {
				inletB = portsB[row1, col1];
				outletB = portsB[row0, col0];
			}
			if (primaryNDiff % 2 == 0) {
				if (hasDualOnSameSide) {
					inletB = portsB[row0, col0];
					outletB = portsB[row1, col1];
					if (isCoCurrent) {
						inletA = portsA[row1, col0];
						outletA = portsA[row1, col1];
					}
					else {
						inletA = portsA[row1, col1];
						outletA = portsA[row1, col0];
					}
				}
				else if (hasDualOnCrossSides) {
					inletA = portsA[row1, col0];
					outletA = portsA[row1, col1];
					if (isCoCurrent) {
						inletB = portsB[row0, col0];
						outletB = portsB[row1, col1];
					}
					else {
						inletB = portsB[row1, col1];
						outletB = portsB[row0, col0];
					}
				}
				else if (isCoCurrent) {
					inletA = portsA[row1, col1];
					outletA = portsA[row1, col0];
				}
				else {
					inletA = portsA[row1, col0];
					outletA = portsA[row1, col1];
				}
			}
			else if (hasDualOnSameSide) {
				inletB = portsB[row0, col0];
				outletB = portsB[row1, col1];
				if (isCoCurrent) {
					inletA = portsA[row0, col0];
					outletA = portsA[row1, col1];
				}
				else {
					inletA = portsA[row1, col1];
					outletA = portsA[row0, col0];
				}
			}
			else if (hasDualOnCrossSides) {
				inletA = portsA[row0, col0];
				outletA = portsA[row1, col1];
				if (isCoCurrent) {
					inletB = portsB[row0, col0];
					outletB = portsB[row1, col1];
				}
				else {
					inletB = portsB[row1, col1];
					outletB = portsB[row0, col0];
				}
			}
			else if (isCoCurrent) {
				inletA = portsA[row1, col1];
				outletA = portsA[row0, col0];
			}
			else {
				inletA = portsA[row0, col0];
				outletA = portsA[row1, col1];
			}
		}

		int inletSecondA;
		int outletSecondA;
		int inletSecondB;
		int outletSecondB;
		// Second ports are taken from the same grid as the first ports, so a side's second port
		// never falls in the other side's grid.
		GetSecondPositions(inletA, outletA, portsA, col0, col1, row0, row1, out inletSecondA, out outletSecondA);
		GetSecondPositions(inletB, outletB, portsB, col0, col1, row0, row1, out inletSecondB, out outletSecondB);

		var nozzleLocations = new Dictionary<NozzleFlow, NozzlePosition>();
		// Converts A and B back to hot and cold. When the cold side is primary, the A grid ports
		// become the cold nozzles.
		if (primarySide == hotSide) {
			nozzleLocations.Add(NozzleFlow.HotInlet, new NozzlePosition(inletA, inletSecondA));
			nozzleLocations.Add(NozzleFlow.HotOutlet, new NozzlePosition(outletA, outletSecondA));
			nozzleLocations.Add(NozzleFlow.ColdInlet, new NozzlePosition(inletB, inletSecondB));
			nozzleLocations.Add(NozzleFlow.ColdOutlet, new NozzlePosition(outletB, outletSecondB));
		}
		else {
			nozzleLocations.Add(NozzleFlow.ColdInlet, new NozzlePosition(inletA, inletSecondA));
			nozzleLocations.Add(NozzleFlow.ColdOutlet, new NozzlePosition(outletA, outletSecondA));
			nozzleLocations.Add(NozzleFlow.HotInlet, new NozzlePosition(inletB, inletSecondB));
			nozzleLocations.Add(NozzleFlow.HotOutlet, new NozzlePosition(outletB, outletSecondB));
		}

		return nozzleLocations;
	}

	/// <summary>
	/// For an inlet and outlet in the same grid row, each one's second port is the port in the
	/// other row of the same column. For ports in different rows, it is the other port in its own
	/// row. Trace with portsA, inlet 4 at [0,0] and outlet 3 at [1,0]: they are in different rows,
	/// so the second ports are 1 and 2.
	/// </summary>
	private static void GetSecondPositions(int inlet, int outlet, int[,] ports, int col0, int col1, int row0, int row1, out int inletSecond, out int outletSecond) {
		if (inlet == ports[row0, col0] || inlet == ports[row0, col1]) {
			if (outlet == ports[row0, col0] || outlet == ports[row0, col1]) {
				inletSecond = inlet == ports[row0, col0] ? ports[row1, col0] : ports[row1, col1];
				outletSecond = outlet == ports[row0, col0] ? ports[row1, col0] : ports[row1, col1];
			}
			else {
				inletSecond = inlet == ports[row0, col0] ? ports[row0, col1] : ports[row0, col0];
				outletSecond = outlet == ports[row1, col0] ? ports[row1, col1] : ports[row1, col0];
			}
		}
		else {
			if (outlet == ports[row0, col0] || outlet == ports[row0, col1]) {
				inletSecond = inlet == ports[row1, col0] ? ports[row1, col1] : ports[row1, col0];
				outletSecond = outlet == ports[row0, col0] ? ports[row0, col1] : ports[row0, col0];
			}
			else {
				inletSecond = inlet == ports[row1, col0] ? ports[row0, col0] : ports[row0, col1];
				outletSecond = outlet == ports[row1, col0] ? ports[row0, col0] : ports[row0, col1];
			}
		}
	}




	/// <summary>
	/// Stores a nozzle's first and second port numbers. The setters are private, so the values can
	/// only be set in the constructor.
	/// </summary>
	public sealed class NozzlePosition {
		private int first;
		private int second;

		public NozzlePosition(int firstIndex, int secondIndex) {
			FirstIndex = firstIndex;
			SecondIndex = secondIndex;
		}

		public int FirstIndex {
			get {
				return first;
			}
			private set {
				first = value;
			}
		}

		public int SecondIndex {
			get {
				return second;
			}
			private set {
				second = value;
			}
		}

		// The names the area calculator reads them by.
		public int PrimaryIndex => FirstIndex;
		public int SecondaryIndex => SecondIndex;
	} // NozzlePosition




	/// <summary>
	/// Holds the eight totals from SetPlateOutput; all of them start at 0 and are freely settable.
	/// </summary>
	public sealed class PlateCounts {
		private int thetaHighCount;
		private int inletSideCount;
		private int thetaLowCount;
		private int thetaMediumCount;
		private int otherChannelCount;
		private int singleFlowPlateCount;
		private int alternateFlowPlateCount;
		private int flaggedPlateCount;

		public int ThetaHighCount {
			get {
				return thetaHighCount;
			}

			set {
				thetaHighCount = value;
			}
		}

		public int InletSideCount {
			get {
				return inletSideCount;
			}

			set {
				inletSideCount = value;
			}
		}

		public int ThetaLowCount {
			get {
				return thetaLowCount;
			}

			set {
				thetaLowCount = value;
			}
		}

		public int ThetaMediumCount {
			get {
				return thetaMediumCount;
			}

			set {
				thetaMediumCount = value;
			}
		}

		public int OtherChannelCount {
			get {
				return otherChannelCount;
			}

			set {
				otherChannelCount = value;
			}
		}

		public int SingleFlowPlateCount {
			get {
				return singleFlowPlateCount;
			}

			set {
				singleFlowPlateCount = value;
			}
		}

		public int AlternateFlowPlateCount {
			get {
				return alternateFlowPlateCount;
			}

			set {
				alternateFlowPlateCount = value;
			}
		}

		public int FlaggedPlateCount {
			get {
				return flaggedPlateCount;
			}

			set {
				flaggedPlateCount = value;
			}
		}

		// The names the area calculator reads the totals by.
		public int HighThetaPlates => ThetaHighCount;
		/// <summary>
		/// This alias returns the hot-side package total, which SetPlateOutput stores as
		/// InletSideCount.
		/// </summary>
		public int RtlPlates => InletSideCount;
		public int LowThetaPlates => ThetaLowCount;
		public int MediumThetaPlates => ThetaMediumCount;
		public int OtherPlates => OtherChannelCount;
		/// <summary>
		/// These aliases return the totals as follows: cold-side package, frame matches and
		/// HasLabelMatch plates, in that order.
		/// </summary>
		public int NonRtaPlates => SingleFlowPlateCount;
		public int RtaPlates => AlternateFlowPlateCount;
		public int YgiPlates => FlaggedPlateCount;
	} // PlateCounts
}
