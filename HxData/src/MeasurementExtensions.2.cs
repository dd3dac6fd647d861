using System;

using Measurements;

/// <summary>
/// Both methods read all five values, so any pending values of a lazy set are calculated here. The
/// result always has phase TwoPhase because the five-value constructor is used.
/// </summary>
public static class MeasurementExtensions
{
	/// <summary>Converts every value of a ValueSet of measurements</summary>
	/// <typeparam name="TValue">Type of unit to convert to</typeparam>
	/// <param name="propSet">ValueSet for input</param>
	/// <param name="value">Unit to convert to</param>
	/// <returns></returns>
	public static ValueSet<double> ConvertAll<TValue, TMeas>(this ValueSet<TMeas> propSet, TValue value)
		where TValue : struct, IComparable, IConvertible, IFormattable
		where TMeas : Measurement<TValue, TMeas>, new()
	{
		return new ValueSet<double>(propSet.Primary.Convert(value),
									propSet.Secondary.Convert(value),
									propSet.Tertiary.Convert(value),
									propSet.Quaternary.Convert(value),
									propSet.Quinary.Convert(value));
	}

	/// <summary>Converts every value of a ValueSet of heats</summary>
	/// <param name="propSetCalc">ValueSet to Convert</param>
	/// <param name="value">SpecificHeatType to convert to a known value</param>
	/// <returns></returns>
	public static ValueSet<double> ConvertSpecificHeats(this ValueSet<IHeat> propSetCalc, SpecificHeatType value)
	{
		return new ValueSet<double>(propSetCalc.Primary.Convert(value),
									propSetCalc.Secondary.Convert(value),
									propSetCalc.Tertiary.Convert(value),
									propSetCalc.Quaternary.Convert(value),
									propSetCalc.Quinary.Convert(value));
	}
}
