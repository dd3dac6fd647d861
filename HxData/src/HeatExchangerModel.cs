/// <summary>
/// Holds the state of a two-sided heat exchanger as public properties, most of them two-element
/// arrays with one entry per side, plus three heat units, an arrangement and a flow direction. The
/// constructor sizes every per-side array to two and fills only some of them with fresh objects.
/// PrimarySide and SecondarySide are worked out from SideActive on each read and are not stored.
/// Clone builds a new instance through the constructor and copies values into its pre-sized arrays,
/// mostly through DeepCopyHelper, but it shares the Fluids array with the source.
/// </summary>
public class HeatExchangerModel
{
	private Measurements.HeatUnit primaryHeatUnit;

	private bool isActive;

	private Measurements.HeatUnit secondaryHeatUnit;

	private Measurements.HeatUnit residualHeatUnit;

	// mass flow rates
	private Measurements.MassFlow[] massFlows;

	private bool[] sideFlags;

	/// <summary>
	/// Read by PrimarySide and SecondarySide, where index 0 maps to Side1 and index 1 maps to
	/// Side2.
	/// </summary>
	private bool[] sideActive;

	// flow arrangement type
	private FlowArrangement arrangement;

	private Fluids.Fluid[] fluids;

	// temperature profiles
	private Common.InOut<Measurements.Temperature>[] temperatureInOuts;

	private Common.InOut<bool>[] stateInOuts;

	// vapor fraction
	private Common.InOut<Measurements.VaporFraction>[] vaporFractionInOuts;

	private Common.InOut<bool>[] activeInOuts;

	// flow direction, counterflow, parallel, or indeterminate
	private Common.FlowDirectionFluid flowDirection;

	// pressure drops through the exchanger
	private Measurements.HxResistance[] resistances;

	/// <summary>
	/// Unlike temperatureInOuts, the constructor fills both entries of this array and of
	/// secondVaporFractionInOuts with new InOut objects that hold fresh measurements.
	/// </summary>
	private Common.InOut<Measurements.Temperature>[] secondTemperatureInOuts;

	private Common.InOut<Measurements.VaporFraction>[] secondVaporFractionInOuts;

