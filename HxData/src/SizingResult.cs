/*
 * Collects the outputs of one sizing run: flows, areas, heat quantities, coefficients, lengths,
 * velocities, and two-entry arrays of temperatures, viscosities and coefficients.
 * ExchangerCalculator.CalculateHeatCoefficient returns one result for each unit count tried.
 * AreaSizing.CheckDesign and SolveArea then write UnitCount, RequiredArea, IsFeasible and Notice
 * on it. CheckDesign runs the two checks at the end of the class, the coefficient ratio first and
 * the inlet pressure second.
 */
using System;

public class SizingResult
{
	/// <summary>
	/// CheckDesign first copies RunSettings.Sequence here. When the stage is not insulated and the
	/// computed area fits within LidArea, it replaces that with the area divided by InletArea,
	/// rounded up; for example, 2.3 InletAreas gives 3.
	/// </summary>
	private int unitCount;

	private Measurements.MassFlow requiredMassFlow;

	private Measurements.Area coreArea;

	private Measurements.TemperatureInterval temperatureRise;

	private Measurements.HeatUnit heatLoad;

	private Measurements.HeatUnit heatDuty;

	private Measurements.HeatUnit heatAllowance;

	private Measurements.Pressure inletPressure;

	/// <summary>
	/// The constructor leaves this false. SolveArea sets it true only when the final CheckDesign
	/// returns 0 and no lid-area limit was exceeded.
	/// </summary>
	private bool isFeasible;

	/// <summary>
	/// CheckDesign sets this to UnitCount·MaximumArea. TryComputeArea never returns an area below
	/// it, so it acts as a floor on later area checks.
	/// </summary>
	private Measurements.Area requiredArea;

	private Measurements.Area maximumArea;

	private Measurements.HeatCoefficient innerCoefficient;

	/// <summary>
	/// Without a lid-area limit, SolveArea stops searching when this is negative or infinite.
	/// </summary>
	private Measurements.HeatCoefficient outerCoefficient;

	private Measurements.Length pipeLength;

	private Measurements.Length nominalLength;

	private Measurements.VolumeFlow volumeFlowRate;

	private Measurements.Volume totalVolume;

	private Measurements.Velocity fluidVelocity;

	private Measurements.Velocity maxVelocity;

	private Measurements.Velocity minVelocity;

	private Measurements.Velocity targetVelocity;

	private Measurements.Temperature[] temperatures;

	private Measurements.Viscosity[] viscosities;

	private Measurements.HeatCoefficient[] heatCoefficients;

	private Measurements.Temperature[] referenceTemperatures;

	private double[] ratios;

	/// <summary>
	/// This stays null unless SolveArea records an advisory, so readers must allow for null.
	/// </summary>
	private Advisory notice;

	public int UnitCount
	{
		get
		{
			return unitCount;
		}
		set
		{
			unitCount = value;
		}
	}

	public Measurements.MassFlow RequiredMassFlow
	{
		get
		{
			return requiredMassFlow;
		}
		set
		{
			requiredMassFlow = value;
		}
	}

	public Measurements.Area CoreArea
	{
		get
		{
			return coreArea;
		}
		set
		{
			coreArea = value;
		}
	}

	public Measurements.TemperatureInterval TemperatureRise
	{
		get
		{
			return temperatureRise;
		}
		set
		{
			temperatureRise = value;
		}
	}

	public Measurements.HeatUnit HeatLoad
	{
		get
		{
			return heatLoad;
		}
		set
		{
			heatLoad = value;
		}
	}

	public Measurements.HeatUnit HeatDuty
	{
		get
		{
			return heatDuty;
		}
		set
		{
			heatDuty = value;
		}
	}

	public Measurements.HeatUnit HeatAllowance
	{
		get
		{
			return heatAllowance;
		}
		set
		{
			heatAllowance = value;
		}
	}

	public Measurements.Pressure InletPressure
	{
		get
		{
			return inletPressure;
		}
		set
		{
			inletPressure = value;
		}
	}

	public bool IsFeasible
	{
		get
		{
			return isFeasible;
		}
		set
		{
			isFeasible = value;
		}
	}

	public Measurements.Area RequiredArea
	{
		get
		{
			return requiredArea;
		}
		set
		{
			requiredArea = value;
		}
	}

	public Measurements.Area MaximumArea
	{
		get
		{
			return maximumArea;
		}
		set
		{
			maximumArea = value;
		}
	}

	public Measurements.HeatCoefficient InnerCoefficient
	{
		get
		{
			return innerCoefficient;
		}
		set
		{
			innerCoefficient = value;
		}
	}

	public Measurements.HeatCoefficient OuterCoefficient
	{
		get
		{
			return outerCoefficient;
		}
		set
		{
			outerCoefficient = value;
		}
	}

	/// <summary>
	/// Computed from the current outer and inner coefficients on each read and never stored, so
	/// setting either coefficient changes it at once.
	/// </summary>
	public double CoefficientRatio => CopyHelper.HXRatio(OuterCoefficient, InnerCoefficient);

