using CustomCommon.Conversion;

/// <summary>
/// The results window's pieces its other files call: the overall coefficient field (the window's
/// second heat-coefficient field, under the names the refresh and the report read) and the load
/// of the input's own values, which shows the side names and colours and the fouling resistance.
/// </summary>
public partial class ExchangerDataForm
{
    internal HeatCoefficientUserControl overallCoefficientInput { get { return heatCoefficientInput2; } }

    internal HeatCoefficientUserControl hot { get { return heatCoefficientInput2; } }

    // The catalogue the modular reducers are looked up in: the window's data context.
    private DataContext ModularFittingSource { get { return ModelSelector; } }

    /// <summary>
    /// Shows what the input itself fixes: the fouling resistance in the default unit, the side
    /// names and the side colours. The refresh calls it only until it has run once.
    /// </summary>
    private void LoadFormFromData(ExchangerSpecification specification)
    {
        ResistanceSelector.Value = specification.FoulingResistance.Convert(unitSystem.DefaultFoulingResistance);
        ResistanceSelector.SelectedHxResistanceType = unitSystem.DefaultFoulingResistance;
        ShowLayoutNames(specification);
        ApplyCellColors(controlGrid);
        isUpdating = true;
    }
}
