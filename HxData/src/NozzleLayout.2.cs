/*
 * Works out which numbered ports a heat exchanger's hot and cold nozzles use, and counts the
 * plates of each kind that a sequencing run produces from that layout. BuildNozzleMap picks
 * primary ports from pass counts, flow direction and doubled-nozzle flags, then calls
 * FindSecondaryNozzles to pick each nozzle's partner port. GetNozzleLocations builds the same kind
 * of map through SequenceEngine.BuildAssignment. SetPlateOutput takes such a map, turns it into a
 * port-to-role table, lets SequenceEngine expand and sequence it, and tallies the resulting plate
 * list into a PlateCounts. The methods are static and share no state, so every value travels
 * through parameters and return values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;

/// <summary>
/// Holds only static helpers; NozzlePosition and PlateCounts are the nested result types they
/// return.
/// </summary>
internal static class NozzleLayout
{
    /// <summary>
    /// Returns a map with all four NozzleFlow keys, each holding a primary and a secondary port
    /// from SequenceEngine.BuildAssignment. The result has the shape SetPlateOutput expects in its
    /// nozzleLocations argument.
    /// </summary>
    internal static Dictionary<Common.NozzleFlow, NozzlePosition> GetNozzleLocations(ModelComb modelComb, int hotSideNoOfPasses, int coldSideNoOfPasses, int hotSideNoOfChannels, int coldSideNoOfChannels, FlowDirectionFluid fluidFlowDirection, bool isCondenser)
    {
        bool crossFlow = fluidFlowDirection == FlowDirectionFluid.CrossFlow;
        // A missing GasketFlowCode counts as non-diagonal, so it is treated like a parallel gasket
        // instead of throwing.
        bool diagonal = modelComb.GasketFlowCode != null && modelComb.GasketFlowCode.Code == GasketFlowDirection.Diagonal;
        int hotInlet, hotOutlet, coldInlet, coldOutlet, hotInletSecond, hotOutletSecond, coldInletSecond, coldOutletSecond;
        int hotSideNoOfPasses_ = hotSideNoOfPasses;
        int coldSideNoOfPasses_ = coldSideNoOfPasses;
        // Here the cold side is passed first, in the arguments that normally carry the hot side,
        // so BuildAssignment lays out cold as its leading side. The outputs go straight into the
        // cold variables, so the dictionary below stays keyed correctly. For example, a GL model
        // 13 with 30 hot and 29 cold channels, not a condenser, takes this branch; with 29 hot and
        // 30 cold, or as a condenser, it takes the else branch.
        if (modelComb.Model.FamilyCode.Code == FamilyCodes.GL && modelComb.Model.model == 13 && hotSideNoOfChannels > coldSideNoOfChannels && !isCondenser)
        {
            SequenceEngine.BuildAssignment(diagonal, crossFlow, coldSideNoOfPasses_, hotSideNoOfPasses_, out coldInlet, out coldOutlet, out hotInlet, out hotOutlet, out coldInletSecond, out coldOutletSecond, out hotInletSecond, out hotOutletSecond);
        }
        else
        {
            SequenceEngine.BuildAssignment(diagonal, crossFlow, hotSideNoOfPasses_, coldSideNoOfPasses_, out hotInlet, out hotOutlet, out coldInlet, out coldOutlet, out hotInletSecond, out hotOutletSecond, out coldInletSecond, out coldOutletSecond);
        }
        // Secondary ports are stored for every nozzle whether or not that side has a doubled
        // nozzle; callers decide whether to use them.
        return new Dictionary<Common.NozzleFlow, NozzlePosition>()
        {
            { Common.NozzleFlow.HotInlet, new NozzlePosition(hotInlet, hotInletSecond) },
            { Common.NozzleFlow.HotOutlet, new NozzlePosition(hotOutlet, hotOutletSecond) },
            { Common.NozzleFlow.ColdInlet, new NozzlePosition(coldInlet, coldInletSecond) },
            { Common.NozzleFlow.ColdOutlet, new NozzlePosition(coldOutlet, coldOutletSecond) }
        };
    }

    /// <summary>
    /// Sequences one configuration and counts its plates by kind. Every per-side array is indexed
    /// by side (0 or 1), and hotSideNdx chooses which index is hot. The method reads entries 0 and
    /// 1 of each side's passes, channels and names, so each needs at least two entries.
    /// nozzleLocations must hold all four NozzleFlow keys. Any non-zero sequencing result code ends
    /// the call with a LayoutException.
    /// </summary>
    internal static PlateCounts SetPlateOutput(ModelComb modelComb, int hotSideNdx, int[][] passes, int[][] channels, string[][] channelNames, PlateThetaCode substituteThetaCode, bool[] hasDoubleInlet, bool[] hasDoubleOutlet, Dictionary<Common.NozzleFlow, NozzlePosition> nozzleLocations, ProductionLocation productionLocation)
    {
        NodeList inputs_UVersion = new NodeList();
        // Only 0 maps to 1; any other hotSideNdx maps to 0, so values outside 0 and 1 are not
        // rejected here.
        int coldSideNdx = hotSideNdx == 0 ? 1 : 0;
        // True when at least one frame of the model reports the given production location; Count
        // enumerates every frame before the comparison.
        bool hasPHEProductionLocation = modelComb.Model.ModelLFrames.Count(l => l.HasProductionLocation(productionLocation)) > 0;
        int[]
            hotSidePasses = passes[hotSideNdx],
            coldSidePasses = passes[coldSideNdx],
            hotSideChannels = channels[hotSideNdx],
            coldSideChannels = channels[coldSideNdx];
        string[]
            hotSideChannelNames = channelNames[hotSideNdx],
            coldSideChannelNames = channelNames[coldSideNdx];
        string pattern;
        GasketFlowDirection gasketFlow;
        // Every counter starts at zero and is raised once per counted plate, plus the GW extra
        // worked out in the loop below.
        int tierLevel, plateOutput_HighCountSubstitute_Theta = 0, plateOutput_LowCountSubstitute_Theta = 0, plateOutput_MiddleCountSubstitute_Theta = 0, plateOutput_VariantCount_Up = 0, plateOutput_VariantCount_Down = 0, plateOutputNonStdHeating = 0, plateOutputNonStdHeating_Next = 0, plateOutputNonStdHeating_Previous = 0;
        // All-welded models skip the gasket code entirely and are forced to parallel gasket flow,
        // which selects Downflow below.
        if (modelComb.Model.IsAllWelded)
        {
            pattern = StringTable.GetText2(89962);
            gasketFlow = GasketFlowDirection.Parallel;
        }
        else
        {
            gasketFlow = modelComb.GasketFlowCode.Code;
            string flowText = gasketFlow == GasketFlowDirection.Diagonal ? StringTable.GetText2(24548) : StringTable.GetText2(10196);
            // Fills the string-table pattern with the family label, the diagonal-or-parallel text
            // and the model number; the result must have the shape the split below needs.
            pattern = string.Format(StringTable.GetText2(24533), modelComb.Model.FamilyCode.label, flowText, modelComb.Model.model);
        }
        // The pattern needs at least two dash-separated parts. The first must name a
        // Sequencing.Model member, or Enum.Parse throws ArgumentException. The second must be an
        // integer, or Convert.ToInt32 throws FormatException. Any later parts are ignored.
        string[] patternParts = pattern.Split('-');
        tierLevel = Convert.ToInt32(patternParts[1]);
        Sequencing.Model model = (Sequencing.Model)Enum.Parse(typeof(Sequencing.Model), patternParts[0]);

        PairList patterns = new PairList();
        CounterSet counters = new CounterSet();
        CalcMode flow = CalcMode.Upflow;
        // Diagonal gives Upflow and Parallel gives Downflow; any other gasket code keeps the
        // Upflow default set above.
        switch (gasketFlow)
        {
            case GasketFlowDirection.Diagonal: flow = CalcMode.Upflow; break;
            case GasketFlowDirection.Parallel:
                flow = CalcMode.Downflow;
                break;
        }
        // The original table is indexed by port number minus one and holds a role code.
        // UpdateState derives the variant table from it, and ComputeSequence reads only the
        // variant.
        IntList
            hotSideToCold_OriginalConfig = new IntList(),
            hotSideToCold_VariantConfig = new IntList();
        NozzlePosition
            hotSideNozzleIn = nozzleLocations[Common.NozzleFlow.HotInlet],
            hotSideNozzleOut = nozzleLocations[Common.NozzleFlow.HotOutlet],
            coldSideNozzleIn = nozzleLocations[Common.NozzleFlow.ColdInlet],
            coldSideNozzleOut = nozzleLocations[Common.NozzleFlow.ColdOutlet];

        // Role codes are 1 hot inlet, 2 hot outlet, 3 cold inlet, 4 cold outlet. The writes run in
        // this order, so if two nozzles name the same port the later write wins; for example, a
        // cold inlet on the hot outlet's port leaves code 3 there.
        hotSideToCold_OriginalConfig[hotSideNozzleIn.PrimaryIndex - 1] = 1;
        hotSideToCold_OriginalConfig[hotSideNozzleOut.PrimaryIndex - 1] = 2;
        hotSideToCold_OriginalConfig[coldSideNozzleIn.PrimaryIndex - 1] = 3;
        hotSideToCold_OriginalConfig[coldSideNozzleOut.PrimaryIndex - 1] = 4;
        // Secondary ports enter the table only for sides flagged as doubled, and the flags are
        // read with the same side index as the passes, so hot flags come from hotSideNdx.
        if (hasDoubleInlet[hotSideNdx])
            hotSideToCold_OriginalConfig[hotSideNozzleIn.SecondaryIndex - 1] = 1;
        if (hasDoubleOutlet[hotSideNdx])
            hotSideToCold_OriginalConfig[hotSideNozzleOut.SecondaryIndex - 1] = 2;
        if (hasDoubleInlet[coldSideNdx])
            hotSideToCold_OriginalConfig[coldSideNozzleIn.SecondaryIndex - 1] = 3;
        if (hasDoubleOutlet[coldSideNdx])
            hotSideToCold_OriginalConfig[coldSideNozzleOut.SecondaryIndex - 1] = 4;

        bool up = flow == CalcMode.Upflow;
        // UpdateState gets the sum of all pass entries per side, not just the first two, together
        // with the flow direction, and writes the variant table through ref.
        SequenceEngine.UpdateState(hotSidePasses.Sum(), coldSidePasses.Sum(), up, hotSideToCold_OriginalConfig, ref hotSideToCold_VariantConfig);
        // ComputeSequence takes the first two pass, channel and name entries per side and the
        // first eight variant slots. It fills patterns, counters and inputs_UVersion; the loop
        // below reads only inputs_UVersion.
        int idxResult = SequenceEngine.ComputeSequence(model, tierLevel, hotSidePasses[0], hotSidePasses[1], coldSidePasses[0], coldSidePasses[1], hotSideChannels[0], hotSideChannels[1], coldSideChannels[0], coldSideChannels[1], hotSideChannelNames[0], hotSideChannelNames[1], coldSideChannelNames[0], coldSideChannelNames[1], hotSideToCold_VariantConfig[0], hotSideToCold_VariantConfig[1], hotSideToCold_VariantConfig[2], hotSideToCold_VariantConfig[3], hotSideToCold_VariantConfig[4], hotSideToCold_VariantConfig[5], hotSideToCold_VariantConfig[6], hotSideToCold_VariantConfig[7], true, hasPHEProductionLocation, patterns, flow, true, ref counters, ref inputs_UVersion);
        // Any non-zero code stops the method before counting, and DescribeCode supplies the text
        // used in the message.
        if (idxResult != 0)
            throw new LayoutException(string.Format(StringTable.GetText2(89970), SequenceEngine.DescribeCode(idxResult)));
        bool isGW = modelComb.Model.FamilyCode.Code == FamilyCodes.GW;
        // Walks inputs_UVersion from rrz(0) to rry(0) inclusive. It stops at the first entry whose
        // rsq is zero or negative, so later entries are never counted, even ones with positive
        // rsq.
        for (int s = inputs_UVersion.rrz(0); s <= inputs_UVersion.rry(0); s++)
        {
            if (inputs_UVersion[s].rsq <= 0)
                break;
            // nonStdFlags is 1 only for a GW entry whose rta() is false, and 0 otherwise. It is
            // added on top of the normal +1 in each counter the entry reaches, so such an entry
            // counts twice. Example: a GW entry with rta false, ygi false, rsx.rtl() true and rsz
            // High adds 2 to the middle, high-substitute and heating counters, where a non-GW
            // entry adds 1 to each.
            int nonStdFlags = 0;
            if (isGW)
                if (!inputs_UVersion[s].rta())
                    nonStdFlags++;
            // Each counted entry lands in exactly one of the up-variant and middle counters.
            if (inputs_UVersion[s].rta())
                ++plateOutput_VariantCount_Up;
            else
            {
                ++plateOutput_MiddleCountSubstitute_Theta;
                plateOutput_MiddleCountSubstitute_Theta += nonStdFlags;
            }
            // Entries with ygi() true are counted only in the down-variant counter and skip the
            // theta classification. All others go to the high or low substitute counter by
            // rsx.rtl() and then to a heating counter by rsz().
            if (inputs_UVersion[s].ygi())
                ++plateOutput_VariantCount_Down;
            else
            {
                if (inputs_UVersion[s].rsx.rtl())
                {
                    ++plateOutput_HighCountSubstitute_Theta;
                    plateOutput_HighCountSubstitute_Theta += nonStdFlags;
                }
                else
                {
                    ++plateOutput_LowCountSubstitute_Theta;
                    plateOutput_LowCountSubstitute_Theta += nonStdFlags;
                }
                // KindCode values other than the four listed fall out of the switch and raise no
                // heating counter.
                switch (inputs_UVersion[s].rsz())
                {
                    case KindCode.High:
                        ++plateOutputNonStdHeating;
                        plateOutputNonStdHeating += nonStdFlags;
                        break;
                    case KindCode.Low:
                        ++plateOutputNonStdHeating_Next;
                        plateOutputNonStdHeating_Next += nonStdFlags;
                        break;
                    case KindCode.Medium:
                        ++plateOutputNonStdHeating_Previous;
                        plateOutputNonStdHeating_Previous += nonStdFlags;
                        break;
                    case KindCode.Unspecified:
                        // An Unspecified kind falls back to substituteThetaCode, using the same
                        // High, Low and Medium mapping as the cases above.
                        if (substituteThetaCode != null)
                            switch (substituteThetaCode.Code)
                            {
                                case PlateThetaCodes.High:
                                    ++plateOutputNonStdHeating;
                                    plateOutputNonStdHeating += nonStdFlags;
                                    // Inside a loop, continue ends this switch section and moves
                                    // to the next entry. A C# switch section cannot fall through,
                                    // and leaving this way also keeps the throw after the inner
                                    // switch from running.
                                    continue;
                                case PlateThetaCodes.Low:
                                    ++plateOutputNonStdHeating_Next;
                                    plateOutputNonStdHeating_Next += nonStdFlags;
                                    continue;
                                case PlateThetaCodes.Medium:
                                    ++plateOutputNonStdHeating_Previous;
                                    plateOutputNonStdHeating_Previous += nonStdFlags;
                                    continue;
                                // A substitute code other than High, Low or Medium cannot be
                                // placed, so the whole count is abandoned.
                                default: throw new Exception(StringTable.GetText2(89998));
                            }
                        // Reached only when the kind is Unspecified and substituteThetaCode is
                        // null.
                        throw new Exception(StringTable.GetText2(89998));
                }
            }
        }
        PlateCounts result = new PlateCounts();
        // Maxchanger models get only HighThetaPlates and RtlPlates, both set to the rsx.rtl()-true
        // count; the other six properties keep their default of zero.
        if (modelComb.Model.FamilyCode.Code != FamilyCodes.Maxchanger)
        {
            // Each counter feeds exactly one property. The three heating counters come from the
            // rsz() or substitute classification, Other and Rtl come from rsx.rtl(), NonRta and
            // Rta come from rta(), and Ygi comes from ygi().
            result.HighThetaPlates = plateOutputNonStdHeating;
            result.LowThetaPlates = plateOutputNonStdHeating_Next;
            result.MediumThetaPlates = plateOutputNonStdHeating_Previous;
            result.OtherPlates = plateOutput_LowCountSubstitute_Theta;
            result.RtlPlates = plateOutput_HighCountSubstitute_Theta;
            result.NonRtaPlates = plateOutput_MiddleCountSubstitute_Theta;
            result.RtaPlates = plateOutput_VariantCount_Up;
            result.YgiPlates = plateOutput_VariantCount_Down;
        }
        else
            result.HighThetaPlates = result.RtlPlates = plateOutput_HighCountSubstitute_Theta;
        return result;
    }

    /// <summary>
    /// Chooses ports 1 to 8 for each nozzle. The "side" fluid always uses the front grid (4 1 over
    /// 3 2) and the "other" fluid uses the rear grid (5 8 over 6 7). Which real fluid is the side
    /// depends on doubleInletSide and phase. The branches pick ports from the pass counts, the flow
    /// direction and how the doubled nozzles are spread. Every path sets all four primary ports or
    /// throws OddPassException.
    /// </summary>
    internal static Dictionary<NozzleFlow, NozzlePosition> BuildNozzleMap(HeatExchangerSide phase, bool[] hasDoubleInlet, bool[] hasDoubleOutlet, int hotNoOfPasses, int coldNoOfPasses, FlowDirectionFluid direction)
    {
        // Zero-initialised because the compiler cannot prove that the nested branches assign each
        // one; every path below does assign them.
        int sideInlet = 0, sideOutlet = 0, otherInlet = 0, otherOutlet = 0;
        int sideInletSecond, sideOutletSecond, otherInletSecond, otherOutletSecond;
        // Only hasDoubleInlet[0] is read here: true gives Cold, false gives Hot, including the
        // case with no doubled nozzles at all.
        HeatExchangerSide doubleInletSide = hasDoubleInlet[0] ? HeatExchangerSide.Cold : HeatExchangerSide.Hot;
        // True when a single index has both its inlet and its outlet doubled.
        bool doubleInletAndOutlet = (hasDoubleOutlet[0] && hasDoubleInlet[0]) || (hasDoubleOutlet[1] && hasDoubleInlet[1]);
        // True when the outlet is doubled on one index and the inlet on the other. Both flags can
        // be true at once; every branch tests doubleInletAndOutlet first, so it takes precedence.
        bool crossedDoubles = (hasDoubleOutlet[0] && hasDoubleInlet[1]) || (hasDoubleOutlet[1] && hasDoubleInlet[0]);
        bool coCurrent = direction == FlowDirectionFluid.CoCurrent;
        int sidePasses, otherPasses;
        // The side takes hot passes when doubleInletSide matches phase, and the same test at the
        // end maps side ports to the hot nozzles, so the side's passes and ports always belong to
        // the same fluid.
        if (doubleInletSide == phase)
        {
            sidePasses = hotNoOfPasses;
            otherPasses = coldNoOfPasses;
        }
        else
        {
            sidePasses = coldNoOfPasses;
            otherPasses = hotNoOfPasses;
        }
        // Indexed as [row, column]; for example frontPorts[1, 0] is 3 and rearPorts[0, 1] is 8.
        int[,] frontPorts = new int[,] { { 4, 1 }, { 3, 2 } };
        int[,] rearPorts = new int[,] { { 5, 8 }, { 6, 7 } };
        int firstColumn = 0, secondColumn = 1, firstRow = 0, secondRow = 1;

        // Entered when the pass counts are equal or both even. For example 2 and 4, or 3 and 3,
        // come here; 1 and 3, or 2 and 3, do not.
        if (sidePasses == otherPasses || (sidePasses % 2 == 0 && otherPasses % 2 == 0))
        {
            // Here sidePasses 1 implies otherPasses 1, since unequal counts reach this branch only
            // when both are even. The side ports share the first column (4 and 3), and flow
            // direction only swaps inlet and outlet.
            if (sidePasses == 1)
            {
                if (doubleInletAndOutlet)
                {
                    otherInlet = rearPorts[firstRow, firstColumn];
                    otherOutlet = rearPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[firstRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, firstColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[secondRow, firstColumn];
                        sideOutlet = frontPorts[firstRow, firstColumn];
                    }
                }
                else if (crossedDoubles)
                {
                    sideInlet = frontPorts[firstRow, firstColumn];
                    sideOutlet = frontPorts[secondRow, firstColumn];
                    if (coCurrent)
                    {
                        otherInlet = rearPorts[firstRow, firstColumn];
                        otherOutlet = rearPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        otherInlet = rearPorts[secondRow, secondColumn];
                        otherOutlet = rearPorts[firstRow, firstColumn];
                    }
                }
                else
                {
                    otherInlet = rearPorts[secondRow, secondColumn];
                    otherOutlet = rearPorts[firstRow, firstColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[secondRow, firstColumn];
                        sideOutlet = frontPorts[firstRow, firstColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[firstRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, firstColumn];
                    }
                }
            }
            else if (sidePasses % 2 == 0)
            {
                if (doubleInletAndOutlet)
                {
                    otherInlet = rearPorts[firstRow, firstColumn];
                    otherOutlet = rearPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[secondRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[secondRow, secondColumn];
                        sideOutlet = frontPorts[secondRow, firstColumn];
                    }
                }
                else if (crossedDoubles)
                {
                    sideInlet = frontPorts[secondRow, firstColumn];
                    sideOutlet = frontPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        otherInlet = rearPorts[firstRow, firstColumn];
                        otherOutlet = rearPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        otherInlet = rearPorts[secondRow, secondColumn];
                        otherOutlet = rearPorts[firstRow, firstColumn];
                    }
                }
                else
                {
                    otherInlet = rearPorts[secondRow, secondColumn];
                    otherOutlet = rearPorts[secondRow, firstColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[secondRow, secondColumn];
                        sideOutlet = frontPorts[secondRow, firstColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[secondRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, secondColumn];
                    }
                }
            }
            else
            {
                // Odd, equal counts put the side on diagonally opposite corners (4 and 2). In the
                // plain and crossed cases the other fluid likewise uses 7 and 5.
                if (doubleInletAndOutlet)
                {
                    otherInlet = rearPorts[firstRow, firstColumn];
                    otherOutlet = rearPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[firstRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[secondRow, secondColumn];
                        sideOutlet = frontPorts[firstRow, firstColumn];
                    }
                }
                else if (crossedDoubles)
                {
                    sideInlet = frontPorts[firstRow, firstColumn];
                    sideOutlet = frontPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        otherInlet = rearPorts[firstRow, firstColumn];
                        otherOutlet = rearPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        otherInlet = rearPorts[secondRow, secondColumn];
                        otherOutlet = rearPorts[firstRow, firstColumn];
                    }
                }
                else
                {
                    otherInlet = rearPorts[secondRow, secondColumn];
                    otherOutlet = rearPorts[firstRow, firstColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[secondRow, secondColumn];
                        sideOutlet = frontPorts[firstRow, firstColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[firstRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, secondColumn];
                    }
                }
            }
        }
        else if (sidePasses < otherPasses)
        {
            // Reached when the side has fewer passes and the two counts are not both even.
            if (sidePasses == 1)
            {
                // A provisional choice: with an even other count and both inlet and outlet
                // doubled, lines further down overwrite it.
                if (coCurrent && !crossedDoubles)
                {
                    sideInlet = frontPorts[secondRow, firstColumn];
                    sideOutlet = frontPorts[firstRow, firstColumn];
                }
                else
                {
                    sideInlet = frontPorts[firstRow, firstColumn];
                    sideOutlet = frontPorts[secondRow, firstColumn];
                }
                // An even other count keeps both rear ports in one row: 5 and 8 when doubles
                // exist, 7 and 6 otherwise.
                if (otherPasses % 2 == 0)
                {
                    if (doubleInletAndOutlet)
                    {
                        otherInlet = rearPorts[firstRow, firstColumn];
                        otherOutlet = rearPorts[firstRow, secondColumn];
                        if (coCurrent)
                        {
                            sideInlet = frontPorts[firstRow, firstColumn];
                            sideOutlet = frontPorts[secondRow, firstColumn];
                        }
                        else
                        {
                            sideInlet = frontPorts[secondRow, firstColumn];
                            sideOutlet = frontPorts[firstRow, firstColumn];
                        }
                    }
                    else if (crossedDoubles)
                    {
                        if (coCurrent)
                        {
                            otherInlet = rearPorts[firstRow, firstColumn];
                            otherOutlet = rearPorts[firstRow, secondColumn];
                        }
                        else
                        {
                            otherInlet = rearPorts[firstRow, secondColumn];
                            otherOutlet = rearPorts[firstRow, firstColumn];
                        }
                    }
                    else
                    {
                        otherInlet = rearPorts[secondRow, secondColumn];
                        otherOutlet = rearPorts[secondRow, firstColumn];
                    }
                }
                else if (doubleInletAndOutlet)
                {
                    otherInlet = rearPorts[firstRow, firstColumn];
                    otherOutlet = rearPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[firstRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, firstColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[secondRow, firstColumn];
                        sideOutlet = frontPorts[firstRow, firstColumn];
                    }
                }
                else if (crossedDoubles)
                {
                    if (coCurrent)
                    {
                        otherInlet = rearPorts[firstRow, firstColumn];
                        otherOutlet = rearPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        otherInlet = rearPorts[secondRow, secondColumn];
                        otherOutlet = rearPorts[firstRow, firstColumn];
                    }
                }
                else
                {
                    otherInlet = rearPorts[secondRow, secondColumn];
                    otherOutlet = rearPorts[firstRow, firstColumn];
                }
            }
            else
            {
                // A side with more than one pass and fewer passes than the other cannot be even
                // here, because both-even counts took the first branch; so an even count here
                // means the other count is odd, and that is rejected.
                if (sidePasses % 2 == 0)
                    throw new OddPassException();
                if (doubleInletAndOutlet)
                {
                    otherInlet = rearPorts[firstRow, firstColumn];
                    otherOutlet = rearPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[firstRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[secondRow, secondColumn];
                        sideOutlet = frontPorts[firstRow, firstColumn];
                    }
                }
                else if (crossedDoubles)
                {
                    sideInlet = frontPorts[firstRow, firstColumn];
                    sideOutlet = frontPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        otherInlet = rearPorts[firstRow, firstColumn];
                        otherOutlet = rearPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        otherInlet = rearPorts[secondRow, secondColumn];
                        otherOutlet = rearPorts[firstRow, firstColumn];
                    }
                }
                else
                {
                    otherInlet = rearPorts[secondRow, secondColumn];
                    otherOutlet = rearPorts[firstRow, firstColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[secondRow, secondColumn];
                        sideOutlet = frontPorts[firstRow, firstColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[firstRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, secondColumn];
                    }
                }
            }
        }
        else
        {
            // The side has more passes. The other fluid's ports are first chosen from its own
            // parity, and the doubled-nozzle cases below may overwrite them.
            if (otherPasses % 2 == 0)
            {
                if (coCurrent)
                {
                    otherInlet = rearPorts[firstRow, firstColumn];
                    otherOutlet = rearPorts[firstRow, secondColumn];
                }
                else
                {
                    otherInlet = rearPorts[firstRow, secondColumn];
                    otherOutlet = rearPorts[firstRow, firstColumn];
                }
            }
            else
            {
                otherInlet = rearPorts[secondRow, secondColumn];
                otherOutlet = rearPorts[firstRow, firstColumn];
            }
            // An even side count again uses the front second row (3 and 2); an odd one uses
            // corners 4 and 2.
            if (sidePasses % 2 == 0)
            {
                if (doubleInletAndOutlet)
                {
                    otherInlet = rearPorts[firstRow, firstColumn];
                    otherOutlet = rearPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        sideInlet = frontPorts[secondRow, firstColumn];
                        sideOutlet = frontPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        sideInlet = frontPorts[secondRow, secondColumn];
                        sideOutlet = frontPorts[secondRow, firstColumn];
                    }
                }
                else if (crossedDoubles)
                {
                    sideInlet = frontPorts[secondRow, firstColumn];
                    sideOutlet = frontPorts[secondRow, secondColumn];
                    if (coCurrent)
                    {
                        otherInlet = rearPorts[firstRow, firstColumn];
                        otherOutlet = rearPorts[secondRow, secondColumn];
                    }
                    else
                    {
                        otherInlet = rearPorts[secondRow, secondColumn];
                        otherOutlet = rearPorts[firstRow, firstColumn];
                    }
                }
                else if (coCurrent)
                {
                    sideInlet = frontPorts[secondRow, secondColumn];
                    sideOutlet = frontPorts[secondRow, firstColumn];
                }
                else
                {
                    sideInlet = frontPorts[secondRow, firstColumn];
                    sideOutlet = frontPorts[secondRow, secondColumn];
                }
            }
            else if (doubleInletAndOutlet)
            {
                otherInlet = rearPorts[firstRow, firstColumn];
                otherOutlet = rearPorts[secondRow, secondColumn];
                if (coCurrent)
                {
                    sideInlet = frontPorts[firstRow, firstColumn];
                    sideOutlet = frontPorts[secondRow, secondColumn];
                }
                else
                {
                    sideInlet = frontPorts[secondRow, secondColumn];
                    sideOutlet = frontPorts[firstRow, firstColumn];
                }
            }
            else if (crossedDoubles)
            {
                sideInlet = frontPorts[firstRow, firstColumn];
                sideOutlet = frontPorts[secondRow, secondColumn];
                if (coCurrent)
                {
                    otherInlet = rearPorts[firstRow, firstColumn];
                    otherOutlet = rearPorts[secondRow, secondColumn];
                }
                else
                {
                    otherInlet = rearPorts[secondRow, secondColumn];
                    otherOutlet = rearPorts[firstRow, firstColumn];
                }
            }
            else if (coCurrent)
            {
                sideInlet = frontPorts[secondRow, secondColumn];
                sideOutlet = frontPorts[firstRow, firstColumn];
            }
            else
            {
                sideInlet = frontPorts[firstRow, firstColumn];
                sideOutlet = frontPorts[secondRow, secondColumn];
            }
        }
        // Partner ports are always computed, even without doubled nozzles; SetPlateOutput reads
        // them only for sides it sees as doubled.
        FindSecondaryNozzles(sideInlet, sideOutlet, frontPorts, firstColumn, secondColumn, firstRow, secondRow, out sideInletSecond, out sideOutletSecond);
        FindSecondaryNozzles(otherInlet, otherOutlet, rearPorts, firstColumn, secondColumn, firstRow, secondRow, out otherInletSecond, out otherOutletSecond);
        // Example: phase Hot, no doubles, 2 hot and 2 cold passes, countercurrent. The side is Hot
        // with front ports 3 in and 2 out, and partners 4 and 1. The other fluid is Cold with rear
        // ports 7 in and 6 out, and partners 8 and 5. The result is hot inlet (3,4), hot outlet
        // (2,1), cold inlet (7,8) and cold outlet (6,5).
        if (doubleInletSide == phase)
            return new Dictionary<NozzleFlow, NozzlePosition>()
            {
                { NozzleFlow.HotInlet, new NozzlePosition(sideInlet, sideInletSecond) },
                { NozzleFlow.HotOutlet, new NozzlePosition(sideOutlet, sideOutletSecond) },
                { NozzleFlow.ColdInlet, new NozzlePosition(otherInlet, otherInletSecond) },
                { NozzleFlow.ColdOutlet, new NozzlePosition(otherOutlet, otherOutletSecond) }
            };

        return new Dictionary<NozzleFlow, NozzlePosition>()
        {
            { NozzleFlow.ColdInlet, new NozzlePosition(sideInlet, sideInletSecond) },
            { NozzleFlow.ColdOutlet, new NozzlePosition(sideOutlet, sideOutletSecond) },
            { NozzleFlow.HotInlet, new NozzlePosition(otherInlet, otherInletSecond) },
            { NozzleFlow.HotOutlet, new NozzlePosition(otherOutlet, otherOutletSecond) }
        };
    }

    /// <summary>
    /// Picks a partner port for the inlet and the outlet inside one 2x2 grid. If both sit in the
    /// first row, each partner is the port directly below. If both sit in the second row, each
    /// partner is the port directly above. If they sit in different rows, each partner is the other
    /// port in its own row. Example with the front grid: inlet 4 and outlet 2 give partners 1 and
    /// 3.
    /// </summary>
    private static void FindSecondaryNozzles(int inlet, int outlet, int[,] ports, int firstColumn, int secondColumn, int firstRow, int secondRow, out int secondInlet, out int secondOutlet)
    {
        // Only first-row membership is tested, so any value not in the first row, including 0 or a
        // port from the other grid, is handled as a second-row port.
        bool inletInFirstRow = inlet == ports[firstRow, firstColumn] || inlet == ports[firstRow, secondColumn];
        bool outletInFirstRow = outlet == ports[firstRow, firstColumn] || outlet == ports[firstRow, secondColumn];
        if (inletInFirstRow && outletInFirstRow)
        {
            secondInlet = inlet == ports[firstRow, firstColumn] ? ports[secondRow, firstColumn] : ports[secondRow, secondColumn];
            secondOutlet = outlet == ports[firstRow, firstColumn] ? ports[secondRow, firstColumn] : ports[secondRow, secondColumn];
        }
        else if (inletInFirstRow)
        {
            // The inlet is in the first row and the outlet in the second, so each partner is taken
            // from its own row.
            secondInlet = inlet == ports[firstRow, firstColumn] ? ports[firstRow, secondColumn] : ports[firstRow, firstColumn];
            secondOutlet = outlet == ports[secondRow, firstColumn] ? ports[secondRow, secondColumn] : ports[secondRow, firstColumn];
        }
        else if (outletInFirstRow)
        {
            // The mirror of the case above: the outlet is in the first row and the inlet in the
            // second.
            secondInlet = inlet == ports[secondRow, firstColumn] ? ports[secondRow, secondColumn] : ports[secondRow, firstColumn];
            secondOutlet = outlet == ports[firstRow, firstColumn] ? ports[firstRow, secondColumn] : ports[firstRow, firstColumn];
        }
        else
        {
            // Both ports are in the second row, so each partner is the port above it in the same
            // column.
            secondInlet = inlet == ports[secondRow, firstColumn] ? ports[firstRow, firstColumn] : ports[firstRow, secondColumn];
            secondOutlet = outlet == ports[secondRow, firstColumn] ? ports[firstRow, firstColumn] : ports[firstRow, secondColumn];
        }
    }

    /// <summary>
    /// An immutable pair of port numbers, a primary and a secondary, set only through the
    /// constructor with no range checks. SetPlateOutput subtracts 1 from each to index its port
    /// table.
    /// </summary>
    public sealed class NozzlePosition
    {
        private int primaryIndex, secondaryIndex;
        public NozzlePosition(int primary, int secondary)
        {
            PrimaryIndex = primary;
            SecondaryIndex = secondary;
        }
        public int PrimaryIndex { get { return primaryIndex; } private set { primaryIndex = value; } }
        public int SecondaryIndex { get { return secondaryIndex; } private set { secondaryIndex = value; } }
    }

    /// <summary>
    /// A mutable bag of per-kind plate counts filled by SetPlateOutput. Any property it does not
    /// set stays zero.
    /// </summary>
    public sealed class PlateCounts
    {
        private int highThetaPlates, rtlPlates, lowThetaPlates, mediumThetaPlates, otherPlates, nonRtaPlates, rtaPlates, ygiPlates;
        public int HighThetaPlates { get { return highThetaPlates; } set { highThetaPlates = value; } }
        public int RtlPlates { get { return rtlPlates; } set { rtlPlates = value; } }
        public int LowThetaPlates { get { return lowThetaPlates; } set { lowThetaPlates = value; } }
        public int MediumThetaPlates { get { return mediumThetaPlates; } set { mediumThetaPlates = value; } }
        public int OtherPlates { get { return otherPlates; } set { otherPlates = value; } }
        public int NonRtaPlates { get { return nonRtaPlates; } set { nonRtaPlates = value; } }
        public int RtaPlates { get { return rtaPlates; } set { rtaPlates = value; } }
        public int YgiPlates { get { return ygiPlates; } set { ygiPlates = value; } }
    }
}
