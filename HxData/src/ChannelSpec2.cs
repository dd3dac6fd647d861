/*
 * Holds one channel's settings in public fields and derives three answers from them: a KindCode
 * from the single-character Code, and two yes/no checks of Name and Description against
 * StringTable texts. The constructor sets each string to empty, Code to a space and each FlagSet
 * to a new instance, so a freshly built object has no null strings for those checks.
 */
using System;
using System.Linq;
using Sequencing;

public enum KindCode
{
    None = 0,
    High = 1,
    Medium = 2,
    Low = 3
}

public class ChannelSpec2
{
    public int Position;
    public string Name;
    public char Code;
    public FlagSet Primary;
    public ChannelType ChannelKind;
    public string Description;
    public string Summary;
    public FlagSet Secondary;
    public FlagSet Tertiary;

    public ChannelSpec2()
    {
        this.Position = 0;
        this.Name = string.Empty;
        this.Code = ' ';
        this.Primary = new FlagSet();
        this.ChannelKind = ChannelType.None;
        this.Description = string.Empty;
        this.Summary = string.Empty;
        this.Secondary =
            new FlagSet();
        this.Tertiary =
            new FlagSet();
    }

    /// <summary>
    /// Matching is case-sensitive: only uppercase H, M and L match, so lowercase letters and the
    /// default space give KindCode.None.
    /// </summary>
    public KindCode ResolveKind()
    {
        char code = this.Code;
        switch (code)
        {
            case 'H':
                {
                    return KindCode.High;
                }

            case 'M':
                {
                    return KindCode.Medium;
                }

            case 'L':
                {
                    return KindCode.Low;
                }

            default:
                {
                    return KindCode.None;
                }
        }
    }

    /// <summary>
    /// Uses exact string equality, and both texts are fetched again on every call.
    /// </summary>
    public bool IsSpecialLabel()
    {
        return this.Name == StringTable.GetText2(
                               10196)
               ||
               this.Name == StringTable.GetText2(
                               2013);
    }

    /// <summary>
    /// True when either text occurs anywhere in Description, using the ordinal substring search of
    /// string.Contains.
    /// </summary>
    public bool HasMarkedTag()
    {
        return (
                   this.Description.Contains(
                       StringTable.GetText2(
                           102671))
               )
               ||
               (
                   this.Description.Contains(
                       StringTable.GetText2(
                           102677))
               );
    }
}