	/// <summary>
	/// Each per-side array gets two slots because Clone reads and writes indices 0 and 1 on both
	/// the source and the new instance. MassFlows, Fluids, TemperatureInOuts, StateInOuts,
	/// VaporFractionInOuts and ActiveInOuts are sized here, but their elements keep the element
	/// type's default.
	/// </summary>
	public HeatExchangerModel()
	{
		PrimaryHeatUnit = new Measurements.HeatUnit();
		SecondaryHeatUnit = new Measurements.HeatUnit();
		ResidualHeatUnit = new Measurements.HeatUnit();
		MassFlows = new Measurements.MassFlow[2];
		SideFlags = new bool[2];
		SideActive = new bool[2];
		Arrangement = FlowArrangement.CounterflowOriginal;
		Fluids = new Fluids.Fluid[2];
		TemperatureInOuts = new Common.InOut<Measurements.Temperature>[2];
		StateInOuts = new Common.InOut<bool>[2];
		VaporFractionInOuts = new Common.InOut<Measurements.VaporFraction>[2];
		ActiveInOuts = new Common.InOut<bool>[2];
		FlowDirection = Common.FlowDirectionFluid.NotSet;
		Resistances = new Measurements.HxResistance[]{new Measurements.HxResistance(), new Measurements.HxResistance()};
		SecondTemperatureInOuts = new Common.InOut<Measurements.Temperature>[]{new Common.InOut<Measurements.Temperature>(new Measurements.Temperature(), new Measurements.Temperature()), new Common.InOut<Measurements.Temperature>(new Measurements.Temperature(), new Measurements.Temperature())};
		SecondVaporFractionInOuts = new Common.InOut<Measurements.VaporFraction>[]{new Common.InOut<Measurements.VaporFraction>(new Measurements.VaporFraction(), new Measurements.VaporFraction()), new Common.InOut<Measurements.VaporFraction>(new Measurements.VaporFraction(), new Measurements.VaporFraction())};
	}
	public Measurements.HeatUnit PrimaryHeatUnit
	{
		get
		{
			return primaryHeatUnit;
		}
		set
		{
			primaryHeatUnit = value;
		}
	}
	public bool IsActive
	{
		get
		{
			return isActive;
		}
		set
		{
			isActive = value;
		}
	}
	public Measurements.HeatUnit SecondaryHeatUnit
	{
		get
		{
			return secondaryHeatUnit;
		}
		set
		{
			secondaryHeatUnit = value;
		}
	}
	public Measurements.HeatUnit ResidualHeatUnit
	{
		get
		{
			return residualHeatUnit;
		}
		set
		{
			residualHeatUnit = value;
		}
	}
	/// <summary>
	/// This setter and the other array setters store the caller's array reference, so later writes
	/// through either reference show up in both. An array shorter than two makes Clone fail with an
	/// index error.
	/// </summary>
	public Measurements.MassFlow[] MassFlows
	{
		get
		{
			return massFlows;
		}
		set
		{
			massFlows = value;
		}
	}
	public bool[] SideFlags
	{
		get
		{
			return sideFlags;
		}
		set
		{
			sideFlags = value;
		}
	}
	public bool[] SideActive
	{
		get
		{
			return sideActive;
		}
		set
		{
			sideActive = value;
		}
	}
	public FlowArrangement Arrangement
	{
		get
		{
			return arrangement;
		}
		set
		{
			arrangement = value;
		}
	}
	/// <summary>
	/// SideActive[0] is checked first, so Side1 wins when both entries are true. For example,
	/// {true, true} gives Side1 here and Side2 from SecondarySide, {false, true} gives Side2, and
	/// {false, false} gives Indeterminate.
	/// </summary>
	public Common.HeatExchangerSide PrimarySide
	{
		get
		{
			if (SideActive[0] == true)
			{
				return Common.HeatExchangerSide.Side1;
			}
			else if (SideActive[1] == true)
			{
				return Common.HeatExchangerSide.Side2;
			}
			else
			{
				return Common.HeatExchangerSide.Indeterminate;
			}
		}
	}
	/// <summary>
	/// Mirrors PrimarySide with the same precedence. The two return opposite sides whenever either
	/// flag is set, and both return Indeterminate when neither is.
	/// </summary>
	public Common.HeatExchangerSide SecondarySide
	{
		get
		{
			if (SideActive[0] == true)
			{
				return Common.HeatExchangerSide.Side2;
			}
			else if (SideActive[1] == true)
			{
				return Common.HeatExchangerSide.Side1;
			}
			else
			{
				return Common.HeatExchangerSide.Indeterminate;
			}
		}
	}
	public Fluids.Fluid[] Fluids
	{
		get
		{
			return fluids;
		}
		set
		{
			fluids = value;
		}
	}
	public Common.InOut<Measurements.Temperature>[] TemperatureInOuts
	{
		get
		{
			return temperatureInOuts;
		}
		set
		{
			temperatureInOuts = value;
		}
	}
	public Common.InOut<bool>[] StateInOuts
	{
		get
		{
			return stateInOuts;
		}

		set
		{
			stateInOuts = value;
		}
	}
	public Common.InOut<Measurements.VaporFraction>[] VaporFractionInOuts
	{
		get
		{
			return vaporFractionInOuts;
		}
		set
		{
			vaporFractionInOuts = value;
		}
	}
	public Common.InOut<bool>[] ActiveInOuts
	{
		get
		{
			return activeInOuts;
		}
		set
		{
			activeInOuts = value;
		}
	}
	public Common.FlowDirectionFluid FlowDirection
	{
		get
		{
			return flowDirection;
		}
		set
		{
			flowDirection = value;
		}
	}

