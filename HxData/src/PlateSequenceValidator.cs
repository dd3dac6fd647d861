/*
 * Validates a two-sided sequence request and, when it passes, builds its channel records. Each
 * side has a start position from 1 to 8, a pair, two links, base and extra counts, lengths and
 * tags. BuildStructure drives the flow: it derives linkage and reachability flags from the
 * positions, then normalizes model and code through ResolveModelAndCode and GetModelForCode. It
 * then runs CheckCompositionMatch, sometimes CheckLengthBalance, and hands reached, marked and
 * linkage to a PathPlanner method and a SequenceChannelBuilder method chosen by model. Errors are
 * plain integer codes and 0 means success. DecodeResidueCodes uses the same normalization and
 * per-model code tables to turn a code and one-letter tags into an index, end type, side and site.
 */
using System;
using System.Collections.Generic;

public sealed class PlateSequenceValidator
{
    // Public Members
    public const int MaxBranchCount = 10;

    public const int TimeoutMilliseconds = 1500;

    public const int MaxMassValue = 80;

    // Public Constants
    public const int SixLinkageCount = 6;

    public const int TwentyLinkageCount = 20;

    public const int TwoLinkageCount = 2;

    public const int EightLinkageCount = 8;

    public const string RightCapCode = "RC";

    public const string LeftGapCode = "LG";

    public const string RightLinkCode = "RL";

    public const string LeftSideCode = "LS";

    public const string LeftCapCode = "LC";

    public const string LeftBridgeCode = "LB";

    public const string RightGapCode = "RG";

    public const string RightEndCode = "RE";

    public const string LeftLinkCode = "LL";

    public const string LeftKetoCode = "LK";

    public const string RightSideCode = "RS";

    public const string RightRootCode = "RR";

    public const string LeftSideCodeAlt = "LS";

    public const string LeftLoopCode = "LL";

    public const string LeftUnitCode = "LU";

    public const string RightUnitCode = "RU";

    public const string LeftOpenLeftUnitCode = "LOLU";

    public const string LeftOpenRightUnitCode = "LORU";

    public const string RightOpenLeftUnitCode = "ROLU";

    public const string LeftOpenRightUnitAltCode = "LORU";

    public const string RightOpenRightUnitCode = "RORU";

    public const string RightOpenLeftUnitAltCode = "ROLU";

    public const string RightOpenRightUnitAltCode = "RORU";

    public const string LeftOpenLeftUnitAltCode = "LOLU";

    public const string RightOpenRightUnitCodeTwo = "RORU";

    public const string LeftOpenLeftUnitCodeTwo = "LOLU";

    public const string RightOpenRightUnitCodeThree = "RORU";

    public const string LeftOpenLeftUnitCodeThree = "LOLU";

    public const string RightOpenRightUnitCodeFour = "RORU";

    public const string LeftOpenRightUnitCodeTwo = "LORU";

    public const string LeftOpenRightUnitCodeThree = "LORU";

    public const string LeftOpenRightUnitCodeFour = "LORU";

    public const string LeftUnitCodeAlt = "LU";

    // Public Constants
    public const int PositionOne = 1;

    public const int PositionTwo = 2;

    public const int PositionThree = 3;

    public const int PositionFour = 4;

    public const int PositionFive = 5;

    public const int PositionSix = 6;

    public const int PositionSeven = 7;

    public const int PositionEight = 8;

    public const int PositionNine = 9;

    public const int PositionTen = 10;

    public const int PositionTwenty = 20;

    public const int PositionTwentyOne = 21;

    public const int PositionTwentyTwo = 22;

    public const int PositionTwentyThree = 23;

    public const int PositionTwentyFour = 24;

    public const int PositionTwentyFive = 25;

    public const int PositionTwentySix = 26;

    public const int PositionTwentySeven = 27;

    public const int PositionTwentyEight = 28;

    public const int PositionTwentyNine = 29;

    public const int PositionThirty = 30;

    public const int PositionThirtyOne = 31;

    public const int PositionThirtyTwo = 32;

    public const int PositionThirtyThree = 33;

    public const int PositionThirtyFour = 34;

    public const int PositionThirtyFive = 35;

    public const int PositionThirtySix = 36;

    public const int PositionThirtySeven = 37;

    public const int PositionThirtyEight = 38;

    public const int PositionThirtyNine = 39;

