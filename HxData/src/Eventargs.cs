/*
 * Defines three small value holders: event arguments carrying an ActionKind, a generic event
 * argument pairing two values, and a wrapper around an output unit system. Each one gets its value
 * only through its constructor, because the setters are private.
 */
using System;

public class ItemEventArgs : EventArgs {
    private ActionKind _ActionKind;
    public ItemEventArgs(ActionKind item) {
        Item = item;
    }
    public ActionKind Item {
        get { return _ActionKind; }
        private set { _ActionKind = value; }
    }
}
internal sealed class UnitSystemOption 
{
    private IxdeTec.OutputReport.OutputUnitSystem _OutputUnitSystem;
    public UnitSystemOption(IxdeTec.OutputReport.OutputUnitSystem outputunitsystem) {
        UnitSystem = outputunitsystem;
    }
    public IxdeTec.OutputReport.OutputUnitSystem UnitSystem {
        get { return _OutputUnitSystem; }
        private set { _OutputUnitSystem = value; }
    }
    /// <summary>
    /// AsIs displays as "Custom Properties". Any other unit system displays as its enum member
    /// name.
    /// </summary>
    public override string ToString() {
        if (UnitSystem == IxdeTec.OutputReport.OutputUnitSystem.AsIs)
            return "Custom Properties";
        return UnitSystem.ToString();
    }
}
public class PairEventArgs<T0, T1> : EventArgs {
    private T1 _results;
    private T0 _first;

    /// <summary>
    /// The results argument becomes Second and first becomes First.
    /// </summary>
    public PairEventArgs(T0 first, T1 results) {
        Second = results;
        First = first;
    }
    public T1 Second {
        get { return _results; }
        private set { _results = value; }
    }
    public T0 First
    {
        get { return _first; }
        private set { _first = value; }
    }
}
