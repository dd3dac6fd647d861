using System;
using System.Linq;
using System.Collections.Generic;
using Common;
using HxData.Model;
using HxRemoting.Output.v2;
using Measurements;

/// <summary>
/// Model for construction data after calculation.
/// </summary>
public class ConstructionQuote
{
    #region Constructor

    /// <summary>
    /// An empty quote, with no nozzles yet, zero weights and a zero total price, that a
    /// calculator fills (its weights are added to, and an overridden construction sets no price).
    /// </summary>
    public ConstructionQuote()
    {
        Nozzles = new List<NozzleInfo>();
        WeightPerUnit = new Mass();
        FloodedWeightPerUnit = new Mass();
        TotalPrice = new Pricing2();
    }

    /// <summary>
    /// ans and ans.Nozzles must be non-null. Select throws on a null source.
    /// </summary>
    public ConstructionQuote(ConstructionAnswer ans)
    {
        FloodedWeightPerUnit = ans.FloodedWeightPerUnit;
        FlowDiverter = ans.FlowDiverter;
        ModelComb = ans.ModelComb;
        NoOfPlates = ans.NoOfPlates;
        NozzlePricePerUnit = new Pricing2(ans.NozzlePricePerUnit);

        Nozzles = ans.Nozzles.Select(n => new NozzleInfo(n)).ToList();

        //
        // Whatever appears here will be copied over during "clone"
        // to create a new ConstructionAnswer object.
        //
        TotalPrice = new Pricing2(ans.TotalPrice);
        PlateMatl = ans.PlateMatl;
        WeightPerUnit = ans.WeightPerUnit;
        PricePerUnit = new Pricing2(ans.PricePerUnit);
        PlatePricePerUnit = new Pricing2(ans.PlatePricePerUnit);
        PlateThickness = ans.PlateThickness;
        ProductionLocation = ans.ProductionLocation;
    }

    #endregion

    #region Propertes

    public ProductionLocation ProductionLocation { get; set; }

    public ModelComb ModelComb { get; set; }

    public List<NozzleInfo> Nozzles { get; set; }

    /// <summary>
    /// Getter/Setter for type PlateThickness.
    /// </summary>
    public PlateThickness PlateThickness { get; set; }

    /// <summary>
    /// Getter/Setter for type MetalMatlCode.
    /// </summary>
    public MetalMatlCode PlateMatl { get; set; }

    #endregion

    #region Methods

    public virtual string GetFullModelName(bool isDorrevia, bool isCybeRa)
    {
        // The flags are not used here. With an empty prefix and suffix the result is the bare
        // nominalModel. Otherwise they are joined with a dash, so "X" with prefix "L" gives "X-L".
        var longModelName = GetModelPrefix() + GetModelSuffix();
        return string.IsNullOrEmpty(longModelName)
            ? ModelComb.nominalModel
            : string.Format("{0}-{1}", ModelComb.nominalModel, longModelName);
    }

    /// <summary>
    /// The extra arguments are ignored at this level and the full model name is returned.
    /// </summary>
    public virtual string GetLongModelName(bool isDorrevia, bool isCybeRa, ModelOutput output, bool isHvacMode, ProductionLocations userProfileLocation)
    {
        return GetFullModelName(isDorrevia, isCybeRa);
    }

    public virtual string GetModelPrefix()
    {
        // Models that are neither PW nor SM never get a prefix.
        if (!ModelComb.Model.IsPWOrSM)
            return string.Empty;

        // PW falls back to "L" when no flow diverter is set. SM uses the diverter or nothing.
        if (ModelComb.Model.IsPW)
            return string.IsNullOrEmpty(FlowDiverter)
                ? "L"
                : FlowDiverter;

        return !string.IsNullOrEmpty(FlowDiverter)
            ? FlowDiverter
            : string.Empty;
    }

    public virtual string GetModelSuffix()
    {
        return string.Empty;
    }

    /// <summary>
    /// Getter/Setter for type Int32.
    /// </summary>
    public virtual Int32 NoOfPlates { get; set; }

    /// <summary>
    /// The weight per unit.
    /// </summary>
    public virtual Mass WeightPerUnit { get; set; }

    private Mass floodedWeightPerUnit;

    /// <summary>
    /// The weight per unit (flooded condition).
    /// </summary>
    public virtual Mass FloodedWeightPerUnit
    {
        get { return floodedWeightPerUnit; }
        set { floodedWeightPerUnit = value; }
    }

    /// <summary>
    /// The total price.
    /// </summary>
    public virtual Pricing2 TotalPrice { get; set; }

    /// <summary>
    /// The price per unit.
    /// </summary>
    public virtual Pricing2 PricePerUnit { get; set; }

