/*
 * Holds the state of a two-sided heat exchanger. Per-side arrays, each with slot 0 and slot 1 for
 * the two sides, carry mass flows, fluids, inlet and outlet temperatures, vapor qualities, flags,
 * resistances and segment states, next to the overall, hot and cold duties. HotSide and ColdSide
 * are not stored; they are worked out from SideSwapped each time they are read. Clone builds a new
 * model through the constructor and copies each side's values into the fresh arrays that
 * constructor made, while the Fluids array is handed over as is.
 */
using Common;
using Measurements;
using Fluids;

public class HeatExchangerModel
{
    private HeatUnit duty;
    private bool hasPhaseChange;
    private HeatUnit hotDuty;
    private HeatUnit coldDuty;
    private MassFlow[] streamMassFlows;
    private bool[] flowReversed;
    private bool[] sideSwapped;
    private FlowArrangement arrangement;
    private Fluid[] fluids;
    private InOut<Temperature>[] temperatureStates;
    private InOut<bool>[] flagStates;
    private InOut<VaporFraction>[] vaporQualities;
    private InOut<bool>[] flagOverrides;
    private FlowDirectionFluid flowDirection;
    private HxResistance[] resistances;
    private InOut<Temperature>[] temperatureSegments;
    private InOut<VaporFraction>[] vaporSegments;

    public HeatUnit Duty
    {
        get { return duty; }
        set { duty = value; }
    }

    public bool HasPhaseChange
    {
        get { return hasPhaseChange; }
        set { hasPhaseChange = value; }
    }

    public HeatUnit HotDuty
    {
        get { return hotDuty; }
        set { hotDuty = value; }
    }

    public HeatUnit ColdDuty
    {
        get { return coldDuty; }
        set { coldDuty = value; }
    }

    public MassFlow[] StreamMassFlows
    {
        get { return streamMassFlows; }
        set { streamMassFlows = value; }
    }

    public bool[] FlowReversed
    {
        get { return flowReversed; }
        set { flowReversed = value; }
    }

    public bool[] SideSwapped
    {
        get { return sideSwapped; }
        set { sideSwapped = value; }
    }

    public FlowArrangement Arrangement
    {
        get { return arrangement; }
        set { arrangement = value; }
    }

    public HeatExchangerSide HotSide
    {
        get
        {
            // Side 0's flag is checked first, so when both entries are true
            // HeatExchangerSide.Side1 is reported as hot. When neither entry is true the result is
            // Indeterminate.
            if (SideSwapped[0] == true)
            {
                return HeatExchangerSide.Side1;
            }
            else if (SideSwapped[1] == true)
            {
                return HeatExchangerSide.Side2;
            }
            else
            {
                return HeatExchangerSide.Indeterminate;
            }
        }
    }

    public HeatExchangerSide ColdSide
    {
        get
        {
            // Mirrors HotSide: whichever side HotSide returns, the other one is returned here,
            // with Indeterminate in the same case where neither flag is set.
            if (SideSwapped[0] == true)
            {
                return HeatExchangerSide.Side2;
            }
            else if (SideSwapped[1] == true)
            {
                return HeatExchangerSide.Side1;
            }
            else
            {
                return HeatExchangerSide.Indeterminate;
            }
        }
    }

    public Fluid[] Fluids
    {
        get { return fluids; }
        set { fluids = value; }
    }

    public InOut<Temperature>[] TemperatureStates
    {
        get { return temperatureStates; }
        set { temperatureStates = value; }
    }

    public InOut<bool>[] FlagStates
    {
        get { return flagStates; }
        set { flagStates = value; }
    }

    public InOut<VaporFraction>[] VaporQualities
    {
        get { return vaporQualities; }
        set { vaporQualities = value; }
    }

    public InOut<bool>[] FlagOverrides
    {
        get { return flagOverrides; }
        set { flagOverrides = value; }
    }

    public FlowDirectionFluid FlowDirection
    {
        get { return flowDirection; }
        set { flowDirection = value; }
    }

    public HxResistance[] Resistances
    {
        get { return resistances; }
        set { resistances = value; }
    }

    public InOut<Temperature>[] TemperatureSegments
    {
        get { return temperatureSegments; }
        set { temperatureSegments = value; }
    }

    public InOut<VaporFraction>[] VaporSegments
    {
        get { return vaporSegments; }
        set { vaporSegments = value; }
    }

