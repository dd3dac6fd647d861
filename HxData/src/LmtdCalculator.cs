using System;
using Common;
using Measurements;


/// <summary>
/// The correction factor F that multipass arrangements apply to the log-mean temperature
/// difference (ExchangerCell.LogMeanTemperatureDifference). Temperatures are taken in one scale
/// (°F) so the differences compare.
/// </summary>
internal static class LmtdCalculator
{
	/// <summary>
	/// Multipass correction factor F for passes0 and passes1 passes on the two sides: the side with
	/// fewer passes is the shell (N shell passes in series), the other the tubes. F is the
	/// counter-current NTU over N times the NTU of one 1-2 shell at that shell's effectiveness.
	/// Equal pass counts flow as counter-current (1.0). -2.0 is the failure value; with
	/// requireRange only 0.7 to 1.0 is accepted, as the single-shell correction does.
	/// </summary>
	internal static double MultipassCorrectionFactor(int passes0, int passes1, InOut<Temperature> side0, InOut<Temperature> side1, bool requireRange)
	{
		if (passes0 == passes1)
		{
			return 1.0;
		}
		InOut<Temperature> tube = passes0 > passes1 ? side0 : side1;
		InOut<Temperature> shell = passes0 > passes1 ? side1 : side0;
		int shellPasses = Math.Max(1, Math.Min(passes0, passes1));
		double tubeIn = tube.Inlet.Convert(TemperatureType.Fahrenheit);
		double tubeOut = tube.Outlet.Convert(TemperatureType.Fahrenheit);
		double shellIn = shell.Inlet.Convert(TemperatureType.Fahrenheit);
		double shellOut = shell.Outlet.Convert(TemperatureType.Fahrenheit);
		double effectiveness = Math.Abs(tubeOut - tubeIn) / Math.Abs(shellIn - tubeIn);
		double ratio = Math.Abs(shellIn - shellOut) / Math.Abs(tubeOut - tubeIn);
		// At R = 1 the counter-current NTU and its (1 - R) are both zero, so R is moved just off 1.
		if (Math.Abs(ratio - 1.0) < 0.0001)
		{
			ratio = 1.0001;
		}
		if (!(effectiveness > 0.0) || effectiveness >= 1.0 || effectiveness * ratio >= 1.0)
		{
			return -2.0;
		}
		double counterNtu = Math.Log((1.0 - effectiveness * ratio) / (1.0 - effectiveness)) / (1.0 - ratio);
		// One shell's effectiveness when N equal shells in series reach the overall one.
		double stage = Math.Pow((1.0 - effectiveness * ratio) / (1.0 - effectiveness), 1.0 / shellPasses);
		double shellEffectiveness = (stage - 1.0) / (stage - ratio);
		double root = Math.Sqrt(ratio * ratio + 1.0);
		if (shellEffectiveness * (ratio + 1.0 + root) >= 2.0)
		{
			return -2.0;
		}
		double shellNtu = Math.Log((2.0 - shellEffectiveness * (ratio + 1.0 - root)) / (2.0 - shellEffectiveness * (ratio + 1.0 + root))) / root;
		double factor = counterNtu / (shellPasses * shellNtu);
		if (double.IsNaN(factor) || double.IsInfinity(factor) || factor <= 0.0 || (requireRange && (factor < 0.7 || factor > 1.0)))
		{
			return -2.0;
		}
		return factor;
	}
}
