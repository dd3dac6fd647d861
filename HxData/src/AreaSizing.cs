using System;

/// <summary>
/// Sizing works in whole units of Measurement.InletArea each. Unless Stage.IsInsulated is set, the total must also stay
/// within Output.LidArea.
/// </summary>
public static class AreaSizing
{
	/// <summary>
	/// Tries start, start+step, start+2·step, and so on, until CheckDesign returns 0. step must be
	/// positive or count never moves. Example: start 3 with step 2 tries 3, 5, 7.
	/// </summary>
	public static SizingResult SolveArea(RunSettings settings, int start, int step)
	{
		// Backed off by one step so that the first pass, which adds step, tests start itself.
		int count = start - step;
		bool feasible = true;
		Advisory notice = null;
		SizingResult result = null;
		bool passed = false;
		do
		{
			count += step;
			Measurements.Area area = count * settings.Measurement.InletArea;
			// Area only grows with count, so once it passes LidArea no larger count can fit. Stop here
			// rather than calculate.
			if (!settings.Stage.IsInsulated && area > settings.Output.LidArea)
			{
				feasible = false;
				notice = new Advisory(Advisory.AdvisoryKind.Nominal, (int)settings.Measurement.Height.Convert(Measurements.LengthType.Inch), (int)settings.Measurement.Depth.Convert(Measurements.LengthType.Inch), settings.Stage.IsFixedTubes);
				// This break can come before any calculation, so a result must still exist to be
				// marked infeasible.
				if (result == null)
				{
					result = new SizingResult();
				}
				break;
			}
			// CheckDesign reads the unit count from settings.Sequence, so it has to be set before
			// the check.
			settings.Sequence = count;
			result = ExchangerCalculator.CalculateHeatCoefficient(settings, count);
			// With no area limit, a required coefficient that is negative or not finite (a negative
			// duty, or no temperature difference) fails the check at every count: stop.
			if (settings.Stage.IsInsulated && !(result.OuterCoefficient.Value >= 0.0 && !double.IsInfinity(result.OuterCoefficient.Value)))
			{
				break;
			}
			try
			{
				passed = (CheckDesign(settings, result) == 0);
			}
			catch (Exception ex)
			{
				// Only the infinite-pressure exception from IsPressureAtMost ends the search. It
				// is recognised by its message text.
				if (ex.Message == StringTable.GetText2(92087))
				{
					result.IsFeasible = false;
					break;
				}
			}
		}
		while (!passed);
		Measurements.Area computedArea = new Measurements.Area();
		// Rechecks with the area TryComputeArea derives from pipe length, which can be larger than
		// count·InletArea.
		if (!settings.Stage.IsInsulated && TryComputeArea(settings, result, out computedArea))
		{
			if (computedArea > settings.Output.LidArea)
			{
				feasible = false;
				notice = new Advisory(Advisory.AdvisoryKind.Nominal, (int)settings.Measurement.Height.Convert(Measurements.LengthType.Inch), (int)settings.Measurement.Depth.Convert(Measurements.LengthType.Inch), settings.Stage.IsFixedTubes);
				if (result == null)
				{
					result = new SizingResult();
				}
			}
			else
			{
				// Rounds up so the units cover the area. Example: 10 m² over 3 m² units gives 4.
				count = (int)Math.Ceiling(computedArea / settings.Measurement.InletArea);
				result = ExchangerCalculator.CalculateHeatCoefficient(settings, count);
			}
		}
		// Stays 4 when CheckDesign throws. No case below matches 4, so the result is infeasible
		// with a Nominal advisory.
		int status = 4;
		try
		{
			status = CheckDesign(settings, result);
		}
		catch (Exception ex)
		{
			if (ex.Message == StringTable.GetText2(92087))
			{
				feasible = false;
			}
		}
		if (status == 0 && feasible)
		{
			result.IsFeasible = true;
		}
		else
		{
			result.IsFeasible = false;
			// With status 0 and an area advisory already present, that advisory is kept.
			if (status != 0 || notice == null)
			{
				Advisory.AdvisoryKind kind = Advisory.AdvisoryKind.Nominal;
				switch (status)
				{
				case 1:
					kind = Advisory.AdvisoryKind.Warning;
					break;
				case 2:
					kind = Advisory.AdvisoryKind.Critical;
					break;
				case 3:
					kind = Advisory.AdvisoryKind.Failure;
					break;
				}
				// The int cast truncates both sizes to whole inches.
				notice = new Advisory(kind, (int)settings.Measurement.Height.Convert(Measurements.LengthType.Inch), (int)settings.Measurement.Depth.Convert(Measurements.LengthType.Inch), settings.Stage.IsFixedTubes);
			}
		}
		// Any Notice already on the result is left alone when there is nothing new to report.
		if (notice != null)
		{
			result.Notice = notice;
		}
		return result;
	}