    /// <summary>
    /// Runs the whole pipeline for one request: side totals, linkage, reachability, model and code
    /// normalization, validation, then a planner and channel builder picked by model. Returns 0 on
    /// success or the nonzero validation code. On a validation failure, counters and channels are
    /// the fresh empty objects created at the top. Only the GX branch replaces counters, through
    /// BuildRows. A model that reaches the switch as one it does not list returns 1 even after
    /// validation passed, for example SXD, which CheckCompositionMatch does accept.
    /// </summary>
    public static int BuildStructure(Sequencing.Model model, int code, int leftCount, int leftExtraCount, int rightCount, int rightExtraCount, int leftLength, int leftExtraLength, int rightLength, int rightExtraLength, string leftTag, string leftExtraTag, string rightTag, string rightExtraTag, int leftStart, int leftPair, int leftFirst, int leftSecond, int rightStart, int rightPair, int rightFirst, int rightSecond, bool adjusted, bool reversed, PairList lanes, CalcMode mode, bool balanced, out CounterSet counters, out NodeList channels)
    {
        ParseState linkage;
        // reached and marked each hold one flag per position 1 to 8, stored at index position
        // minus 1; MarkReachableSites clears and fills both.
        bool[] reached = new bool[8];
        bool[] marked;
        int leftTotal;
        int rightTotal;
        int result;
        bool split;
        System.Collections.Generic.List<Endpoint> endpoints;
        System.Collections.Generic.List<Route> routes;
        System.Collections.Generic.List<RouteSettings> settings;
        System.Collections.Generic.List<Route> fallbackRoutes;
        System.Collections.Generic.List<ChannelConfig> configs;

        marked = new bool[8];
        // Totals join base and extra counts; their parity, and whether they equal 1, select the
        // rules in ResolveLinkage and MarkConnectedPositions. Example: leftCount 2 and
        // leftExtraCount 1 give 3, which is odd and not 1.
        leftTotal = leftCount + leftExtraCount;
        rightTotal = rightCount + rightExtraCount;
        // Both out values are assigned before any return, so the early validation exit still hands
        // back empty objects rather than nulls.
        counters = new CounterSet();
        channels = new NodeList();
        ResolveLinkage(leftStart, rightStart, leftTotal, rightTotal, mode, out linkage);
        // Must run before the builders, which read reached and marked. It indexes both arrays with
        // leftStart and rightStart, so those must lie in 1 to 8 or the call throws.
        MarkReachableSites(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, leftTotal, rightTotal, ref reached, ref marked);
        // Normalization precedes GetModelForCode and validation because it can change code as well
        // as model. For example, UMP with code 14 becomes GCP with code 16, and every later code
        // comparison sees the new value.
        ResolveModelAndCode(ref model, ref code);
        model = GetModelForCode(model, code);
        result = CheckCompositionMatch(model, code, leftTag, leftExtraTag, rightTag, rightExtraTag, leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, leftCount, leftExtraCount, rightCount, rightExtraCount, leftLength, leftExtraLength, rightLength, rightExtraLength);

        // The balance check runs only after a clean composition check, only when balanced is set,
        // and only for the GL and GM models with code 13; its return then replaces the 0.
        if (result == 0 && balanced)
        {
            if (model == Sequencing.Model.GLD || model == Sequencing.Model.GLP || model == Sequencing.Model.GMD || model == Sequencing.Model.GMP)
            {
                if (code == 13)
                {
                    result = CheckLengthBalance(model, leftTag, leftExtraTag, rightTag, rightExtraTag, leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, leftCount, leftExtraCount, rightCount, rightExtraCount, leftLength, leftExtraLength, rightLength, rightExtraLength);
                }
            }
        }

        // Any validation failure stops here, before any planner or channel builder is called.
        if (result != 0)
        {
            return result;
        }

        switch (model)
        {
            case Sequencing.Model.GXD:
            case Sequencing.Model.GXP:
                split = false;
                // BuildRows receives counters as an out argument, so the empty CounterSet created
                // above is replaced. It also takes split and adjusted by ref, and only leftCount
                // is passed as a count.
                endpoints = PathPlanner.BuildRows(model, mode, lanes, leftStart, rightStart, reached, marked, linkage, leftTag, leftExtraTag, rightTag, rightExtraTag, leftLength, leftExtraLength, rightLength, rightExtraLength, leftCount, ref adjusted, reversed, out counters, ref split);
                channels = SequenceChannelBuilder.BuildPackedChannels(model, endpoints);
                return result;
            case Sequencing.Model.GCD:
            case Sequencing.Model.GCP:
            case Sequencing.Model.GLD:
            case Sequencing.Model.GLP:
            case Sequencing.Model.YLD:
            case Sequencing.Model.YLP:
            case Sequencing.Model.SXP:
            case Sequencing.Model.UXP:
            case Sequencing.Model.UMP:
            case Sequencing.Model.GMD:
            case Sequencing.Model.GMP:
                // All these models share BuildRoutes; the channel builder applied to its routes
                // depends on code, balanced and model as decided below.
                routes = PathPlanner.BuildRoutes(model, code, mode, lanes, leftStart, rightStart, reached, marked, linkage, leftTag, leftExtraTag, rightTag, rightExtraTag, leftLength, leftExtraLength, rightLength, rightExtraLength, leftLength, leftExtraLength, rightLength, rightExtraLength, leftCount, leftExtraCount, rightCount, rightExtraCount, ref adjusted, reversed, balanced);
                // With code 13 and balanced set, the plain BuildChannelRecords is used. Otherwise
                // codes 230, 330 and 430 take the variant builder for any of these models. Code 8
                // takes the alternate builder only for GLP and GLD, and everything else goes
                // through BuildChannelRecordsByModel.
                if (code != 13 || !balanced)
                {
                    if (code == 230 || code == 330 || code == 430)
                    {
                        channels = SequenceChannelBuilder.BuildChannelRecordsVariant(model, mode, routes);
                    }
                    else if (model == Sequencing.Model.GLP || model == Sequencing.Model.GLD)
                    {
                        // Example: GLD with code 8 and balanced false reaches
                        // BuildChannelRecordsAlternate, while GCD with the same code and flag goes
                        // to BuildChannelRecordsByModel.
                        if (code == 8)
                        {
                            channels = SequenceChannelBuilder.BuildChannelRecordsAlternate(model, mode, routes);
                        }
                        else
                        {
                            channels = SequenceChannelBuilder.BuildChannelRecordsByModel(model, mode, routes);
                        }
                    }
                    else
                    {
                        channels = SequenceChannelBuilder.BuildChannelRecordsByModel(model, mode, routes);
                    }
                }
                else
                {
                    channels = SequenceChannelBuilder.BuildChannelRecords(model, mode, routes);
                }

                return result;
            case Sequencing.Model.GFD:
            case Sequencing.Model.GFP:
                // leftTag is compared by value with three StringTable entries. A match plans moves
                // with the caller's tags and packs them like the GX and GW branches. Any other tag
                // plans routes instead.
                if (leftTag == StringTable.GetText2(10225) || leftTag == StringTable.GetText2(54945) || leftTag == StringTable.GetText2(9854))
                {
                    settings = PathPlanner.BuildMoves(model, mode, lanes, leftStart, rightStart, reached, marked, linkage, leftTag, rightTag, leftLength, leftExtraLength, rightLength, rightExtraLength, leftCount, leftExtraCount, rightCount, rightExtraCount, ref adjusted, reversed);
                    channels = SequenceChannelBuilder.BuildPackedChannels(model, settings);
                }
                else
                {
                    // The fallback passes the same StringTable entry for all four tags instead of
                    // the caller's tags, then builds records by model.
                    fallbackRoutes = PathPlanner.BuildRoutes(model, code, mode, lanes, leftStart, rightStart, reached, marked, linkage, StringTable.GetText2(108299), StringTable.GetText2(108299), StringTable.GetText2(108299), StringTable.GetText2(108299), leftLength, leftExtraLength, rightLength, rightExtraLength, leftLength, leftExtraLength, rightLength, rightExtraLength, leftCount, leftExtraCount, rightCount, rightExtraCount, ref adjusted, reversed, balanced);
                    channels = SequenceChannelBuilder.BuildChannelRecordsByModel(model, mode, fallbackRoutes);
                }

                return result;
            case Sequencing.Model.GWD:
            case Sequencing.Model.GWP:
                // GW models pass only the base tags, lengths and counts; the extra values are not
                // given to BuildSegments.
                configs = PathPlanner.BuildSegments(model, mode, lanes, leftStart, rightStart, reached, marked, linkage, leftTag, rightTag, leftLength, rightLength, leftCount, rightCount);
                channels = SequenceChannelBuilder.BuildPackedChannels(model, configs);
                return result;
            // Any model without a builder returns 1, the same code CheckCompositionMatch gives for
            // a model that is neither pulse nor delta format.
            default:
                return 1;
        }
    }

