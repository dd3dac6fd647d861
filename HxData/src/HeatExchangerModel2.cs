/// <summary>
/// Holds a two-slot model: each slot has a mass flow, inlet and outlet temperature and vapor
/// fraction pairs, and an UpDown value. Index 0 and 1 line up across the arrays. The only derived
/// value is the flow arrangement, found by comparing the two UpDown entries. A solver iteration
/// count is stored alongside.
/// </summary>
internal sealed class HeatExchangerModel2
{

	private Measurements.MassFlow[] _massFlows;
	private Common.InOut<Measurements.Temperature>[] _temperatures;
	private Common.InOut<Measurements.VaporFraction>[] _vaporFractions;
	private Common.UpDown[] _upDowns;
	/// <summary>
	/// Only stored here; nothing in this class advances it.
	/// </summary>
	private int _solverIteration;
	internal HeatExchangerModel2()
	{
	MassFlows = new Measurements.MassFlow[2]{new Measurements.MassFlow(), new Measurements.MassFlow()};
	Temperatures = new Common.InOut<Measurements.Temperature>[2]{new Common.InOut<Measurements.Temperature>(new Measurements.Temperature(), new Measurements.Temperature()), new Common.InOut<Measurements.Temperature>(new Measurements.Temperature(), new Measurements.Temperature())};
	VaporFractions = new Common.InOut<Measurements.VaporFraction>[2]{new Common.InOut<Measurements.VaporFraction>(new Measurements.VaporFraction(), new Measurements.VaporFraction()), new Common.InOut<Measurements.VaporFraction>(new Measurements.VaporFraction(), new Measurements.VaporFraction())};
	// Elements start at the type's default, so a fresh model has two equal entries.
	UpDowns = new Common.UpDown[2];
	}
	internal Measurements.MassFlow[] MassFlows
	{
		get { return _massFlows; }
		set { _massFlows = value; }
	}
	internal Common.InOut<Measurements.Temperature>[] Temperatures
	{
		get { return _temperatures; }
		set { _temperatures = value; }
	}
	internal Common.InOut<Measurements.VaporFraction>[] VaporFractions
	{
		get { return _vaporFractions; }
		set { _vaporFractions = value; }
	}
	internal Common.UpDown[] UpDowns
	{
		get { return _upDowns; }
		set { _upDowns = value; }
	}
	internal Common.FlowDirectionFluid FlowArrangement
	{
		get
		{
			// With both entries still at their default, they compare equal and the result is
			// CoCurrent; setting just one to a different value gives CounterCurrent.
			if (UpDowns[0] != UpDowns[1])
			{
			return Common.FlowDirectionFluid.CounterCurrent;
			}
			return Common.FlowDirectionFluid.CoCurrent;
		}
	}
	internal int SolverIteration
	{
		get { return _solverIteration; }
		set { _solverIteration = value; }
	}
}
