/*
 * Small contracts and code lists in the global namespace. They cover interfaces for text storage,
 * timestamps, install-identifier comparison and naming, and Guid text conversion. Several enums
 * give one number more than one name, and a plain point struct completes the set. No logic is
 * present; behavior comes from the implementing types.
 */
using System;
using System.Collections.Generic;

public interface ITextStore
{
    void Append(string text);
    void SetText(string text);
    string GetText();
}

public interface ITimestamped
{
    DateTime GetTimestamp();
}

public interface IInstallKeyComparer
{
    bool AreEquivalent(IList<ZenvoRix.InstallKey.Common.InstallIdentifier> first, IList<ZenvoRix.InstallKey.Common.InstallIdentifier> second);
}

public interface INamed
{
    string Name
    {
        get;
    }

    /// <summary>
    /// Returns the same fully qualified list type that IInstallKeyComparer.AreEquivalent takes, so
    /// two named objects' identifiers can be passed to it directly.
    /// </summary>
    System.Collections.Generic.IList<ZenvoRix.InstallKey.Common.InstallIdentifier> GetIdentifiers();
}

/// <summary>
/// Declares conversion between Guid and string in both directions; no text format is fixed here.
/// </summary>
internal interface IGuidConverter
{
    string FormatGuid(Guid guid);
    Guid ParseGuid(string text);
}

internal enum SortOrder
{
    First = 0,
    Second = 1,
    Third = 2,
    Fourth = 3,
    // The frame types of the frame sketch layouts (LayoutBase and its presets), under the names
    // they give them, as BoltCount holds them for FrameModel: one tie bar, two, the bracket, or
    // nothing behind the frame.
    Single = 4,
    /// <summary>
    /// Aliases share numbers: Ascending is 4, Descending 5 and TripleSlide 6, and Custom, Unsorted,
    /// Straight and None are all 7. Such names compare equal, and ToString on one of these values
    /// may return any of its names.
    /// </summary>
    Ascending = Single,
    Double = 5,
    Descending = Double,
    Bracket = 6,
    TripleSlide = Bracket,
    Custom = 7,
    Unsorted = Custom,
    Straight = Custom,
    None = Custom,
    DoubleSlide = 8,
    Reversed = 9,
    Sloped = 10,
    upper = 11,
    vertical = 12
}

/// <summary>
/// Off is 0, so a default ExportFormat is Off; inch (10) is a separate value from Imperial (5).
/// </summary>
internal enum ExportFormat
{
    Off = 0,
    On = 1,
    // The frame sketch layouts' names (LayoutBase and its presets).
    Default = 2,
    Detailed = 3,
    DoNotAllocateLength = 4,
    Imperial = 5,
    Metric = 6,
    NOT_SHUNTED = 7,
    Outline = 8,
    Standard = 9,
    inch = 10
}

/// <summary>
/// Each CodeNN is exactly NN, so (ErrorCode3)42 is Code42. An int outside 0–89 casts without error
/// to an unnamed value, for which Enum.IsDefined returns false.
/// </summary>
public enum ErrorCode3
{
    Code00 = 0,
    Code01 = 1,
    Code02 = 2,
    Code03 = 3,
    Code04 = 4,
    Code05 = 5,
    Code06 = 6,
    Code07 = 7,
    Code08 = 8,
    Code09 = 9,
    Code10 = 10,
    Code11 = 11,
    Code12 = 12,
    Code13 = 13,
    Code14 = 14,
    Code15 = 15,
    Code16 = 16,
    Code17 = 17,
    Code18 = 18,
    Code19 = 19,
    Code20 = 20,
    Code21 = 21,
    Code22 = 22,
    Code23 = 23,
    Code24 = 24,
    Code25 = 25,
    Code26 = 26,
    Code27 = 27,
    Code28 = 28,
    Code29 = 29,
    Code30 = 30,
    Code31 = 31,
    Code32 = 32,
    Code33 = 33,
    Code34 = 34,
    Code35 = 35,
    Code36 = 36,
    Code37 = 37,
    Code38 = 38,
    Code39 = 39,
    Code40 = 40,
    Code41 = 41,
    Code42 = 42,
    Code43 = 43,
    Code44 = 44,
    Code45 = 45,
    Code46 = 46,
    Code47 = 47,
    Code48 = 48,
    Code49 = 49,
    Code50 = 50,
    Code51 = 51,
    Code52 = 52,
    Code53 = 53,
    Code54 = 54,
    Code55 = 55,
    Code56 = 56,
    Code57 = 57,
    Code58 = 58,
    Code59 = 59,
    Code60 = 60,
    Code61 = 61,
    Code62 = 62,
    Code63 = 63,
    Code64 = 64,
    Code65 = 65,
    Code66 = 66,
    Code67 = 67,
    Code68 = 68,
    Code69 = 69,
    Code70 = 70,
    Code71 = 71,
    Code72 = 72,
    Code73 = 73,
    Code74 = 74,
    Code75 = 75,
    Code76 = 76,
    Code77 = 77,
    Code78 = 78,
    Code79 = 79,
    Code80 = 80,
    Code81 = 81,
    Code82 = 82,
    Code83 = 83,
    Code84 = 84,
    Code85 = 85,
    Code86 = 86,
    Code87 = 87,
    Code88 = 88,
    Code89 = 89
}

internal enum Priority
{
    Low = 0,
    Medium = 1,
    High = 2,
    // The frame sketch layouts' names (LayoutBase and its presets).
    Allowed = 3,
    Normal = 4,
    NotAllowed = 5,
    Required = 6,
    /// <summary>
    /// These lowercase names are values distinct from their capitalised pairs (high is 7, High is
    /// 2). Text parsed with case ignored cannot be relied on to pick one.
    /// </summary>
    high = 7,
    low = 8,
    normal = 9
}

internal enum Stage
{
    Primary = 0,
    Secondary = 1,
    Tertiary = 2,
    // The frame sketch layouts' names (LayoutBase and its presets).
    Detailed = 3,
    Double = 4,
    Final = 5,
    Initial = 6,
    Intermediate = 7,
    Round = 8,
    /// <summary>
    /// Same names as in SortOrder but other numbers: Single is 9 here but 4 there, and Double is 4
    /// here but 5 there.
    /// </summary>
    Single = 9,
    Stepped = 10
}

/// <summary>
/// A mutable value type whose default is (0, 0); assigning it copies both fields, so changing a
/// copy leaves the original as it was.
/// </summary>
internal struct GridPoint
{
    public int X;
    public int Y;
}
