/*
 * Builds a heat exchanger cost breakdown in two forms at once: a text report returned from
 * ToString and a table of rows left in the static BreakDownLists. ToString resets the table, then
 * runs the material, labor and other-cost sections in that order. For each set Pricing2 item, a
 * section adds a text line and a matching table row of label, cost and price. The labor and other
 * sections write straight to the static list, so they depend on ToString having created it first.
 * Rows hold either one or three cells, and all fixed wording comes from StringTable by number.
 */
using System;

using System.Text;
using System.Collections.Generic;



public class HeatExchangerCostReport : ExchangerSummary
{
	/// <summary>
	/// Shared by all instances: each ToString call on any report replaces it with a fresh list, so
	/// it holds the table of the last report built. Each inner list is one row, with one cell for
	/// some title and end rows and three cells (label, cost, price) otherwise.
	/// </summary>
	public static List<List<string>> BreakDownLists;

	/// <summary>
	/// Each item below that the sections read is checked for null before use, except OtherFees. A
	/// null item adds neither a text line nor a table row.
	/// </summary>
	public Pricing2 PrimaryMaterial { get; set; }
	public Pricing2 SecondaryMaterial { get; set; }
	public Pricing2 TertiaryMaterial { get; set; }
	public Pricing2 FittingCost { get; set; }
	public Pricing2 ValveCost { get; set; }
	public Pricing2 PipeCost { get; set; }
	public Pricing2 InsulationCost { get; set; }
	public Pricing2 FlangeCost { get; set; }
	public Pricing2 GasketCost { get; set; }
	public Pricing2 BoltCost { get; set; }
	public Pricing2 SealCost { get; set; }
	public Pricing2 FilterCost { get; set; }
	public Pricing2 StrainerCost { get; set; }
	public Pricing2 GaugeCost { get; set; }
	public Pricing2 ProbeCost { get; set; }
	public Pricing2 HeaterCost { get; set; }
	public Pricing2 PumpCost { get; set; }
	public Pricing2 MotorCost { get; set; }
	public Pricing2 SensorCost { get; set; }
	public Pricing2 ControllerCost { get; set; }
	public Pricing2 SpecialCost { get; set; }
	public Pricing2 LaborCost { get; set; }
	public Pricing2 LaborExtra { get; set; }
	public Pricing2 LaborOvertime { get; set; }
	public Pricing2 LaborTravel { get; set; }
	public Pricing2 LaborInstall { get; set; }
	public Pricing2 ServiceCost { get; set; }
	public Pricing2 LaborTesting { get; set; }
	public Pricing2 LaborCommissioning { get; set; }
	public Pricing2 LaborInspection { get; set; }
	public Pricing2 PermitCost { get; set; }
	public Pricing2 ContingencyCost { get; set; }
	public Pricing2 DiscountCost { get; set; }
	public Pricing2 LaborSupervision { get; set; }
	public Pricing2 LaborSpecialist { get; set; }
	public Pricing2 OtherCost { get; set; }
	public Pricing2 OtherFreight { get; set; }
	public Pricing2 OtherHandling { get; set; }
	public Pricing2 OtherStorage { get; set; }
	public Pricing2 OtherInsurance { get; set; }
	public Pricing2 OtherTaxes { get; set; }
	public Pricing2 OtherMisc { get; set; }
	public Pricing2 OtherFees { get; set; }

	/// <summary>
	/// Text and table are filled in the same pass, so both describe one call. Each section heading
	/// goes into the text before its section runs, and a blank line follows it. includeCost only
	/// affects the text lines built with Pricing2.ToString(includeCost, currency); table rows carry
	/// both cost and price whatever its value.
	/// </summary>
	public override string ToString(bool includeCost, HxData.Model.Currency currency)
	{
		StringBuilder breakDownInfo = new StringBuilder();
		// Must happen before GetLaborCostInfo and OthersCostInfo run, because they add to
		// BreakDownLists without creating it. Called on their own, they append to whatever table
		// the last report left.
		BreakDownLists = new List<List<string>>();

		// This heading goes into the text only; GetMaterialCostInfo adds its own header and title
		// rows to the table.
		breakDownInfo.AppendLine(StringTable.tne(83389));
		// The material section gets the list as a parameter, while the other two sections use the
		// static field; here both are the same object.
		GetMaterialCostInfo(breakDownInfo, includeCost, currency, BreakDownLists);
		breakDownInfo.AppendLine();

		breakDownInfo.AppendLine(StringTable.tne(12437));
		GetLaborCostInfo(breakDownInfo, includeCost, currency);
		breakDownInfo.AppendLine();

		breakDownInfo.AppendLine(StringTable.tne(12443));
		OthersCostInfo(breakDownInfo, includeCost, currency);
		breakDownInfo.AppendLine();

		// The returned text ends with the blank line appended after the other-costs section.
		return breakDownInfo.ToString();
	}

