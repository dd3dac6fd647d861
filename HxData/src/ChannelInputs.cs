/*
 * Settable container for a ThermalUnitPorts value, a list of ArrangementBuilder segments and an
 * array of boolean flags. It does no validation, and a new instance leaves all three null.
 */
using System.Collections.Generic;

public class ChannelInputs
{
    private ThermalUnitPorts fluid;
    private List<ArrangementBuilder> segments;
    private bool[] activeFlags;

    public ChannelInputs()
    {
    }

    public ThermalUnitPorts Fluid {
        get {
            return this.fluid;
        }
        set {
            this.fluid = value;
        }
    }

    public List<ArrangementBuilder> Segments {
        get {
            return this.segments;
        }
        set {
            this.segments = value;
        }
    }

    public bool[] ActiveFlags {
        get {
            return this.activeFlags;
        }
        set {
            this.activeFlags = value;
        }
    }
}
