using System.Collections.Generic;
using Common;
using HxRemoting.Output.v2;
using Measurements;

/// <summary>
/// The construction answer of one candidate as AreaCalculator2 builds it: ConstructionQuote under
/// the names that calculator and its family answers use. Its prices are the quote's, seen as
/// Pricing; its nozzles are the Nozzle2 list the calculator fills, with each side's inlet and
/// outlet looked up by flow.
/// </summary>
public partial class CalcState : ConstructionQuote
{
    private readonly NozzleCollection nozzleList = new NozzleCollection();

    public CalcState()
    {
    }

    public CalcState(ConstructionAnswer answer)
        : base(answer)
    {
    }

    public int PlateCount { get { return NoOfPlates; } set { NoOfPlates = value; } }

    public Mass DryWeight { get { return WeightPerUnit; } set { WeightPerUnit = value; } }

    public Mass Weight { get { return DryWeight; } set { DryWeight = value; } }

    public Mass FloodedWeight { get { return FloodedWeightPerUnit; } set { FloodedWeightPerUnit = value; } }

    public Mass OperatingWeight { get { return FloodedWeight; } set { FloodedWeight = value; } }

    public string flowDiverter { get { return FlowDiverter; } set { FlowDiverter = value; } }

    public Pricing UnitPrice { get { return PricePerUnit; } set { PricePerUnit = value; } }

    public Pricing ConstructionMaterialCost { get { return UnitPrice; } set { UnitPrice = value; } }

    public Pricing PlatePackPrice { get { return PlatePricePerUnit; } set { PlatePricePerUnit = value; } }

    public Pricing PlateCost { get { return PlatePackPrice; } set { PlatePackPrice = value; } }

    public Pricing NozzlePrice { get { return NozzlePricePerUnit; } set { NozzlePricePerUnit = value; } }

    public Pricing NozzleCost { get { return NozzlePrice; } set { NozzlePrice = value; } }

    public Pricing ClientCost { get { return TotalPrice; } set { TotalPrice = value; } }

    public Pricing Price { get { return TotalPrice; } set { TotalPrice = value; } }

    /// <summary>
    /// The nozzles of the candidate, each side's inlet and outlet also under its flow.
    /// </summary>
    public NozzleCollection NozzleList { get { return nozzleList; } }

    /// <summary>
    /// Writes the shared fields into a remote answer, as ConstructionQuote.FillAnswer does.
    /// </summary>
    protected void ToAnswer(ConstructionAnswer answer)
    {
        FillAnswer(answer);
    }

    protected void __nd3bff2f46df9d97c71c9e1e2(ConstructionAnswer answer)
    {
        ToAnswer(answer);
    }

    /// <summary>
    /// A list of nozzles with a lookup of the side inlets and outlets by flow.
    /// </summary>
    public class NozzleCollection : List<Nozzle2>
    {
        public readonly Dictionary<NozzleFlow, Nozzle2> flowLookup = new Dictionary<NozzleFlow, Nozzle2>();
    }
}
