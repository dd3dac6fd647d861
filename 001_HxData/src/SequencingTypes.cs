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

/// <summary>A row of a single-stream run as the block builder reads it: its slot (0 ends the list),
/// its code letter, flags, channel, label and alias.</summary>
public class Channel2
{
    public int siu;
    public char six = ' ';
    public FlagSet siy = new FlagSet();
    public string sja = string.Empty;
    public Sequencing.ChannelType sjc;
    public string sjd = string.Empty;
    public FlagSet sje = new FlagSet();
}

/// <summary>A row of a two-stream run: its slot (0 ends the list), side letters, flags, channel,
/// label and alias.</summary>
public class ChannelRecord
{
    public int sjx;
    public char sjy = ' ';
    public char ska = ' ';
    public FlagSet skb = new FlagSet();
    public Sequencing.ChannelType skc;
    public string skd = string.Empty;
    public string ske = string.Empty;
    public FlagSet skf = new FlagSet();
}

/// <summary>A row of a run with split streams: its slot (0 ends the list), code and side letters,
/// flags, label, channel and alias.</summary>
public class ExtendedRecord
{
    public int sji;
    public char sjj = ' ';
    public char sjk = ' ';
    public FlagSet sjm = new FlagSet();
    public string sjn = string.Empty;
    public Sequencing.ChannelType sjo;
    public string sjp = string.Empty;
    public FlagSet sjq = new FlagSet();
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