	public Measurements.Length PipeLength
	{
		get
		{
			return pipeLength;
		}
		set
		{
			pipeLength = value;
		}
	}

	public Measurements.Length NominalLength
	{
		get
		{
			return nominalLength;
		}
		set
		{
			nominalLength = value;
		}
	}

	public Measurements.VolumeFlow VolumeFlowRate
	{
		get
		{
			return volumeFlowRate;
		}
		set
		{
			volumeFlowRate = value;
		}
	}

	public Measurements.Volume TotalVolume
	{
		get
		{
			return totalVolume;
		}
		set
		{
			totalVolume = value;
		}
	}

	public Measurements.Velocity FluidVelocity
	{
		get
		{
			return fluidVelocity;
		}
		set
		{
			fluidVelocity = value;
		}
	}

	public Measurements.Velocity MaxVelocity
	{
		get
		{
			return maxVelocity;
		}
		set
		{
			maxVelocity = value;
		}
	}

	public Measurements.Velocity MinVelocity
	{
		get
		{
			return minVelocity;
		}
		set
		{
			minVelocity = value;
		}
	}

	public Measurements.Velocity TargetVelocity
	{
		get
		{
			return targetVelocity;
		}
		set
		{
			targetVelocity = value;
		}
	}

	public Measurements.Temperature[] Temperatures
	{
		get
		{
			return temperatures;
		}
		set
		{
			temperatures = value;
		}
	}

	public Measurements.Viscosity[] Viscosities
	{
		get
		{
			return viscosities;
		}
		set
		{
			viscosities = value;
		}
	}

	public Measurements.HeatCoefficient[] HeatCoefficients
	{
		get
		{
			return heatCoefficients;
		}
		set
		{
			heatCoefficients = value;
		}
	}

	public Measurements.Temperature[] ReferenceTemperatures
	{
		get
		{
			return referenceTemperatures;
		}
		set
		{
			referenceTemperatures = value;
		}
	}

	public double[] Ratios
	{
		get
		{
			return ratios;
		}
		set
		{
			ratios = value;
		}
	}

	public Advisory Notice
	{
		get
		{
			return notice;
		}
		set
		{
			notice = value;
		}
	}

	/// <summary>
	/// Gives most measurement properties a default instance, so a result made after an early stop
	/// in SolveArea still has values to check and display.
	/// </summary>
	public SizingResult()
	{
		RequiredMassFlow = new Measurements.MassFlow();
		CoreArea = new Measurements.Area();
		TemperatureRise = new Measurements.TemperatureInterval();
		HeatLoad = new Measurements.HeatUnit();
		HeatDuty = new Measurements.HeatUnit();
		HeatAllowance = new Measurements.HeatUnit();
		InletPressure = new Measurements.Pressure();
		RequiredArea = new Measurements.Area();
		InnerCoefficient = new Measurements.HeatCoefficient();
		OuterCoefficient = new Measurements.HeatCoefficient();
		PipeLength = new Measurements.Length();
		NominalLength = new Measurements.Length();
		VolumeFlowRate = new Measurements.VolumeFlow();
		TotalVolume = new Measurements.Volume();
		FluidVelocity = new Measurements.Velocity();
		MaxVelocity = new Measurements.Velocity();
		MinVelocity = new Measurements.Velocity();
		TargetVelocity = new Measurements.Velocity();
		// Each array starts with two default entries. The public setters accept any array, so that
		// length holds only until a caller replaces one.
		Temperatures = new Measurements.Temperature[2]
		{
			new Measurements.Temperature(),
			new Measurements.Temperature()
		};
		Viscosities = new Measurements.Viscosity[2]
		{
			new Measurements.Viscosity(),
			new Measurements.Viscosity()
		};
		HeatCoefficients = new Measurements.HeatCoefficient[2]
		{
			new Measurements.HeatCoefficient(),
			new Measurements.HeatCoefficient()
		};
		ReferenceTemperatures = new Measurements.Temperature[2]
		{
			new Measurements.Temperature(),
			new Measurements.Temperature()
		};
		Ratios = new double[2];
	}

	/// <summary>
	/// Throws when InletPressure is infinite. SolveArea recognises this case only by comparing the
	/// exception message with the same StringTable text, so the two must stay matched. NaN passes
	/// this test and goes on to the comparison.
	/// </summary>
	internal bool IsPressureAtMost(Measurements.Pressure limit)
	{
		if (double.IsPositiveInfinity(InletPressure.Value) || double.IsNegativeInfinity(InletPressure.Value))
		{
			throw new Exception(StringTable.GetText2(92087));
		}
		return InletPressure <= limit;
	}

	/// <summary>
	/// Being virtual, a subclass can change this check. CheckDesign calls it with 2.0 before any
	/// pressure check.
	/// </summary>
	internal virtual bool IsCoefficientAtLeast(double minimum)
	{
		return CoefficientRatio >= minimum;
	}
}
