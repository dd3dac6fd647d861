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