	/// <summary>
	/// Returns 0 on pass, 1 when the coefficient ratio is below 2.0, and 2 when inlet pressure
	/// exceeds Stage.OperatingPressure. The coefficient is tested first, so a design failing both returns 1.
	/// </summary>
	internal static int CheckDesign(RunSettings settings, SizingResult result)
	{
		result.UnitCount = settings.Sequence;
		if (!result.IsCoefficientAtLeast(2.0))
		{
			return 1;
		}
		if (!result.IsPressureAtMost(settings.Stage.OperatingPressure))
		{
			return 2;
		}
		if (!settings.Stage.IsInsulated)
		{
			Measurements.Area area = new Measurements.Area();
			if (TryComputeArea(settings, result, out area))
			{
				if (area <= settings.Output.LidArea)
				{
					result.UnitCount = (int)Math.Ceiling(area / settings.Measurement.InletArea);
					// Uses the rounded-up count times MaximumArea, so this can exceed the computed
					// area.
					result.RequiredArea = result.UnitCount * result.MaximumArea;
				}
				else
				{
					new Advisory(Advisory.AdvisoryKind.Nominal, (int)settings.Measurement.Height.Convert(Measurements.LengthType.Inch), (int)settings.Measurement.Depth.Convert(Measurements.LengthType.Inch), settings.Stage.IsFixedTubes);
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns false with a default area when ExchangeDuty exceeds ShellDuty and IsFixedTubes is not set, or in Manual
	/// mode. The band boundaries of 8, 16 and 32 ft each belong to the lower band. The area is
	/// returned in square metres and is never below RequiredArea.
	/// </summary>
	internal static bool TryComputeArea(RunSettings settings, SizingResult result, out Measurements.Area area)
	{
		area = new Measurements.Area();
		if (!settings.Stage.IsFixedTubes && !(settings.Stage.ExchangeDuty <= settings.Stage.ShellDuty))
		{
			return false;
		}
		if (settings.Output.Shape == AreaCategory.Irregular)
		{
			return false;
		}
		if (settings.Output.Diameter <= new Measurements.Length(Measurements.LengthType.Foot, 8.0))
		{
			// Example: Diameter 6 ft and Depth 0.5 ft give π·3 ≈ 9.42 ft².
			area = Math.PI * new Measurements.Area(Measurements.AreaType.FootSqrd, settings.Output.Diameter.Convert(Measurements.LengthType.Foot) * settings.Measurement.Depth.Convert(Measurements.LengthType.Foot));
			area = new Measurements.Area(Measurements.AreaType.MeterSqrd, Math.Max(area.Convert(Measurements.AreaType.MeterSqrd), result.RequiredArea.Convert(Measurements.AreaType.MeterSqrd)));
			return true;
		}
		if (settings.Output.Diameter > new Measurements.Length(Measurements.LengthType.Foot, 8.0) && settings.Output.Diameter <= new Measurements.Length(Measurements.LengthType.Foot, 16.0))
		{
			area = new Measurements.Area(Measurements.AreaType.FootSqrd, Math.Max(area.Convert(Measurements.AreaType.FootSqrd) * 2.0, result.RequiredArea.Convert(Measurements.AreaType.FootSqrd, 50.0)));
			area = new Measurements.Area(Measurements.AreaType.MeterSqrd, Math.Max(area.Convert(Measurements.AreaType.MeterSqrd), result.RequiredArea.Convert(Measurements.AreaType.MeterSqrd)));
			return true;
		}
		if (settings.Output.Diameter > new Measurements.Length(Measurements.LengthType.Foot, 16.0) && settings.Output.Diameter <= new Measurements.Length(Measurements.LengthType.Foot, 32.0))
		{
			area = new Measurements.Area(Measurements.AreaType.FootSqrd, Math.Max(area.Convert(Measurements.AreaType.FootSqrd) * 3.0, result.RequiredArea.Convert(Measurements.AreaType.FootSqrd, 75.0)));
			area = new Measurements.Area(Measurements.AreaType.MeterSqrd, Math.Max(area.Convert(Measurements.AreaType.MeterSqrd), result.RequiredArea.Convert(Measurements.AreaType.MeterSqrd)));
			return true;
		}
		if (settings.Output.Diameter > new Measurements.Length(Measurements.LengthType.Foot, 32.0))
		{
			area = new Measurements.Area(Measurements.AreaType.FootSqrd, Math.Max(area.Convert(Measurements.AreaType.FootSqrd) * 4.0, result.RequiredArea.Convert(Measurements.AreaType.FootSqrd, 100.0)));
			area = new Measurements.Area(Measurements.AreaType.MeterSqrd, Math.Max(area.Convert(Measurements.AreaType.MeterSqrd), result.RequiredArea.Convert(Measurements.AreaType.MeterSqrd)));
			return true;
		}
		return false;
	}
}
