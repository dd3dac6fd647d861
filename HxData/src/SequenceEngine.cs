using System.Collections.Generic;

/// <summary>
/// The sequence engine the sequencing screens and the nozzle layout call: the channel sequence of
/// a plate pack (worked out by PlateSequenceValidator with the planner behind it), the nozzle
/// assignment of a pass arrangement, and the port roles (FlowPlanner).
/// </summary>
internal static class SequenceEngine
{
    /// <summary>
    /// Computes the channel sequence of a run: the plate counts of the two passes of each side
    /// (left is hot, right is cold), their channel counts and names, the eight port positions (as
    /// UpdateState leaves them), the options of the two lanes and the layout mode. Returns 0 with
    /// the channels, or the number of the first rule the inputs break.
    /// </summary>
    public static int ComputeSequence(Sequencing.Model model, int code, int leftCount, int leftExtraCount, int rightCount, int rightExtraCount,
        int leftLength, int leftExtraLength, int rightLength, int rightExtraLength, string leftTag, string leftExtraTag, string rightTag, string rightExtraTag,
        int leftStart, int leftPair, int leftFirst, int leftSecond, int rightStart, int rightPair, int rightFirst, int rightSecond,
        bool adjusted, bool reversed, PairList lanes, CalcMode mode, bool balanced, ref CounterSet counters, ref NodeList channels)
    {
        return PlateSequenceValidator.BuildStructure(model, code, leftCount, leftExtraCount, rightCount, rightExtraCount,
            leftLength, leftExtraLength, rightLength, rightExtraLength, leftTag, leftExtraTag, rightTag, rightExtraTag,
            leftStart, leftPair, leftFirst, leftSecond, rightStart, rightPair, rightFirst, rightSecond,
            adjusted, reversed, lanes, mode, balanced, out counters, out channels);
    }

    /// <summary>
    /// Assigns the nozzles (ports 1 to 8) of a pass arrangement. Ports 1 to 4 are on the fixed
    /// frame plate (1 and 4 at the top, 2 and 3 below them), 5 to 8 the same places on the
    /// pressure plate. The hot side enters at port 1 and runs down; the cold side uses the other
    /// ports of each pass, entering at the bottom in counter flow and at the top otherwise. Each
    /// pass turns the flow up or down; one pass ends on the fixed plate, more than one on the
    /// pressure plate (as PatternBuilder pairs the ports), and a diagonal gasket moves the flow to
    /// the other column on every pass. The second nozzles of each stream are not used by such an
    /// arrangement and stay 0.
    /// </summary>
    public static void BuildAssignment(bool diagonal, bool counterFlow, int hotPasses, int coldPasses,
        out int hotInlet, out int hotOutlet, out int coldInlet, out int coldOutlet,
        out int hotInletSecond, out int hotOutletSecond, out int coldInletSecond, out int coldOutletSecond)
    {
        hotInlet = Port(false, true, true);
        hotOutlet = Outlet(diagonal, hotPasses, true, true);
        // A diagonal gasket gives each side a diagonal pair of ports, so in counter flow the cold
        // side enters below the hot inlet rather than across from it.
        bool coldLeft = diagonal && counterFlow;
        coldInlet = Port(false, !counterFlow, coldLeft);
        coldOutlet = Outlet(diagonal, coldPasses, !counterFlow, coldLeft);
        hotInletSecond = 0;
        hotOutletSecond = 0;
        coldInletSecond = 0;
        coldOutletSecond = 0;
    }

    /// <summary>The port roles: the one-based port of each role (FlowPlanner.Compute) from the role codes of the ports.</summary>
    public static void UpdateState(int hotPasses, int coldPasses, bool horizontal, IntList codes, ref IntList positions)
    {
        FlowPlanner.Compute(hotPasses, coldPasses, horizontal, codes, ref positions);
    }

    /// <summary>The text of a result of ComputeSequence: its number.</summary>
    public static string DescribeCode(int code)
    {
        return code.ToString();
    }

    private static int Outlet(bool diagonal, int passes, bool top, bool left)
    {
        bool odd = passes % 2 != 0;
        return Port(passes > 1, odd ? !top : top, diagonal && odd ? !left : left);
    }

    private static int Port(bool pressurePlate, bool top, bool left)
    {
        int port = left ? (top ? 1 : 2) : (top ? 4 : 3);
        return pressurePlate ? port + 4 : port;
    }
}