	/// <summary>
	/// Visits items in a fixed sequence that the table rows follow: the three materials, then
	/// fittings through controller, then nozzles, heater and special. Probe is visited before Gauge
	/// even though the properties are declared the other way round.
	/// </summary>
	public void GetMaterialCostInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency, List<List<string>> breakDownList)
	{
		breakDownInfo.AppendLine();
		// Column header row: the first cell is entry 2013, and each of the two headers is built by
		// putting currency.ToString() between two table strings, so the selected currency appears
		// in the headers.
		breakDownList.Add(new List<string>(new string[] { StringTable.tne(2013), StringTable.tne(83201) + currency.ToString() + StringTable.tne(24365), StringTable.tne(83207) + currency.ToString() + StringTable.tne(24365) }));
		// Section title row with a single cell, unlike the three-cell title rows of the labor and
		// other sections.
		breakDownList.Add(new List<string>(new string[] { StringTable.tne(12428) }));

		if (this.PrimaryMaterial != null)
		{
			// The text line shows the value rounded to two places and ignores both currency and
			// includeCost, while the table row uses the chosen currency. Math.Round rounds a
			// midpoint to even, so a value of 12.125 prints as 12.12.
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83399),
																Math.Round(this.PrimaryMaterial.Cost.Value, 2).ToString(), Math.Round(this.PrimaryMaterial.Price.Value, 2).ToString()));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(83426), this.PrimaryMaterial.Cost.ToString(currency), this.PrimaryMaterial.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.SecondaryMaterial != null)
		{
			// Unlike the primary and tertiary lines, this text line formats cost and price through
			// ToString(currency), so it matches the table cells.
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83445), this.SecondaryMaterial.Cost.ToString(currency), this.SecondaryMaterial.Price.ToString(currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(83477), this.SecondaryMaterial.Cost.ToString(currency), this.SecondaryMaterial.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.TertiaryMaterial != null)
		{
			// Same rounding as the primary line: the text ignores currency here and only the table
			// row uses it.
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83500), Math.Round(this.TertiaryMaterial.Cost.Value, 2).ToString(), Math.Round(this.TertiaryMaterial.Price.Value, 2).ToString()));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(83528), this.TertiaryMaterial.Cost.ToString(currency), this.TertiaryMaterial.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.FittingCost != null)
		{
			// From here on, each text line passes one preformatted value,
			// Pricing2.ToString(includeCost, currency), into the format string. The table row
			// still splits cost and price into separate cells.
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83548), this.FittingCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			// The label cell and the text format are separate StringTable entries, so changing one
			// does not change the other.
			infoList.AddRange(new string[] { StringTable.tne(73451), this.FittingCost.Cost.ToString(currency), this.FittingCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.ValveCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83586), this.ValveCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(83634), this.ValveCost.Cost.ToString(currency), this.ValveCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.PipeCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83655), this.PipeCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(83693), this.PipeCost.Cost.ToString(currency), this.PipeCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.InsulationCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83707), this.InsulationCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(83746), this.InsulationCost.Cost.ToString(currency), this.InsulationCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.FlangeCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83767), this.FlangeCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(83804), this.FlangeCost.Cost.ToString(currency), this.FlangeCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.GasketCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83823), this.GasketCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(83871), this.GasketCost.Cost.ToString(currency), this.GasketCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.BoltCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83899), this.BoltCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(83947), this.BoltCost.Cost.ToString(currency), this.BoltCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.SealCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(83976), this.SealCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84012), this.SealCost.Cost.ToString(currency), this.SealCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.FilterCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84029), this.FilterCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84061), this.FilterCost.Cost.ToString(currency), this.FilterCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.StrainerCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84075), this.StrainerCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84103), this.StrainerCost.Cost.ToString(currency), this.StrainerCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		// Probe is handled before Gauge, so its line and row come first in both outputs.
		if (this.ProbeCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84118), this.ProbeCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84143), this.ProbeCost.Cost.ToString(currency), this.ProbeCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.GaugeCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84150), this.GaugeCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84183), this.GaugeCost.Cost.ToString(currency), this.GaugeCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.PumpCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84197), this.PumpCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84225), this.PumpCost.Cost.ToString(currency), this.PumpCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.MotorCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84234), this.MotorCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84275), this.MotorCost.Cost.ToString(currency), this.MotorCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.SensorCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84299), this.SensorCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84336), this.SensorCost.Cost.ToString(currency), this.SensorCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.ControllerCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84352), this.ControllerCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84389), this.ControllerCost.Cost.ToString(currency), this.ControllerCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		// Nozzle text is written by the base class GetNozzleInfo, not here; the nozzle table rows
		// are built below from NozzleCosts.
		breakDownInfo.AppendLine(StringTable.tne(84407));
		base.GetNozzleInfo(breakDownInfo, includeCost, currency);
		// One-cell subtitle row for the nozzle group.
		breakDownList.Add(new List<string>(new string[] { StringTable.tne(84415) }));

		// Nozzle rows follow a fixed order: hot inlet, hot outlet, cold inlet, cold outlet. A flow
		// missing from NozzleCosts adds no row, so a report with only the two hot-side entries
		// gets two rows here.
		if (this.NozzleCosts.ContainsKey(Common.NozzleFlow.HotInlet))
		{
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84422), this.NozzleCosts[Common.NozzleFlow.HotInlet].Cost.ToString(currency), this.NozzleCosts[Common.NozzleFlow.HotInlet].Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.NozzleCosts.ContainsKey(Common.NozzleFlow.HotOutlet))
		{
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84432), this.NozzleCosts[Common.NozzleFlow.HotOutlet].Cost.ToString(currency), this.NozzleCosts[Common.NozzleFlow.HotOutlet].Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.NozzleCosts.ContainsKey(Common.NozzleFlow.ColdInlet))
		{
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84443), this.NozzleCosts[Common.NozzleFlow.ColdInlet].Cost.ToString(currency), this.NozzleCosts[Common.NozzleFlow.ColdInlet].Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.NozzleCosts.ContainsKey(Common.NozzleFlow.ColdOutlet))
		{
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84454), this.NozzleCosts[Common.NozzleFlow.ColdOutlet].Cost.ToString(currency), this.NozzleCosts[Common.NozzleFlow.ColdOutlet].Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		// Heater comes after the nozzles in both the text and the table.
		if (this.HeaterCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84466), this.HeaterCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84497), this.HeaterCost.Cost.ToString(currency), this.HeaterCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		if (this.SpecialCost != null)
		{
			// The blank text line sets the special item apart from the list above; the table gets
			// no matching blank row.
			breakDownInfo.AppendLine("");
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84509), this.SpecialCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(12413), this.SpecialCost.Cost.ToString(currency), this.SpecialCost.Price.ToString(currency) });
			breakDownList.Add(infoList);
		}

		// Three-cell separator row of entry 2013 that closes the material block in the table. The
		// text gets its closing blank line from ToString instead.
		breakDownList.Add(new List<string>(new string[] { StringTable.tne(2013), StringTable.tne(2013), StringTable.tne(2013) }));
	}

	/// <summary>
	/// Adds labor lines to the text and labor rows straight to the static BreakDownLists. The text
	/// heading for this section is written by ToString, so the title here goes only into the table.
	/// </summary>
	public void GetLaborCostInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
	{
		// Title row reusing the section heading entry, padded with two 2013 cells so it has the
		// same three cells as an item row.
		BreakDownLists.Add(new List<string>(new string[] { StringTable.tne(12437), StringTable.tne(2013), StringTable.tne(2013) }));

		if (this.LaborCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84541), this.LaborCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84569), this.LaborCost.Cost.ToString(currency), this.LaborCost.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.LaborExtra != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84587), this.LaborExtra.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84619), this.LaborExtra.Cost.ToString(currency), this.LaborExtra.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.LaborOvertime != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84637), this.LaborOvertime.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84665), this.LaborOvertime.Cost.ToString(currency), this.LaborOvertime.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.LaborTravel != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84685), this.LaborTravel.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84713), this.LaborTravel.Cost.ToString(currency), this.LaborTravel.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.LaborInstall != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84732), this.LaborInstall.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84752), this.LaborInstall.Cost.ToString(currency), this.LaborInstall.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.LaborTesting != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84763), this.LaborTesting.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84787), this.LaborTesting.Cost.ToString(currency), this.LaborTesting.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.LaborCommissioning != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84801), this.LaborCommissioning.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84833), this.LaborCommissioning.Cost.ToString(currency), this.LaborCommissioning.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.LaborInspection != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84857), this.LaborInspection.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84881), this.LaborInspection.Cost.ToString(currency), this.LaborInspection.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.LaborSupervision != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84896), this.LaborSupervision.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(84928), this.LaborSupervision.Cost.ToString(currency), this.LaborSupervision.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.LaborSpecialist != null)
		{
			// As with the special material item, a blank text line comes before the specialist
			// entry, with no matching table row.
			breakDownInfo.AppendLine("");
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84950), this.LaborSpecialist.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(12401), this.LaborSpecialist.Cost.ToString(currency), this.LaborSpecialist.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		// Three-cell separator row closing the labor block in the table.
		BreakDownLists.Add(new List<string>(new string[] { StringTable.tne(2013), StringTable.tne(2013), StringTable.tne(2013) }));
	}

	/// <summary>
	/// Writes the other-cost lines and rows the same way as the labor section. After the closing
	/// separator it appends an OtherFees row, followed by a one-cell row that is the last entry of
	/// the table.
	/// </summary>
	public void OthersCostInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
	{
		// Three-cell title row, built like the labor title row.
		BreakDownLists.Add(new List<string>(new string[] { StringTable.tne(12443), StringTable.tne(2013), StringTable.tne(2013) }));

		if (this.OtherCost != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(84969), this.OtherCost.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(85001), this.OtherCost.Cost.ToString(currency), this.OtherCost.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.OtherFreight != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(85025), this.OtherFreight.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(85056), this.OtherFreight.Cost.ToString(currency), this.OtherFreight.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.OtherHandling != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(85073), this.OtherHandling.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(85092), this.OtherHandling.Cost.ToString(currency), this.OtherHandling.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.OtherStorage != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(85097), this.OtherStorage.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(85140), this.OtherStorage.Cost.ToString(currency), this.OtherStorage.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.OtherInsurance != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(85167), this.OtherInsurance.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(85193), this.OtherInsurance.Cost.ToString(currency), this.OtherInsurance.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.OtherTaxes != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.tne(85202), this.OtherTaxes.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(85234), this.OtherTaxes.Cost.ToString(currency), this.OtherTaxes.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		if (this.OtherMisc != null)
		{
			// A blank text line sets the miscellaneous entry apart, as with the special and
			// specialist entries.
			breakDownInfo.AppendLine("");
			breakDownInfo.AppendLine(string.Format(StringTable.tne(85249), this.OtherMisc.ToString(includeCost, currency)));
			List<string> infoList = new List<string>();
			infoList.AddRange(new string[] { StringTable.tne(12370), this.OtherMisc.Cost.ToString(currency), this.OtherMisc.Price.ToString(currency) });
			BreakDownLists.Add(infoList);
		}

		// This separator ends the optional other-cost items; the rows after it are appended even
		// when every optional item is null.
		BreakDownLists.Add(new List<string>(new string[] { StringTable.tne(2013), StringTable.tne(2013), StringTable.tne(2013) }));

		// OtherFees is read without a null check, so it has to be set before ToString runs. It
		// adds a table row only, with no text line.
		List<string> countInfoList = new List<string>();
		countInfoList.AddRange(new string[] { StringTable.tne(12383), this.OtherFees.Cost.ToString(currency), this.OtherFees.Price.ToString(currency) });
		BreakDownLists.Add(countInfoList);
		// One-cell row that ends the table built for this report.
		BreakDownLists.Add(new List<string>(new string[] { StringTable.tne(2013) }));
	}
}
