/*
 * Wraps single values for consumers: event data carrying an ActionKind, and a selectable
 * unit-system entry whose text comes from ToString.
 */
using System;
public class PageEventArgs : EventArgs 
{
    ActionKind page;
    
    /// <summary>
    /// The private setter fixes Page at construction.
    /// </summary>
    public PageEventArgs(ActionKind cellDescription) 
    { 
        Page = cellDescription;
    }
    
    public ActionKind Page
    {
        get { return page; }
        private set { page = value; }
    }
}

internal sealed class UnitSystemSelection 
{
    IxdeTec.OutputReport.OutputUnitSystem unitSystem;
    
    public UnitSystemSelection(IxdeTec.OutputReport.OutputUnitSystem unitsystem)
    { 
        UnitSystem = unitsystem; 
    }
    
    public IxdeTec.OutputReport.OutputUnitSystem UnitSystem
    {
        get { return unitSystem; }
        private set { unitSystem = value; }
    }
    
    public override string ToString() 
    {
        // AsIs shows localized table text instead of its enum name; every other value shows its
        // enum name.
        if (UnitSystem == IxdeTec.OutputReport.OutputUnitSystem.AsIs)
        { 
            return StringTable.GetText2(60839); 
        }
        
        return UnitSystem.ToString();
    }
}
