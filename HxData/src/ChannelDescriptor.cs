/*
 * Holds one channel's settings as public fields, which the constructor fills with empty or blank
 * defaults. Its methods map the side character to a SideType, or test Code and Label against
 * strings looked up from StringTable.
 */
using System;

public class ChannelDescriptor {
    public int Slot;
    public string Code;
    public char Side;
    public FlagSet Primary;
    public Sequencing.ChannelType Channel;
    public string Label;
    public string Alias;
    public FlagSet Secondary;
    public FlagSet Tertiary;

    public ChannelDescriptor() {
        Slot = 0;
        Code = string.Empty;
        Side = ' ';
        Primary = new FlagSet();
        Channel = Sequencing.ChannelType.None;
        Label = string.Empty;
        Alias = string.Empty;
        Secondary = new FlagSet();
        Tertiary = new FlagSet();
    }
    /// <summary>
    /// Runs once before the type is first used, so the resolver is registered before any instance
    /// exists.
    /// </summary>
    static ChannelDescriptor() {
        CachedAssemblyResolver.RegisterResolver();
    }
    /// <summary>
    /// Only 'H', 'M' and 'L' are recognised. Any other character, including the default ' ', falls
    /// through to LCStraight.
    /// </summary>
    public SideType ResolveSide() {
        switch (Side) {
            case 'H': return SideType.HTP;
            case 'M': return SideType.MPO;
            case 'L': return SideType.LCCrossing;
            default: return SideType.LCStraight;
        }
    }
    /// <summary>
    /// Uses exact equality against two looked-up strings, so a value that only contains one of them
    /// does not match.
    /// </summary>
    public bool IsCodeMatch() {
        if (Code==StringTable.tne(10202)) return true;
        if (Code==StringTable.tne(2013)) return true;
        return false;
    }
    /// <summary>
    /// Calls Contains on Label, so Label must not be null. The constructor sets it to empty, and an
    /// empty label matches neither string.
    /// </summary>
    public bool HasLabelMatch() {
        if (Label.Contains(StringTable.tne(103184))) return true;
        if (Label.Contains(StringTable.tne(103190))) return true;
        return false;
    }
}
