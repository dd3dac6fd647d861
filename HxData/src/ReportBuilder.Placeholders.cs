/*
 * Fills placeholder tokens in report text with formatted values from a ModelOutput. Each method
 * looks up its token strings in StringTable, replaces them in the given text and returns the new
 * string, so callers must keep the return value. Values come from Performance for BackCalculation
 * or Rating runs and mostly from Input otherwise. Pressures and temperatures are converted to
 * display units before formatting to two decimals with their unit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Measurements;

using System.Runtime.Serialization.Json;

public static partial class ReportBuilder
{
	/// <summary>
	/// Picks one of three layouts from the IsFluidHackSteam flags of the two sides: neither flagged
	/// fills both pressure-drop tokens; primary flagged clears one token and fills only the
	/// secondary; otherwise fills only the primary and clears a different token.
	/// </summary>
	private static string FillPressureDropTokens(ModelOutput output, string text)
	{
		#region var.
		double primaryDrop, secondaryDrop;
		string primaryUnit, secondaryUnit;
		int primary = output.Input.HotSideIndex;
		int secondary = output.Input.ComplementSideIndex;
		// Calculated runs show the computed drop from Performance; other run types show the
		// AllowedPressureDrop entered on Input.
		bool calculated = output.Input.RunType == Common.RunType.BackCalculation ||
			output.Input.RunType == Common.RunType.Rating;
		#endregion

		if (!output.Input.Sides[primary].Fluid.IsFluidHackSteam &&
			!output.Input.Sides[secondary].Fluid.IsFluidHackSteam)
		{
			if (calculated)
			{
				ConvertPressure(output.Performance.Sides[primary].PressureDrop,
					ActiveUnitSystem.DefaultPressureDrops,
					out primaryDrop,
					out primaryUnit);
				text = text.Replace(StringTable.GetString(46444), string.Format(Localizer.LocalizedText024, NumberFormat2.FormatNumber(primaryDrop, 2, primaryUnit)));

				ConvertPressure(output.Performance.Sides[secondary].PressureDrop,
					ActiveUnitSystem.DefaultPressureDrops,
					out secondaryDrop,
					out secondaryUnit);
				text = text.Replace(StringTable.GetString(46466), string.Format(Localizer.LocalizedText010, NumberFormat2.FormatNumber(secondaryDrop, 2, secondaryUnit)));
			}
			else
			{
				ConvertPressure(output.Input.Sides[primary].AllowedPressureDrop,
					ActiveUnitSystem.DefaultPressureDrops,
					out primaryDrop,
					out primaryUnit);
				text = text.Replace(StringTable.GetString(46444), string.Format(Localizer.LocalizedText024, NumberFormat2.FormatNumber(primaryDrop, 2, primaryUnit)));

				ConvertPressure(output.Input.Sides[secondary].AllowedPressureDrop,
					ActiveUnitSystem.DefaultPressureDrops,
					out secondaryDrop,
					out secondaryUnit);
				text = text.Replace(StringTable.GetString(46466), string.Format(Localizer.LocalizedText010, NumberFormat2.FormatNumber(secondaryDrop, 2, secondaryUnit)));
			}

			return text;
		}

		// Reached only when at least one side is flagged. If both are flagged this branch is
		// taken, so the primary drop is never written.
		if (output.Input.Sides[primary].Fluid.IsFluidHackSteam)
		{
			// Replacing with an empty string removes the token from the text instead of filling
			// it.
			text = text.Replace(StringTable.GetString(46489), string.Empty);
			if (calculated)
			{
				ConvertPressure(output.Performance.Sides[secondary].PressureDrop,
					ActiveUnitSystem.DefaultPressureDrops,
					out secondaryDrop,
					out secondaryUnit);
			}
			else
			{
				ConvertPressure(output.Input.Sides[secondary].AllowedPressureDrop,
					ActiveUnitSystem.DefaultPressureDrops,
					out secondaryDrop,
					out secondaryUnit);
			}

			// Uses a different format text from the one used for the secondary side when neither
			// side is flagged.
			text = text.Replace(StringTable.GetString(46466), string.Format(Localizer.LocalizedText023, NumberFormat2.FormatNumber(secondaryDrop, 2, secondaryUnit)));
			return text;
		}

		// Only the secondary side is flagged here.
		if (calculated)
		{
			ConvertPressure(output.Performance.Sides[primary].PressureDrop,
				ActiveUnitSystem.DefaultPressureDrops,
				out primaryDrop,
				out primaryUnit);
		}
		else
		{
			ConvertPressure(output.Input.Sides[primary].AllowedPressureDrop,
				ActiveUnitSystem.DefaultPressureDrops,
				out primaryDrop,
				out primaryUnit);
		}

		text = text.Replace(StringTable.GetString(46444), string.Format(Localizer.LocalizedText024, NumberFormat2.FormatNumber(primaryDrop, 2, primaryUnit)));
		text = text.Replace(StringTable.GetString(46512), string.Empty);
		return text;
	}

	private static string FillTemperatureDeltaTokens(ModelOutput output, string text)
	{
		#region var.
		Measurements.Temperature inlet, outlet, otherInlet;
		double inletValue, outletValue, otherInletValue;
		string inletUnit, outletUnit, otherInletUnit;

		// For Heating the complement side is the measured side and the hot side is the other side;
		// for any other intended use the roles are swapped.
		int side;
		if (output.Input.IntendedUse == Common.IntendedUse.Heating)
		{
			side = output.Input.ComplementSideIndex;
		}
		else
		{
			side = output.Input.HotSideIndex;
		}

		int otherSide;
		if (output.Input.IntendedUse == Common.IntendedUse.Heating)
		{
			otherSide = output.Input.HotSideIndex;
		}
		else
		{
			otherSide = output.Input.ComplementSideIndex;
		}
		#endregion

		// Calculated runs take all three temperatures from Performance. Otherwise each input
		// temperature marked IsValueOpen is replaced by its Performance value, and the rest keep
		// the entered value.
		if (output.Input.RunType == Common.RunType.BackCalculation ||
			output.Input.RunType == Common.RunType.Rating)
		{
			inlet = output.Performance.Sides[side].InletTemperature;
			outlet = output.Performance.Sides[side].OutletTemperature;
			otherInlet = output.Performance.Sides[otherSide].InletTemperature;
		}
		else
		{
			if (output.Input.Sides[side].InletTemperature.IsValueOpen)
			{
				inlet = output.Performance.Sides[side].InletTemperature;
			}
			else
			{
				inlet = output.Input.Sides[side].InletTemperature;
			}

			if (output.Input.Sides[side].OutletTemperature.IsValueOpen)
			{
				outlet = output.Performance.Sides[side].OutletTemperature;
			}
			else
			{
				outlet = output.Input.Sides[side].OutletTemperature;
			}

			if (output.Input.Sides[otherSide].InletTemperature.IsValueOpen)
			{
				otherInlet = output.Performance.Sides[otherSide].InletTemperature;
			}
			else
			{
				otherInlet = output.Input.Sides[otherSide].InletTemperature;
			}
		}

		ConvertToDisplayUnits(inlet, out inletValue, out inletUnit);
		ConvertToDisplayUnits(outlet, out outletValue, out outletUnit);
		ConvertToDisplayUnits(otherInlet, out otherInletValue, out otherInletUnit);

		// Math.Abs makes the difference positive whichever end is hotter: inlet 80 and outlet 60
		// give 20, as do inlet 60 and outlet 80. The unit shown is the outlet's.
		text = text.Replace(StringTable.GetString(46536), NumberFormat2.FormatNumber(Math.Abs(inletValue - outletValue), 2, outletUnit));
		text = text.Replace(StringTable.GetString(46553), NumberFormat2.FormatNumber(otherInletValue, 2, otherInletUnit));
		return text;
	}

	/// <summary>
	/// The caller passes the token, so one method serves either side. Concentrations of 100 or more
	/// use a format with the fluid name only; below 100, for example 30, a format taking both the
	/// concentration and the name is used.
	/// </summary>
	private static string FillConcentrationToken(ModelOutput output, int sideIndex, string text, string token)
	{
		#region var.
		double concentration = output.Input.Sides[sideIndex].Fluid.Concentration;
		#endregion

		if (concentration >= 100)
		{
			text = text.Replace(token, string.Format(StringTable.GetString(36048), output.Input.Sides[sideIndex].Fluid.Name));
		}
		else
		{
			text = text.Replace(token, string.Format(StringTable.GetString(46394), output.Input.Sides[sideIndex].Fluid.Concentration, output.Input.Sides[sideIndex].Fluid.Name));
		}

		return text;
	}

	/// <summary>
	/// Chooses among four texts: Optimization runs and all other run types each have one text for
	/// Heating and one for any other intended use.
	/// </summary>
	private static string FillCalculationModeToken(ModelOutput output, string text)
	{
		switch (output.Input.RunType)
		{
			case Common.RunType.Optimization:
				if (output.Input.IntendedUse == Common.IntendedUse.Heating)
				{
					text = text.Replace(StringTable.GetString(46570), Localizer.LocalizedText015);
				}
				else
				{
					text = text.Replace(StringTable.GetString(46570), Localizer.LocalizedText014);
				}
				break;

			default:
				if (output.Input.IntendedUse == Common.IntendedUse.Heating)
				{
					text = text.Replace(StringTable.GetString(46570), Localizer.LocalizedText114);
				}
				else
				{
					text = text.Replace(StringTable.GetString(46570), Localizer.LocalizedText060);
				}
				break;
		}

		return text;
	}
}
