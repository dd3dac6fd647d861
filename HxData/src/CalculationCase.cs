using HxData.Model;
using HxRemoting.Input.v2;

/// <summary>
/// One candidate model of a sizing run (a model combination and its option), as the model tree
/// holds it and the calculators size it.
/// </summary>
public partial class CalculationCase
{
    public CalculationCase()
    {
    }

    public CalculationCase(InputModel model)
    {
        ModelComb = model.ModelComb;
        ModelOption = model.ModelOption;
    }

    public ModelComb ModelComb { get; set; }

    public ModelOptionType ModelOption { get; set; }

    /// <summary>
    /// The input-contract form of this case.
    /// </summary>
    public InputModel ToInputModel()
    {
        return new InputModel { ModelComb = ModelComb, ModelOption = ModelOption };
    }
}
