global using ExchangerOptions = SpiralDesign;

/// <summary>
/// The spiral design's options under the names the results window (ExchangerDataForm) reads and
/// writes (ExchangerOptions is SpiralDesign): in the order of its check boxes, the grounding
/// strap, the isolating clips, the customised nameplate, the drying and the anchor bolts, each
/// with its choice. The other version of the window (FittingFilterForm) uses SpiralDesign's own
/// names in the same order. The report (ReportWriter2) reads its outer dimensions and plate width.
/// </summary>
public partial class SpiralDesign
{
    public Measurements.Length OutsideDiameter { get { return ShellOutsideDiameter; } }

    /// <summary>
    /// The unit's width over its two end covers: the plate width and both cover thicknesses.
    /// </summary>
    public Measurements.Length OutsideWidth { get { return SpiralPlateWidth + 2 * EndCoverThickness; } }

    public Measurements.Length PlateWidth { get { return SpiralPlateWidth; } }

    public bool LimitVisible { get { return IsSpiralGroundingStrap; } }

    public bool LimitLocked { get { return IsIsolierClips; } }

    public bool LimitAlarm { get { return IsSpiralCostomizedNameplate; } }

    public bool LimitRequired { get { return IsSpiralDrying; } }

    public bool LimitEnabled { get { return IsAnchorBolts; } }

    public int LimitTypeIndex { get { return SpiralGroundingStrap; } }

    public int LimitScopeIndex { get { return IsolierClips; } }

    public int LimitValue { get { return SpiralDrying; } }

    public int LimitUnitIndex { get { return AnchorBolts; } }

    public int MaxFrameWidth { get { return SpiralGroundingStrap; } set { SpiralGroundingStrap = value; } }

    public bool IsMaxFrameWidthChecked { get { return IsSpiralGroundingStrap; } set { IsSpiralGroundingStrap = value; } }

    public int MinFrameHeight { get { return IsolierClips; } set { IsolierClips = value; } }

    public bool IsMinFrameHeightChecked { get { return IsIsolierClips; } set { IsIsolierClips = value; } }

    public bool IsFrameSupportRequired { get { return IsSpiralCostomizedNameplate; } set { IsSpiralCostomizedNameplate = value; } }

    public int BoltDiameterCode { get { return SpiralDrying; } set { SpiralDrying = value; } }

    public bool IsBoltDiameterCodeChecked { get { return IsSpiralDrying; } set { IsSpiralDrying = value; } }

    public int ExchangerOrientation { get { return AnchorBolts; } set { AnchorBolts = value; } }

    public bool IsExchangerOrientationChecked { get { return IsAnchorBolts; } set { IsAnchorBolts = value; } }
}