    /// <summary>
    /// Turns the two start positions into a Code and Offset pair. Positions 1 to 4 are used
    /// directly. Higher positions are looked up in SymbolDecoder's first table, and when that
    /// side's total is odd the second table is applied first. Returns 1 when the last lookup
    /// reported found and 0 otherwise, which includes the case where both starts are 4 or below and
    /// no lookup runs.
    /// </summary>
    public static int ResolveLinkage(int leftStart, int rightStart, int leftTotal, int rightTotal, CalcMode mode, out ParseState state)
    {
        bool swap = false;
        bool found = false;
        state = default(ParseState);
        if (leftStart <= 4)
        {
            state.Code = leftStart;
        }
        else if (leftTotal % 2 == 0)
        {
            state.Code = SymbolDecoder.LookupFirstTable(mode, leftStart, out found);
        }
        else
        {
            // Example: leftStart 6 with an even left total needs one first-table lookup; with an
            // odd total it passes through the second table and then the first.
            state.Code = SymbolDecoder.LookupFirstTable(mode, SymbolDecoder.LookupSecondTable(mode, leftStart, out found), out found);
        }

        if (rightStart <= 4)
        {
            state.Offset = rightStart;
        }
        else if (rightTotal % 2 == 0)
        {
            state.Offset = SymbolDecoder.LookupFirstTable(mode, rightStart, out found);
        }
        else
        {
            state.Offset = SymbolDecoder.LookupFirstTable(mode, SymbolDecoder.LookupSecondTable(mode, rightStart, out found), out found);
        }

        // In SS4 mode the order is kept when Code is 1 or 2; in every other mode it is kept when
        // Code is 2 or 4; otherwise Code and Offset trade places. Example: SS4 with leftStart 3
        // and rightStart 2 gives Code 3 and Offset 2, which are swapped to Code 2 and Offset 3.
        if (mode == CalcMode.SS4)
        {
            if (state.Code == 1 || state.Code == 2)
            {
                swap = false;
            }
            else
            {
                swap = true;
            }
        }
        else if (state.Code == 2 || state.Code == 4)
        {
            swap = false;
        }
        else
        {
            swap = true;
        }

        if (swap)
        {
            int code = state.Code;
            state.Code = state.Offset;
            state.Offset = code;
        }

        // found holds only the flag from the most recent lookup, so a right-side lookup overwrites
        // whatever the left-side lookup reported.
        if (found)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Fills reached with positions connected to the two starts. Fills marked with both pairs and
    /// with any first or second link that no rule reached. A pair or link of 0 means absent and is
    /// skipped. Always returns 0.
    /// </summary>
    public static int MarkReachableSites(int leftStart, int leftPair, int leftFirst, int leftSecond, int rightStart, int rightPair, int rightFirst, int rightSecond, int leftTotal, int rightTotal, ref bool[] reached, ref bool[] marked)
    {
        int first;

        first = 1;
        // Clearing both arrays first makes the result depend only on the arguments, not on what
        // the arrays held before the call.
        for (int index = first; index <= 8; index++)
        {
            reached[index - 1] = false;
        }

        for (int index = first; index <= 8; index++)
        {
            marked[index - 1] = false;
        }

        // The left start seeds the search; the next four calls spread from it using anchor lists
        // whose second anchor is 1.
        reached[leftStart - 1] = true;

        // Each call passes two anchors and four match positions. During these first four calls the
        // right side is examined only if rightStart was already reached from the left side,
        // because its own flag is set only afterwards.
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 1, 1, 2, 5, 6, 7, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 2, 1, 1, 5, 6, 8, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 3, 1, 4, 5, 7, 8, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 4, 1, 3, 6, 7, 8, leftTotal, rightTotal, ref reached);
        // Seeding the right start and repeating the same four calls lets the right side spread by
        // the same rules.
        reached[rightStart - 1] = true;
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 1, 1, 2, 5, 6, 7, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 2, 1, 1, 5, 6, 8, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 3, 1, 4, 5, 7, 8, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 4, 1, 3, 6, 7, 8, leftTotal, rightTotal, ref reached);
        // These calls pair anchor sets 1 and 4 or 2 and 3 with matches 5 and 8 or 6 and 7, and the
        // reverse, so a start in one half of the positions is matched against links in the other
        // half. The same eight calls then run a second time.
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 1, 4, 5, 8, 5, 8, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 1, 4, 6, 7, 6, 7, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 2, 3, 6, 7, 6, 7, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 2, 3, 5, 8, 5, 8, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 5, 8, 1, 4, 1, 4, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 5, 8, 2, 3, 2, 3, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 6, 7, 2, 3, 2, 3, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 6, 7, 1, 4, 1, 4, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 1, 4, 5, 8, 5, 8, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 1, 4, 6, 7, 6, 7, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 2, 3, 6, 7, 6, 7, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 2, 3, 5, 8, 5, 8, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 5, 8, 1, 4, 1, 4, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 5, 8, 2, 3, 2, 3, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 6, 7, 2, 3, 2, 3, leftTotal, rightTotal, ref reached);
        MarkConnectedPositions(leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond, 6, 7, 1, 4, 1, 4, leftTotal, rightTotal, ref reached);

        // Pairs are marked whenever present, even if a rule also reached them.
        if (leftPair > 0)
        {
            marked[leftPair - 1] = true;
        }

        if (rightPair > 0)
        {
            marked[rightPair - 1] = true;
        }

        // Links are marked only when no rule reached them. Example: leftFirst 6 that stayed
        // unreached sets marked[5].
        if (leftFirst > 0)
        {
            if (!reached[leftFirst - 1])
            {
                marked[leftFirst - 1] = true;
            }
        }

        if (leftSecond > 0)
        {
            if (!reached[leftSecond - 1])
            {
                marked[leftSecond - 1] = true;
            }
        }

        if (rightFirst > 0)
        {
            if (!reached[rightFirst - 1])
            {
                marked[rightFirst - 1] = true;
            }
        }

        if (rightSecond > 0)
        {
            if (!reached[rightSecond - 1])
            {
                marked[rightSecond - 1] = true;
            }
        }

        return 0;
    }

    /// <summary>
    /// Applies one connection rule, given by two anchors and four match positions, to each side
    /// whose start is already reached. If the start equals either anchor and the total is anything
    /// but 1, first is accepted when it equals the first or second match, and second when it equals
    /// the third or fourth. If the start equals firstAnchor and the total equals secondAnchor,
    /// either link is accepted when it equals any of the four matches. Each accepted nonzero link
    /// is set in reached.
    /// </summary>
    public static void MarkConnectedPositions(int leftStart, int leftPair, int leftFirst, int leftSecond, int rightStart, int rightPair, int rightFirst, int rightSecond, int firstAnchor, int secondAnchor, int firstMatch, int secondMatch, int thirdMatch, int fourthMatch, int leftTotal, int rightTotal, ref bool[] reached)
    {
        if (reached[leftStart - 1])
        {
            if (leftStart == firstAnchor || leftStart == secondAnchor)
            {
                if (leftTotal % 2 == 0)
                {
                    if (leftFirst == firstMatch || leftFirst == secondMatch)
                    {
                        // The zero check keeps an absent link from indexing position minus 1.
                        if (leftFirst != 0)
                        {
                            reached[leftFirst - 1] = true;
                        }
                    }

                    if (leftSecond == thirdMatch || leftSecond == fourthMatch)
                    {
                        if (leftSecond != 0)
                        {
                            reached[leftSecond - 1] = true;
                        }
                    }
                }
            }

            // Here secondAnchor is compared with the side total, not the start, so in calls with a
            // second anchor of 1 this is the only rule for a total of 1. Example: anchors 1 and 1,
            // matches 2, 5, 6 and 7, leftStart 1, leftTotal 1 and leftFirst 6. The parity rules
            // skip a total of 1, and this rule accepts 6, setting reached[5].
            if (leftStart == firstAnchor && leftTotal == secondAnchor)
            {
                if (leftFirst == firstMatch || leftFirst == secondMatch || leftFirst == thirdMatch || leftFirst == fourthMatch)
                {
                    if (leftFirst != 0)
                    {
                        reached[leftFirst - 1] = true;
                    }
                }

                if (leftSecond == firstMatch || leftSecond == secondMatch || leftSecond == thirdMatch || leftSecond == fourthMatch)
                {
                    if (leftSecond != 0)
                    {
                        reached[leftSecond - 1] = true;
                    }
                }
            }

            if (leftStart == firstAnchor || leftStart == secondAnchor)
            {
                // Odd totals other than 1 use the same matching as even totals, so together the
                // two parity rules cover every total except 1.
                if (leftTotal % 2 != 0 && leftTotal != 1)
                {
                    if (leftFirst == firstMatch || leftFirst == secondMatch)
                    {
                        if (leftFirst != 0)
                        {
                            reached[leftFirst - 1] = true;
                        }
                    }

                    if (leftSecond == thirdMatch || leftSecond == fourthMatch)
                    {
                        if (leftSecond != 0)
                        {
                            reached[leftSecond - 1] = true;
                        }
                    }
                }
            }
        }

        // The right side repeats the three rules with its own start, total and links; its
        // odd-total rule is written as one combined condition.
        if (reached[rightStart - 1])
        {
            if (rightStart == firstAnchor || rightStart == secondAnchor)
            {
                if (rightTotal % 2 == 0)
                {
                    if (rightFirst == firstMatch || rightFirst == secondMatch)
                    {
                        if (rightFirst != 0)
                        {
                            reached[rightFirst - 1] = true;
                        }
                    }

                    if (rightSecond == thirdMatch || rightSecond == fourthMatch)
                    {
                        if (rightSecond != 0)
                        {
                            reached[rightSecond - 1] = true;
                        }
                    }
                }
            }

            if (rightStart == firstAnchor && rightTotal == secondAnchor)
            {
                if (rightFirst == firstMatch || rightFirst == secondMatch || rightFirst == thirdMatch || rightFirst == fourthMatch)
                {
                    if (rightFirst != 0)
                    {
                        reached[rightFirst - 1] = true;
                    }
                }

                if (rightSecond == firstMatch || rightSecond == secondMatch || rightSecond == thirdMatch || rightSecond == fourthMatch)
                {
                    if (rightSecond != 0)
                    {
                        reached[rightSecond - 1] = true;
                    }
                }
            }

            if ((rightStart == firstAnchor || rightStart == secondAnchor) && (rightTotal % 2 != 0 && rightTotal != 1))
            {
                if (rightFirst == firstMatch || rightFirst == secondMatch)
                {
                    if (rightFirst != 0)
                    {
                        reached[rightFirst - 1] = true;
                    }
                }

                if (rightSecond == thirdMatch || rightSecond == fourthMatch)
                {
                    if (rightSecond != 0)
                    {
                        reached[rightSecond - 1] = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces EXP and EXD with a concrete model for five codes while keeping the P or D ending.
    /// Codes 4, 12 and 18 give GX, 13 gives GL and 16 gives GC. Example: EXD with code 13 becomes
    /// GLD. Other codes and all other models are left as they are, and code is never modified.
    /// </summary>
    private static void ApplyExpandedModel(ref Sequencing.Model model, int code)
    {
        if (model == Sequencing.Model.EXP && code == 4)
        {
            model = Sequencing.Model.GXP;
        }
        else if (model == Sequencing.Model.EXD && code == 4)
        {
            model = Sequencing.Model.GXD;
        }
        else if (model == Sequencing.Model.EXP && code == 12)
        {
            model = Sequencing.Model.GXP;
        }
        else if (model == Sequencing.Model.EXD && code == 12)
        {
            model = Sequencing.Model.GXD;
        }
        else if (model == Sequencing.Model.EXP && code == 18)
        {
            model = Sequencing.Model.GXP;
        }
        else if (model == Sequencing.Model.EXD && code == 18)
        {
            model = Sequencing.Model.GXD;
        }
        else if (model == Sequencing.Model.EXP && code == 13)
        {
            model = Sequencing.Model.GLP;
        }
        else if (model == Sequencing.Model.EXD && code == 13)
        {
            model = Sequencing.Model.GLD;
        }
        else if (model == Sequencing.Model.EXP && code == 16)
        {
            model = Sequencing.Model.GCP;
        }
        else if (model == Sequencing.Model.EXD && code == 16)
        {
            model = Sequencing.Model.GCD;
        }
    }

    /// <summary>
    /// Rewrites UMP only. Code 4 becomes UXP with code 5 and returns at once. Any other code
    /// becomes GCP, with 14 changed to 16, 21 changed to 26, and other codes kept. Example: UMP
    /// with code 21 leaves as GCP with code 26.
    /// </summary>
    private static void ApplyCodeRemap(ref Sequencing.Model model, ref int code)
    {
        if (model == Sequencing.Model.UMP)
        {
            if (code == 4)
            {
                model = Sequencing.Model.UXP;
                code = 5;
                return;
            }

            model = Sequencing.Model.GCP;
            if (code == 14)
            {
                code = 16;
            }
            else if (code == 21)
            {
                code = 26;
            }
        }
    }

    /// <summary>
    /// Moves UMD to GCD and GLP to GCP for codes 152, 218 and 284; every other model and code
    /// passes through unchanged.
    /// </summary>
    private static void ApplyLegacyModel(ref Sequencing.Model model, int code)
    {
        switch (model)
        {
            case Sequencing.Model.UMD:
                switch (code)
                {
                    case 284:
                    case 152:
                    case 218:
                        model = Sequencing.Model.GCD;
                        break;
                }

                break;
            case Sequencing.Model.GLP:
                if (code == 152 || code == 218 || code == 284)
                {
                    model = Sequencing.Model.GCP;
                }

                break;
        }
    }

    /// <summary>
    /// The expanded step produces GLP only for code 13, which the legacy step ignores, so the first
    /// two steps never chain. The remap runs last and is the only step that changes code, so the
    /// first two see the caller's code. It acts only on UMP, which neither earlier step produces.
    /// </summary>
    public static void ResolveModelAndCode(ref Sequencing.Model model, ref int code)
    {
        ApplyExpandedModel(ref model, code);
        ApplyLegacyModel(ref model, code);
        ApplyCodeRemap(ref model, ref code);
    }

    /// <summary>
    /// Only models ModelExtensions.IsDeltaAtSecond marks as convertible are remapped by code, and descending
    /// selects the D form. Example: code 16 gives GCD or GCP. Unlisted codes keep the model.
    /// </summary>
    public static Sequencing.Model GetModelForCode(Sequencing.Model model, int code)
    {
        if (!(ModelExtensions.IsDeltaAtSecond(model)))
        {
            return model;
        }

        // Codes 7, 26 and 42 give GX, 13 gives GL, 9, 12, 16 and 30 give GC, and 200 gives UX.
        // Code 13 is the only code that yields a GL model here, which is the combination
        // BuildStructure's balance check looks for.
        switch (code)
        {
            case 7:
            case 26:
            case 42:
                if (ModelExtensions.IsDeltaFormat(model))
                {
                    return Sequencing.Model.GXD;
                }
                else
                {
                    return Sequencing.Model.GXP;
                }

            case 13:
                if (ModelExtensions.IsDeltaFormat(model))
                {
                    return Sequencing.Model.GLD;
                }
                else
                {
                    return Sequencing.Model.GLP;
                }

            case 9:
            case 12:
            case 16:
            case 30:
                if (ModelExtensions.IsDeltaFormat(model))
                {
                    return Sequencing.Model.GCD;
                }
                else
                {
                    return Sequencing.Model.GCP;
                }

            case 200:
                if (ModelExtensions.IsDeltaFormat(model))
                {
                    return Sequencing.Model.UXD;
                }
                else
                {
                    return Sequencing.Model.UXP;
                }
        }

        return model;
    }

    /// <summary>
    /// Validates positions, links and sizes and returns one error code, or 0 if none apply. Each
    /// failing check overwrites result, so the code returned belongs to the last failing check in
    /// this order, not the first. Example: a GXD request whose leftFirst fails the pattern test,
    /// giving 6, and which also has leftExtraCount 1, giving 20, returns 20.
    /// </summary>
    public static int CheckCompositionMatch(Sequencing.Model model, int code, string leftTag, string leftExtraTag, string rightTag, string rightExtraTag, int leftStart, int leftPair, int leftFirst, int leftSecond, int rightStart, int rightPair, int rightFirst, int rightSecond, int leftCount, int leftExtraCount, int rightCount, int rightExtraCount, int leftLength, int leftExtraLength, int rightLength, int rightExtraLength)
    {
        int textId;
        int result;
        int found;
        string allowed;
        string[] sides = new string[2];
        int[] mirror;
        bool descending;
        CalcMode calcMode;
        char symbol;
        int highSide;
        int lowSide;
        int depth;
        bool matched;
        bool valid;
        FlagList flags;
        int expected;

        // The text id is built from two literals and only their sum is looked up; allowed is the
        // string each position's digits are tested against.
        textId = 50159;
        result = 0;
        found = 0;
        textId += 58144;
        allowed = StringTable.GetText2(textId);
        // mirror maps positions 1 to 4 onto 5 to 8 and back, read at index position minus 1.
        // Example: leftStart 3 reads mirror[2], which is 7.
        mirror = new int[] {5, 6, 7, 8, 1, 2, 3, 4};
        // descending and calcMode both start from IsDeltaFormat: calcMode is SC4 for delta models
        // and SS4 otherwise, and it drives every second-table lookup below.
        descending = ModelExtensions.IsDeltaFormat(model);
        if (descending)
        {
            calcMode = CalcMode.SC4;
        }
        else
        {
            calcMode = CalcMode.SS4;
        }

        // Contains is a substring test on each value's decimal text, including "0" for absent
        // links, so a value passes whenever its digits appear anywhere in allowed. Any failure
        // sets 2.
        if (!(allowed.Contains(leftStart.ToString())) || !(allowed.Contains(leftPair.ToString())) || !(allowed.Contains(leftFirst.ToString())) || !(allowed.Contains(leftSecond.ToString())) || !(allowed.Contains(rightStart.ToString())) || !(allowed.Contains(rightPair.ToString())) || !(allowed.Contains(rightFirst.ToString())) || !(allowed.Contains(rightSecond.ToString())))
        {
            result = 2;
        }

        // Delta-format link rules. For an even total the first link must be the mirror of the
        // start. For an odd total above 1, an even start and its link must sum to 10, and an odd
        // start and its link must sum to 8. Example: start 6 needs link 4 and start 3 needs link
        // 5. Failures set 39.
        if (ModelExtensions.IsDeltaFormat(model))
        {
            if ((rightCount + rightExtraCount) % 2 == 0)
            {
                expected = mirror[rightStart - 1];
                if (rightFirst != expected)
                {
                    result = 39;
                }
            }

            if ((rightCount + rightExtraCount) % 2 != 0 && rightCount + rightExtraCount != 1)
            {
                if (rightStart % 2 == 0 && rightStart + rightFirst != 10)
                {
                    result = 39;
                }

                if (rightStart % 2 != 0 && rightStart + rightFirst != 8)
                {
                    result = 39;
                }
            }

            if ((leftCount + leftExtraCount) % 2 == 0)
            {
                expected = mirror[leftStart - 1];
                if (leftFirst != expected)
                {
                    result = 39;
                }
            }

            if ((leftCount + leftExtraCount) % 2 != 0 && leftCount + leftExtraCount != 1)
            {
                if (leftStart % 2 == 0 && leftStart + leftFirst != 10)
                {
                    result = 39;
                }

                if (leftStart % 2 != 0 && leftStart + leftFirst != 8)
                {
                    result = 39;
                }
            }

            // For a total of exactly 1 only even starts are checked, through four overlapping
            // range tests, each accepting start plus or minus 2 or a link exactly 4 away from it.
            // Example: start 4 falls under the at-most-4 test, allowing 2, 6 or 10, and the
            // above-3 test, allowing -2, 2 or 6, so only 2 or 6 pass. Start 2 accepts 4 or 8, and
            // odd starts are not constrained.
            if (leftCount + leftExtraCount == 1)
            {
                if (leftStart % 2 == 0 && leftStart <= 4)
                {
                    if (leftFirst != leftStart + 2 && Math.Abs(leftFirst - (leftStart + 2)) != 4)
                    {
                        result = 39;
                    }
                }

                if (leftStart % 2 == 0 && leftStart > 4)
                {
                    if (leftFirst != leftStart - 2 && Math.Abs(leftFirst - (leftStart - 2)) != 4)
                    {
                        result = 39;
                    }
                }

                if (leftStart % 2 == 0 && leftStart <= 3)
                {
                    if (leftFirst != leftStart + 2 && Math.Abs(leftFirst - (leftStart + 2)) != 4)
                    {
                        result = 39;
                    }
                }

                if (leftStart % 2 == 0 && leftStart > 3)
                {
                    if (leftFirst != leftStart - 2 && Math.Abs(leftFirst - (leftStart - 2)) != 4)
                    {
                        result = 39;
                    }
                }
            }

            if (rightCount + rightExtraCount == 1)
            {
                if (rightStart % 2 == 0 && rightStart <= 4)
                {
                    if (rightFirst != rightStart + 2 && Math.Abs(rightFirst - (rightStart + 2)) != 4)
                    {
                        result = 39;
                    }
                }

                if (rightStart % 2 == 0 && rightStart > 4)
                {
                    if (rightFirst != rightStart - 2 && Math.Abs(rightFirst - (rightStart - 2)) != 4)
                    {
                        result = 39;
                    }
                }

                if (rightStart % 2 == 0 && rightStart <= 3)
                {
                    if (rightFirst != rightStart + 2 && Math.Abs(rightFirst - (rightStart + 2)) != 4)
                    {
                        result = 39;
                    }
                }

                if (rightStart % 2 == 0 && rightStart > 3)
                {
                    if (rightFirst != rightStart - 2 && Math.Abs(rightFirst - (rightStart - 2)) != 4)
                    {
                        result = 39;
                    }
                }
            }
        }
        else
        {
            if ((leftCount + leftExtraCount) % 2 == 0)
            {
                expected = mirror[leftStart - 1];
                if (leftFirst != expected)
                {
                    result = 39;
                }
            }

            if ((leftCount + leftExtraCount) % 2 != 0 && leftCount + leftExtraCount != 1)
            {
                expected = mirror[leftStart - 1];
                if (leftFirst != expected + 1 && leftFirst != expected - 1)
                {
                    result = 39;
                }
            }

            if ((rightCount + rightExtraCount) % 2 == 0)
            {
                expected = mirror[rightStart - 1];
                if (rightFirst != expected)
                {
                    result = 39;
                }
            }

            if ((rightCount + rightExtraCount) % 2 != 0 && rightCount + rightExtraCount != 1)
            {
                expected = mirror[rightStart - 1];
                if (rightFirst != expected + 1 && rightFirst != expected - 1)
                {
                    result = 39;
                }
            }

            if (leftCount + leftExtraCount == 1)
            {
                if (leftStart % 2 == 0 && leftFirst != leftStart - 1 && Math.Abs(leftFirst - (leftStart - 1)) != 4)
                {
                    result = 39;
                }

                if (leftStart % 2 != 0 && leftFirst != leftStart + 1 && Math.Abs(leftFirst - (leftStart + 1)) != 4)
                {
                    result = 39;
                }
            }

            if (rightCount + rightExtraCount == 1)
            {
                if (rightStart % 2 == 0 && rightFirst != rightStart - 1 && Math.Abs(rightFirst - (rightStart - 1)) != 4)
                {
                    result = 39;
                }

                if (rightStart % 2 != 0 && rightFirst != rightStart + 1 && Math.Abs(rightFirst - (rightStart + 1)) != 4)
                {
                    result = 39;
                }
            }
        }

        // Each format loads two side strings from StringTable and sets descending to match. A
        // model that is neither format sets result to 1 and leaves found at 0, which skips the
        // side test.
        if (ModelExtensions.IsPulseFormat(model))
        {
            descending = false;
            textId = 51643;
            textId += 56670;
            sides[0] = StringTable.GetText2(textId);
            textId = 54510;
            textId += 53809;
            sides[1] = StringTable.GetText2(textId);
            // found is set only when leftStart's digits occur in the first side string; otherwise
            // no side membership is checked.
            if (sides[0].IndexOf(leftStart.ToString()) >= 0)
            {
                found = 1;
            }
        }
        else if (ModelExtensions.IsDeltaFormat(model))
        {
            descending = true;
            textId = 62766;
            textId += 45559;
            sides[0] = StringTable.GetText2(textId);
            textId = 47680;
            textId += 60651;
            sides[1] = StringTable.GetText2(textId);
            if (sides[0].IndexOf(leftStart.ToString()) >= 0)
            {
                found = 1;
            }
        }
        else
        {
            result = 1;
        }

        if (found == 1)
        {
            // Left pair and links must occur in the first side string and right pair and links in
            // the second, else 3.
            if (sides[0].IndexOf(leftPair.ToString()) < 0 || sides[0].IndexOf(leftFirst.ToString()) < 0 || sides[0].IndexOf(leftSecond.ToString()) < 0 || sides[1].IndexOf(rightPair.ToString()) < 0 || sides[1].IndexOf(rightFirst.ToString()) < 0 || sides[1].IndexOf(rightSecond.ToString()) < 0)
            {
                result = 3;
            }
        }

        // Both starts must occur in allowed and must differ from each other; a failure overrides
        // every earlier code with 4.
        if (allowed.IndexOf(Convert.ToString(leftStart)) < 0 || allowed.IndexOf(Convert.ToString(rightStart)) < 0 || leftStart == rightStart)
        {
            result = 4;
        }

        // BuildPattern derives highSide and lowSide from the format, leftStart, the left total and
        // rightStart; each one that comes back as 0 is replaced by the second-table lookup of
        // leftStart in calcMode.
        PatternBuilder.BuildPattern(descending, leftStart, leftCount + leftExtraCount, rightStart, out symbol, out highSide, out lowSide, out flags, out matched, out depth);
        if (lowSide == 0)
        {
            lowSide = SymbolDecoder.LookupSecondTable(calcMode, leftStart, out valid);
        }

        if (highSide == 0)
        {
            highSide = SymbolDecoder.LookupSecondTable(calcMode, leftStart, out valid);
        }

        // A nonzero first link must equal lowSide or highSide, else 6; the second link gets the
        // same test with code 7.
        if (leftFirst != 0 && leftFirst != lowSide && leftFirst != highSide)
        {
            result = 6;
        }

        if (leftSecond != 0 && leftSecond != lowSide && leftSecond != highSide)
        {
            result = 7;
        }

        // The pair is compared with the second-table lookup of highSide for starts above 4 and of
        // lowSide for starts 1 to 4; a mismatch gives 5, and a pair of 0 skips the test.
        if (leftStart > 4)
        {
            if (leftPair != 0 && leftPair != SymbolDecoder.LookupSecondTable(calcMode, highSide, out valid))
            {
                result = 5;
            }
        }
        else
        {
            if (leftPair != 0 && leftPair != SymbolDecoder.LookupSecondTable(calcMode, lowSide, out valid))
            {
                result = 5;
            }
        }

        // The right side repeats the pattern with the starts swapped, giving 9 and 10 for link
        // failures and 8 for a pair failure.
        PatternBuilder.BuildPattern(descending, rightStart, rightCount + rightExtraCount, leftStart, out symbol, out highSide, out lowSide, out flags, out matched, out depth);
        if (lowSide == 0)
        {
            lowSide = SymbolDecoder.LookupSecondTable(calcMode, rightStart, out valid);
        }

        if (highSide == 0)
        {
            highSide = SymbolDecoder.LookupSecondTable(calcMode, rightStart, out valid);
        }

        if (rightFirst != 0 && rightFirst != lowSide && rightFirst != highSide)
        {
            result = 9;
        }

        if (rightSecond != 0 && rightSecond != lowSide && rightSecond != highSide)
        {
            result = 10;
        }

        if (rightStart > 4)
        {
            if (rightPair != 0 && rightPair != SymbolDecoder.LookupSecondTable(calcMode, highSide, out valid))
            {
                result = 8;
            }
        }
        else
        {
            if (rightPair != 0 && rightPair != SymbolDecoder.LookupSecondTable(calcMode, lowSide, out valid))
            {
                result = 8;
            }
        }

        // Size rules per model. Models not listed here, such as GFD, GWD and UXD, get none of
        // these checks.
        switch (model)
        {
            // GX needs no extras (20), at least one base count per side (21), equal counts (22), a
            // positive length per side (23) and equal total lengths (24). Rule 29 needs a zero
            // count with a positive extra count, which also trips 20, so 29 wins as the later
            // check.
            case Sequencing.Model.GXD:
            case Sequencing.Model.GXP:
                if (leftExtraCount > 0 || rightExtraCount > 0)
                {
                    result = 20;
                }

                if (leftCount < 1 || rightCount < 1)
                {
                    result = 21;
                }

                if (leftCount != rightCount)
                {
                    result = 22;
                }

                if (leftLength + leftExtraLength < 1 || rightLength + rightExtraLength < 1)
                {
                    result = 23;
                }

                if (leftLength + leftExtraLength != rightLength + rightExtraLength)
                {
                    result = 24;
                }

                if ((leftCount == 0 && leftExtraCount > 0) || (rightCount == 0 && rightExtraCount > 0))
                {
                    result = 29;
                }

                break;
            case Sequencing.Model.GCD:
            case Sequencing.Model.GCP:
            case Sequencing.Model.GLD:
            case Sequencing.Model.GLP:
            case Sequencing.Model.YLD:
            case Sequencing.Model.YLP:
            case Sequencing.Model.SXD:
            case Sequencing.Model.SXP:
            case Sequencing.Model.UXP:
            case Sequencing.Model.UMP:
            case Sequencing.Model.GMD:
            case Sequencing.Model.GMP:
                // When both sides have differing base and extra tags, extras must be zero and
                // lengths are compared per piece; when either side's tags are equal, sizes are
                // summed per side instead.
                if (leftTag != leftExtraTag && rightTag != rightExtraTag)
                {
                    if (leftExtraCount > 0 || rightExtraCount > 0)
                    {
                        result = 20;
                    }

                    if (leftCount < 1 || rightCount < 1)
                    {
                        result = 21;
                    }

                    if (leftCount != rightCount)
                    {
                        result = 22;
                    }

                    if (leftLength + leftExtraLength < 1 || rightLength + rightExtraLength < 1)
                    {
                        result = 23;
                    }

                    // With both counts above 1, base and extra lengths must match side to side
                    // (25). Otherwise, count times total length on each side may differ by at most
                    // 1 (28). Example: counts 1 and 1 with lengths 10 and 11 give 10 and 11 and
                    // pass.
                    if (leftCount > 1 && rightCount > 1)
                    {
                        if (leftLength != rightLength || leftExtraLength != rightExtraLength)
                        {
                            result = 25;
                        }
                    }
                    else
                    {
                        if (Math.Abs((leftLength + leftExtraLength) * leftCount - (rightLength + rightExtraLength) * rightCount) > 1)
                        {
                            result = 28;
                        }
                    }

                    if ((leftCount == 0 && leftExtraCount > 0) || (rightCount == 0 && rightExtraCount > 0))
                    {
                        result = 29;
                    }
                }
                else
                {
                    // Summed branch: each side needs a total count of at least 1 (21). A count
                    // needs a length (26) and a length needs a count (27). Sizes of count times
                    // length plus extra count times extra length may differ by at most 1 (28).
                    if (leftCount + leftExtraCount < 1 || rightCount + rightExtraCount < 1)
                    {
                        result = 21;
                    }

                    if ((leftCount > 0 && leftLength == 0) || (leftExtraCount > 0 && leftExtraLength == 0) || (rightCount > 0 && rightLength == 0) || (rightExtraCount > 0 && rightExtraLength == 0))
                    {
                        result = 26;
                    }

                    if ((leftLength > 0 && leftCount == 0) || (leftExtraLength > 0 && leftExtraCount == 0) || (rightLength > 0 && rightCount == 0) || (rightExtraLength > 0 && rightExtraCount == 0))
                    {
                        result = 27;
                    }

                    if (Math.Abs(leftLength * leftCount + leftExtraLength * leftExtraCount - (rightLength * rightCount + rightExtraLength * rightExtraCount)) > 1)
                    {
                        result = 28;
                    }

                    // Code 29 forbids extras without a base count or length, 32 an extra length
                    // shorter than the base length, and 33 base and extra lengths more than 1
                    // apart on one side. Example: left 2 pieces of 5 plus 1 of 6 is 16 and right 3
                    // of 5 is 15. The difference is 1, 6 is not shorter than 5, and 6 minus 5 is
                    // 1, so nothing fires.
                    if ((leftCount == 0 && leftExtraCount != 0) || (leftLength == 0 && leftExtraLength != 0) || (rightCount == 0 && rightExtraCount != 0) || (rightLength == 0 && rightExtraLength != 0))
                    {
                        result = 29;
                    }

                    if ((leftExtraLength > 0 && leftExtraLength < leftLength) || (rightExtraLength > 0 && rightExtraLength < rightLength))
                    {
                        result = 32;
                    }

                    if (leftCount > 0 && leftExtraCount > 0 && Math.Abs(leftLength - leftExtraLength) > 1)
                    {
                        result = 33;
                    }

                    if (rightCount > 0 && rightExtraCount > 0 && Math.Abs(rightLength - rightExtraLength) > 1)
                    {
                        result = 33;
                    }
                }

                break;
            // GFP applies the same summed rules as the branch above, whatever its tags are.
            case Sequencing.Model.GFP:
                {
                    if (leftCount + leftExtraCount < 1 || rightCount + rightExtraCount < 1)
                    {
                        result = 21;
                    }

                    if ((leftCount > 0 && leftLength == 0) || (leftExtraCount > 0 && leftExtraLength == 0) || (rightCount > 0 && rightLength == 0) || (rightExtraCount > 0 && rightExtraLength == 0))
                    {
                        result = 26;
                    }

                    if ((leftLength > 0 && leftCount == 0) || (leftExtraLength > 0 && leftExtraCount == 0) || (rightLength > 0 && rightCount == 0) || (rightExtraLength > 0 && rightExtraCount == 0))
                    {
                        result = 27;
                    }

                    if (Math.Abs(leftLength * leftCount + leftExtraLength * leftExtraCount - (rightLength * rightCount + rightExtraLength * rightExtraCount)) > 1)
                    {
                        result = 28;
                    }

                    if ((leftCount == 0 && leftExtraCount != 0) || (leftLength == 0 && leftExtraLength != 0) || (rightCount == 0 && rightExtraCount != 0) || (rightLength == 0 && rightExtraLength != 0))
                    {
                        result = 29;
                    }

                    if ((leftExtraLength > 0 && leftExtraLength < leftLength) || (rightExtraLength > 0 && rightExtraLength < rightLength))
                    {
                        result = 32;
                    }

                    if (leftCount > 0 && leftExtraCount > 0 && Math.Abs(leftLength - leftExtraLength) > 1)
                    {
                        result = 33;
                    }

                    if (rightCount > 0 && rightExtraCount > 0 && Math.Abs(rightLength - rightExtraLength) > 1)
                    {
                        result = 33;
                    }

                    break;
                }

            // GWP needs exactly one base piece per side (30), no extras (20) and a positive length
            // per side (23).
            case Sequencing.Model.GWP:
                {
                    if (leftExtraCount > 0 || rightExtraCount > 0)
                    {
                        result = 20;
                    }

                    if (leftCount != 1 || rightCount != 1)
                    {
                        result = 30;
                    }

                    if (leftLength + leftExtraLength < 1 || rightLength + rightExtraLength < 1)
                    {
                        result = 23;
                    }

                    // For three StringTable tags the two lengths must differ by exactly 1, else
                    // 31. With code 81 the first tag needs the left length one more than the
                    // right; with other codes, one less. The second tag needs the opposite
                    // direction, and the third needs only the difference. Example: code 81, first
                    // tag, left 6 and right 5 passes, while left 6 and right 7 gives 31.
                    if (leftTag == StringTable.GetText2(10225) || leftTag == StringTable.GetText2(54945) || leftTag == StringTable.GetText2(9854))
                    {
                        if (code == 81)
                        {
                            if (leftTag == StringTable.GetText2(10225) && leftLength - 1 != rightLength)
                            {
                                result = 31;
                            }
                            else if (leftTag == StringTable.GetText2(54945) && leftLength != rightLength - 1)
                            {
                                result = 31;
                            }
                            else if (Math.Abs(rightLength - leftLength) != 1)
                            {
                                result = 31;
                            }
                        }
                        else
                        {
                            if (leftTag == StringTable.GetText2(10225) && leftLength + 1 != rightLength)
                            {
                                result = 31;
                            }
                            else if (leftTag == StringTable.GetText2(54945) && leftLength != rightLength + 1)
                            {
                                result = 31;
                            }
                            else if (Math.Abs(rightLength - leftLength) != 1)
                            {
                                result = 31;
                            }
                        }
                    }

                    break;
                }
        }

        return result;
    }

    /// <summary>
    /// Requires the two side sizes to differ by exactly 1, else 34. A start, pair or link whose
    /// digits occur in a digit string chosen by format and direction gives 35 for delta format or
    /// 36 otherwise; that test runs last and replaces 34.
    /// </summary>
    public static int CheckLengthBalance(Sequencing.Model model, string leftTag, string leftExtraTag, string rightTag, string rightExtraTag, int leftStart, int leftPair, int leftFirst, int leftSecond, int rightStart, int rightPair, int rightFirst, int rightSecond, int leftCount, int leftExtraCount, int rightCount, int rightExtraCount, int leftLength, int leftExtraLength, int rightLength, int rightExtraLength)
    {
        int result = 0;
        int errorCode = 0;
        int leftSize;
        int rightSize;
        int textId;
        string rightDigits;
        string leftDigits;

        // When both sides' tags differ from their extra tags, size is count times combined length;
        // otherwise base and extra products are summed. Example: count 2, length 5, extra count 1
        // and extra length 6 give 2 times 11, which is 22, in the first form and 10 plus 6, which
        // is 16, in the second.
        if (leftTag != leftExtraTag && rightTag != rightExtraTag)
        {
            leftSize = leftCount * (leftLength + leftExtraLength);
            rightSize = rightCount * (rightLength + rightExtraLength);
        }
        else
        {
            leftSize = leftCount * leftLength + leftExtraCount * leftExtraLength;
            rightSize = rightCount * rightLength + rightExtraCount * rightExtraLength;
        }

        // Equal sizes fail here too, as does any gap larger than 1.
        if (Math.Abs(rightSize - leftSize) != 1)
        {
            result = 34;
        }

        if (ModelExtensions.IsDeltaFormat(model))
        {
            // Only a right side larger by exactly 1 takes the first pair of strings; a left side
            // larger by 1, and any difference that already gave 34, take the second.
            if (rightSize - leftSize == 1)
            {
                rightDigits = StringTable.GetText2(108337);
                textId = 57454;
                textId += 50888;
                leftDigits = StringTable.GetText2(textId);
            }
            else
            {
                rightDigits = StringTable.GetText2(108342);
                textId = 47663;
                textId += 60674;
                leftDigits = StringTable.GetText2(textId);
            }

            // errorCode is applied only if the digit test below finds a match.
            errorCode = 35;
        }
        else
        {
            if (rightSize - leftSize == 1)
            {
                rightDigits = StringTable.GetText2(108347);
                textId = 51345;
                textId += 57007;
                leftDigits = StringTable.GetText2(textId);
            }
            else
            {
                rightDigits = StringTable.GetText2(108352);
                textId = 62036;
                textId += 46311;
                leftDigits = StringTable.GetText2(textId);
            }

            errorCode = 36;
        }

        // Each side's start, pair and links are tested as substrings of that side's own digit
        // string; absent pieces are tested as "0".
        if (leftDigits.Contains(leftStart.ToString()) || leftDigits.Contains(leftPair.ToString()) || leftDigits.Contains(leftFirst.ToString()) || leftDigits.Contains(leftSecond.ToString()))
        {
            result = errorCode;
        }

        if (rightDigits.Contains(rightStart.ToString()) || rightDigits.Contains(rightPair.ToString()) || rightDigits.Contains(rightFirst.ToString()) || rightDigits.Contains(rightSecond.ToString()))
        {
            result = errorCode;
        }

        return result;
    }

    /// <summary>
    /// Converts a model, a code and two one-letter tags into an index, end type, start side and
    /// start site. Model and code are normalized first, then a per-model helper gives the index.
    /// The other outputs are filled only when the index is positive. Returns 38 only for a GX
    /// request whose base letter is not one it recognizes, and 0 otherwise.
    /// </summary>
    public static int DecodeResidueCodes(Sequencing.Model model, int code, string baseTag, string endTag, out int index, out int endType, out int startSide, out int startSite)
    {
        int result;
        bool forward;
        char endChar, baseChar;
        result = 0;
        forward = true;
        ResolveModelAndCode(ref model, ref code);
        index = 0;
        endType = 0;
        startSide = 0;
        startSite = 0;
        // Only the GX helper touches forward; every other model keeps true. Helpers return -1 for
        // unknown codes and the GX helper leaves index at 0, so in both cases the outputs stay 0.
        // Models with no helper keep index 0 as well.
        if (model == Sequencing.Model.GXD || model == Sequencing.Model.GXP)
        {
            GetGxIndex(code, ref index, ref forward);
        }
        else if (model == Sequencing.Model.GLD || model == Sequencing.Model.GLP)
        {
            index = GetGlIndex(model, code);
        }
        else if (model == Sequencing.Model.GFP)
        {
            index = GetGfIndex(code);
        }
        else if (model == Sequencing.Model.GCP)
        {
            index = GetGcIndex(code);
        }
        else if (model == Sequencing.Model.UXP)
        {
            index = GetUxIndex(code);
        }

        // A tag that is null, empty or longer than one character becomes 'Z' as the base letter or
        // 'X' as the end letter; 'Z' matches no GX case and so yields 38.
        if (!string.IsNullOrEmpty(baseTag) && baseTag.Length == 1)
        {
            baseChar = baseTag[0];
        }
        else
        {
            baseChar = 'Z';
        }

        if (!string.IsNullOrEmpty(endTag) && endTag.Length == 1)
        {
            endChar = endTag[0];
        }
        else
        {
            endChar = 'X';
        }

        // Every branch below sets endType to 2 for end letter 'H' and to 1 for any other letter.
        if (index > 0)
        {
            if (model == Sequencing.Model.GXD || model == Sequencing.Model.GXP)
            {
                // Delta GX uses sides 1 and 2. S, R, G and E take side 1, and L, K, C and B take
                // side 2. Forward sites are 1 for S and G, 2 for R and E, 3 for L and C, and 4 for
                // K and B; reverse swaps 1 with 3 and 2 with 4. Example: code 26 gives index 1
                // with forward false, so base 'R' gets side 1 and site 4.
                if (ModelExtensions.IsDeltaFormat(model))
                {
                    if (endChar == 'H')
                    {
                        endType = 2;
                    }
                    else
                    {
                        endType = 1;
                    }

                    switch (baseChar)
                    {
                        case 'S':
                            startSide = 1;
                            if (forward)
                            {
                                startSite = 1;
                            }
                            else
                            {
                                startSite = 3;
                            }

                            break;
                        case 'R':
                            startSide = 1;
                            if (forward)
                            {
                                startSite = 2;
                            }
                            else
                            {
                                startSite = 4;
                            }

                            break;
                        case 'L':
                            startSide = 2;
                            if (forward)
                            {
                                startSite = 3;
                            }
                            else
                            {
                                startSite = 1;
                            }

                            break;
                        case 'K':
                            startSide = 2;
                            if (forward)
                            {
                                startSite = 4;
                            }
                            else
                            {
                                startSite = 2;
                            }

                            break;
                        case 'G':
                            startSide = 1;
                            if (forward)
                            {
                                startSite = 1;
                            }
                            else
                            {
                                startSite = 3;
                            }

                            break;
                        case 'E':
                            startSide = 1;
                            if (forward)
                            {
                                startSite = 2;
                            }
                            else
                            {
                                startSite = 4;
                            }

                            break;
                        case 'C':
                            startSide = 2;
                            if (forward)
                            {
                                startSite = 3;
                            }
                            else
                            {
                                startSite = 1;
                            }

                            break;
                        case 'B':
                            startSide = 2;
                            if (forward)
                            {
                                startSite = 4;
                            }
                            else
                            {
                                startSite = 2;
                            }

                            break;
                        default:
                            result = 38;
                            break;
                    }
                }
                else
                {
                    if (endChar == 'H')
                    {
                        endType = 2;
                    }
                    else
                    {
                        endType = 1;
                    }

                    // Same letter table as the delta branch, moved to sides 3 and 4.
                    switch (baseChar)
                    {
                        case 'S':
                            startSide = 3;
                            if (forward)
                            {
                                startSite = 1;
                            }
                            else
                            {
                                startSite = 3;
                            }

                            break;
                        case 'R':
                            startSide = 3;
                            if (forward)
                            {
                                startSite = 2;
                            }
                            else
                            {
                                startSite = 4;
                            }

                            break;
                        case 'L':
                            startSide = 4;
                            if (forward)
                            {
                                startSite = 3;
                            }
                            else
                            {
                                startSite = 1;
                            }

                            break;
                        case 'K':
                            startSide = 4;
                            if (forward)
                            {
                                startSite = 4;
                            }
                            else
                            {
                                startSite = 2;
                            }

                            break;
                        case 'G':
                            startSide = 3;
                            if (forward)
                            {
                                startSite = 1;
                            }
                            else
                            {
                                startSite = 3;
                            }

                            break;
                        case 'E':
                            startSide = 3;
                            if (forward)
                            {
                                startSite = 2;
                            }
                            else
                            {
                                startSite = 4;
                            }

                            break;
                        case 'C':
                            startSide = 4;
                            if (forward)
                            {
                                startSite = 3;
                            }
                            else
                            {
                                startSite = 1;
                            }

                            break;
                        case 'B':
                            startSide = 4;
                            if (forward)
                            {
                                startSite = 4;
                            }
                            else
                            {
                                startSite = 2;
                            }

                            break;
                        default:
                            result = 38;
                            break;
                    }
                }
            }
            else if (model == Sequencing.Model.GLD || model == Sequencing.Model.GLP)
            {
                if (endChar == 'H')
                {
                    endType = 2;
                }
                else
                {
                    endType = 1;
                }

                // GL decodes by format, by whether the whole base tag equals one StringTable
                // entry, and by whether index is 26 to 28, which come from codes 230, 330 in pulse
                // format, and 430.
                if (ModelExtensions.IsPulseFormat(model))
                {
                    // Pulse format: a matching tag gives site 1, with side 4 for indexes 26 to 28
                    // and side 3 otherwise. Any other tag gives side 3 and site 3 for those
                    // indexes, or side 4 and site 4 otherwise.
                    if (baseTag == StringTable.GetText2(99956))
                    {
                        switch (index)
                        {
                            case 26:
                            case 27:
                            case 28:
                                startSide = 4;
                                startSite = 1;
                                break;
                            default:
                                startSide = 3;
                                startSite = 1;
                                break;
                        }
                    }
                    else
                    {
                        switch (index)
                        {
                            case 26:
                            case 27:
                            case 28:
                                startSide = 3;
                                startSite = 3;
                                break;
                            default:
                                startSide = 4;
                                startSite = 4;
                                break;
                        }
                    }
                }
                else
                {
                    // Other formats follow the same shape as the pulse table, using sides 1 and 2.
                    if (baseTag == StringTable.GetText2(99956))
                    {
                        switch (index)
                        {
                            case 26:
                            case 27:
                            case 28:
                                startSide = 2;
                                startSite = 1;
                                break;
                            default:
                                startSide = 1;
                                startSite = 1;
                                break;
                        }
                    }
                    else
                    {
                        switch (index)
                        {
                            case 26:
                            case 27:
                            case 28:
                                startSide = 1;
                                startSite = 3;
                                break;
                            default:
                                startSide = 2;
                                startSite = 4;
                                break;
                        }
                    }
                }
            }
            else if (model == Sequencing.Model.GFP)
            {
                if (endChar == 'H')
                {
                    endType = 2;
                }
                else
                {
                    endType = 1;
                }

                // For indexes 21 and 22, which come from codes 30 and 80, two StringTable tags set
                // side and site; a tag matching neither leaves them at 0.
                switch (index)
                {
                    case 21:
                    case 22:
                        if (baseTag == StringTable.GetText2(99953))
                        {
                            startSide = 3;
                            startSite = 1;
                        }
                        else if (baseTag == StringTable.GetText2(108152))
                        {
                            startSide = 4;
                            startSite = 3;
                        }

                        break;
                }

                // This runs for every GFP index and overrides the values above for K, L, R and S;
                // other letters keep what was set.
                switch (baseChar)
                {
                    case 'K':
                        startSide = 4;
                        startSite = 1;
                        break;
                    case 'L':
                        startSide = 3;
                        startSite = 2;
                        break;
                    case 'R':
                        startSide = 4;
                        startSite = 3;
                        break;
                    case 'S':
                        startSide = 3;
                        startSite = 4;
                        break;
                }
            }
            else if (model == Sequencing.Model.GCP || model == Sequencing.Model.UXP)
            {
                if (endChar == 'H')
                {
                    endType = 2;
                }
                else
                {
                    endType = 1;
                }

                // GCP and UXP read only the whole tag: one entry gives side 3 and site 1, another
                // gives side 4 and site 2, and any other tag leaves both at 0.
                if (baseTag == StringTable.GetText2(99953))
                {
                    startSide = 3;
                    startSite = 1;
                }
                else if (baseTag == StringTable.GetText2(108152))
                {
                    startSide = 4;
                    startSite = 2;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Maps codes 200, 60, 400 and 801 to indexes 17 to 20; any other code gives -1.
    /// </summary>
    private static int GetUxIndex(int code)
    {
        switch (code)
        {
            case 200:
                return 17;
            case 60:
                return 18;
            case 400:
                return 19;
            case 801:
                return 20;
        }

        return -1;
    }

    /// <summary>
    /// Gives 2, 5 or 7 for codes 26, 51 and 60, and -1 otherwise. Code 60 also appears in the GX
    /// and UX tables with other indexes, since each helper serves one model family.
    /// </summary>
    private static int GetGcIndex(int code)
    {
        switch (code)
        {
            case 26:
                return 2;
            case 51:
                return 5;
            case 60:
                return 7;
        }

        return -1;
    }

    /// <summary>
    /// Codes 30 and 80 give 21 and 22, which DecodeResidueCodes treats specially; unknown codes
    /// give -1.
    /// </summary>
    private static int GetGfIndex(int code)
    {
        switch (code)
        {
            case 57:
                return 23;
            case 97:
                return 24;
            case 187:
                return 25;
            case 145:
                return 29;
            case 205:
                return 30;
            case 30:
                return 21;
            case 80:
                return 22;
        }

        return -1;
    }

    /// <summary>
    /// Only code 330 depends on the model: 27 for pulse format and 40 otherwise. Unknown codes give
    /// -1.
    /// </summary>
    private static int GetGlIndex(Sequencing.Model model, int code)
    {
        switch (code)
        {
            case 85:
                return 8;
            case 145:
                return 13;
            case 205:
                return 14;
            case 265:
                return 15;
            case 325:
                return 16;
            case 13:
                return 39;
            case 230:
                return 26;
            case 240:
                return 41;
            case 330:
                if (ModelExtensions.IsPulseFormat(model))
                {
                    return 27;
                }
                else
                {
                    return 40;
                }

            case 340:
                return 42;
            case 430:
                return 28;
            case 440:
                return 43;
        }

        return -1;
    }

    /// <summary>
    /// Sets index and direction together. An unknown code leaves both as the caller set them, which
    /// DecodeResidueCodes makes 0 and true, so decoding stops there. Example: 85 gives index 8
    /// going forward, and 60 gives index 6 in reverse.
    /// </summary>
    private static void GetGxIndex(int code, ref int index, ref bool forward)
    {
        switch (code)
        {
            case 26:
                index = 1;
                forward = false;
                break;
            case 42:
                index = 3;
                forward = false;
                break;
            case 51:
                index = 4;
                forward = false;
                break;
            case 37:
                index = 33;
                forward = true;
                break;
            case 64:
                index = 34;
                forward = true;
                break;
            case 91:
                index = 9;
                forward = true;
                break;
            case 118:
                index = 11;
                forward = true;
                break;
            case 60:
                index = 6;
                forward = false;
                break;
            case 100:
                index = 10;
                forward = false;
                break;
            case 140:
                index = 12;
                forward = false;
                break;
            case 180:
                index = 35;
                forward = false;
                break;
            case 85:
                index = 8;
                forward = true;
                break;
            case 145:
                index = 13;
                forward = true;
                break;
            case 205:
                index = 14;
                forward = true;
                break;
        }
    }
}
