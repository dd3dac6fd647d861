/// <summary>
/// The inputs, the selection, the thermal answer (ExchangerCase) and the construction answer
/// (ConstructionQuote) of one sized candidate. The short names stand for the same values.
/// </summary>
public partial class ModelOutput
{
    public ModelOutput(ExchangerSpecification input, CalculationCase selection, ExchangerCase performance, ConstructionQuote answer)
        : this()
    {
        Input = input;
        Selection = selection;
        Performance = performance;
        Answer = answer;
        Name = selection.ModelComb.nominalModel;
    }

    public ExchangerSpecification Input { get; set; }
    public ExchangerSpecification Specification { get { return Input; } }
    public ExchangerSpecification Exchanger { get { return Input; } }
    public ExchangerSpecification Run { get { return Input; } }
    public ExchangerSpecification vvd { get { return Input; } }

    public CalculationCase Selection { get; set; }
    public CalculationCase Calculator { get { return Selection; } }
    public CalculationCase Sizer { get { return Selection; } }
    public CalculationCase Configuration { get { return Selection; } }
    public CalculationCase vve { get { return Selection; } }
    public CalculationCase wej { get { return Selection; } }

    public ExchangerCase Performance { get; set; }
    public ExchangerCase Thermal { get { return Performance; } }
    public ExchangerCase wek { get { return Performance; } }
    public ExchangerCase vvf { get { return Performance; } }

    public ConstructionQuote Answer { get; set; }
    public ConstructionQuote Quote { get { return Answer; } }
    public ConstructionQuote State { get { return Answer; } }
    public ConstructionQuote wel { get { return Answer; } }
}
