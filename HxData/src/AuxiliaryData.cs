using System;

/// <summary>
/// The state of a stream at a segment boundary: liquid, vapour or both, and whether it is
/// saturated.
/// </summary>
[Flags]
public enum AuxiliaryData
{
    Liquid = 1,
    Vapor = 2,
    Saturated = 4
}