    /// <summary>
    /// The price of the plates inside of this exchanger.
    /// </summary>
    public virtual Pricing2 PlatePricePerUnit { get; set; }

    public virtual Pricing2 NozzlePricePerUnit { get; set; }

    public virtual Pricing2 SumNozzlePrices(bool weldInOnly)
    {
        var result = new Pricing2();

        foreach (var n in Nozzles)
        {
            // The running total is converted to each nozzle's currency before adding, so the sum
            // ends in the last counted nozzle's currency. An empty list returns a new Pricing2.
            result = result.Convert(n.Price.Cost.Currency);

            // Both and Primary count only when weldInOnly is false. Secondary and External count
            // only when it is true. Any other flow is never counted.
            switch (n.Flow)
            {
                case NozzleFlow.Both:
                case NozzleFlow.Primary:
                    if (!weldInOnly)
                        result += n.Price;
                    break;
                case NozzleFlow.Secondary:
                case NozzleFlow.External:
                    if (weldInOnly)
                        result += n.Price;
                    break;
            }
        }

        return result;
    }

    public virtual string FlowDiverter { get; set; }

    /// <summary>
    /// Getter/Setter for Breakdown
    /// </summary>
    internal ExchangerSummary Breakdown { get; set; }

    public virtual string GetBreakDownInfo(bool includeCost, Currency currency)
    {
        var hxInfo = Breakdown;

        if (hxInfo == null)
            return string.Empty;

        CostLine costLine = hxInfo as CostLine;

        if (costLine == null)
            return hxInfo.ToString(includeCost, currency);

        CostLine hxInfoNew = costLine.Clone();

        // The subtraction is applied to the result of Clone, not to Breakdown. Example: TotalCost
        // 100, FloodedWeightCost 2 and FloodedNoOfPlates 10 give 80.
        if (hxInfoNew.FloodedWeightCost != null)
            hxInfoNew.TotalCost -= hxInfoNew.FloodedWeightCost * hxInfoNew.FloodedNoOfPlates;

        return hxInfoNew.ToString(includeCost, currency);
    }

    #endregion
    #region Cloner

    /// <summary>
    /// Create ConstructionAnswer WCF (remotable) object from
    /// this ConstructionQuote object.
    /// </summary>
    public virtual ConstructionAnswer CreateConstructionAnswer()
    {
        var ans = new ConstructionAnswer();
        FillAnswer(ans);
        return ans;
    }

    /// <summary>
    /// Copy all properties over to a new ConstructionAnswer object.
    /// </summary>
    protected void FillAnswer(ConstructionAnswer cs)
    {
        // All Pricing2 properties and Nozzles must be non-null, because each is dereferenced here.
        cs.FloodedWeightPerUnit = FloodedWeightPerUnit;
        cs.FlowDiverter = FlowDiverter;
        cs.ModelComb = ModelComb;
        cs.NoOfPlates = NoOfPlates;
        cs.NozzlePricePerUnit = NozzlePricePerUnit.ToComponentPricing();
        cs.Nozzles = Nozzles.Select(n => n.ToNozzle()).ToList();
        //
        // This time, copy all "base" properties.
        //
        cs.TotalPrice = TotalPrice.ToComponentPricing();
        cs.PlateMatl = PlateMatl;
        cs.WeightPerUnit = WeightPerUnit;
        cs.PricePerUnit = PricePerUnit.ToComponentPricing();
        cs.PlatePricePerUnit = PlatePricePerUnit.ToComponentPricing();
        cs.PlateThickness = PlateThickness;
        cs.ProductionLocation = ProductionLocation;
    }

    /// <summary>
    /// Factory method to return the 'correct' type of data objects from
    /// the input remote object. Remoting is not capable of returning the real
    /// subclass, instead it returns the base class only that it possibly serialized.
    /// </summary>
    internal static ConstructionQuote CreateFromAnswer(ConstructionAnswer remoteAnswer)
    {
        // The first matching check wins. Any other type, including the base type, falls back to a
        // plain ConstructionQuote. A null answer matches nothing and then throws in the
        // constructor.
        if (remoteAnswer is SPWAnswer)
            return new PlatePackAnswerAdapter(remoteAnswer as SPWAnswer);

        if (remoteAnswer is SuperchangerAnswer)
            return new SuperchangerDesign(remoteAnswer as SuperchangerAnswer);

        if (remoteAnswer is MaxchangerAnswer)
            return new ExtendedConstructionAnswer(remoteAnswer as MaxchangerAnswer);

        if (remoteAnswer is SpiralAnswer)
            return new SpiralDesign(remoteAnswer as SpiralAnswer);

        if (remoteAnswer is ModularSPWAnswer)
            return new ModularSpwModel(remoteAnswer as ModularSPWAnswer);

        return new ConstructionQuote(remoteAnswer);
    }

    #endregion
}
