/*
 * Computes a cylinder's volume from its diameter and length, checks a plate design against fixed
 * pressure, temperature, material and thickness limits, and writes remark rows into a report
 * section. The acceptance check returns false at the first limit that fails and true only when
 * every check passes. The remark writer always adds an info row, then optional warning and error
 * rows.
 */
using Measurements;
using System;
using System.Collections.Generic;

public static partial class ReportBuilder
{
	public static Measurements.Volume CylinderVolume(Measurements.Length diameter, Measurements.Length length)
	{
		// Both lengths are converted to meters, so the result is π·d²/4·L in cubic meters; e.g. d
		// = 2 m and L = 3 m give π·4/4·3 ≈ 9.42 m³.
		var volume = new Measurements.Volume(
			Measurements.VolumeType.CubicMeters, Math.PI
			* Math.Pow(diameter.Convert(Measurements.LengthType.Meter), 2) / 4
			* length.Convert(Measurements.LengthType.Meter));
		return volume;
	}

	public static bool IsPlateAcceptable(ModelOutput output, ExchangerModel model, Measurements.Pressure pressure)
	{
		double minPressure =
			model.SideInputs[0].DesignPressure.Convert(Measurements.Pressure.DatabaseUOMAbsolute);

		double maxPressure =
			model.SideInputs[1].DesignPressure.Convert(Measurements.Pressure.DatabaseUOMAbsolute);
		// Whichever of the two DesignPressure values is higher in absolute units is kept, so the 150 bar
		// limit below applies to the larger one.
		Measurements.Pressure calccp =
			minPressure > maxPressure ?
			model.SideInputs[0].DesignPressure : model.SideInputs[1].DesignPressure;
		// The pressure argument is capped at 100 bar absolute, separately from the 150 bar
		// design-pressure cap.
		double calcuate = pressure.Convert(Measurements.PressureType.BarAbsolute);
		double limitPressure = 100;
		if (calcuate > limitPressure)
		{
			return false;
		}
		if (calccp.Convert(Measurements.PressureType.BarAbsolute) > 150)
		{
			return false;
		}
		if (output.Performance.Sides[model.wlr].InletTemperature.Convert(
			Measurements.TemperatureType.Celsius) > 350)
		{
			return false;
		}
		if (output.Answer.PlateMatl.Code != HxData.Model.MetalMatlCodes.m316L_SS)
		{
			return false;
		}
		// These are exact double comparisons, so only thicknesses that convert to exactly 0.6 or
		// 0.8 mm pass.
		if (output.Answer.PlateThickness.Thickness.Convert(Measurements.LengthType.MilliMeter) != 0.6 &&
			output.Answer.PlateThickness.Thickness.Convert(Measurements.LengthType.MilliMeter) != 0.8)
		{
			return false;
		}


		// Minimum inlet temperatures keyed by shell material code; a code not listed here fails
		// the check.
		var tempLimit = new Dictionary<int, Measurements.Temperature>();
		tempLimit.Add(24, new Temperature(TemperatureType.Celsius, -196));
		tempLimit.Add(21, new Temperature(TemperatureType.Celsius, -196));
		tempLimit.Add(44, new Temperature(TemperatureType.Celsius, -196));
		tempLimit.Add(76, new Temperature(TemperatureType.Celsius, -10));

		// The shell material is read through the plate-pack answer type, so any other answer type
		// is rejected.
		if (!(output.Answer is PlatePackAnswerAdapter))
		{
			return false;
		}

		PlatePackAnswerAdapter adapter = (PlatePackAnswerAdapter)output.Answer;
		if (!tempLimit.ContainsKey(adapter.Shell.MatlCode.code))
		{
			return false;
		}

		var minTempD = tempLimit[adapter.Shell.MatlCode.code];
		// An inlet of -20 °C fails against the -10 °C entry for code 76 but passes the -196 °C
		// entries.
		if (output.Performance.Sides[model.wls].InletTemperature < minTempD)
		{
			return false;
		}
		return true;
	}

	private static void WriteRemarkRows(PlatecoilReport report, FittingFilterForm filterForm,
		ReportOptions options, ModelOutput dataSheet, ExchangerModel n)
	{
		ReportSection section = report.Section;

		section.AddValues(MessageSeverity.Info, new string[] { string.Concat(Localizer.LocalizedText270, StringTable.tne(35461)) });

		if (!string.IsNullOrEmpty(n.wln.Remark))
		{
			report.Section.AddValues(MessageSeverity.Warning, new string[] { n.wln.Remark });
		}

		if (dataSheet.Answer is SuperchangerDesign)
		{
			SuperchangerDesign superchanger = (SuperchangerDesign)dataSheet.Answer;
			// A null or empty flag adds no error row; otherwise the flag is formatted into the
			// message.
			if (!string.IsNullOrEmpty(superchanger.Frame.FrameAssyFlag))
			{
				report.Section.AddValues(MessageSeverity.Error, new string[] { string.Format(StringTable.tne(47127), superchanger.Frame.FrameAssyFlag) });
			}
		}
	}
}
