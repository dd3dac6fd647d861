using Common;
using Xunit;

namespace HxData.Tests.Sequencing
{
    public class SequenceEngineTests
    {
        // One pass a side, parallel gasket, counter flow: hot down its column on the fixed plate,
        // cold up the other one.
        [Fact]
        public void SinglePassNozzlesStayOnTheFixedPlate()
        {
            int hotIn, hotOut, coldIn, coldOut, s1, s2, s3, s4;
            SequenceEngine.BuildAssignment(false, true, 1, 1, out hotIn, out hotOut, out coldIn, out coldOut, out s1, out s2, out s3, out s4);
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { hotIn, hotOut, coldIn, coldOut });
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { s1, s2, s3, s4 });
        }

        // More than one pass ends on the pressure plate: two at the height they started, three
        // (diagonal gasket) across the pack from the inlet. The planner finds both pairs in that
        // layout, as Run hands it on.
        [Fact]
        public void PassesMoveTheOutletAcrossThePack()
        {
            int hotIn, hotOut, coldIn, coldOut, s1, s2, s3, s4;
            SequenceEngine.BuildAssignment(true, true, 2, 3, out hotIn, out hotOut, out coldIn, out coldOut, out s1, out s2, out s3, out s4);
            Assert.Equal(1, hotIn);
            Assert.Equal(5, hotOut);
            Assert.Equal(2, coldIn);
            Assert.Equal(8, coldOut);
            NozzleFlow[] flows = new NozzleFlow[8];
            flows[hotIn - 1] = NozzleFlow.HotInlet;
            flows[hotOut - 1] = NozzleFlow.HotOutlet;
            flows[coldIn - 1] = NozzleFlow.ColdInlet;
            flows[coldOut - 1] = NozzleFlow.ColdOutlet;
            Assert.Equal(new[] { 1, 0, 5, 0, 2, 0, 8, 0 }, Positions(true, 2, 3, flows));
        }

        // Ports set beyond the four paired ones take the second role of the stream whose port lies
        // across a channel from them (one pass a side, diagonal gasket): an "Other" port at 6
        // (behind the cold inlet, across from the cold outlet) the second cold inlet, a hot outlet
        // at 7 (behind the hot outlet, across from the hot inlet) the second hot outlet.
        [Fact]
        public void PortsBeyondThePairsTakeTheSecondRoles()
        {
            Assert.Equal(new[] { 1, 0, 3, 7, 2, 6, 4, 0 }, Positions(true, 1, 1, NozzleFlow.HotInlet, NozzleFlow.ColdInlet, NozzleFlow.HotOutlet,
                NozzleFlow.ColdOutlet, NozzleFlow.NotSet, NozzleFlow.Other, NozzleFlow.HotOutlet, NozzleFlow.NotSet));
        }

        // A grid whose cold ports are not set yet still gives the hot pair (parallel gasket, one
        // pass a side), and no cold ports.
        [Fact]
        public void AGridWithOnlyTheHotPortsSetGivesTheHotPair()
        {
            Assert.Equal(new[] { 1, 0, 2, 0, 0, 0, 0, 0 }, Positions(false, 1, 1, NozzleFlow.HotInlet, NozzleFlow.HotOutlet));
        }

        // The port of each role as Run reads it from a port grid set to these flows.
        private static int[] Positions(bool diagonal, int hotPasses, int coldPasses, params NozzleFlow[] flows)
        {
            using (PortGridControl grid = new PortGridControl())
            {
                for (int port = 0; port < flows.Length; port++)
                {
                    grid.Ports[port].Flow = flows[port];
                }
                return ChannelEditorForm.PortPositions(grid, hotPasses, coldPasses, diagonal).ToArray();
            }
        }

        // A run whose ports break the planner's rules gets the rule's number and no channel rows.
        [Fact]
        public void ARunBreakingThePortRulesIsRefused()
        {
            CounterSet counters = new CounterSet();
            NodeList rows = new NodeList();
            int result = SequenceEngine.ComputeSequence(global::Sequencing.Model.GXP, 1, 1, 0, 1, 0, 10, 0, 10, 0, "H", "H", "L", "L",
                1, 0, 1, 0, 1, 0, 1, 0, true, false, new PairList(), CalcMode.Standard, false, ref counters, ref rows);
            Assert.NotEqual(0, result);
            Assert.Empty(rows);
        }

        // The planner's lookups over its entries: unset (zero) priorities sort first, positions are
        // one-based with 0 for "none", and a corner letter gives its side.
        [Fact]
        public void ThePlannerOrdersAndFindsItsEntries()
        {
            System.Collections.Generic.List<SessionOptions> entries = new System.Collections.Generic.List<SessionOptions>();
            foreach (int priority in new[] { 5, 0, -2, 7 })
            {
                entries.Add(new SessionOptions { Priority = priority });
            }
            IndexQueries.SortBySin(ref entries);
            Assert.Equal(new[] { 0, -2, 5, 7 }, entries.ConvertAll(entry => entry.Priority).ToArray());
            Assert.Equal(3, IndexQueries.FindSinPosition(5, entries));
            Assert.Equal(0, IndexQueries.FindSinPosition(9, entries));
            Assert.Equal(4, IndexQueries.CountNonZeroChannels(entries));
            Assert.Equal('H', IndexQueries.MapLetterCode('G'));
            Assert.Equal('L', IndexQueries.MapLetterCode('K'));
        }

        // A row with a cleared flag is split into E, P and D rows: each of the three keeps its own
        // position in the pack, and the rows after them move on by two.
        [Fact]
        public void ASplitRowGivesItsThreeRowsTheirOwnPositions()
        {
            System.Collections.Generic.List<Route> rows = new System.Collections.Generic.List<Route>();
            for (int ordinal = 1; ordinal <= 5; ordinal++)
            {
                rows.Add(new Route { Ordinal = ordinal, Detail = new FlagSet(true, true, true, true) });
            }
            rows[1].Detail = new FlagSet(true, false, true, true);
            SequenceRules.ApplyPrimaryTags(ref rows);
            Assert.Equal(" EPD   ", new string(rows.ConvertAll(row => row.Gap).ToArray()));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, rows.ConvertAll(row => row.Ordinal).ToArray());
        }

        // The pattern of a port: the dual (not quad) layout pairs it with its neighbour, the quad
        // one with the port two along; each also marks the partner of the port across the pack.
        [Fact]
        public void TheDualPatternPairsNeighboursAndTheQuadOneSkipsAPort()
        {
            char letter;
            int lower, upper, status;
            FlagList slots;
            bool slotSet;
            PatternBuilder.BuildPattern(false, 1, 1, 1, out letter, out lower, out upper, out slots, out slotSet, out status);
            Assert.Equal(new[] { 2, 6 }, new[] { lower, upper });
            PatternBuilder.BuildPattern(true, 1, 1, 1, out letter, out lower, out upper, out slots, out slotSet, out status);
            Assert.Equal(new[] { 3, 7 }, new[] { lower, upper });
        }
    }
}