    /// <summary>
    /// Every per-side array gets exactly two slots. Resistances, TemperatureSegments and
    /// VaporSegments also get new element objects. StreamMassFlows, Fluids, TemperatureStates,
    /// FlagStates, VaporQualities and FlagOverrides are only sized here, and their entries are left
    /// for the caller to set.
    /// </summary>
    public HeatExchangerModel()
    {
        Duty = new HeatUnit();
        HotDuty = new HeatUnit();
        ColdDuty = new HeatUnit();
        StreamMassFlows = new MassFlow[2];
        FlowReversed = new bool[2];
        SideSwapped = new bool[2];

        // Counter flow is the default arrangement. FlowDirection starts as NotSet, which fails the
        // solver's check for FlowDirectionFluid.CounterCurrent.
        Arrangement = FlowArrangement.CounterFlow;
        Fluids = new Fluid[2];
        TemperatureStates = new InOut<Temperature>[2];
        FlagStates = new InOut<bool>[2];
        VaporQualities = new InOut<VaporFraction>[2];
        FlagOverrides = new InOut<bool>[2];
        FlowDirection = FlowDirectionFluid.NotSet;
        Resistances = new HxResistance[] { new HxResistance(), new HxResistance() };
        TemperatureSegments = new InOut<Temperature>[] { new InOut<Temperature>(new Temperature(), new Temperature()), new InOut<Temperature>(new Temperature(), new Temperature()) };
        VaporSegments = new InOut<VaporFraction>[] { new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()), new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()) };
    }

    #region METHODS
    /// <summary>
    /// The copy is built on a fresh instance, so its per-side arrays are new ones. The loop fills
    /// them element by element instead of assigning the source arrays, so the two models do not
    /// share those arrays.
    /// </summary>
    public virtual HeatExchangerModel Clone()
    {
        HeatExchangerModel result = new HeatExchangerModel();

        // Fluids is a shared array, so changing an element on the clone also changes the
        // source.
        result.FlowDirection = FlowDirection;
        result.Fluids = Fluids;
        // SideSwapped gets an array copy, so changing a flag on the clone leaves the source's
        // HotSide and ColdSide as they were.
        result.SideSwapped = (bool[])SideSwapped.Clone();
        // HotDuty and ColdDuty are deep copied like Duty.
        result.HotDuty = CopyHelper.DeepCopy(HotDuty);
        result.ColdDuty = CopyHelper.DeepCopy(ColdDuty);
        result.Duty = CopyHelper.DeepCopy(Duty);
        result.HasPhaseChange = HasPhaseChange;
        result.Arrangement = Arrangement;

        // One pass per side. FlagStates and FlagOverrides hold bools, so building new InOut pairs
        // from their values copies them. Temperatures, vapor fractions, mass flows and resistances
        // go through DeepCopy instead.
        for (int side = 0; side < 2; side++)
        {
            result.StreamMassFlows[side] = CopyHelper.DeepCopy(StreamMassFlows[side]);
            result.FlowReversed[side] = FlowReversed[side];
            result.Resistances[side] = CopyHelper.DeepCopy(Resistances[side]);
            result.TemperatureStates[side] = new InOut<Temperature>(CopyHelper.DeepCopy(TemperatureStates[side].Inlet), CopyHelper.DeepCopy(TemperatureStates[side].Outlet));
            result.TemperatureSegments[side] = new InOut<Temperature>(CopyHelper.DeepCopy(TemperatureSegments[side].Inlet), CopyHelper.DeepCopy(TemperatureSegments[side].Outlet));
            result.FlagStates[side] = new InOut<bool>(FlagStates[side].Inlet, FlagStates[side].Outlet);
            result.VaporQualities[side] = new InOut<VaporFraction>(CopyHelper.DeepCopy(VaporQualities[side].Inlet), CopyHelper.DeepCopy(VaporQualities[side].Outlet));
            result.VaporSegments[side] = new InOut<VaporFraction>(CopyHelper.DeepCopy(VaporSegments[side].Inlet), CopyHelper.DeepCopy(VaporSegments[side].Outlet));
            result.FlagOverrides[side] = new InOut<bool>(FlagOverrides[side].Inlet, FlagOverrides[side].Outlet);
        }

        return result;
    }
    #endregion METHODS
}
