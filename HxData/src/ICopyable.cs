/*
 * Contract for a cloneable item with a diameter and flow that raises changed and refreshed events.
 */
using System;

public interface ICopyable
{
    ICopyable Clone();

    double Diameter { get; set; }

    Common.NozzleFlow Flow { get; set; }

    event EventHandler Changed;

    event EventHandler Refreshed;
}
