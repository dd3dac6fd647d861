global using ModularConstruction = ModularSpwModel;

/// <summary>
/// The modular design's options under the names the results window (ExchangerDataForm) reads and
/// writes (ModularConstruction is ModularSpwModel): in the order of its check boxes, the unit
/// support, the plate and shell elbows and the plate and shell reducers, each with its quantity.
/// The other version of the window (FittingFilterForm) uses ModularSpwModel's own names in the
/// same order. PlateCount here is the shell reducers' quantity; the plate count stays
/// CalcState.PlateCount (the report writer reads it through a cast).
/// </summary>
public partial class ModularSpwModel
{
    public bool GasketSelected { get { return IsUnitSupportAdded; } }

    public bool ApproveSelected { get { return IsPlateElbowAdded; } }

    public bool DrainSelected { get { return IsShellElbowAdded; } }

    public bool BypassSelected { get { return IsPlateReducerAdded; } }

    public bool PrintSelected { get { return IsShellReducerAdded; } }

    public int PassCount { get { return PlateElbowQty; } }

    public int ScaleValue { get { return ShellElbowQty; } }

    public int ShellCount { get { return PlateReduceQty; } }

    public new int PlateCount { get { return ShellReducerQty; } }

    public bool IsEngineeringSpecificationYes { get { return IsUnitSupportAdded; } set { IsUnitSupportAdded = value; } }

    public bool IsNfpaYes { get { return IsPlateElbowAdded; } set { IsPlateElbowAdded = value; } }

    public bool IsOemYes { get { return IsShellElbowAdded; } set { IsShellElbowAdded = value; } }

    public bool IsPartsInterchangeableYes { get { return IsPlateReducerAdded; } set { IsPlateReducerAdded = value; } }

    public bool IsStampingYes { get { return IsShellReducerAdded; } set { IsShellReducerAdded = value; } }

    public int NfpaRating { get { return PlateElbowQty; } set { PlateElbowQty = value; } }

    public int OemNumber { get { return ShellElbowQty; } set { ShellElbowQty = value; } }

    public int PartsInterchangeableCode { get { return PlateReduceQty; } set { PlateReduceQty = value; } }

    public int StampingDescription { get { return ShellReducerQty; } set { ShellReducerQty = value; } }
}
