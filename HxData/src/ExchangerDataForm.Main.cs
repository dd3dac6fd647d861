using CustomCommon.Conversion;

/// <summary>
/// The results window's pieces its other files call: the overall coefficient field (the window's
/// second heat-coefficient field, under the name the refresh and the report read) and the load
/// of the input's own values, which shows the side names and colours and the fouling resistance.
/// </summary>
public partial class ExchangerDataForm
{
    internal HeatCoefficientUserControl overallCoefficientInput { get { return heatCoefficientInput2; } }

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

    /// <summary>
    /// Hands the selected model back to the sizing form for a run of the given type (a rating or
    /// a back calculation): a copy of this result's input with that run type and the selected
    /// model as its only model. The sizing form runs it as it runs a loaded input.
    /// </summary>
    public void SaveSizingOutput(Common.RunType runType)
    {
        ModelOutput selected = GetSelectedItem();
        ExchangerSpecification input = PrimaryLayout.CreateCopy();
        input.RunType = runType;
        input.Models = new System.Collections.Generic.List<CalculationCase> { selected.Selection };
        input.FilteredOutModels = new System.Collections.Generic.List<CalculationCase>();
        (MdiParent as MainForm2).activeReport.LoadRunInput(input, null);
    }
}
