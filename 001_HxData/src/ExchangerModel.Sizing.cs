using System.Collections.Generic;
using HxData.Model;

/// <summary>
/// The parts of the sizing request that only the model selection screen (ModelSelectionForm)
/// fills: its remarks and customer, the batch frame sizes and indexes, the second shell nozzles
/// of a spiral, and the result layout and toggle its loader restores.
/// </summary>
public partial class ExchangerModel
{
    public PlatecoilRemark wln { get; set; }
    public HxRemoting.Input.v2.Customer wlo { get; set; }
    public int wol { get; set; }
    public int[] wop { get; set; } = new int[2];
    public List<NominalSize> SpiralSide1ShellNozzle2Diameter { get; set; } = new List<NominalSize>();
    public List<NominalSize> SpiralSide2ShellNozzle2Diameter { get; set; } = new List<NominalSize>();
    public ResultMode ChoiceLayout { get; set; }
    public double ToggleValue { get; set; }
}
