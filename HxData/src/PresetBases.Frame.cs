/// <summary>
/// A base-panel preset given by its width, length and height: the panel's width, its long side
/// (the panel height) and its depth.
/// </summary>
internal abstract class FrameConfigLeaf : FrameConfigBase
{
    internal abstract Dimension Width { get; }

    internal abstract Dimension Length { get; }

    internal abstract Dimension Height { get; }

    internal override Dimension BasePanelWidth { get { return Width; } }

    internal override Dimension BasePanelHeight { get { return Length; } }

    internal override Dimension BasePanelDepth { get { return Height; } }
}

namespace ZENNEMEX
{
    /// <summary>
    /// The damper presets: each gives its own base panel.
    /// </summary>
    internal abstract class DamperSetup : SetupBase
    {
    }
}
