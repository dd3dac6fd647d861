using System.Collections.Generic;

/// <summary>
/// The two ways the sequencer lays out a run, under the names its callers give them: the standard
/// (dual, straight, primary) layout and the other one (quad, crossed, delta, full flow). CalcMode
/// holds the same two values for the planner.
/// </summary>
public enum ChannelMode
{
    Standard = 0,
    Alternate = 1,
    Dual = Standard,
    Straight = Standard,
    Primary = Standard,
    HotPass = Standard,
    Quad = Alternate,
    Crossed = Alternate,
    Delta = Alternate,
    FullFlow = Alternate,
    Secondary = Alternate,
    ColdPass = Alternate
}

/// <summary>How a channel side is drawn, from its side letter, and how many shifts it uses.</summary>
public enum SideType
{
    LCStraight,
    LCCrossing,
    HTP,
    MPO,
    NoShiftsUsed = LCStraight,
    OneShiftUsed = LCCrossing,
    TwoShiftsUsed = HTP,
    ThreeShiftsUsed = MPO
}

/// <summary>The two lanes of a run (hot and cold side), each with its counter and whether it is active.</summary>
public class LaneSet : List<ProbeState>
{
    public LaneSet() : base(2)
    {
        for (int index = 0; index < 2; index++)
        {
            Add(new ProbeState());
        }
    }

    public int LaneCount { get { return Count; } }
    public int xid { get { return Count; } }
}

/// <summary>The channel rows of a computed sequence, in order.</summary>
public class ChannelList : List<ChannelSpec2>
{
}

/// <summary>A run segment for the route sums: its side code letter (rzw) and its length (rzx).</summary>
public struct Segment
{
    public char rzw;
    public int rzx;
}

/// <summary>A segment of a channel's inputs (ChannelInputs.Segments); the calculation counts them.</summary>
public class ArrangementBuilder
{
}