    public Measurements.HxResistance[] Resistances
    {
        get
        {
            return resistances;
        }
        set
        {
            resistances = value;
        }
    }

    public Common.InOut<Measurements.Temperature>[] SecondTemperatureInOuts
    {
        get
        {
            return secondTemperatureInOuts;
        }
        set
        {
            secondTemperatureInOuts = value;
        }
    }

    public Common.InOut<Measurements.VaporFraction>[] SecondVaporFractionInOuts
    {
        get
        {
            return secondVaporFractionInOuts;
        }
        set
        {
            secondVaporFractionInOuts = value;
        }
    }

    /// <summary>
    /// The new instance comes from the constructor, so its arrays already have two slots each and
    /// the loop overwrites their elements in place.
    /// </summary>
    public virtual HeatExchangerModel Clone()
    {
        HeatExchangerModel tmp;
        int i;
        var returnValue = new HeatExchangerModel();
        // tmp and returnValue refer to the same object, so writes through tmp fill the instance
        // that is returned.
        tmp = returnValue;
        returnValue.IsActive = this.IsActive;
        returnValue.PrimaryHeatUnit = DeepCopyHelper.DeepCopy(PrimaryHeatUnit);
        returnValue.SecondaryHeatUnit = DeepCopyHelper.DeepCopy(SecondaryHeatUnit);
        returnValue.ResidualHeatUnit = DeepCopyHelper.DeepCopy(ResidualHeatUnit);
        returnValue.Arrangement = this.Arrangement;
        returnValue.FlowDirection = this.FlowDirection;
        // Only the array reference is copied, so the clone and the source share one Fluids array
        // and its elements.
        returnValue.Fluids = this.Fluids;
        // Replaces the constructor's array with a shallow copy of the source array. Bool elements
        // copy by value, so the two arrays stay independent.
        returnValue.SideActive = (bool[])this.SideActive.Clone();
        // The fixed bounds 0 and 1 limit the copy to two sides, whatever the actual lengths of the
        // arrays.
        for (i = 0; i <= 1; i++)
        {
            tmp.MassFlows[i] = DeepCopyHelper.DeepCopy(MassFlows[i]);
            tmp.Resistances[i] = DeepCopyHelper.DeepCopy(Resistances[i]);
            tmp.SecondTemperatureInOuts[i] = new Common.InOut<Measurements.Temperature>(DeepCopyHelper.DeepCopy(SecondTemperatureInOuts[i].Inlet), DeepCopyHelper.DeepCopy(SecondTemperatureInOuts[i].Outlet));
            tmp.TemperatureInOuts[i] = new Common.InOut<Measurements.Temperature>(DeepCopyHelper.DeepCopy(TemperatureInOuts[i].Inlet), DeepCopyHelper.DeepCopy(TemperatureInOuts[i].Outlet));
            // StateInOuts and ActiveInOuts hold bools, so new InOut pairs built straight from the
            // values need no DeepCopyHelper.
            tmp.StateInOuts[i] = new Common.InOut<bool>(StateInOuts[i].Inlet, StateInOuts[i].Outlet);
            tmp.VaporFractionInOuts[i] = new Common.InOut<Measurements.VaporFraction>(DeepCopyHelper.DeepCopy(VaporFractionInOuts[i].Inlet), DeepCopyHelper.DeepCopy(VaporFractionInOuts[i].Outlet));
            tmp.SideFlags[i] = SideFlags[i];
            tmp.ActiveInOuts[i] = new Common.InOut<bool>(ActiveInOuts[i].Inlet, ActiveInOuts[i].Outlet);
            tmp.SecondVaporFractionInOuts[i] = new Common.InOut<Measurements.VaporFraction>(DeepCopyHelper.DeepCopy(SecondVaporFractionInOuts[i].Inlet), DeepCopyHelper.DeepCopy(SecondVaporFractionInOuts[i].Outlet));
        }
        return tmp;
    }
}
