using System.Collections.Generic;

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

/// <summary>A run segment for the route sums: its side code letter and its length.</summary>
public struct Segment
{
    public char Code;
    public int Length;
}

/// <summary>A segment of a channel's inputs (ChannelInputs.Segments); the calculation counts them.</summary>
public class ArrangementBuilder
{
}
