using System;

/// <summary>
/// Which duties a platecoil is sized for: the initial heat-up (primary), the maintained
/// temperature (secondary), or both. The platecoil screen's names: a standard coil heats up, an
/// insulated (dual flow) one does both, and with the default box checked it only maintains.
/// </summary>
[Flags]
public enum FluidData
{
    None = 0,
    Initial = 1,
    Maintained = 2,
    Both = Initial | Maintained,
    Primary = Initial,
    Secondary = Maintained,
    Standard = Initial,
    Insulated = Both,
    InsulatedDefault = Maintained
}
