using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Common;
using Measurements;

/// <summary>
/// Price breakdown of a plate pack: the price per plate, the number of plates and the nozzle prices.
/// The summary's lines in Pricing, so a construction's Breakdown holds either kind.
/// </summary>
public class PricedQuote : ExchangerSummary
{
    /// <summary>
    /// Holds the per-plate price exposed as UnitPrice. _numberOfPlates is exposed as Quantity.
    /// </summary>
    private Pricing _frame;
    private int _numberOfPlates;
    private Dictionary<NozzleFlow, Pricing> _nozzles;

    public PricedQuote()
    {
        // Starts as an empty map so GetNozzleInfo can test keys. Assigning null through the setter
        // makes GetNozzleInfo throw.
        this.NozzlePrices = new Dictionary<NozzleFlow, Pricing>();
    }

    public Pricing UnitPrice
    {
        get
        {
            return this._frame;
        }

        set
        {
            this._frame = value;
        }
    }

    public int Quantity
    {
        get
        {
            return this._numberOfPlates;
        }

        set
        {
            this._numberOfPlates = value;
        }
    }

    /// <summary>
    /// Prices of the hot inlet, hot outlet, cold inlet, and cold outlet nozzles.
    /// </summary>
    public Dictionary<NozzleFlow, Pricing> NozzlePrices
    {
        get
        {
            return this._nozzles;
        }

        set
        {
            this._nozzles = value;
        }
    }

    /// <summary>
    /// Prints information about the selected plate pack to a multiline textbox.
    /// </summary>
    public override string ToString(bool includeCost, HxData.Model.Currency currency)
    {
        StringBuilder breakDownInfo = new StringBuilder();

        breakDownInfo.AppendLine("General Information");
        // The plate-pack section comes first, then the nozzle heading and lines, and each section
        // is followed by a blank line.
        GetPlatePackInfo(breakDownInfo, includeCost, currency);
        breakDownInfo.AppendLine();
        breakDownInfo.AppendLine(StringTable.GetText2(81587));
        GetNozzleInfo(breakDownInfo, includeCost, currency);

        breakDownInfo.AppendLine();
        return breakDownInfo.ToString();
    }

    /// <summary>
    /// Lines are written in a fixed order: hot inlet, hot outlet, cold inlet, cold outlet. A
    /// missing key only omits its own line.
    /// </summary>
    public override void GetNozzleInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
    {
        /* Set the string options for the hot and cold nozzles. */
        if (this.NozzlePrices.ContainsKey(NozzleFlow.HotInlet))
            breakDownInfo.AppendLine(String.Format("- Hot-Inlet Nozzle: {0}", this.NozzlePrices[NozzleFlow.HotInlet].ToString(includeCost, currency)));
        if (this.NozzlePrices.ContainsKey(NozzleFlow.HotOutlet))
            breakDownInfo.AppendLine(String.Format("- Hot-Outlet Nozzle: {0}", this.NozzlePrices[NozzleFlow.HotOutlet].ToString(includeCost, currency)));

        if (this.NozzlePrices.ContainsKey(NozzleFlow.ColdInlet))
            breakDownInfo.AppendLine(String.Format("- Cold-Inlet Nozzle: {0}", this.NozzlePrices[NozzleFlow.ColdInlet].ToString(includeCost, currency)));
        if (this.NozzlePrices.ContainsKey(NozzleFlow.ColdOutlet))
            breakDownInfo.AppendLine(String.Format("- Cold-Outlet Nozzle: {0}", this.NozzlePrices[NozzleFlow.ColdOutlet].ToString(includeCost, currency)));
    }

    public override void GetPlatePackInfo(StringBuilder breakDownInfo, bool includeCost, HxData.Model.Currency currency)
    {
        // With no UnitPrice, the plate-pack line is left out entirely.
        if (this.UnitPrice != null)
        {
            // Quantity is cast to double for the multiply, so 40 plates gives UnitPrice * 40.0.
            // Zero or negative quantities pass through unchecked.
            Pricing e = this.UnitPrice * (double)this.Quantity;

            breakDownInfo.AppendLine(String.Format(StringTable.GetText2(81671),
                this.Quantity,
                this.UnitPrice.ToString(includeCost, currency),
                e.ToString(includeCost, currency)));
        }
    }
}
