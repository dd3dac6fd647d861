/*
 * Builds a text breakdown of a heat exchanger's cost. It has a plate pack section (unit price
 * times plate count) and a section with one line per nozzle. Callers fill PlatePackCost,
 * PlateCount and NozzleCosts, then call ToString(includeCost, currency). That call runs
 * GetPlatePackInfo and then GetNozzleInfo into one StringBuilder. Each Pricing2 formats itself
 * with the same includeCost and currency.
 */
using System.Collections.Generic;
using System.Text;
using Common;
using HxData.Model;

public class ExchangerSummary {
	private Pricing2 platePackCost;
	private int plateCount;
	/// <summary>
	/// Holds at most one cost per flow position; positions without an entry produce no line.
	/// </summary>
	private Dictionary<NozzleFlow, Pricing2> nozzleCosts;
	public ExchangerSummary() {
		NozzleCosts = new Dictionary<NozzleFlow, Pricing2>();
	}
	public Pricing2 PlatePackCost {
		get { return platePackCost; }
		set { platePackCost = value; }
	}
	public int PlateCount {
		get { return plateCount; }
		set { plateCount = value; }
	}
	public Dictionary<NozzleFlow, Pricing2> NozzleCosts {
		get { return nozzleCosts; }
		set { nozzleCosts = value; }
	}
	/// <summary>
	/// Each section header is written even when its section adds no lines, and each section ends
	/// with a blank line.
	/// </summary>
	public virtual string ToString(bool includeCost, Currency currency) {
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(StringTable.tne(82791));
		GetPlatePackInfo(stringBuilder, includeCost, currency);
		stringBuilder.AppendLine();
		stringBuilder.AppendLine(StringTable.tne(82802));
		GetNozzleInfo(stringBuilder, includeCost, currency);
		stringBuilder.AppendLine();
		return stringBuilder.ToString();
	}
	public virtual void GetNozzleInfo(StringBuilder breakDownInfo, bool includeCost, Currency currency) {
		// Lines appear in the order hot inlet, hot outlet, cold inlet, cold outlet, whatever order
		// the dictionary was filled in.
		if (NozzleCosts.ContainsKey(NozzleFlow.HotInlet)) {
			breakDownInfo.AppendLine(string.Format(StringTable.tne(82810), NozzleCosts[NozzleFlow.HotInlet].ToString(includeCost, currency)));
		}
		if (NozzleCosts.ContainsKey(NozzleFlow.HotOutlet)) {
			breakDownInfo.AppendLine(string.Format(StringTable.tne(82829), NozzleCosts[NozzleFlow.HotOutlet].ToString(includeCost, currency)));
		}
		if (NozzleCosts.ContainsKey(NozzleFlow.ColdInlet)) {
			breakDownInfo.AppendLine(string.Format(StringTable.tne(82848), NozzleCosts[NozzleFlow.ColdInlet].ToString(includeCost, currency)));
		}
		if (NozzleCosts.ContainsKey(NozzleFlow.ColdOutlet)) {
			breakDownInfo.AppendLine(string.Format(StringTable.tne(82867), NozzleCosts[NozzleFlow.ColdOutlet].ToString(includeCost, currency)));
		}
	}
	public virtual void GetPlatePackInfo(StringBuilder breakDownInfo, bool includeCost, Currency currency) {
		// With no plate pack cost, the whole plate line is omitted rather than printed with a
		// zero.
		if (PlatePackCost != null) {
			// Uses Pricing2's multiplication by an int: for 40 plates the line shows 40, the unit
			// price, and that price times 40.
			var cost = PlatePackCost * PlateCount;
			breakDownInfo.AppendLine(string.Format(StringTable.tne(82886), PlateCount, PlatePackCost.ToString(includeCost, currency), cost.ToString(includeCost, currency)));
		}
	}
}
