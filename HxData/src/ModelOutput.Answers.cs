using System;
using System.Linq;

/// <summary>
/// The inputs, the selection, the thermal answer (ExchangerCase) and the construction answer
/// (ConstructionQuote) of one sized candidate. The other names stand for the same values.
/// Candidates sort by their total price, the cheapest first.
/// </summary>
public partial class ModelOutput : IComparable<ModelOutput>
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

    /// <summary>
    /// A candidate recalled from the sizing-program I/O service, beside the input it was sized for.
    /// </summary>
    public ModelOutput(HxRemoting.Output.v2.Output output, ExchangerSpecification input)
        : this(input, new CalculationCase(output.Model), new ExchangerCase(output.EngineAnswer), ConstructionQuote.CreateFromAnswer(output.ConstructionAnswer))
    {
        Id = output.Id;
        Name = output.Name;
        if (output.Messages != null)
            Messages.AddRange(output.Messages.Select(m => new ValidationMessage(m.Text, m.Severity, m.Type)));
    }

    /// <summary>
    /// The form this candidate is saved in on the sizing-program I/O service.
    /// </summary>
    public HxRemoting.Output.v2.Output ToOutput()
    {
        return new HxRemoting.Output.v2.Output
        {
            Id = Id,
            Name = Name,
            Model = Selection.ToInputModel(),
            EngineAnswer = Performance.BuildEngineAnswer(),
            ConstructionAnswer = Answer.CreateConstructionAnswer(),
            Messages = Messages.Select(m => new HxRemoting.Output.v2.OutputMessage { Text = m.Text, Severity = m.Severity, Type = m.Type }).ToList()
        };
    }

    public int CompareTo(ModelOutput other)
    {
        return Answer.TotalPrice.Price.CompareTo(other.Answer.TotalPrice.Price);
    }

    public ExchangerSpecification Input { get; set; }
    public ExchangerSpecification Specification { get { return Input; } }
    public ExchangerSpecification Exchanger { get { return Input; } }
    public ExchangerCase Run { get { return Performance; } }

    public CalculationCase Selection { get; set; }
    public CalculationCase Calculator { get { return Selection; } }
    public CalculationCase Configuration { get { return Selection; } }

    public ExchangerCase Performance { get; set; }
    public ExchangerSpecification GeneralFeatureAnswer { get { return Input; } }
    public ExchangerCase WarmAirInletFA { get { return Performance; } }
    public ExchangerCase PerformanceFA { get { return Performance; } }

    public ConstructionQuote Answer { get; set; }
    public ConstructionQuote State { get { return Answer; } }

    /// <summary>
    /// The construction answer as AreaCalculator2 builds it.
    /// </summary>
    public CalcState Design { get { return Answer as CalcState; } }
    public CalcState Unit { get { return Design; } }
}
