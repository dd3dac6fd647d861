using System;
using Measurements;

/// <summary>
/// A temperature the vapour-fraction calculator worked out; Flagged tells the inlet (true) from
/// the outlet (false).
/// </summary>
public class ReadingEventArgs : EventArgs
{
    public ReadingEventArgs(Temperature reading, bool flagged)
    {
        Reading = reading;
        Flagged = flagged;
    }

    public Temperature Reading { get; private set; }

    public bool Flagged { get; private set; }
}
