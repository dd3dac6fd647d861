/*
 * Builds a breakdown of a quote's cost against its price in two forms at once: a plain-text report
 * returned from ToString, and a table of string rows left in the static CostRows. Each Pricing
 * slot is optional. A null slot is skipped, and a set slot adds one formatted text line and one
 * row of label, cost and price. ToString recreates CostRows and then runs the material, labor and
 * other sections in that order; each opens with a heading line and closes with a blank line.
 * Labels come from StringTable.GetText2 by numeric id, many reached in two arithmetic steps, and
 * the material section also pulls nozzle text and nozzle prices from the base quote.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Derives from PricedQuote, which supplies NozzlePrices and GetNozzleInfo and whose ToString(bool,
/// Currency) is overridden below.
/// </summary>
public class CostBreakdownReport : PricedQuote
{
	/// <summary>
	/// Table form of the last breakdown, shared by every instance. ToString replaces it with a new
	/// list, and GetLaborCostInfo and OthersCostInfo append to it directly, so they throw
	/// NullReferenceException if it was never set. Each row is a list of strings, usually label,
	/// cost and price, sometimes a single heading cell. Because the field is static, a later
	/// ToString call on any quote replaces the rows from an earlier one.
	/// </summary>
	public static List<List<string>> CostRows;

	/// <summary>
	/// Every Pricing slot here is optional. Null leaves the item out of both the text and the
	/// table, and each slot is read by exactly one of the three section methods.
	/// </summary>
	private Pricing primaryMaterial;

	private Pricing secondaryMaterial;

	private Pricing tertiaryMaterial;

	private Pricing gasketMaterial;

	private Pricing boltMaterial;

	private Pricing coatingMaterial;

	private Pricing insulationMaterial;

	private Pricing packingMaterial;

	private Pricing sealMaterial;

	private Pricing supportMaterial;

	private Pricing flangeMaterial;

	private Pricing nozzleMaterial;

	private Pricing linerMaterial;

	private Pricing plateMaterial;

	private Pricing tubeMaterial;

	private Pricing accessoryMaterial;

	private Pricing shellMaterial;

	private Pricing headMaterial;

	private Pricing baffleMaterial;

	private Pricing manwayMaterial;

	private Pricing extraMaterial;

	private Pricing laborBase;

	private Pricing laborFabrication;

	private Pricing laborAssembly;

	private Pricing laborWelding;

	private Pricing laborInspection;

	private Pricing laborContingency;

	private Pricing laborTesting;

	private Pricing laborPainting;

	private Pricing laborInstallation;

	private Pricing laborSealing;

	private Pricing laborGrinding;

	private Pricing laborHandling;

	private Pricing laborFinishing;

	private Pricing laborPackaging;

	private Pricing otherBase;

	private Pricing otherFreight;

	private Pricing otherPermit;

	private Pricing otherTaxes;

	private Pricing otherInsurance;

	private Pricing otherSurcharge;

	private Pricing otherAllowance;

	private Pricing otherReserve;

	public CostBreakdownReport()
	{
	}

	/// <summary>
	/// Runs Bootstrapper.Initialize once, before the first instance is created or any static member
	/// such as CostRows is touched.
	/// </summary>
	static CostBreakdownReport()
	{
		Bootstrapper.Initialize();
	}

	/// <summary>
	/// All properties below are plain get/set wrappers with no checks; assigning null removes that
	/// item's line and row from the next breakdown.
	/// </summary>
	public Pricing PrimaryMaterial
	{
		get
		{
			return primaryMaterial;
		}
		set
		{
			primaryMaterial = value;
		}
	}

	public Pricing SecondaryMaterial
	{
		get
		{
			return secondaryMaterial;
		}
		set
		{
			secondaryMaterial = value;
		}
	}

	public Pricing TertiaryMaterial
	{
		get
		{
			return tertiaryMaterial;
		}
		set
		{
			tertiaryMaterial = value;
		}
	}

	public Pricing GasketMaterial
	{
		get
		{
			return gasketMaterial;
		}
		set
		{
			gasketMaterial = value;
		}
	}

	public Pricing BoltMaterial
	{
		get
		{
			return boltMaterial;
		}
		set
		{
			boltMaterial = value;
		}
	}

	public Pricing CoatingMaterial
	{
		get
		{
			return coatingMaterial;
		}
		set
		{
			coatingMaterial = value;
		}
	}

	public Pricing InsulationMaterial
	{
		get
		{
			return insulationMaterial;
		}
		set
		{
			insulationMaterial = value;
		}
	}

	public Pricing PackingMaterial
	{
		get
		{
			return packingMaterial;
		}
		set
		{
			packingMaterial = value;
		}
	}

	public Pricing SealMaterial
	{
		get
		{
			return sealMaterial;
		}
		set
		{
			sealMaterial = value;
		}
	}

	public Pricing SupportMaterial
	{
		get
		{
			return supportMaterial;
		}
		set
		{
			supportMaterial = value;
		}
	}

	public Pricing FlangeMaterial
	{
		get
		{
			return flangeMaterial;
		}
		set
		{
			flangeMaterial = value;
		}
	}

	public Pricing NozzleMaterial
	{
		get
		{
			return nozzleMaterial;
		}
		set
		{
			nozzleMaterial = value;
		}
	}

	public Pricing LinerMaterial
	{
		get
		{
			return linerMaterial;
		}
		set
		{
			linerMaterial = value;
		}
	}

	public Pricing PlateMaterial
	{
		get
		{
			return plateMaterial;
		}
		set
		{
			plateMaterial = value;
		}
	}

	public Pricing TubeMaterial
	{
		get
		{
			return tubeMaterial;
		}
		set
		{
			tubeMaterial = value;
		}
	}

	public Pricing AccessoryMaterial
	{
		get
		{
			return accessoryMaterial;
		}
		set
		{
			accessoryMaterial = value;
		}
	}

	public Pricing ShellMaterial
	{
		get
		{
			return shellMaterial;
		}
		set
		{
			shellMaterial = value;
		}
	}

	public Pricing HeadMaterial
	{
		get
		{
			return headMaterial;
		}
		set
		{
			headMaterial = value;
		}
	}

	public Pricing BaffleMaterial
	{
		get
		{
			return baffleMaterial;
		}
		set
		{
			baffleMaterial = value;
		}
	}

	public Pricing ManwayMaterial
	{
		get
		{
			return manwayMaterial;
		}
		set
		{
			manwayMaterial = value;
		}
	}

	public Pricing ExtraMaterial
	{
		get
		{
			return extraMaterial;
		}
		set
		{
			extraMaterial = value;
		}
	}

	public Pricing LaborBase
	{
		get
		{
			return laborBase;
		}
		set
		{
			laborBase = value;
		}
	}

	public Pricing LaborFabrication
	{
		get
		{
			return laborFabrication;
		}
		set
		{
			laborFabrication = value;
		}
	}

	public Pricing LaborAssembly
	{
		get
		{
			return laborAssembly;
		}
		set
		{
			laborAssembly = value;
		}
	}

	public Pricing LaborWelding
	{
		get
		{
			return laborWelding;
		}
		set
		{
			laborWelding = value;
		}
	}

	public Pricing LaborInspection
	{
		get
		{
			return laborInspection;
		}
		set
		{
			laborInspection = value;
		}
	}

	public Pricing LaborContingency
	{
		get
		{
			return laborContingency;
		}
		set
		{
			laborContingency = value;
		}
	}

	public Pricing LaborTesting
	{
		get
		{
			return laborTesting;
		}
		set
		{
			laborTesting = value;
		}
	}

	public Pricing LaborPainting
	{
		get
		{
			return laborPainting;
		}
		set
		{
			laborPainting = value;
		}
	}

	public Pricing LaborInstallation
	{
		get
		{
			return laborInstallation;
		}
		set
		{
			laborInstallation = value;
		}
	}

	public Pricing LaborSealing
	{
		get
		{
			return laborSealing;
		}
		set
		{
			laborSealing = value;
		}
	}

	public Pricing LaborGrinding
	{
		get
		{
			return laborGrinding;
		}
		set
		{
			laborGrinding = value;
		}
	}

	public Pricing LaborHandling
	{
		get
		{
			return laborHandling;
		}
		set
		{
			laborHandling = value;
		}
	}

	public Pricing LaborFinishing
	{
		get
		{
			return laborFinishing;
		}
		set
		{
			laborFinishing = value;
		}
	}

	public Pricing LaborPackaging
	{
		get
		{
			return laborPackaging;
		}
		set
		{
			laborPackaging = value;
		}
	}

	public Pricing OtherBase
	{
		get
		{
			return otherBase;
		}
		set
		{
			otherBase = value;
		}
	}

	public Pricing OtherFreight
	{
		get
		{
			return otherFreight;
		}
		set
		{
			otherFreight = value;
		}
	}

	public Pricing OtherPermit
	{
		get
		{
			return otherPermit;
		}
		set
		{
			otherPermit = value;
		}
	}

	public Pricing OtherTaxes
	{
		get
		{
			return otherTaxes;
		}
		set
		{
			otherTaxes = value;
		}
	}

	public Pricing OtherInsurance
	{
		get
		{
			return otherInsurance;
		}
		set
		{
			otherInsurance = value;
		}
	}

	public Pricing OtherSurcharge
	{
		get
		{
			return otherSurcharge;
		}
		set
		{
			otherSurcharge = value;
		}
	}

	public Pricing OtherAllowance
	{
		get
		{
			return otherAllowance;
		}
		set
		{
			otherAllowance = value;
		}
	}

	public Pricing OtherReserve
	{
		get
		{
			return otherReserve;
		}
		set
		{
			otherReserve = value;
		}
	}

	/// <summary>
	/// Order matters here. CostRows is recreated before the section methods run, and the material
	/// rows come first because GetMaterialCostInfo receives the list as an argument while the other
	/// two append to CostRows themselves. includeCost only reaches the text formatting; the table
	/// rows always carry both cost and price.
	/// </summary>
	public override string ToString(bool includeCost, HxData.Model.Currency currency)
	{
		var breakDownInfo = new StringBuilder();

		// The list is replaced, not cleared, so a caller still holding the previous CostRows keeps
		// its old rows.
		CostRows = new List<List<string>>();
		breakDownInfo.AppendLine(StringTable.GetText2(82166));
		GetMaterialCostInfo(breakDownInfo, includeCost, currency, CostRows);
		breakDownInfo.AppendLine();
		breakDownInfo.AppendLine(StringTable.GetText2(12431));
		GetLaborCostInfo(breakDownInfo, includeCost, currency);
		breakDownInfo.AppendLine();
		breakDownInfo.AppendLine(StringTable.GetText2(12437));
		OthersCostInfo(breakDownInfo, includeCost, currency);
		breakDownInfo.AppendLine();
		return breakDownInfo.ToString();
	}

	/// <summary>
	/// Writes material text into breakDownInfo and matching rows into breakDownList, in a fixed
	/// order that differs from the field order: tube precedes plate, and the nozzle block sits
	/// between manway and accessory. A null slot adds nothing. The list always closes with a row of
	/// three filler cells from id 2013.
	/// </summary>
	public void GetMaterialCostInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency, List<List<string>> breakDownList)
	{
		// Holds the text id for the next label. Each id is reached in two steps, a start value and
		// then an addition or subtraction.
		int circleDeterminationOffset;
		
		List<string> breakDownItems = default;
		List<string> breakDownItems1 = default;
		List<string> breakDownItems2 = default;
		List<string> breakDownItems3 = default;
		List<string> breakDownItems4 = default;
		List<string> breakDownItems5 = default;
		List<string> breakDownItems6 = default;
		List<string> breakDownItems7 = default;
		List<string> breakDownItems8 = default;
		List<string> breakDownItems9 = default;
		List<string> breakDownItems10 = default;
		List<string> breakDownItems11 = default;
		List<string> breakDownItems12 = default;
		List<string> breakDownItems13 = default;
		List<string> breakDownItems14 = default;
		List<string> breakDownItems15 = default;
		List<string> breakDownItems16 = default;
		List<string> breakDownItems17 = default;
		List<string> breakDownItems18 = default;
		List<string> breakDownItems19 = default;
		List<string> breakDownItems20 = default;
		List<string> breakDownItems21 = default;
		List<string> breakDownItems22 = default;
		List<string> breakDownItems23 = default;
		List<string> breakDownItems24 = default;

		// Blank line right after the material heading that ToString already wrote.
		breakDownInfo.AppendLine();

		// -42179 + 44192 gives 2013, the same id as the filler cells. So the header row starts
		// with that text, followed by two column titles built around the currency value.
		circleDeterminationOffset = -42179;
		circleDeterminationOffset += 44192;
		breakDownList.Add(new List<string> {StringTable.GetText2(circleDeterminationOffset), $"{StringTable.GetText2(81986)}{currency}{StringTable.GetText2(24101)}", $"{StringTable.GetText2(81992)}{currency}{StringTable.GetText2(24101)}"});
		// 53521 - 41099 gives 12422, a one-cell row placed ahead of the material rows.
		circleDeterminationOffset = 53521;
		circleDeterminationOffset -= 41099;
		breakDownList.Add(new List<string> {StringTable.GetText2(circleDeterminationOffset)});

		// The primary text line prints Cost.Value and Price.Value rounded to two places with the
		// default ToString, with no currency formatting. For example, 1234.5678 becomes 1234.57,
		// using the current culture's separator. The table row still uses Cost.ToString(currency).
		if (PrimaryMaterial != null)
		{
			breakDownInfo.AppendLine(
				string.Format(StringTable.GetText2(82176), Math.Round(PrimaryMaterial.Cost.Value, 2).ToString(), Math.Round(PrimaryMaterial.Price.Value, 2).ToString())
			);
			circleDeterminationOffset = 30410;
			breakDownItems = new List<string>();
			// 30410 + 51793 = 82203 is the row label; the text line uses a separate id, 82176.
			circleDeterminationOffset += 51793;
			breakDownItems.AddRange(new []{StringTable.GetText2(circleDeterminationOffset), PrimaryMaterial.Cost.ToString(currency), PrimaryMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems);
		}

		// Unlike primary, the secondary text line passes Cost and Price already formatted with the
		// currency.
		if (SecondaryMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82222), SecondaryMaterial.Cost.ToString(currency),
				SecondaryMaterial.Price.ToString(currency)));
			circleDeterminationOffset = 34693;
			breakDownItems1 = new List<string>();
			// Assigning the result of += back to the same variable leaves the plain sum: 34693 +
			// 47561 = 82254.
			circleDeterminationOffset = circleDeterminationOffset += 47561;
			breakDownItems1.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), SecondaryMaterial.Cost.ToString(currency), SecondaryMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems1);
		}

		// Tertiary follows the primary style, with rounded raw values in the text line and
		// currency-formatted cells in the row.
		if (TertiaryMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82277), Math.Round(TertiaryMaterial.Cost.Value, 2).ToString(), Math.Round(TertiaryMaterial.Price.Value, 2).ToString()));
			circleDeterminationOffset = 31417;
			breakDownItems2 = new List<string>();
			circleDeterminationOffset = circleDeterminationOffset += 50888;
			breakDownItems2.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), TertiaryMaterial.Cost.ToString(currency), TertiaryMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems2);
		}

		// From here on, most text lines pass the whole Pricing through ToString(includeCost,
		// currency) as a single format argument, so that call decides whether the cost appears in
		// the text.
		if (GasketMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82325), GasketMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 29762;
			breakDownItems3 = new List<string>();
			circleDeterminationOffset = circleDeterminationOffset += 42404;
			breakDownItems3.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), GasketMaterial.Cost.ToString(currency), GasketMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems3);
		}

		if (BoltMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82363), BoltMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 35934;
			breakDownItems4 = new List<string>();
			circleDeterminationOffset = circleDeterminationOffset += 46477;
			breakDownItems4.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), BoltMaterial.Cost.ToString(currency), BoltMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems4);
		}

		// Same shape as the blocks before it; the label is 28936 + 53534 = 82470.
		if (CoatingMaterial != null)
		{
			breakDownInfo.AppendLine(
				string.Format(StringTable.GetText2(82432), CoatingMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 28936;
			breakDownItems5 = new List<string>();
			circleDeterminationOffset += 53534;
			breakDownItems5.AddRange(new []{StringTable.GetText2(circleDeterminationOffset), CoatingMaterial.Cost.ToString(currency), CoatingMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems5);
		}

		if (InsulationMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82484), InsulationMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 38789;
			breakDownItems6 = new List<string>();
			circleDeterminationOffset += 43734;
			breakDownItems6.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), InsulationMaterial.Cost.ToString(currency), InsulationMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems6);
		}

		if (PackingMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82544), PackingMaterial.ToString(includeCost, currency)));
			// Here the start value is larger and the step subtracts: 123726 - 41145 = 82581.
			circleDeterminationOffset = 123726;
			breakDownItems7 = new List<string>();
			circleDeterminationOffset -= 41145;
			breakDownItems7.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), PackingMaterial.Cost.ToString(currency), PackingMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems7);
		}

		if (SealMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82600), SealMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 31653;
			breakDownItems8 = new List<string>();
			circleDeterminationOffset += 50995;
			breakDownItems8.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), SealMaterial.Cost.ToString(currency), SealMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems8);
		}

		if (SupportMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82676), SupportMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 26990;
			breakDownItems9 = new List<string>();
			circleDeterminationOffset += 55734;
			breakDownItems9.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), SupportMaterial.Cost.ToString(currency), SupportMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems9);
		}

		if (FlangeMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82753), FlangeMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 33570;
			breakDownItems10 = new List<string>();
			circleDeterminationOffset += 49219;
			breakDownItems10.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), FlangeMaterial.Cost.ToString(currency), FlangeMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems10);
		}

		if (NozzleMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82806), NozzleMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 39273;
			breakDownItems11 = new List<string>();
			circleDeterminationOffset += 43565;
			breakDownItems11.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), NozzleMaterial.Cost.ToString(currency), NozzleMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems11);
		}

		if (LinerMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82852), LinerMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 33442;
			breakDownItems12 = new List<string>();
			circleDeterminationOffset += 49438;
			breakDownItems12.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), LinerMaterial.Cost.ToString(currency), LinerMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems12);
		}

		if (TubeMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82895), TubeMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 21573;
			breakDownItems13 = new List<string>();
			circleDeterminationOffset += 61347;
			breakDownItems13.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), TubeMaterial.Cost.ToString(currency), TubeMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems13);
		}

		// Plate is written after tube, so its row follows the tube row in the table.
		if (PlateMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82927), PlateMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 32442;
			breakDownItems14 = new List<string>();
			circleDeterminationOffset += 50518;
			breakDownItems14.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), PlateMaterial.Cost.ToString(currency), PlateMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems14);
		}

		if (ShellMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(82974), ShellMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 29742;
			breakDownItems15 = new List<string>();
			circleDeterminationOffset += 53260;
			breakDownItems15.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), ShellMaterial.Cost.ToString(currency), ShellMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems15);
		}

		if (HeadMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83011), HeadMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 32978;
			// Each numbered local belongs to exactly one block, so their numbering need not follow
			// the slot order.
			breakDownItems24 = new List<string>();
			circleDeterminationOffset += 50074;
			breakDownItems24.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), HeadMaterial.Cost.ToString(currency), HeadMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems24);
		}

		if (BaffleMaterial != null)
		{
			breakDownInfo.AppendLine(
				string.Format(StringTable.GetText2(83076), BaffleMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 35490;
			breakDownItems16 = new List<string>();
			circleDeterminationOffset += 47623;
			breakDownItems16.AddRange(new []{StringTable.GetText2(circleDeterminationOffset), BaffleMaterial.Cost.ToString(currency), BaffleMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems16);
		}

		if (ManwayMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83129), ManwayMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 24434;
			breakDownItems17 = new List<string>();
			circleDeterminationOffset += 58732;
			breakDownItems17.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), ManwayMaterial.Cost.ToString(currency), ManwayMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems17);
		}

		// The nozzle block runs unconditionally: a heading line, then whatever base.GetNozzleInfo
		// appends to the text, then a one-cell heading row (38686 + 44506 = 83192). The local is
		// set before the base call and adjusted after it, and the call cannot change it.
		breakDownInfo.AppendLine(StringTable.GetText2(83184));
		circleDeterminationOffset = 38686;
		base.GetNozzleInfo(breakDownInfo, includeCost, currency);
		circleDeterminationOffset += 44506;
		breakDownList.Add(new List<string> {StringTable.GetText2(circleDeterminationOffset)});

		// Nozzle rows come from the base NozzlePrices map, checked key by key, so a missing flow
		// adds no row. The order is fixed as hot inlet, hot outlet, cold inlet, cold outlet,
		// whatever the map's own order. No text lines are written here; GetNozzleInfo produced the
		// nozzle text.
		if (NozzlePrices.ContainsKey(Common.NozzleFlow.HotInlet))
		{
			breakDownItems18 = new List<string>();
			circleDeterminationOffset = 35872;
			circleDeterminationOffset += 47327;
			breakDownItems18.AddRange(new []{StringTable.GetText2(circleDeterminationOffset), NozzlePrices[Common.NozzleFlow.HotInlet].Cost.ToString(currency), NozzlePrices[Common.NozzleFlow.HotInlet].Price.ToString(currency)});
			breakDownList.Add(breakDownItems18);
		}

		if (NozzlePrices.ContainsKey(Common.NozzleFlow.HotOutlet))
		{
			breakDownItems19 = new List<string>();
			circleDeterminationOffset = 38640;
			circleDeterminationOffset = circleDeterminationOffset += 44569;
			breakDownItems19.AddRange(new[]
			{
				StringTable.GetText2(circleDeterminationOffset), NozzlePrices[Common.NozzleFlow.HotOutlet].Cost.ToString(currency),
				NozzlePrices[Common.NozzleFlow.HotOutlet].Price.ToString(currency)
			});
			breakDownList.Add(breakDownItems19);
		}

		if (NozzlePrices.ContainsKey(Common.NozzleFlow.ColdInlet))
		{
			breakDownItems20 = new List<string>();
			circleDeterminationOffset = 35168;
			circleDeterminationOffset = circleDeterminationOffset += 48052;
			breakDownItems20.AddRange(new[]
			{
				StringTable.GetText2(circleDeterminationOffset), NozzlePrices[Common.NozzleFlow.ColdInlet].Cost.ToString(currency),
				NozzlePrices[Common.NozzleFlow.ColdInlet].Price.ToString(currency)
			});
			breakDownList.Add(breakDownItems20);
		}

		if (NozzlePrices.ContainsKey(Common.NozzleFlow.ColdOutlet))
		{
			breakDownItems21 = new List<string>();
			circleDeterminationOffset = 23523;
			circleDeterminationOffset += 59708;
			breakDownItems21.AddRange(new[]
			{
				StringTable.GetText2(circleDeterminationOffset), NozzlePrices[Common.NozzleFlow.ColdOutlet].Cost.ToString(currency),
				NozzlePrices[Common.NozzleFlow.ColdOutlet].Price.ToString(currency)
			});
			breakDownList.Add(breakDownItems21);
		}

		// Accessory is placed after the nozzle rows, so its row follows them in the table.
		if (AccessoryMaterial != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83243), AccessoryMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = 28693;
			breakDownItems22 = new List<string>();
			circleDeterminationOffset += 54581;
			breakDownItems22.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), AccessoryMaterial.Cost.ToString(currency), AccessoryMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems22);
		}

		// Extra material gets a blank text line first. Both ids come from the local: 30501 + 52785
		// = 83286 is the text format, and -37236 + 49643 = 12407 is the row label.
		if (ExtraMaterial != null)
		{
			breakDownInfo.AppendLine("");
			circleDeterminationOffset = 30501;
			circleDeterminationOffset += 52785;
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(circleDeterminationOffset), ExtraMaterial.ToString(includeCost, currency)));
			circleDeterminationOffset = -37236;
			breakDownItems23 = new List<string>();
			circleDeterminationOffset += 49643;
			breakDownItems23.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), ExtraMaterial.Cost.ToString(currency), ExtraMaterial.Price.ToString(currency)});
			breakDownList.Add(breakDownItems23);
		}

		// The closing filler row of three identical cells marks the end of the material block in
		// the table.
		breakDownList.Add(new List<string> {StringTable.GetText2(2013), StringTable.GetText2(2013), StringTable.GetText2(2013)});
	}

	/// <summary>
	/// Follows the material pattern but appends straight to the static CostRows, so it must run
	/// after CostRows exists, normally via ToString. It reads base, fabrication, assembly, welding,
	/// inspection, testing, painting, installation, finishing and packaging, in that order.
	/// </summary>
	public void GetLaborCostInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
	{
		int circleDeterminationOffset;
		
		List<string> laborItems = default;
		List<string> laborItems1 = default;
		List<string> laborItems2 = default;
		List<string> laborItems3 = default;
		List<string> laborItems4 = default;
		List<string> laborItems5 = default;
		List<string> laborItems6 = default;
		List<string> laborItems7 = default;
		List<string> laborItems8 = default;
		List<string> laborItems9 = default;

		// The labor heading row reuses id 12431, the text ToString writes as the labor heading
		// line, padded with two filler cells to keep three columns.
		CostRows.Add(new List<string> {StringTable.GetText2(12431), StringTable.GetText2(2013), StringTable.GetText2(2013)});
		if (LaborBase != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83318), LaborBase.ToString(includeCost, currency)));

			circleDeterminationOffset = 22764;
			laborItems = new List<string>();
			// 22764 + 60582 = 83346.
			circleDeterminationOffset = circleDeterminationOffset += 60582;
			laborItems.AddRange(new[]
			{
				StringTable.GetText2(circleDeterminationOffset), LaborBase.Cost.ToString(currency), LaborBase.Price.ToString(currency)
			});
			CostRows.Add(laborItems);
		}

		if (LaborFabrication != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83364), LaborFabrication.ToString(includeCost, currency)));
			circleDeterminationOffset = 31337;
			laborItems1 = new List<string>();
			circleDeterminationOffset += 52059;
			laborItems1.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), LaborFabrication.Cost.ToString(currency), LaborFabrication.Price.ToString(currency)});
			CostRows.Add(laborItems1);
		}

		if (LaborAssembly != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83414), LaborAssembly.ToString(includeCost, currency)));
			circleDeterminationOffset = 32292;
			laborItems2 = new List<string>();
			circleDeterminationOffset += 51150;
			laborItems2.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), LaborAssembly.Cost.ToString(currency), LaborAssembly.Price.ToString(currency)});
			CostRows.Add(laborItems2);
		}

		// 22938 + 60552 = 83490 labels the welding row.
		if (LaborWelding != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83462), LaborWelding.ToString(includeCost, currency)));
			circleDeterminationOffset = 22938;
			laborItems3 = new List<string>();
			circleDeterminationOffset += 60552;
			laborItems3.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), LaborWelding.Cost.ToString(currency), LaborWelding.Price.ToString(currency)});
			CostRows.Add(laborItems3);
		}

		if (LaborInspection != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83509), LaborInspection.ToString(includeCost, currency)));
			circleDeterminationOffset = 39998;
			laborItems4 = new List<string>();
			circleDeterminationOffset += 43531;
			laborItems4.AddRange(new[]
			{
				StringTable.GetText2(circleDeterminationOffset), LaborInspection.Cost.ToString(currency), LaborInspection.Price.ToString(currency)
			});
			CostRows.Add(laborItems4);
		}

		if (LaborTesting != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83540), LaborTesting.ToString(includeCost, currency)));
			circleDeterminationOffset = 28551;
			laborItems5 = new List<string>();
			circleDeterminationOffset += 55013;
			laborItems5.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), LaborTesting.Cost.ToString(currency), LaborTesting.Price.ToString(currency)});
			CostRows.Add(laborItems5);
		}

		if (LaborPainting != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83578), LaborPainting.ToString(includeCost, currency)));
			circleDeterminationOffset = 38227;
			laborItems6 = new List<string>();
			circleDeterminationOffset += 45383;
			laborItems6.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), LaborPainting.Cost.ToString(currency), LaborPainting.Price.ToString(currency)});
			CostRows.Add(laborItems6);
		}

		if (LaborInstallation != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83634), LaborInstallation.ToString(includeCost, currency)));
			circleDeterminationOffset = 34357;
			laborItems7 = new List<string>();
			circleDeterminationOffset += 49301;
			laborItems7.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), LaborInstallation.Cost.ToString(currency), LaborInstallation.Price.ToString(currency)});
			CostRows.Add(laborItems7);
		}

		if (LaborFinishing != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83673), LaborFinishing.ToString(includeCost, currency)));
			circleDeterminationOffset = 33286;
			laborItems8 = new List<string>();
			// Plain addition here; the result, 33286 + 50419 = 83705, matches what += gives
			// elsewhere.
			circleDeterminationOffset = circleDeterminationOffset + 50419;
			laborItems8.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), LaborFinishing.Cost.ToString(currency), LaborFinishing.Price.ToString(currency)});
			CostRows.Add(laborItems8);
		}

		// Packaging mirrors extra material: a blank line, then a text format id of 25506 + 58221 =
		// 83727 and a row label of -48951 + 61346 = 12395.
		if (LaborPackaging != null)
		{
			breakDownInfo.AppendLine("");
			circleDeterminationOffset = 25506;
			circleDeterminationOffset += 58221;
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(circleDeterminationOffset), LaborPackaging.ToString(includeCost, currency)));
			circleDeterminationOffset = -48951;
			laborItems9 = new List<string>();
			circleDeterminationOffset = circleDeterminationOffset + 61346;
			laborItems9.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), LaborPackaging.Cost.ToString(currency), LaborPackaging.Price.ToString(currency)});
			CostRows.Add(laborItems9);
		}

		// Closing filler row, matching the one at the end of the material block.
		CostRows.Add(new List<string> {StringTable.GetText2(2013), StringTable.GetText2(2013), StringTable.GetText2(2013)});
	}

	/// <summary>
	/// Other charges follow the labor pattern and also append to the static CostRows, so CostRows
	/// must already exist. Reserve is handled apart from the rest: it has no text line, and its row
	/// comes after the closing filler row.
	/// </summary>
	public void OthersCostInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
	{
		int circleDeterminationOffset;
		
		List<string> otherItems = default;
		List<string> otherItems1 = default;
		List<string> otherItems2 = default;
		List<string> otherItems3 = default;
		List<string> otherItems4 = default;
		List<string> otherItems5 = default;

		// The heading row uses id 12437, the same id ToString writes as this section's heading
		// line, padded to three cells.
		CostRows.Add(new List<string> {StringTable.GetText2(12437), StringTable.GetText2(2013), StringTable.GetText2(2013)});
		if (OtherBase != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83746), OtherBase.ToString(includeCost, currency)));
			circleDeterminationOffset = 36277;
			// This block declares its own local instead of an otherItems variable. It is scoped to
			// the if block, so it does not clash with breakDownItems1 further down.
			var breakDownItems = new List<string>();
			circleDeterminationOffset = circleDeterminationOffset + 47501;

			breakDownItems.AddRange(new[]
			{
				StringTable.GetText2(circleDeterminationOffset), OtherBase.Cost.ToString(currency), OtherBase.Price.ToString(currency)
			});
			CostRows.Add(breakDownItems);
		}

		if (OtherFreight != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83802), OtherFreight.ToString(includeCost, currency)));
			circleDeterminationOffset = 36260;
			otherItems = new List<string>();
			circleDeterminationOffset = circleDeterminationOffset + 47573;
			otherItems.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), OtherFreight.Cost.ToString(currency), OtherFreight.Price.ToString(currency)});
			CostRows.Add(otherItems);
		}

		if (OtherPermit != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83850), OtherPermit.ToString(includeCost, currency)));
			circleDeterminationOffset = 36020;
			otherItems1 = new List<string>();
			circleDeterminationOffset += 47849;
			otherItems1.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), OtherPermit.Cost.ToString(currency), OtherPermit.Price.ToString(currency)});
			CostRows.Add(otherItems1);
		}

		// 34071 + 49846 = 83917 labels the taxes row.
		if (OtherTaxes != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83874), OtherTaxes.ToString(includeCost, currency)));
			circleDeterminationOffset = 34071;
			otherItems2 = new List<string>();
			circleDeterminationOffset += 49846;
			otherItems2.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), OtherTaxes.Cost.ToString(currency), OtherTaxes.Price.ToString(currency)});
			CostRows.Add(otherItems2);
		}

		if (OtherInsurance != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83944), OtherInsurance.ToString(includeCost, currency)));
			circleDeterminationOffset = 35207;
			otherItems3 = new List<string>();
			circleDeterminationOffset += 48763;
			otherItems3.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), OtherInsurance.Cost.ToString(currency), OtherInsurance.Price.ToString(currency)});
			CostRows.Add(otherItems3);
		}

		if (OtherSurcharge != null)
		{
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(83979), OtherSurcharge.ToString(includeCost, currency)));
			circleDeterminationOffset = 23003;
			otherItems4 = new List<string>();
			circleDeterminationOffset += 61008;
			otherItems4.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), OtherSurcharge.Cost.ToString(currency), OtherSurcharge.Price.ToString(currency)});
			CostRows.Add(otherItems4);
		}

		// Allowance gets a blank line first, then text id 41325 + 42701 = 84026 and row label
		// -31659 + 44023 = 12364.
		if (OtherAllowance != null)
		{
			breakDownInfo.AppendLine("");
			circleDeterminationOffset = 41325;
			circleDeterminationOffset += 42701;
			breakDownInfo.AppendLine(string.Format(StringTable.GetText2(circleDeterminationOffset), OtherAllowance.ToString(includeCost, currency)));
			circleDeterminationOffset = -31659;
			otherItems5 = new List<string>();
			circleDeterminationOffset = circleDeterminationOffset + 44023;
			otherItems5.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), OtherAllowance.Cost.ToString(currency), OtherAllowance.Price.ToString(currency)});
			CostRows.Add(otherItems5);
		}

		CostRows.Add(new List<string> {StringTable.GetText2(2013), StringTable.GetText2(2013), StringTable.GetText2(2013)});
		// The label id -33104 + 45481 = 12377 and the list are prepared even when reserve is null.
		// In that case the list is discarded and no row is added.
		circleDeterminationOffset = -33104;
		var breakDownItems1 = new List<string>();
		circleDeterminationOffset = circleDeterminationOffset + 45481;
		if (OtherReserve != null)
		{
			breakDownItems1.AddRange(new[]
				{StringTable.GetText2(circleDeterminationOffset), OtherReserve.Cost.ToString(currency), OtherReserve.Price.ToString(currency)});
			CostRows.Add(breakDownItems1);
		}
		// -39745 + 41758 = 2013, so the table always ends with a one-cell row holding the filler
		// text, whether or not any other charge was set.
		circleDeterminationOffset = -39745;
		circleDeterminationOffset += 41758;
		CostRows.Add(new List<string> {StringTable.GetText2(circleDeterminationOffset)});
	}
}
